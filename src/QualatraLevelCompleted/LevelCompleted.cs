using UnityEngine;
using System.Collections.Generic;

namespace QualatraLevelCompleted
{
    /// <summary>
    /// The "LevelComplete" panel. The result is set before the panel is instantiated, and the
    /// panel shows it when it starts.
    /// </summary>
    public class LevelCompleted : MonoBehaviour
    {
        public static bool success;
        public static int score;
        public static int stars;

        public GameObject Win;
        public GameObject Loss;
        public UILabel ScoreLabel;
        public List<GameObject> Stars = new List<GameObject>();

        void Start()
        {
            Win.SetActive(success);
            Loss.SetActive(!success);
            ScoreLabel.text = score.ToString();
            for (int i = 0; i < Stars.Count; i++)
            {
                Stars[i].SetActive(i < stars);
            }
        }
    }
}
