/*
 * Holds the geometry and per-board grid state of a board made of four input sides around a middle
 * region. Other code writes the sizes and first positions, then UpdateInputTile and
 * UpdateMovableTiles allocate square GridSize by GridSize arrays. Those arrays are filled and read
 * through the two lookups keyed by LayoutPosition. MiddleExistCheck records which middle cells are
 * occupied; the middle has input transforms but no movable tile array. The clear methods empty the
 * arrays between boards and need them allocated first.
 */
using System;
using UnityEngine;

namespace FitIt3D
{
    public class Board : MonoBehaviour
    {    
        public float LayoutGroupSize { get; set; }
        public int GridSize { get; set; }
        /// <summary>
        /// Highest valid index along either axis, e.g. GridSize 3 gives 2; BoardMovement passes it
        /// to TileMovement.CanEnterMiddleLayout.
        /// </summary>
        public int GridSizeMaxIndex
        {
            get { return GridSize - 1; }
        }
        public Vector2 TileSize { get; set; }
        public Vector2 TopFirstPos { get; set; }
        public Vector2 BottomFirstPos { get; set; }
        public Vector2 LeftFirstPos { get; set; }
        public Vector2 RightFirstPos { get; set; }
        public Vector2 MidFirstPos { get; set; }

        /// <summary>
        /// Transforms per region, walked as [row, column] by LogTransformPosition.
        /// </summary>
        private Transform[,] topInputLayout;
        private Transform[,] bottomInputLayout;
        private Transform[,] leftInputLayout;
        private Transform[,] rightInputLayout;
        private Transform[,] middleInputLayout;
        /// <summary>
        /// Occupancy of the middle region, indexed [x, y]; BoardLevelHandler sets a cell true when
        /// a successful move lands there, and the board counts as finished once every cell is true.
        /// </summary>
        public bool[,] MiddleExistCheck { get; private set; }      

        /// <summary>
        /// Tiles currently on each input side; a null cell is empty.
        /// </summary>
        private Tile[,] topMovableTiles;
        private Tile[,] bottomMovableTiles;
        private Tile[,] leftMovableTiles;
        private Tile[,] rightMovableTiles;

        [ContextMenu("LogAllInputLayoutPosition")]
        public void LogAllInputLayoutPosition()
        {
            Debug.Log("topInputLayout:");
            LogTransformPosition(topInputLayout);
            Debug.Log("bottomInputLayout:");
            LogTransformPosition(bottomInputLayout);
            Debug.Log("leftInputLayout:");
            LogTransformPosition(leftInputLayout);
            Debug.Log("rightInputLayout:");
            LogTransformPosition(rightInputLayout);
            Debug.Log("middleInputLayout:");
            LogTransformPosition(middleInputLayout);
        }
        /// <summary>
        /// Reads dimension 0 as rows and dimension 1 as columns. Every cell must hold a transform,
        /// so call it only while the layouts are filled, not after ClearAllInputLayouts.
        /// </summary>
        public void LogTransformPosition(Transform[,] transforms)
        {
            int YMax = transforms.GetLength(0);
            int XMax = transforms.GetLength(1);

            for (var y = 0; y < YMax; y++)
            {
                for (var x = 0; x < XMax; x++)
                {
                    Debug.Log(transforms[y, x].position);
                }
            }
        }
        /// <summary>
        /// Reallocating replaces the old arrays, so tiles recorded in them are forgotten and every
        /// middle cell starts unoccupied. GridSize is set only here, not in UpdateInputTile.
        /// </summary>
        public void UpdateMovableTiles(int gridSize)
        {
            GridSize = gridSize;
            topMovableTiles = new Tile[gridSize, gridSize];
            bottomMovableTiles = new Tile[gridSize, gridSize];
            leftMovableTiles = new Tile[gridSize, gridSize];
            rightMovableTiles = new Tile[gridSize, gridSize];            
            MiddleExistCheck = new bool[gridSize, gridSize]; // so the type is boolean it's initial value will be false.
        }
        public void UpdateInputTile(int gridSize)
        {
            topInputLayout = new Transform[gridSize, gridSize];
            bottomInputLayout = new Transform[gridSize, gridSize];
            leftInputLayout = new Transform[gridSize, gridSize];
            rightInputLayout = new Transform[gridSize, gridSize];
            middleInputLayout = new Transform[gridSize, gridSize];
        }
        /// <summary>
        /// Returns the field's array itself, so writes by the caller change the board's state.
        /// </summary>
        public Transform[,] GetInputLayoutFromLayoutPosition(LayoutPosition layoutPosition)
        {
            switch (layoutPosition)
            {
                case LayoutPosition.None: throw new System.ArgumentException("Unexpected layoutPosition: " + layoutPosition);
                case LayoutPosition.Left: return leftInputLayout;
                case LayoutPosition.Right: return rightInputLayout;
                case LayoutPosition.Top: return topInputLayout;
                case LayoutPosition.Bottom: return bottomInputLayout;
                case LayoutPosition.Middle: return middleInputLayout;
                default: throw new System.ArgumentException("Unexpected layoutPosition: " + layoutPosition);
            }
        }

        /// <summary>
        /// Middle has no movable tiles, so it throws like None; BoardMovement filters out both
        /// before calling.
        /// </summary>
        public Tile[,] GetMovableTilesFromLayoutPosition(LayoutPosition layoutPosition)
        {
            switch (layoutPosition)
            {
                case LayoutPosition.None: throw new System.ArgumentException("Unexpected layoutPosition: " + layoutPosition);
                case LayoutPosition.Left: return leftMovableTiles;
                case LayoutPosition.Right: return rightMovableTiles;
                case LayoutPosition.Top: return topMovableTiles;
                case LayoutPosition.Bottom: return bottomMovableTiles;
                case LayoutPosition.Middle: throw new System.ArgumentException("Unexpected layoutPosition: " + layoutPosition);
                default: throw new System.ArgumentException("Unexpected layoutPosition: " + layoutPosition);
            }
        }
        
        /// <summary>
        /// Length counts every cell of the 2D array, e.g. 9 for 3x3, so each cell becomes null
        /// while the arrays keep their size.
        /// </summary>
        public void ClearAllInputLayouts()
        {
            Array.Clear(topInputLayout, 0, topInputLayout.Length);
            Array.Clear(bottomInputLayout, 0, bottomInputLayout.Length);
            Array.Clear(leftInputLayout, 0, leftInputLayout.Length);
            Array.Clear(rightInputLayout, 0, rightInputLayout.Length);
            Array.Clear(middleInputLayout, 0, middleInputLayout.Length);
        }
        
        /// <summary>
        /// Also resets MiddleExistCheck to all false, so the next board starts with an empty
        /// middle.
        /// </summary>
        public void ClearAllMovableTiles()
        {
            Array.Clear(topMovableTiles, 0, topMovableTiles.Length);
            Array.Clear(bottomMovableTiles, 0, bottomMovableTiles.Length);
            Array.Clear(leftMovableTiles, 0, leftMovableTiles.Length);
            Array.Clear(rightMovableTiles, 0, rightMovableTiles.Length);
            Array.Clear(MiddleExistCheck, 0, MiddleExistCheck.Length);
        }
        
        public void ClearAll()
        {
            ClearAllInputLayouts();
            ClearAllMovableTiles();
        }
    }
}
