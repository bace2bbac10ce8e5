using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using ClickerCore.Model;
using UnityEngine;

namespace ClickerCore
{
    /// <summary>
    /// Saves the merchant and prestige as XML in PlayerPrefs strings and creates the default data
    /// for a new player.
    /// </summary>
    public static class StorageHelper
    {
        public static Merchant LoadMerchant()
        {
            return Load<Merchant>(merchantKey) ?? new Merchant { MerchantTapBonus = CreateSkill(1, 10, 0, 1) };
        }

        public static void SaveMerchant(Merchant merchant)
        {
            Save(merchantKey, merchant);
        }

        public static Prestige LoadPrestige()
        {
            return Load<Prestige>(prestigeKey) ?? CreatePrestige();
        }

        public static void SavePrestige(Prestige prestige)
        {
            Save(prestigeKey, prestige);
        }

        /// <summary>
        /// Level 1 of 16 levels. Each level multiplies income by its number, holds two more gems
        /// than its number and ten times the coins of the level below: 1000 at level 1, 10^18 at 16.
        /// </summary>
        public static Prestige CreatePrestige()
        {
            List<PrestigeLevel> levels = new List<PrestigeLevel>();
            long maxGold = 1000;
            for (int level = 1; level <= PrestigeController.MAX_PRESTIGE_LEVEL; level++, maxGold *= 10)
            {
                levels.Add(new PrestigeLevel
                {
                    LevelID = level,
                    Multiplier = level,
                    MaxGems = level + 2,
                    GemsToUpgrade = level + 2,
                    MaxGold = maxGold
                });
            }
            return new Prestige { CurrentLevel = 1, Levels = levels };
        }

        /// <summary>
        /// One building of each type, in stage order. Only the soldiers building is built, and its
        /// opponents beaten. Research power is a percentage, so it starts at 110.
        /// </summary>
        public static List<Building> CreateBuildings()
        {
            List<Building> buildings = new List<Building>();
            foreach (BuildingTypes type in Enum.GetValues(typeof(BuildingTypes)))
            {
                int stage = (int)type + 1;
                bool builded = type == BuildingTypes.SOLDIERS_RESEARCH;
                long basePower = type == BuildingTypes.GENERAL_RESEARCH ? 110 : 1;
                buildings.Add(new Building
                {
                    BuildingType = type,
                    Builded = builded,
                    Tap = CreateSkill(builded ? 1 : 0, 100, 10 * stage, basePower),
                    Idle = CreateSkill(builded ? 1 : 0, 100, 15 * stage, basePower),
                    Opponents = new Opponents { Health = 1000 * stage, Quantity = 5 * stage, Destroyed = builded }
                });
            }
            return buildings;
        }

        private static Skill CreateSkill(int level, int maxLevel, long baseUpgradeCost, long basePower)
        {
            return new Skill
            {
                Level = level,
                MaxLevel = maxLevel,
                BaseUpgradeCost = baseUpgradeCost,
                UpgradeCostMultiplier = 1.15,
                BasePower = basePower,
                PowerMultiplier = 1.1
            };
        }

        private static T Load<T>(string key) where T : class
        {
            string xml = PlayerPrefs.GetString(key);
            if (string.IsNullOrEmpty(xml))
                return null;
            return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));
        }

        private static void Save<T>(string key, T value)
        {
            StringWriter writer = new StringWriter();
            new XmlSerializer(typeof(T)).Serialize(writer, value);
            PlayerPrefs.SetString(key, writer.ToString());
        }

        private const string merchantKey = "merchant";
        private const string prestigeKey = "prestige";
    }
}
