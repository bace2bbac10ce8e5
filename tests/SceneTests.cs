using System;
using System.Linq;
using ClickerCore;
using ClickerCore.Model;
using Heyzap;
using Soomla;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the game does in its scene, built as the start builds it, with the stand-in engine's
/// frames; every test starts as a new install.
/// </summary>
public class SceneTests
{
    /// <summary>
    /// Order matters: Host.Reset runs before BuildScene so the new scene starts from reset state,
    /// and the controller is looked up only once the scene exists.
    /// </summary>
    public SceneTests()
    {
        Host.Reset();
        Program.BuildScene();
        game = GameObject.FindObjectOfType<GameController>();
    }

    [Fact]
    public void IdleIncomeAddsEachSecondUpToMaxCoins()
    {
        // At 1 coin per second, 2.25 s gives two whole payouts, so Coins is 2 and the idle text
        // reads +1.
        Host.Run(2.25f);
        Assert.Equal(1, GameController.IdlePerSecwBonus);
        Assert.Equal(1, GameController.BestGoldPerTapwBonus());
        Assert.Equal(2, game.Coins);
        Assert.Equal("+1", Get<Text>("IdleText").text);
        Assert.False(Find("MaxCoinsText").activeSelf);
        // 2 + 998 payouts reach exactly the 1000 cap of prestige level 1, which shows
        // MaxCoinsText. Two more seconds add nothing.
        Host.Run(998, 0.25f);
        Assert.Equal(1000, PrestigeController.MaxCoins);
        Assert.Equal(1000, game.Coins);
        Assert.True(Find("MaxCoinsText").activeSelf);
        Host.Run(2, 0.25f);
        Assert.Equal(1000, game.Coins);
    }

    [Fact]
    public void GemsBoughtWithCoinsUpgradePrestige()
    {
        // One gem takes all 1000 coins. With a single gem, the upgrade leaves the level at 1 and
        // the balance at 1.
        Host.Run(1000.25f, 0.25f);
        game.BuyGem();
        Assert.Equal(0, game.Coins);
        Assert.Equal(1, PrestigeController.GetGemsBalance());
        game.BuyGem();
        game.UpgradePrestige();
        Assert.Equal(1, PrestigeController.GetGemsBalance());
        Assert.Equal(1, PrestigeController.CurrentPrestigeLevelNumber);

        // With 3 gems, the upgrade spends all 3 and moves to level 2. It raises the cap to 10000
        // and idle income to 2 per second, and reports the level through Social.
        StoreInventory.GiveItem("currency_gem", 2);
        game.UpgradePrestige();
        Assert.Equal(0, PrestigeController.GetGemsBalance());
        Assert.Equal(2, PrestigeController.CurrentPrestigeLevelNumber);
        Assert.Equal(10000, PrestigeController.MaxCoins);
        Assert.Equal(2, GameController.IdlePerSecwBonus);
        Assert.Equal(new[] { "prestige_level_2" }, Social.Reported);

        // At MAX_PRESTIGE_LEVEL, the upgrade does nothing and spends no gems.
        PrestigeController.Prestige.CurrentLevel = PrestigeController.MAX_PRESTIGE_LEVEL;
        StoreInventory.GiveItem("currency_gem", 100);
        game.UpgradePrestige();
        Assert.Equal(PrestigeController.MAX_PRESTIGE_LEVEL, PrestigeController.Prestige.CurrentLevel);
        Assert.Equal(100, PrestigeController.GetGemsBalance());
    }

    [Fact]
    public void PrestigeMigrationReplacesTheTableOnlyAtLevelOne()
    {
        // Three loads of a stored table whose MaxGold is 5. At level 2 the table is kept. At level
        // 1 with prestige_ver set to 0, it is replaced by the default 1000 and saved. The third
        // load, at level 1 with no reset of prestige_ver, keeps the stored 5.
        Prestige stored = StorageHelper.CreatePrestige();
        stored.Levels.ForEach(level => level.MaxGold = 5);
        stored.CurrentLevel = 2;
        StorageHelper.SavePrestige(stored);
        new PrestigeController();
        Assert.Equal(5, PrestigeController.MaxCoins);

        stored.CurrentLevel = 1;
        StorageHelper.SavePrestige(stored);
        PlayerPrefs.SetInt("prestige_ver", 0);
        new PrestigeController();
        Assert.Equal(1000, PrestigeController.MaxCoins);
        Assert.Equal(1000, StorageHelper.LoadPrestige().Levels[0].MaxGold);

        StorageHelper.SavePrestige(stored);
        new PrestigeController();
        Assert.Equal(5, PrestigeController.MaxCoins);
    }

