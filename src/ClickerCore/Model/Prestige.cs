/*
 * Holds the player's current prestige level and the table of level definitions, which
 * StorageHelper creates with level 1 and saves as XML.
 */
using System.Collections.Generic;

namespace ClickerCore.Model
{
    /// <summary>
    /// The player's prestige level and the table of all levels.
    /// </summary>
    public class Prestige
    {
        /// <summary>
        /// Counts from 1, like LevelID, so it is not a list index.
        /// </summary>
        public int CurrentLevel
        {
            get { return currentLevel; }
            set { currentLevel = value; }
        }

        public List<PrestigeLevel> Levels
        {
            get { return levels; }
            set { levels = value; }
        }

        /// <summary>
        /// Replaces the list reference without copying it and leaves CurrentLevel unchanged.
        /// </summary>
        public void UpdatePrestige(List<PrestigeLevel> levels)
        {
            this.levels = levels;
        }

        private int currentLevel;
        private List<PrestigeLevel> levels;
    }
}
