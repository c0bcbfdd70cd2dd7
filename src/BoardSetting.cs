using System.Collections.Generic;
using UnityEngine;

namespace FitIt3D
{
    /// <summary>
    /// The board's parts, levels and timings, set in the scene.
    /// </summary>
    public class BoardSetting : MonoBehaviour
    {
        [SerializeField] private Board board;
        [SerializeField] private BoardMovement boardMovement;
        [SerializeField] private BoardLevelHandler boardLevelHandler;
        [SerializeField] private List<BoardLevel> boardLevels = new List<BoardLevel>();
        [SerializeField, Tooltip("Seconds from a failed move to the end of the game.")]
        private float gameOverDelayTime = 1f;
        [SerializeField, Tooltip("Seconds from a cleared board to the next one.")]
        private float nextBoardRequestDelayTime = 0.5f;
        [SerializeField, Tooltip("Seconds between the starts of two tiles of one side.")]
        private float moveDelayTime = 0.05f;
        [SerializeField, Tooltip("Seconds one tile takes to slide.")]
        private float moveTime = 0.2f;
        [SerializeField] private float leftBoundary = -3f;
        [SerializeField] private float rightBoundary = 3f;
        [SerializeField] private Tile inputTilePrefab;
        [SerializeField] private Tile movableTilePrefab;

        public Board Board
        {
            get { return board; }
        }
        public BoardMovement BoardMovement
        {
            get { return boardMovement; }
        }
        public BoardLevelHandler BoardLevelHandler
        {
            get { return boardLevelHandler; }
        }
        public List<BoardLevel> BoardLevels
        {
            get { return boardLevels; }
        }
        public float GameOverDelayTime
        {
            get { return gameOverDelayTime; }
        }
        public float NextBoardRequestDelayTime
        {
            get { return nextBoardRequestDelayTime; }
        }
        public float MoveDelayTime
        {
            get { return moveDelayTime; }
        }
        public float MoveTime
        {
            get { return moveTime; }
        }
        public float LeftBoundary
        {
            get { return leftBoundary; }
        }
        public float RightBoundary
        {
            get { return rightBoundary; }
        }
        public Tile InputTilePrefab
        {
            get { return inputTilePrefab; }
        }
        public Tile MovableTilePrefab
        {
            get { return movableTilePrefab; }
        }
    }
}
