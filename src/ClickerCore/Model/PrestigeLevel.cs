namespace ClickerCore.Model
{
    /// <summary>
    /// One prestige level: its income multiplier, the gem stack it holds and takes to upgrade, and
    /// the coins a player can hold at it.
    /// </summary>
    public class PrestigeLevel
    {
        public int LevelID
        {
            get { return levelID; }
            set { levelID = value; }
        }

        public float Multiplier
        {
            get { return multiplier; }
            set { multiplier = value; }
        }

        public int MaxGems
        {
            get { return maxGems; }
            set { maxGems = value; }
        }

        public int GemsToUpgrade
        {
            get { return gemsToUpgrade; }
            set { gemsToUpgrade = value; }
        }

        public long MaxGold
        {
            get { return maxGold; }
            set { maxGold = value; }
        }

        private int levelID;
        private float multiplier;
        private int maxGems;
        private int gemsToUpgrade;
        private long maxGold;
    }
}
