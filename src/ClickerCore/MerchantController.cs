/*
 * Drives rewarded ads and timed gold gifts through the Heyzap and Soomla APIs, and reports to
 * other code only through static events. Update calls ShowAd once game time passes nextAdTime, and
 * ShowAd raises a tap-bonus or gold offer. The reward is granted later, either in DisplayAd when a
 * coin_doubler item is held, or in the ad listener when Heyzap reports a completed ad. Gifts
 * follow the system clock: SetUpGift runs on start and on resume, schedules the next gift and
 * polls for it every 10 seconds.
 */
using System;
using ClickerCore.Model;
using UnityEngine;
using Soomla.Store;
using Heyzap;

namespace ClickerCore
{
    public class MerchantController : MonoBehaviour
    {
        public delegate void ShowEarnGoldAd(long gold);

        public delegate void ShowTapBonusAd(int increaseMultiplier);

        public delegate void GiveEarnedGold(long gold);

        public delegate void UpgradedTapBonus(int increaseMultiplier);

        public delegate void GiveGift(long gold);

        public delegate void GiftCounter(int minutes);

        public static event ShowEarnGoldAd OnEarnGoldAd;
        public static event ShowTapBonusAd OnTapBonusAd;
        public static event GiveEarnedGold OnGiveEarnedGold;
        public static event UpgradedTapBonus OnUpgradedTapBonus;
        public static event GiveGift OnGiveGift;
        public static event GiftCounter OnGiftCounter;

        public static Merchant Merchant
        {
            get { return merchant; }
        }

        public static void UpgradeMerchantToMax()
        {
            merchant.MerchantTapBonus.Level = merchant.MerchantTapBonus.MaxLevel;
            StorageHelper.SaveMerchant(merchant);
        }

        /// <summary>
        /// Registers the listener with Heyzap before any ad can be shown, so completion results
        /// reach the reward code.
        /// </summary>
        private void Awake()
        {
            merchant = StorageHelper.LoadMerchant();
            HZIncentivizedAd.SetDisplayListener(listener);
        }

        private void OnEnable()
        {
            SetupDelegates();
            HeyzapAds.Start(heyzapPublisherID, HeyzapAds.FLAG_NO_OPTIONS);
        }

        private void OnDisable()
        {
        }

        /// <summary>
        /// Runs only on resume (pauseStatus false), so ad and gift timing is rebuilt after time
        /// spent in the background.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
            if (!pauseStatus)
                StartAndRestart();
        }

        private void StartAndRestart()
        {
            // When SoomlaStart.DaysOfPlay() returns 0, the gap between ads widens from 195 to 270
            // seconds.
            if (SoomlaStart.DaysOfPlay() == 0)
                adsIntervalTime = adsIntervalTimeFirstDay;
            SetUpNextAdTime();
            SetUpGift();
        }

        private void SetupDelegates()
        {
        }

        private void Start()
        {
            StartAndRestart();
        }

        private void Update()
        {
            // Time.time is scaled game time, so it stands still while an ad holds timeScale at 0.
            if (nextAdTime < Time.time)
                ShowAd();
        }

        public bool CanShowAd()
        {
            if (StoreInventory.GetItemBalance("coin_doubler") > 0)
                return true;

            if (HZIncentivizedAd.IsAvailable())
                return true;
            // Requests an ad to load, so that a later check can find one after PostponeAd's
            // 4.5-second delay.
            HZIncentivizedAd.Fetch();
            return false;
        }

        public void DisplayAd()
        {
            // With a coin_doubler item the pending offer is rewarded at once, using the type and
            // gold stored by ShowEarnGold_Ad or ShowTapBonus_Ad.
            if (StoreInventory.GetItemBalance("coin_doubler") > 0)
            {
                if (currentAdType == AdType.Earn)
                    ActionOnGiveEarnedGold(currentEarnGold);
                else if (currentAdType == AdType.Tap)
                {
                    SkillHelper.Upgrade(merchant.MerchantTapBonus);
                    StorageHelper.SaveMerchant(merchant);
                    ActionOnUpgradedTapBonus(CalculateTapBonusPerAd());
                }
            }
            else
            {
                if (HZIncentivizedAd.IsAvailable())
                {
                    // Pauses the game and sound while the ad plays. A complete or incomplete result,
                    // a failure to show or the ad's hiding resets timeScale to 1.
                    Time.timeScale = 0;
                    AudioManager.instance.Mute(true);
                    HZIncentivizedAd.Show();
                }
            }
        }

