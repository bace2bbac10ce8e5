namespace ClickerCore.Model
{
    /// <summary>
    /// The opponents that hold a building: their starting health, how many there are and whether
    /// they are beaten.
    /// </summary>
    public class Opponents
    {
        public long Health
        {
            get { return health; }
            set { health = value; }
        }

        public int Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        public bool Destroyed
        {
            get { return destroyed; }
            set { destroyed = value; }
        }

        private long health;
        private int quantity;
        private bool destroyed;
    }
}
