/*
 * Holds the merchant's state as public get-set properties, the shape XmlSerializer needs for
 * StorageHelper to save it as XML and load it back.
 */
using System;

namespace ClickerCore.Model
{
    /// <summary>
    /// The merchant's tap bonus, raised by watching ads, and the day's gift schedule.
    /// </summary>
    public class Merchant
    {
        public Skill MerchantTapBonus
        {
            get { return merchantTapBonus; }
            set { merchantTapBonus = value; }
        }

        public DateTime LastGiftTime
        {
            get { return lastGiftTime; }
            set { lastGiftTime = value; }
        }

        public DateTime NextGiftTime
        {
            get { return nextGiftTime; }
            set { nextGiftTime = value; }
        }

        public int TodayGiftCounter
        {
            get { return todayGiftCounter; }
            set { todayGiftCounter = value; }
        }

        /// <summary>
        /// A new player's bonus, made by LoadMerchant, is level 1 of 10 with upgrade cost 0 and
        /// power 1; the two gift times then stay at DateTime.MinValue.
        /// </summary>
        private Skill merchantTapBonus;
        private DateTime lastGiftTime;
        private DateTime nextGiftTime;
        private int todayGiftCounter;
    }
}
