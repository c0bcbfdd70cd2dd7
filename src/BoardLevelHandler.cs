/*
 * Drives board progression from the finished moves that BoardMovement reports. Successful landings
 * are recorded in the board's middle occupancy grid. When the middle is full, the board is counted
 * and scored, and after a delay the next board is requested from the current BoardLevel. A failed
 * move raises OnBoardFail after a delay. StartNewGame requests the first board.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FitIt3D
{
    public class BoardLevelHandler : MonoBehaviour
    {
        [SerializeField] private BoardSetting boardSetting;
        [SerializeField] private MiscSetting miscSetting;
        public static Action<BoardLevel> OnNextBoardRequest;
        public Action OnBoardFail;

        private BoardMovement boardMovement;
        private Board board;
        private int boardLevelsIndex;
        private int nextLevelCountDown;

        protected virtual void Awake()
        {
            board = boardSetting.Board;
            boardMovement = boardSetting.BoardMovement;
            // Empty handlers keep both delegates non-null, so Invoke never throws when nobody else
            // has subscribed.
            OnNextBoardRequest += (param) => { };
            OnBoardFail += () => { };
            boardLevelsIndex = 0;
            boardMovement.OnALayoutFinishMoving += OnALayoutFinishMovingHandle;
        }
        public void StartNewGame()
        {
            nextLevelCountDown = boardSetting.BoardLevels[boardLevelsIndex].Length;
            OnNextBoardRequest.Invoke(boardSetting.BoardLevels[boardLevelsIndex]);
        }
        /// <summary>
        /// None is ignored. If a landing cell is already marked, the cells marked earlier in this
        /// move stay set and the finish check is skipped.
        /// </summary>
        private void OnALayoutFinishMovingHandle(TileMovement.MoveType moveType, List<IntVector2> coordinates)
        {
            if (moveType == TileMovement.MoveType.None)
            {
                return;
            }
            else if (moveType == TileMovement.MoveType.Fail)
            {
                StartCoroutine(CallBoardFailedEvent());
                return;
            }
            else if (moveType == TileMovement.MoveType.Success)
            {
                foreach (var coord in coordinates)
                {
                    if (board.MiddleExistCheck[coord.x, coord.y])
                    {
                        Debug.LogError("Success move logic error, duplicated coordinate.");
                        return;
                    }
                    board.MiddleExistCheck[coord.x, coord.y] = true;
                }
                BoardFinishCheck();
            }
        }
        /// <summary>
        /// With level Lengths [2, 1] the countdown starts at 2 and falls to 1; at 0 the index moves
        /// to level 1 with countdown 1. On the last level the index stays and the countdown keeps
        /// falling below zero, so that level repeats.
        /// </summary>
        public void BoardFinishCheck()
        {
            foreach (var value in board.MiddleExistCheck)
            {
                if (!value)
                {
                    return;
                }
            }
            nextLevelCountDown--;
            if (nextLevelCountDown == 0 && boardLevelsIndex < boardSetting.BoardLevels.Count - 1)
            {
                boardLevelsIndex++;
                nextLevelCountDown = boardSetting.BoardLevels[boardLevelsIndex].Length;
            }
            ScoreManager.Instance.AddScore(1);
            StartCoroutine(RequestNextBoard());
        }
        private IEnumerator CallBoardFailedEvent()
        {
            yield return new WaitForSeconds(boardSetting.GameOverDelayTime);
            OnBoardFail.Invoke();
        }
        /// <summary>
        /// The request is dropped if the game left Playing during the delay.
        /// </summary>
        private IEnumerator RequestNextBoard()
        {
            yield return new WaitForSeconds(boardSetting.NextBoardRequestDelayTime);
            if (GameManager.Instance.GameState == GameState.Playing)
            {
                OnNextBoardRequest.Invoke(boardSetting.BoardLevels[boardLevelsIndex]);
            }
        }
    }
}