        public void PostponeAd()
        {
            nextAdTime = Time.time + postponeAdTime;
        }

        /// <summary>
        /// The listener is a field initializer, and C# does not let a field initializer touch
        /// instance members, so the ad type, earned gold and merchant it uses are static. Only the
        /// complete result grants the reward and fetches the next ad; all four handled results
        /// restore time and sound.
        /// </summary>
        private Heyzap.HZIncentivizedAd.AdDisplayListener listener = (adState, adTag) =>
        {
            if (adState.Equals("incentivized_result_complete"))
            {
                if (currentAdType == AdType.Earn)
                    ActionOnGiveEarnedGold(currentEarnGold);
                else if (currentAdType == AdType.Tap)
                {
                    SkillHelper.Upgrade(merchant.MerchantTapBonus);
                    StorageHelper.SaveMerchant(merchant);
                    ActionOnUpgradedTapBonus(CalculateTapBonusPerAd());
                }
                HZIncentivizedAd.Fetch();
                Time.timeScale = 1;
                AudioManager.instance.Mute(false);
            }

            if (adState.Equals("incentivized_result_incomplete") || adState.Equals("failed") || adState.Equals("hide"))
            {
                Time.timeScale = 1;
                AudioManager.instance.Mute(false);
            }
        };
        private enum AdType
        {
            Earn,
            Tap
        };

        /// <summary>
        /// PowerMultiplier 1.2, idle 50 per second and best tap 10 give 1.2 × 170 × (50 + 70) =
        /// 24480 gold; the cast truncates any fraction.
        /// </summary>
        private long CalculateGoldPerAd()
        {
            return
                (long)
                    (merchant.MerchantTapBonus.PowerMultiplier*170*
                     (GameController.IdlePerSecwBonus + 7*GameController.BestGoldPerTapwBonus()));
        }

        /// <summary>
        /// Same formula as an ad with 90 in place of 170, so the same numbers give 12960 gold.
        /// </summary>
        private long CalculateGoldPerGift()
        {
            return
                (long)
                    (merchant.MerchantTapBonus.PowerMultiplier*90*
                     (GameController.IdlePerSecwBonus + 7*GameController.BestGoldPerTapwBonus()));
        }

        /// <summary>
        /// Turns the next level's multiplier growth into a whole percent: a growth of 1.125 gives
        /// 112.
        /// </summary>
        private static int CalculateTapBonusPerAd()
        {
            return (int) (100*merchant.MerchantTapBonus.CalculateNextLevelMultiplierGrowth());
        }

        private void ShowAd()
        {
            // Counts every attempt in PlayerPrefs, postponed ones included; SetUpNextAdTime reads
            // this count.
            PlayerPrefs.SetInt("ads_count", PlayerPrefs.GetInt("ads_count") + 1);

            if (CanShowAd())
            {
                // While the tap bonus can still level up the offer type is random, and at max
                // level only gold is offered. The next ad time is set before the offer is raised.
                if (merchant.MerchantTapBonus.Level < merchant.MerchantTapBonus.MaxLevel)
                {
                    SetUpNextAdTime();
                    ShowRandomTypeAd();
                    return;
                }
                SetUpNextAdTime();
                ShowEarnGold_Ad();
            }
            else
                PostponeAd();
        }

        private void ShowRandomTypeAd()
        {
            // Values below 1 pick the tap bonus, so each type has about even odds.
            float randomAdType = UnityEngine.Random.Range(0f, 2f);
            if (randomAdType < 1)
            {
                ShowTapBonus_Ad();
            }
            else
            {
                ShowEarnGold_Ad();
            }
        }

        private void SetUpNextAdTime()
        {
            // The first three attempts wait an extra 120 seconds: on the first day with a count of
            // 0, the next ad comes 270 + 120 = 390 seconds later.
            if (PlayerPrefs.GetInt("ads_count") < 3)
            {
                nextAdTime = Time.time + adsIntervalTime + 120;
            }
            else
            {
                nextAdTime = Time.time + adsIntervalTime;
            }
        }

