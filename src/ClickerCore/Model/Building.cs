namespace ClickerCore.Model
{
    public enum BuildingTypes
    {
        GENERAL,
        SOLDIERS_RESEARCH,
        GENERAL_RESEARCH,
        ACHIEVEMENTS,
        BLESSED,
        PRESTIGE
    }

    /// <summary>
    /// One stage of the city: whether it is built, its tap and idle skills and the opponents that
    /// hold it.
    /// </summary>
    public class Building
    {
        public BuildingTypes BuildingType
        {
            get { return buildingType; }
            set { buildingType = value; }
        }

        public bool Builded
        {
            get { return builded; }
            set { builded = value; }
        }

        public Skill Tap
        {
            get { return tap; }
            set { tap = value; }
        }

        public Skill Idle
        {
            get { return idle; }
            set { idle = value; }
        }

        public Opponents Opponents
        {
            get { return opponents; }
            set { opponents = value; }
        }

        private BuildingTypes buildingType;
        private bool builded;
        private Skill tap;
        private Skill idle;
        private Opponents opponents;
    }
}