    [Fact]
    public void MerchantOffersRewardedAdsOnItsTimer()
    {
        // The first day waits 270 s, plus 120 s for each of the first three tries.
        Host.Run(390.5f, 0.25f);
        // At 390.5 s the panel is still hidden; by 395.5 s it shows the tap-bonus offer.
        Assert.False(Find("OfferPanel").activeSelf);
        Host.Run(5, 0.25f);
        Assert.True(Find("OfferPanel").activeSelf);
        Assert.Equal("Watch an ad for +10% tap bonus?", Get<Text>("OfferText").text);
        // Deal plays the rewarded ad and raises MerchantTapBonus to level 2. Afterwards, time
        // scale and audio are running again.
        Click("Deal");
        Assert.Equal(1, HZIncentivizedAd.Shown);
        Assert.Equal(2, MerchantController.Merchant.MerchantTapBonus.Level);
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);

        // At the maximum merchant level the offer becomes 1.5 K coins, and the payout leaves Coins
        // at the 1000 cap.
        MerchantController.UpgradeMerchantToMax();
        Host.Run(390, 0.25f);
        Assert.Equal("Watch an ad for 1.5 K coins?", Get<Text>("OfferText").text);
        Click("Deal");
        Assert.Equal(2, HZIncentivizedAd.Shown);
        Assert.Equal(1000, game.Coins);

