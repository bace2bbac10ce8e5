/*
 * Wraps an Opponents model so that a fight can lower a working Health while the model keeps the
 * starting value. ResetHealth copies that value back, and DestroyOpponents marks the model itself
 * as destroyed.
 */
using ClickerCore.Model;

namespace ClickerCore
{
    public class OpponentsController
    {
        public OpponentsController(Opponents opponents)
        {
            SetUpOpponents(opponents);
        }

        public long Health
        {
            get;
            set;
        }

        public long StartingHealth
        {
            get { return Opponents.Health; }
        }

        public bool Destroyed
        {
            get { return Opponents.Destroyed; }
        }

        public int Quantity
        {
            get { return Opponents.Quantity; }
        }

        /// <summary>
        /// Only the working value changes; the model's health is never written here.
        /// </summary>
        public void ResetHealth()
        {
            Health = Opponents.Health;
        }

        public void DestroyOpponents()
        {
            Opponents.Destroyed = true;
        }

        private void SetUpOpponents(Opponents opponents)
        {
            Opponents = opponents;
            Health = opponents.Health;
        }

        private Opponents Opponents;
    }
}
