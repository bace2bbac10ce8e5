/*
 * Keeps the player's prestige level in static state that the constructor loads, so the static
 * members hold nothing until an instance exists. Gems live in the Soomla store inventory and are
 * bought one at a time while the balance is below the current level's MaxGems. Once the balance
 * reaches that amount, UpgradePrestige spends GemsToUpgrade, raises the level, saves it and
 * refreshes the cached level number and gem price.
 */
using System.Linq;
using ClickerCore.Model;
using UnityEngine;
using Soomla.Store;

namespace ClickerCore
{
    public class PrestigeController
    {
        public PrestigeController()
        {
            prestige = StorageHelper.LoadPrestige();
            SetUpPrestige();
        }

        public static Prestige Prestige
        {
            get { return prestige; }
        }

        public static int CurrentPrestigeLevelNumber
        {
            get { return currentPrestigeLevelNumber; }
        }

        public PrestigeLevel CurrentPrestigeLevel
        {
            get { return GetCurrentPrestigeLevel(); }
        }

        public static float PrestigeMultiplier
        {
            get { return GetCurrentPrestigeLevel().Multiplier; }
        }
        public static float NextPrestigeMultiplier
        {
            get { return GetNextPrestigeLevel().Multiplier; }
        }

        public static long MaxCoins
        {
            get { return maxCoins; }
        }

        public const int MAX_PRESTIGE_LEVEL = 16;

        public void UpgradePrestige()
        {
            // Level 16 is the last; at that level the call does nothing and spends no gems.
            if (prestige.CurrentLevel == MAX_PRESTIGE_LEVEL)
                return;

            // The cost is read before the increment, so it is the price listed on the level being
            // left.
            TakeGem(GetUpgradeGemCost());
            Prestige.CurrentLevel++;

            StorageHelper.SavePrestige(prestige);
            SetUpPrestige();
            SocialHelper.UnlockPrestigeAchievement(prestige.CurrentLevel);
        }

        public bool CanBuyGems()
        {
            // CanBuyGems and CanUpgradePrestige are exact opposites: below MaxGems one may buy,
            // and at or above it one may upgrade.
            if (GetGemsBalance() >= GetCurrentPrestigeLevel().MaxGems)
                return false;
            return true;
        }

        public bool CanUpgradePrestige()
        {
            if (GetGemsBalance() < GetCurrentPrestigeLevel().MaxGems)
                return false;
            return true;
        }

        public static int GetUpgradeGemCost()
        {
            return GetCurrentPrestigeLevel().GemsToUpgrade;
        }

        /// <summary>
        /// Each gem costs the current level's MaxGold, which SetUpPrestige caches in maxCoins.
        /// </summary>
        public long GetGemCost()
        {
            return maxCoins;
        }

        public void BuyGem()
        {
            GiveGem(1);
            StorageHelper.SavePrestige(prestige);
        }


        public static int GetGemsBalance()
        {
            return StoreInventory.GetItemBalance("currency_gem");
        }

        public void GiveGem(int amount)
        {
            StoreInventory.GiveItem("currency_gem", amount);
        }

        public void TakeGem(int amount)
        {
            StoreInventory.TakeItem("currency_gem", amount);
        }


        private static PrestigeLevel GetCurrentPrestigeLevel()
        {
            // Levels are matched by LevelID, not by list position; FirstOrDefault gives null if no
            // level has that ID.
            return prestige.Levels.FirstOrDefault(l => l.LevelID == prestige.CurrentLevel);
        }

        public static PrestigeLevel GetNextPrestigeLevel()
        {
            return prestige.Levels.FirstOrDefault(l => l.LevelID == prestige.CurrentLevel + 1);
        }

        private void SetUpPrestige()
        {
            // Runs once per install: a player still on level 1 gets a freshly created level table,
            // and setting prestige_ver to 3 stops this running again. Higher levels keep their
            // stored table.
            if (PlayerPrefs.GetInt("prestige_ver") != 3)
            {
                if (prestige.CurrentLevel == 1)
                {
                    prestige.UpdatePrestige(StorageHelper.CreatePrestige().Levels);
                    StorageHelper.SavePrestige(prestige);
                }
                PlayerPrefs.SetInt("prestige_ver", 3);
            }

            currentPrestigeLevelNumber = prestige.CurrentLevel;
            maxCoins = GetCurrentPrestigeLevel().MaxGold;
        }

        private static int currentPrestigeLevelNumber;
        private static Prestige prestige;
        private static long maxCoins;
    }
}