        private void SetUpGift()
        {
            // On a new calendar day the counter resets and the first gift is scheduled. A gift
            // that fell due while the app was away is pushed to 3 minutes from now instead of
            // paying at once.
            if (merchant.LastGiftTime.Date != System.DateTime.Now.Date)
            {
                merchant.LastGiftTime = System.DateTime.Now;
                merchant.TodayGiftCounter = 0;
                SetUpNextGift();
                StorageHelper.SaveMerchant(merchant);
            }
            else if (merchant.NextGiftTime <= System.DateTime.Now)
            {
                PostponeGift(3);
            }
            CheckForGift();
            // Cancelling first keeps repeated starts and resumes from stacking several 10-second
            // polls.
            CancelInvoke("CheckForGift");
            InvokeRepeating("CheckForGift", 0, 10);
        }

        private void SetUpNextGift()
        {
            // A day's gifts come 5, then 30, then 60 minutes apart, and the counter rises with
            // each call.
            if (merchant.TodayGiftCounter == 0)
            {
                merchant.NextGiftTime = System.DateTime.Now.AddMinutes(5f);
            }
            else if (merchant.TodayGiftCounter == 1)
            {
                merchant.NextGiftTime = System.DateTime.Now.AddMinutes(30f);
            }
            else
            {
                merchant.NextGiftTime = System.DateTime.Now.AddMinutes(60f);
            }
            merchant.TodayGiftCounter++;
            StorageHelper.SaveMerchant(merchant);
        }

        private void CheckForGift()
        {
            // A due gift is paid and the next one scheduled, then listeners get the minutes left;
            // the +1 rounds up, so 4.2 minutes left shows 5.
            if (merchant.NextGiftTime < System.DateTime.Now)
            {
                OnGiveGift.Invoke(CalculateGoldPerGift());
                SetUpNextGift();

                if (OnGiftCounter != null)
                    OnGiftCounter((int)((merchant.NextGiftTime - System.DateTime.Now).TotalMinutes + 1));
            }
            else if (OnGiftCounter != null)
                OnGiftCounter((int)((merchant.NextGiftTime - System.DateTime.Now).TotalMinutes + 1));
        }

        private void PostponeGift(int min)
        {
            merchant.NextGiftTime = System.DateTime.Now.AddMinutes(min);
            StorageHelper.SaveMerchant(merchant);
        }

        /// <summary>
        /// Pays a gift's gold after 2 seconds; Invoke finds GiftPostpone by name, so renaming that
        /// method breaks this call.
        /// </summary>
        public void PostPoneGift()
        {
            Invoke("GiftPostpone", postponeGiftTime);
        }

        private void GiftPostpone()
        {
            OnGiveGift.Invoke(CalculateGoldPerGift());
        }

        private void ShowEarnGold_Ad()
        {
            // Stores the offer's type and gold, so the later reward pays what was shown.
            currentAdType = AdType.Earn;
            currentEarnGold = CalculateGoldPerAd();
            ActionOnEarnGoldAd(currentEarnGold);
        }

        private void ShowTapBonus_Ad()
        {
            currentAdType = AdType.Tap;
            ActionOnTapBonusAd(CalculateTapBonusPerAd());
        }

        private void ActionOnEarnGoldAd(long gold)
        {
            OnEarnGoldAd(gold);
        }

        private void ActionOnTapBonusAd(int increaseMultiplier)
        {
            OnTapBonusAd(increaseMultiplier);
        }

        private static void ActionOnGiveEarnedGold(long gold)
        {
            OnGiveEarnedGold(gold);
        }

        private static void ActionOnUpgradedTapBonus(int increaseMultiplier)
        {
            OnUpgradedTapBonus(increaseMultiplier);
        }

        private void ActionOnGiveGift(long gold)
        {
            OnGiveGift(gold);
        }

        private void ActionOnGiftCounter(int minutes)
        {
            OnGiftCounter(minutes);
        }


        /// <summary>
        /// Static because the ad listener reads them; currentAdType keeps the last offer until a
        /// new one replaces it.
        /// </summary>
        private static AdType currentAdType;
        private static Merchant merchant;
        private float nextAdTime;
        private string advertisementID = "YOUR_ADVERTISEMENT_ID";
        private string heyzapPublisherID = "YOUR_HEYZAP_PUBLISHER_ID";
        private float adsIntervalTime = 195.0f;
        private float adsIntervalTimeFirstDay = 270.0f;

        private float postponeAdTime = 4.5f;
        private float postponeGiftTime = 2f;

        private static long currentEarnGold=0;
    }
}
