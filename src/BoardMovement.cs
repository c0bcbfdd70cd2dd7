/*
 * Turns a click on a side tile into a slide of that whole side toward the middle. A side can move
 * once per board, and clicks count only while the spawner allows it and the game is Playing. The
 * step count comes from testing each candidate step against the middle occupancy grid. The tiles
 * then animate one after another. OnALayoutFinishMoving reports Success with the landing cells, or
 * Fail, at once rather than when the animation ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FitIt3D
{
    public class BoardMovement : MonoBehaviour
    {
        [SerializeField] private BoardSetting boardSetting;

        private Board board;
        public Action<TileMovement.MoveType, List<IntVector2>> OnALayoutFinishMoving;

        private List<LayoutPosition> clickedLayout;
        Action<BoardLevel> OnNextBoardRequestHandler;
        private bool canMovable;

        protected virtual void Awake()
        {
            board = boardSetting.Board;

            // A fresh list for each board lets every side be clicked once again.
            OnNextBoardRequestHandler = (BoardLevel _) =>
            {
                clickedLayout = new List<LayoutPosition>();
            };
            BoardLevelHandler.OnNextBoardRequest += OnNextBoardRequestHandler;
            TileInputReceiver.OnATileClicked += OnATileClickedHandle;

            // Keeps the delegate non-null so the click handler's Invoke always has a target.
            OnALayoutFinishMoving += (paramOne, paramTwo) => { };

        }
        private void SetCanMovable(bool value)
        {
            canMovable = value;
        }
        /// <summary>
        /// The spawner's signal toggles whether clicks may start moves. This subscription follows
        /// the enabled state, while the other two follow Awake and OnDestroy.
        /// </summary>
        void OnEnable()
        {
            BoardSpawner.SpawnMovableInput += SetCanMovable;
        }


        void OnDisable()
        {
            BoardSpawner.SpawnMovableInput -= SetCanMovable;
        }

        protected virtual void OnDestroy()
        {
            BoardLevelHandler.OnNextBoardRequest -= OnNextBoardRequestHandler;
            TileInputReceiver.OnATileClicked -= OnATileClickedHandle;
        }
        private void OnATileClickedHandle(Tile clickedTile)
        {
            if (clickedTile.LayoutPosition == LayoutPosition.None || clickedTile.LayoutPosition == LayoutPosition.Middle)
            {
                return;
            }

            if (GameManager.Instance.GameState != GameState.Playing)
            {
                return;
            }

            if (!canMovable)
            {
                return;
            }

            // A side that already moved during this board is ignored, so each side slides at most
            // once per board.
            if (clickedLayout.Contains(clickedTile.LayoutPosition))
            {
                return;
            }

            clickedLayout.Add(clickedTile.LayoutPosition);

            Tile[,] tilesInClickedLayout = board.GetMovableTilesFromLayoutPosition(clickedTile.LayoutPosition);

            /* this maybe being 'null' when a tile is occupied therefore it is destroyed and went to listBuffer queue, 
               so store data into list first then process them before the list went to queue. */
            var tilesMovement = GetTilesMovementComponentList(tilesInClickedLayout);

            // Success needs every tile on the side to land inside the middle at the chosen step;
            // otherwise the move is a Fail even if some tiles fit.
            var availableMove = GetAvailableMoveInfo(tilesInClickedLayout, clickedTile.LayoutPosition, tilesMovement);

            TileMovement.MoveType moveType = availableMove.fullyEnterMiddleLayout ? TileMovement.MoveType.Success : TileMovement.MoveType.Fail;

            StartCoroutine(MoveAllTiles(tilesMovement, availableMove, moveType));

            // Raised right after the coroutine starts, so listeners mark occupancy before the
            // tiles finish moving.
            OnALayoutFinishMoving.Invoke(moveType, availableMove.validCoordinates);
        }
        /// <summary>
        /// Every tile moves by the same step count. The delay staggers them in the row-major order
        /// from GetTilesMovementComponentList.
        /// </summary>
        protected virtual IEnumerator MoveAllTiles(List<TileMovement> tilesMovement, MoveInfo availableMove, TileMovement.MoveType moveType)
        {
            foreach (var tileMovement in tilesMovement)
            {
                tileMovement.Move(availableMove.moveSteps, board.TileSize.x, moveType, board.GridSize);
                yield return new WaitForSeconds(boardSetting.MoveDelayTime);
            }
        }
        /// <summary>
        /// Result for one candidate step. blocked means some landing cell is already occupied, and
        /// validCoordinates holds the middle cells the landing tiles would take, or null when
        /// blocked.
        /// </summary>
        protected struct MoveInfo
        {
            public int moveSteps;
            public bool fullyEnterMiddleLayout;
            public bool blocked;
            public List<IntVector2> validCoordinates;

            public MoveInfo(bool fullyEnterMiddleLayout, bool blocked, int moveSteps, List<IntVector2> validCoordinates)
            {
                this.moveSteps = moveSteps;
                this.fullyEnterMiddleLayout = fullyEnterMiddleLayout;
                this.blocked = blocked;
                this.validCoordinates = validCoordinates;
            }


            public override string ToString()
            {
                return $"moveSteps = {moveSteps}, fullyEnterMiddleLayout = {fullyEnterMiddleLayout}, blocked = {blocked}";
            }
        }
        /// <summary>
        /// Candidates run from d+1 to d+GridSize, where d is the side's distance from the middle;
        /// GridSize 3 with d 1 tests steps 2, 3 and 4. The result is the last step before the first
        /// blocked one, so a blocked step 3 gives step 2.
        /// </summary>
        private MoveInfo GetAvailableMoveInfo(Tile[,] tilesInClickedLayout, LayoutPosition clickedLayout, List<TileMovement> tilesMovement)
        {

            Queue<MoveInfo> allMoveInfos = new Queue<MoveInfo>();
            int middleLayoutStepDistance = GetStepDistanceFromMiddleLayout(tilesInClickedLayout, clickedLayout);

            for (int i = middleLayoutStepDistance + 1; i <= board.GridSize + middleLayoutStepDistance; i++)
            {
                allMoveInfos.Enqueue(GetMoveInfoWithStep(tilesMovement, i, middleLayoutStepDistance));
            }
            // Empty only when GridSize is zero or less, since the loop runs GridSize times.
            if (allMoveInfos.Count <= 0)
            {
                throw new System.Exception("empty allMoveInfos");
            }

            var previousMoveInfo = allMoveInfos.Dequeue();
            // fail if no move available. because first step is always available it must be middle + 1
            if (previousMoveInfo.blocked)
            {
                // 'moveSteps' equals to 'middleLayoutStepDistance' because when get a blocked movement no new valid coord's needed, 
                // Also the 'TileMovement.MoveWithSteps()', when a movement is 'fail' it going to make a move with stepDistance.
                // that's why there is no need to create a complicated step system to move back a step distance when first step distance is zero.
                return new MoveInfo(false, true, middleLayoutStepDistance, null);
            }

            // Stops at the first blocked step, so a later free step is never chosen.
            while (allMoveInfos.Count > 0)
            {
                var move = allMoveInfos.Dequeue();
                if (move.blocked)
                {
                    return previousMoveInfo;
                }
                previousMoveInfo = move;
            }
            return previousMoveInfo;
        }
        /// <summary>
        /// A tile that would not reach the middle at this step clears fullyEnterMiddleLayout and
        /// adds no coordinate. Only the cells of tiles that do land are checked against
        /// MiddleExistCheck, and a single occupied cell blocks the whole step.
        /// </summary>
        private MoveInfo GetMoveInfoWithStep(List<TileMovement> tilesMovement, int moveStep, int middleLayoutStepDistance)
        {
            List<IntVector2> validCoordinates = new List<IntVector2>();
            bool fullyEnterMiddleLayout = true;

            foreach (var tileMovement in tilesMovement)
            {
                if (tileMovement == null)
                {
                    throw new System.ArgumentNullException("One of the tiles doesn't have TileMovement component.");
                }

                bool canEnterMiddleLayout = tileMovement.CanEnterMiddleLayout(moveStep, board.GridSizeMaxIndex);

                if (!canEnterMiddleLayout)
                {
                    fullyEnterMiddleLayout = false;
                    continue;
                }

                IntVector2 coordinate = tileMovement.GetNewCoordinateWithMoveSteps(moveStep,
                                                                                  middleLayoutStepDistance,
                                                                                  board.GridSize);


                validCoordinates.Add(coordinate);

            }

            foreach (var coordinate in validCoordinates)
            {
                try
                {
                    // Indexed [x, y], the same way BoardLevelHandler marks these coordinates on
                    // success.
                    if (board.MiddleExistCheck[coordinate.x, coordinate.y])
                    {
                        return new MoveInfo(fullyEnterMiddleLayout, true, moveStep, null);
                    }
                }
                catch (IndexOutOfRangeException)
                {
                    Debug.LogError("Catched an IndexOutOfRangeException at: " + coordinate);
                    throw;
                }

            }
            return new MoveInfo(fullyEnterMiddleLayout, false, moveStep, validCoordinates);

        }
        /// <summary>
        /// Measured from the edge that faces the middle: the right edge of Left, the left edge of
        /// Right, the bottom edge of Top and the top edge of Bottom.
        /// </summary>
        private int GetStepDistanceFromMiddleLayout(Tile[,] tilesInClickedLayout, LayoutPosition clickedLayoutPosition)
        {
            switch (clickedLayoutPosition)
            {
                case LayoutPosition.None: throw new System.ArgumentException("Unexpected LayoutPosition: " + clickedLayoutPosition);
                case LayoutPosition.Left: return MathExtension.GetFreeColumnFromRight<Tile>(tilesInClickedLayout);
                case LayoutPosition.Right: return MathExtension.GetFreeColumnFromLeft<Tile>(tilesInClickedLayout);
                case LayoutPosition.Top: return MathExtension.GetFreeRowFromBottom<Tile>(tilesInClickedLayout);
                case LayoutPosition.Bottom: return MathExtension.GetFreeRowFromTop<Tile>(tilesInClickedLayout);
                case LayoutPosition.Middle: throw new System.ArgumentException("Unexpected LayoutPosition: " + clickedLayoutPosition);
                default: throw new System.ArgumentException("Unexpected LayoutPosition: " + clickedLayoutPosition);
            }
        }
        /// <summary>
        /// Walks rows then columns and skips empty cells, so this order becomes the animation
        /// order. Each component is given the configured MoveTime before it moves.
        /// </summary>
        private List<TileMovement> GetTilesMovementComponentList(Tile[,] tilesInClickedLayout)
        {
            List<TileMovement> tilesMovement = new List<TileMovement>();
            Tile tile;

            var YMax = tilesInClickedLayout.GetLength(0);
            var XMax = tilesInClickedLayout.GetLength(1);
            for (var y = 0; y < YMax; y++)
            {
                for (var x = 0; x < XMax; x++)
                {
                    tile = tilesInClickedLayout[y, x];
                    if (tile == null)
                    {
                        continue;
                    }
                    else
                    {
                        var movement = tile.gameObject.GetComponent<TileMovement>();
                        if (movement == null)
                        {
                            Debug.LogError("There is no TileMovement component in this tile.");
                            continue;
                        }
                        movement.MoveTime = boardSetting.MoveTime;
                        tilesMovement.Add(movement);
                    }
                }
            }
            return tilesMovement;
        }
    }
}
