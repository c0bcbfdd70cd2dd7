using System;
using System.Collections.Generic;
using UnityEngine;

namespace FitIt3D
{
    /// <summary>
    /// Lays out each requested board: a slot in every cell of the five groups, and a movable tile
    /// on each side cell that a random grid of the level's size names.
    /// </summary>
    public class BoardSpawner : MonoBehaviour
    {
        [SerializeField] private BoardSetting boardSetting;
        /// <summary>
        /// False while a board is being laid out, true once it is ready for taps.
        /// </summary>
        public static Action<bool> SpawnMovableInput;

        private Board board;
        private readonly List<GameObject> spawnedTiles = new List<GameObject>();

        protected virtual void Awake()
        {
            board = boardSetting.Board;
            BoardLevelHandler.OnNextBoardRequest += OnNextBoardRequestHandle;
        }

        protected virtual void OnDestroy()
        {
            BoardLevelHandler.OnNextBoardRequest -= OnNextBoardRequestHandle;
        }

        private void OnNextBoardRequestHandle(BoardLevel boardLevel)
        {
            SpawnMovableInput?.Invoke(false);

            foreach (var spawnedTile in spawnedTiles)
            {
                Destroy(spawnedTile);
            }
            spawnedTiles.Clear();

            var grid = BoardDataProvider.Instance.GetRandomGrid(boardLevel);
            var gridSize = boardLevel.GridSize;
            board.UpdateInputTile(gridSize);
            board.UpdateMovableTiles(gridSize);
            board.TileSize = new Vector2(board.LayoutGroupSize / gridSize, board.LayoutGroupSize / gridSize);

            var inputTileHeight = boardSetting.InputTilePrefab.transform.localScale.y;
            foreach (LayoutPosition layoutPosition in new[] { LayoutPosition.Left, LayoutPosition.Right, LayoutPosition.Top, LayoutPosition.Bottom, LayoutPosition.Middle })
            {
                var inputLayout = board.GetInputLayoutFromLayoutPosition(layoutPosition);
                for (var y = 0; y < gridSize; y++)
                {
                    for (var x = 0; x < gridSize; x++)
                    {
                        inputLayout[y, x] = Spawn(boardSetting.InputTilePrefab, layoutPosition, new IntVector2(x, y), inputTileHeight / 2).transform;
                    }
                }
                if (layoutPosition == LayoutPosition.Middle)
                {
                    continue;
                }
                // Movable tiles sit on the slots.
                var movableTiles = board.GetMovableTilesFromLayoutPosition(layoutPosition);
                foreach (var cell in GetGridCells(grid, layoutPosition))
                {
                    movableTiles[cell.y, cell.x] = Spawn(boardSetting.MovableTilePrefab, layoutPosition, cell,
                                                         inputTileHeight + boardSetting.MovableTilePrefab.transform.localScale.y / 2);
                }
            }

            SpawnMovableInput?.Invoke(true);
        }

        /// <summary>
        /// The prefab's scale is for a tile of size 1, so x and z are scaled to the board's tile size.
        /// </summary>
        private Tile Spawn(Tile prefab, LayoutPosition layoutPosition, IntVector2 cell, float height)
        {
            var firstPos = GetFirstPos(layoutPosition);
            var position = new Vector3(firstPos.x + board.TileSize.x * (cell.x + 0.5f), height, firstPos.y - board.TileSize.y * (cell.y + 0.5f));

            var tile = Instantiate(prefab, position, prefab.transform.rotation);
            var scale = prefab.transform.localScale;
            tile.transform.localScale = new Vector3(scale.x * board.TileSize.x, scale.y, scale.z * board.TileSize.y);
            tile.LayoutPosition = layoutPosition;
            tile.Coordinate = cell;

            spawnedTiles.Add(tile.gameObject);
            return tile;
        }

        private Vector2 GetFirstPos(LayoutPosition layoutPosition)
        {
            switch (layoutPosition)
            {
                case LayoutPosition.Left: return board.LeftFirstPos;
                case LayoutPosition.Right: return board.RightFirstPos;
                case LayoutPosition.Top: return board.TopFirstPos;
                case LayoutPosition.Bottom: return board.BottomFirstPos;
                case LayoutPosition.Middle: return board.MidFirstPos;
                default: throw new System.ArgumentException("Unexpected layoutPosition: " + layoutPosition);
            }
        }

        private static List<IntVector2> GetGridCells(Grid grid, LayoutPosition layoutPosition)
        {
            switch (layoutPosition)
            {
                case LayoutPosition.Left: return grid.left;
                case LayoutPosition.Right: return grid.right;
                case LayoutPosition.Top: return grid.top;
                case LayoutPosition.Bottom: return grid.bottom;
                default: throw new System.ArgumentException("Unexpected layoutPosition: " + layoutPosition);
            }
        }
    }
}
