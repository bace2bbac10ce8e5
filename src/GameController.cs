/*
 * Keeps the player's coins and income and links them to the scene's panels, the prestige
 * controller and the merchant. Awake builds fresh buildings, wraps the soldiers and research ones
 * in controllers and starts a one-second idle tick; Start then computes income and pays offline
 * earnings before that first tick. The merchant reaches this class only through static events
 * subscribed in OnEnable and dropped in OnDisable. Every coin gain goes through AddCoins, which
 * caps at PrestigeController.MaxCoins, and income sits in static fields recomputed after a
 * prestige or tap-bonus upgrade.
 */
using System;
using System.Collections.Generic;
using ClickerCore;
using ClickerCore.Model;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Joins the game's parts on the scene's game object: the buildings and prestige, the income they
/// give, the coins, the merchant's offers and gifts, the stages and the time away.
/// </summary>
public class GameController : MonoBehaviour
{
    public GiftPanelView giftPanel;
    public GameObject offerPanel;
    public Text offerText;
    /// <summary>
    /// Must be set before the object is first activated, since Awake reads its position.
    /// </summary>
    public Text idleText;
    public GameObject maxCoinsText;
    public MascottController mascott;

    /// <summary>
    /// Static, so all code shares one mode; each Awake resets it to NORMAL.
    /// </summary>
    public static GameState GameState
    {
        get { return gameState; }
        set { gameState = value; }
    }

    /// <summary>
    /// Soldiers idle power times the research idle multiplier and the prestige multiplier.
    /// </summary>
    public static long IdlePerSecwBonus
    {
        get { return idlePerSecwBonus; }
    }

    /// <summary>
    /// Soldiers tap power times the research tap multiplier, the merchant tap bonus and the
    /// prestige multiplier.
    /// </summary>
    public static long BestGoldPerTapwBonus()
    {
        return bestGoldPerTapwBonus;
    }

    public long Coins
    {
        get { return coins; }
    }

    void Awake()
    {
        gameState = GameState.NORMAL;
        merchantController = GetComponent<MerchantController>();
        prestigeController = new PrestigeController();
        buildings = StorageHelper.CreateBuildings();
        // Indexing by the enum value works because CreateBuildings adds one building per
        // BuildingTypes value in enum order, so SOLDIERS_RESEARCH is index 1 and GENERAL_RESEARCH
        // index 2.
        soldiers = new SoldiersBuildingController(buildings[(int)BuildingTypes.SOLDIERS_RESEARCH]);
        soldiers.SetUpSoldiers();
        research = new GeneralResearchBuildingController(buildings[(int)BuildingTypes.GENERAL_RESEARCH]);
        // Saved so each idle tick can put the text back where it started.
        idleTextPosition = idleText.transform.position;
        // The first tick comes one second of game time after Awake, then one each second; Start
        // has run by then, so the income is already computed.
        InvokeRepeating("GiveIdleIncome", 1, 1);
    }

    void OnEnable()
    {
        // The merchant's events are static, so the handlers are dropped in OnDisable; otherwise a
        // disabled controller would still get gifts and offers.
        MerchantController.OnGiveGift += ShowGift;
        MerchantController.OnEarnGoldAd += ShowEarnGoldOffer;
        MerchantController.OnTapBonusAd += ShowTapBonusOffer;
        MerchantController.OnGiveEarnedGold += AddCoins;
        MerchantController.OnUpgradedTapBonus += UpgradedTapBonus;
    }

    void OnDisable()
    {
        MerchantController.OnGiveGift -= ShowGift;
        MerchantController.OnEarnGoldAd -= ShowEarnGoldOffer;
        MerchantController.OnTapBonusAd -= ShowTapBonusOffer;
        MerchantController.OnGiveEarnedGold -= AddCoins;
        MerchantController.OnUpgradedTapBonus -= UpgradedTapBonus;
    }

    void Start()
    {
        // Must run before the first idle tick adds idlePerSecwBonus.
        CalculateIncome();
        OfflineIncomeHelper.EnableLocalNotification();
        AddCoins(OfflineIncomeHelper.GetOfflineIncome());
        mascott.MoveIn();
        // stage starts at 0, the GENERAL building.
        mascott.Say(buildings[stage]);
    }

    void OnApplicationPause(bool paused)
    {
        // Resuming pays what was earned while away; pausing only marks the start of that time and
        // may schedule a notification.
        if (!paused)
        {
            AddCoins(OfflineIncomeHelper.GetOfflineIncome());
            return;
        }
        OfflineIncomeHelper.StartOfflineIncome();
        if (OfflineIncomeHelper.LocalNotificationEnabled())
            OfflineIncomeHelper.SetUpNotification();
    }

