using UnityEngine;

namespace QualatraLevelManager
{
    /// <summary>
    /// The current group and level and the stars won per level, kept in PlayerPrefs. The
    /// level-select screen writes the current group and level; both default to 1.
    /// </summary>
    public static class LevelManager
    {
        public static int GetCurrentGroup()
        {
            return PlayerPrefs.GetInt("CurrentGroup", 1);
        }

        public static int GetCurrentLevelInCurrentGroup()
        {
            return PlayerPrefs.GetInt("CurrentLevel", 1);
        }

        public static int GetStars(int group, int level)
        {
            return PlayerPrefs.GetInt("Stars" + group + "." + level, 0);
        }

        public static void SetStars(int group, int level, int stars)
        {
            PlayerPrefs.SetInt("Stars" + group + "." + level, stars);
        }
    }
}
