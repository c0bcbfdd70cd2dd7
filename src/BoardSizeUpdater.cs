/*
 * Splits the horizontal span between the boundaries into three equal group sizes. From them it
 * derives the first position of each of the five regions, laid out as a cross: Top above Middle,
 * Bottom below it, and Left and Right beside it.
 */
using UnityEngine;

namespace FitIt3D
{
    public class BoardSizeUpdater : MonoBehaviour
    {
        [SerializeField] protected BoardSetting boardSetting;
        [SerializeField] private MiscSetting miscSetting;

        protected virtual void Awake()
        {
            CalculateSpawnFirstPositions(boardSetting.Board);
        }
        /// <summary>
        /// With boundaries -3 and 3 the span is 6 and the group size 2, giving Top (-1, 3), Bottom
        /// (-1, -1), Left (-3, 1), Right (1, 1) and Middle (-1, 1). The span equals the width only
        /// when the left boundary is not positive and the right one not negative.
        /// </summary>
        protected virtual void CalculateSpawnFirstPositions(Board board)
        {
            float boundarySize = System.Math.Abs(boardSetting.LeftBoundary) + System.Math.Abs(boardSetting.RightBoundary);
            board.LayoutGroupSize = boundarySize / 3;

            board.TopFirstPos = new Vector2(boardSetting.LeftBoundary + board.LayoutGroupSize, boardSetting.LeftBoundary + board.LayoutGroupSize * 3);
            board.BottomFirstPos = new Vector2(board.TopFirstPos.x, board.TopFirstPos.y - board.LayoutGroupSize * 2);

            board.LeftFirstPos = new Vector2(board.TopFirstPos.x - board.LayoutGroupSize, board.TopFirstPos.y - board.LayoutGroupSize);
            board.RightFirstPos = new Vector2(board.TopFirstPos.x + board.LayoutGroupSize, board.TopFirstPos.y - board.LayoutGroupSize);

            board.MidFirstPos = new Vector2(board.TopFirstPos.x, board.TopFirstPos.y - board.LayoutGroupSize);
        }
    }
}