    public void AcceptGift()
    {
        giftPanel.HidePanel();
        // Pays the amount kept by the last ShowGift.
        AddCoins(giftCoins);
    }

    public void AcceptOffer()
    {
        offerPanel.SetActive(false);
        // No coins are added here; they come back through the merchant's events, such as
        // OnGiveEarnedGold, which calls AddCoins.
        merchantController.DisplayAd();
    }

    public void CloseOffer()
    {
        offerPanel.SetActive(false);
    }

    /// <summary>
    /// A gem costs GetGemCost coins and can be bought only while the gem stack is short.
    /// </summary>
    public void BuyGem()
    {
        // A gem needs room in the stack and at least GetGemCost coins; the coins are taken before
        // PrestigeController.BuyGem runs.
        if (!prestigeController.CanBuyGems() || coins < prestigeController.GetGemCost())
            return;
        coins -= prestigeController.GetGemCost();
        prestigeController.BuyGem();
    }

    public void UpgradePrestige()
    {
        if (!prestigeController.CanUpgradePrestige())
            return;
        prestigeController.UpgradePrestige();
        // CalculateIncome reads the static PrestigeMultiplier, so income is recomputed right after
        // the level changes.
        CalculateIncome();
    }

    public void NextStage()
    {
        // stage stays within 0 to buildings.Count - 1, that is 0 to 5 with six building types;
        // past either end the call does nothing.
        if (stage == buildings.Count - 1)
            return;
        stage++;
        mascott.NextStage(buildings[stage]);
    }

    public void PreviousStage()
    {
        if (stage == 0)
            return;
        stage--;
        mascott.PreviousStage(buildings[stage]);
    }

    void CalculateIncome()
    {
        // Each product is truncated by the cast to long: 3 × 1.1 × 1 = 3.3 gives 3 coins a second.
        idlePerSecwBonus = (long)(soldiers.SoldiersIdlePower * research.BonusIdleMultiplier * PrestigeController.PrestigeMultiplier);
        bestGoldPerTapwBonus = (long)(soldiers.SoldiersTapPower * research.BonusTapMultiplier *
            MerchantController.Merchant.MerchantTapBonus.CalculateCurrentLevelMultiplier() * PrestigeController.PrestigeMultiplier);
    }

    /// <summary>
    /// The coins never pass MaxCoins; reaching it shows the max-coins text.
    /// </summary>
    void AddCoins(long amount)
    {
        // Example: with 990 coins, 25 more and a cap of 1000, coins become 1000 and the max-coins
        // text is shown.
        coins = Math.Min(coins + amount, PrestigeController.MaxCoins);
        if (coins == PrestigeController.MaxCoins)
            maxCoinsText.SetActive(true);
    }

    void GiveIdleIncome()
    {
        AddCoins(idlePerSecwBonus);
        // Shows the whole tick, idlePerSecwBonus, even when the cap took less.
        idleText.text = "+" + idlePerSecwBonus.ToShortString();
        idleText.transform.position = idleTextPosition;
        idleText.gameObject.SetActive(true);
    }

    void ShowGift(long gold)
    {
        // Kept for AcceptGift, which pays it when the player accepts.
        giftCoins = gold;
        giftPanel.ShowGiftMessage(gold);
    }

    void ShowEarnGoldOffer(long gold)
    {
        ShowOffer("Watch an ad for " + gold.ToShortString() + " coins?");
    }

    void ShowTapBonusOffer(int increaseMultiplier)
    {
        // The value reads as a percentage: 10 shows as +10% tap bonus.
        ShowOffer("Watch an ad for +" + increaseMultiplier + "% tap bonus?");
    }

    void ShowOffer(string text)
    {
        offerText.text = text;
        offerPanel.SetActive(true);
    }

    void UpgradedTapBonus(int increaseMultiplier)
    {
        // The tap bonus level enters bestGoldPerTapwBonus through CalculateCurrentLevelMultiplier;
        // the argument is not used.
        CalculateIncome();
    }

    private static GameState gameState;
    /// <summary>
    /// Overwritten by each CalculateIncome, so these hold the last computed income for every
    /// reader.
    /// </summary>
    private static long idlePerSecwBonus;
    private static long bestGoldPerTapwBonus;
    private long coins;
    private long giftCoins;
    private int stage;
    private Vector3 idleTextPosition;
    private List<Building> buildings;
    private MerchantController merchantController;
    private PrestigeController prestigeController;
    private SoldiersBuildingController soldiers;
    private GeneralResearchBuildingController research;
}