        // When the ad fails to show, time scale and audio still come back.
        HZIncentivizedAd.ShowFails = true;
        Host.Run(275.5f, 0.25f);
        Click("Deal");
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);

        // BuyGem empties the coins. With coin_doubler owned, the deal still pays: the shown-ad
        // count stays at 2 and Coins is back at 1000.
        game.BuyGem();
        StoreInventory.GiveItem("coin_doubler", 1);
        Host.Run(270.5f, 0.25f);
        Click("Deal");
        Assert.Equal(2, HZIncentivizedAd.Shown);
        Assert.Equal(1000, game.Coins);
    }

    [Fact]
    public void GiftsComeFiveThenThirtyThenSixtyMinutesApart()
    {
        // After one frame, TodayGiftCounter is 1 and the next gift is set about 5 minutes ahead.
        Host.Run(0.25f);
        Merchant merchant = MerchantController.Merchant;
        Assert.Equal(1, merchant.TodayGiftCounter);
        AssertSoon(5, merchant.NextGiftTime);

        // Making the gift due shows it within 10 s, worth 792 coins here, and pushes the next gift
        // 30 minutes out.
        merchant.NextGiftTime = DateTime.Now;
        Host.Run(10, 0.25f);
        Assert.Equal("792 COINS", Get<Text>("GiftValue").text);
        AssertSoon(30, merchant.NextGiftTime);
        Host.Run(1);
        Click("AcceptGift");
        // 11 coins come from idle income over 0.25 + 10 + 1 s, plus the 792 from the gift.
        Assert.Equal(11 + 792, game.Coins);
        Assert.False(Find("GiftPanel").activeSelf);

        // The third gift of the day sets a 60-minute wait.
        merchant.NextGiftTime = DateTime.Now;
        Host.Run(10, 0.25f);
        AssertSoon(60, merchant.NextGiftTime);

        // A gift that is due when the game resumes from pause gets a 3-minute wait instead.
        merchant.NextGiftTime = DateTime.Now;
        Host.Pause(false);
        AssertSoon(3, merchant.NextGiftTime);
    }

    [Fact]
    public void GiftPanelShowsItsButtonsInTurn()
    {
        GiftPanelView panel = Get<GiftPanelView>("GiftPanel");
        // 1500 prints as 1.5 K. The close button appears after 0.5 s and the accept button after 1
        // s.
        panel.ShowGiftMessage(1500);
        Assert.Equal("1.5 K COINS", panel.valueText.text);
        Assert.True(panel.gameObject.activeSelf);
        Assert.False(panel.closeButton.gameObject.activeSelf);
        Host.Run(0.5f);
        Assert.True(panel.closeButton.gameObject.activeSelf);
        Assert.False(panel.acceptButton.gameObject.activeSelf);
        Host.Run(0.5f);
        Assert.True(panel.acceptButton.gameObject.activeSelf);
        Click("CloseGift");
        Assert.False(panel.gameObject.activeSelf);
    }

    [Fact]
    public void TimeAwayPaysATenthOfIdleIncomeOnce()
    {
        // Pausing schedules exactly one local notification.
        Host.Run(0.25f);
        Host.Pause(true);
        Assert.Single(Get<UM_NotificationController>("Notifications").Scheduled);
        // Moving income_start 30 minutes back makes the resume pay 1800 s × 1 coin ÷ 10 = 180. A
        // second resume without a new pause pays nothing more.
        KeyValueStorage.SetValue("income_start", DateTime.Now.AddMinutes(-30).ToString());
        Host.Pause(false);
        Assert.Equal(30 * 60 / 10, game.Coins);
        Host.Pause(false);
        Assert.Equal(180, game.Coins);

        Host.Pause(true);
        // After one minute away the resume pays nothing, and coins stay at 180.
        KeyValueStorage.SetValue("income_start", DateTime.Now.AddMinutes(-1).ToString());
        Host.Pause(false);
        Assert.Equal(180, game.Coins);
        // Three days, 4320 minutes, pay 3600, which is what 600 minutes give: 36000 s ÷ 10.
        Assert.Equal(600 * 60 / 10, OfflineIncomeHelper.CalculateOfflineIncome(3 * 24 * 60));
    }

    [Fact]
    public void RateUsAsksUntilRated()
    {
        RateUsView view = Get<RateUsView>("RateUs");
        // The rate button starts hidden and Later appears within 1 s. Click fails the test if the
        // button is not yet active.
        view.Show();
        Assert.True(view.gameObject.activeSelf);
        Assert.False(view.rateButton.gameObject.activeSelf);
        Host.Run(1);
        Assert.True(view.laterButton.gameObject.activeSelf);
        Click("Later");
        Assert.False(view.gameObject.activeSelf);

        view.Show();
        Host.Run(1);
        // Rating opens one URL, and from then on Show leaves the view hidden.
        Click("Rate");
        Assert.False(view.gameObject.activeSelf);
        Assert.Single(Application.OpenedURLs);
        view.Show();
        Assert.False(view.gameObject.activeSelf);
    }

    [Fact]
    public void IdleTextRisesThenHidesAfterHalfASecond()
    {
        GameObject idleText = Find("IdleText");
        // 1.25 s in, the first payout's text is partway through its move, at y 20 and scale 0.8.
        // By 1.5 s it is hidden, its position no longer changes, and it stopped short of 40.
        Host.Run(1.25f);
        Assert.True(idleText.activeSelf);
        Assert.Equal(20, idleText.transform.position.y);
        Assert.Equal(0.8f, idleText.transform.localScale.x, 3);
        Host.Run(0.25f);
        Assert.False(idleText.activeSelf);
        float stopped = idleText.transform.position.y;
        Host.Run(0.25f);
        Assert.Equal(stopped, idleText.transform.position.y);
        Assert.True(stopped < 40);
    }

    [Fact]
    public void MaxCoinsTextHidesOneSecondAfterItLastShowed()
    {
        // Reactivating at 0.5 s restarts the one-second timer, so the text is still shown at 1.25
        // s and hidden at 1.5 s.
        GameObject text = Find("MaxCoinsText");
        text.SetActive(true);
        Host.Run(0.5f);
        text.SetActive(false);
        text.SetActive(true);
        Host.Run(0.75f);
        Assert.True(text.activeSelf);
        Host.Run(0.25f);
        Assert.False(text.activeSelf);
    }

    [Fact]
    public void SetNotActiveHidesItsObject()
    {
        GameObject hint = Find("Hint");
        // Calling NotActive hides the object, and so does disabling the component.
        hint.GetComponent<SetNotActive>().NotActive();
        Assert.False(hint.activeSelf);
        hint.SetActive(true);
        hint.GetComponent<SetNotActive>().enabled = false;
        Assert.False(hint.activeSelf);
    }

    [Fact]
    public void FpsOverlayShowsTheRateInColour()
    {
        // A Text under FPS other than FPSVal shows N/A.
        Text other = new GameObject("Other").AddComponent<Text>();
        other.transform.SetParent(Find("FPS").transform);
        // 32 fps gives green text and a gauge 0.32 of the way from red to green. 16 fps gives red
        // text and 8 fps gives yellow. After 128 fps, Min and Max read 8 and 128 and the slider is
        // at 100.
        Host.Run(0.5f, 1 / 32f);
        Assert.Equal("FPS: 32", Get<Text>("FPSVal").text);
        Assert.Equal(Color.green, Get<Text>("FPSVal").color);
        Assert.Equal("N/A", other.text);
        Assert.Equal(Color.Lerp(Color.red, Color.green, 0.32f), Get<Image>("Gauge").color);
        Host.Run(0.5f, 1 / 16f);
        Assert.Equal(Color.red, Get<Text>("FPSVal").color);
        Host.Run(0.5f, 1 / 8f);
        Assert.Equal(Color.yellow, Get<Text>("FPSVal").color);
        Host.Run(0.5f, 1 / 128f);
        Assert.Equal("FPS: 128", Get<Text>("FPSVal").text);
        Assert.Equal("Min: 8", Get<Text>("Min").text);
        Assert.Equal("Max: 128", Get<Text>("Max").text);
        Assert.Equal(100, Get<Slider>("Slider").value);
    }

    [Fact]
    public void FighterWalksInAndPlaysItsTriggers()
    {
        FighterManager fighter = Get<FighterManager>("Fighter");
        Animator animator = Get<Animator>("Fighter");
        GameObject target = new GameObject("Target");
        // After a 90° yaw the target at (1, 0, 1) faces +x. The fighter is placed six units along
        // that facing, at x 7 and z 1. It walks at Speed_f 0.2 and has stopped by 3 s.
        target.transform.position = new Vector3(1, 0, 1);
        target.transform.rotation = Quaternion.Euler(0, 90, 0);
        fighter.PreFightSetup(target.transform);
        Assert.Equal(7, fighter.transform.position.x, 3);
        Assert.Equal(1, fighter.transform.position.z, 3);
        Assert.Equal(0.2f, animator.GetFloat("Speed_f"));
        Host.Run(3);
        Assert.Equal(0, animator.GetFloat("Speed_f"));

        // WonFight sets the Idle trigger, as Idle does. LostFight hides the fighter.
        fighter.Fight();
        fighter.Die();
        fighter.WonFight();
        fighter.Idle();
        Assert.Equal(new[] { "Fight", "Die", "Idle", "Idle" }, animator.Triggers);
        fighter.LostFight();
        Assert.False(fighter.gameObject.activeSelf);
    }

    [Fact]
    public void MascotSpeaksAfterAStageChangeByPriority()
    {
        Text bubble = Get<Text>("Bubble");
        // After a stage change the mascot stays silent at 4.75 s and has spoken a Soldiers line by
        // 5.25 s.
        Host.Run(0.25f);
        game.NextStage();
        Host.Run(4.5f);
        Assert.Equal("", bubble.text);
        Host.Run(0.5f);
        AssertSays(DialogType.Soldiers, bubble);

        // A new line comes every 16 s. The sequence shows the order of precedence: fight state
        // beats live opponents, live opponents beat an unbuilt building, and double-coins state
        // beats a built one.
        Building building = new Building { Opponents = new Opponents() };
        Get<MascottController>("Mascott").Say(building);
        GameController.GameState = GameState.FIGHT;
        Host.Run(16);
        AssertSays(DialogType.Fighting, bubble);
        GameController.GameState = GameState.NORMAL;
        Host.Run(16);
        AssertSays(DialogType.Opponents, bubble);
        building.Opponents.Destroyed = true;
        Host.Run(16);
        AssertSays(DialogType.NotBuilded, bubble);
        building.Builded = true;
        Host.Run(16);
        AssertSays(DialogType.Tappers, bubble);
        GameController.GameState = GameState.DOUBLE_COINS;
        Host.Run(16);
        AssertSays(DialogType.DoubleCoins, bubble);
    }

    static GameObject Find(string name)
    {
        // Objects are found by the names BuildScene gives them.
        return Program.Find(name);
    }

    static T Get<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }

    static void Click(string name)
    {
        // A click on a button that is inactive, or under an inactive parent, fails the test
        // instead of firing.
        Assert.True(Find(name).activeInHierarchy);
        Get<Button>(name).onClick.Invoke();
    }

    static void AssertSoon(int minutes, DateTime time)
    {
        // The time must fall within the 5 seconds before now plus the given minutes, which allows
        // for the time spent running frames.
        Assert.InRange(time, DateTime.Now.AddMinutes(minutes).AddSeconds(-5), DateTime.Now.AddMinutes(minutes));
    }

    static void AssertSays(DialogType dialogType, Text bubble)
    {
        // Draws twenty lines of the type from Say; the check passes if the bubble's text equals
        // any of them.
        DialogsController dialogs = GameObject.FindObjectOfType<DialogsController>();
        Assert.Contains(bubble.text, Enumerable.Range(0, 20).Select(i => dialogs.Say(dialogType)));
    }

    /// <summary>
    /// Set in the constructor from the newly built scene.
    /// </summary>
    private GameController game;
}
