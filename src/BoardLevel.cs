/*
 * Inspector-editable settings for one difficulty step: the time limit, a grid size that the slider
 * limits to 2 or 3, and how many boards are played at this step before BoardLevelHandler moves on.
 */
using UnityEngine;

namespace FitIt3D
{
    [CreateAssetMenu(fileName = "BoardLevel", menuName = "ScriptableObject/BoardLevels")]
    public class BoardLevel : ScriptableObject
    {
        [SerializeField, Tooltip("Player will has to solve the board within this amount of time.")]
        private float totalTime = 10f;
        [SerializeField, Tooltip("Size of the board."), Range(2, 3)]
        private int gridSize = 2;
        [SerializeField, Tooltip("Number of boards will be spawned with this BoardLevel before go to the next one.")]
        private int length = 1;


        public float TotalTime
        {
            get { return totalTime; }
        }
        public int GridSize
        {
            get { return gridSize; }
        }
        public int Length
        {
            get { return length; }
        }

        /// <summary>
        /// Runs in the editor and only logs negative values; they are not clamped, so a negative
        /// value stays in the asset.
        /// </summary>
        protected virtual void OnValidate()
        {
            if (totalTime < 0)
            {
                Debug.LogError("Detected a negative totalTime value in this BoardLevel: " + this.name);
            }
            if (length < 0)
            {
                Debug.LogError("Detected a negative length value in this BoardLevel: " + this.name);
            }
        }
    }
}
