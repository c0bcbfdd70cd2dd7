/*
 * Plays a sound on board events: game over when a board fails, a move sound on every finished move
 * whatever its type, and a clear sound on every next-board request, the first one of a game
 * included.
 */
using UnityEngine;

namespace FitIt3D
{
    public class BoardSoundEffectPlayer : MonoBehaviour
    {
        [SerializeField] BoardSetting boardSetting;
        private System.Action<BoardLevel> OnNextBoardRequestHandler;

        protected virtual void Awake()
        {
            boardSetting.BoardLevelHandler.OnBoardFail += () => { SoundManager.Instance.PlaySound(SoundManager.Instance.gameOver, false, true, 1f); };
            boardSetting.BoardMovement.OnALayoutFinishMoving += (paramOne, paramTwo) => { SoundManager.Instance.PlaySound(SoundManager.Instance.oneMoveSuccess, false, true, 1f); };
            OnNextBoardRequestHandler = (BoardLevel _) => { SoundManager.Instance.PlaySound(SoundManager.Instance.oneBoardClear, false, true, 1f); };
            BoardLevelHandler.OnNextBoardRequest += OnNextBoardRequestHandler;
        }
        /// <summary>
        /// Only the static event is unsubscribed here, since it outlives this component.
        /// </summary>
        protected virtual void OnDestroy()
        {
            BoardLevelHandler.OnNextBoardRequest -= OnNextBoardRequestHandler;
        }
    }
}
