// The start: plays Unity's part for the game's scripts and no more. It builds the scene in code,
// wires the buttons as a scene would, then runs frames and takes typed commands (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Runs until quit or the end of input; each line runs at most one command and is followed by a
    /// print of the scene, so an unknown command prints the help and then the scene.
    /// </summary>
    public static void Main()
    {
        // Activating the scene at the end of BuildScene runs each Awake and OnEnable, but Start
        // waits for the first frame, so the first print comes before any offline income or mascot
        // line.
        BuildScene();
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Three empty words are appended so words[1] and words[2] exist even for a one-word
            // command such as pause.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Concat(new[] { "", "", "" }).ToArray();
            GameObject target = Find(words[1]);
            float seconds;
            if (words[0] == "quit")
                return;
            // The invariant culture makes 0.5 mean half a second on any locale; Host.Run steps
            // 1/32 s frames, so wait 0.5 runs 16 frames and wait 1 runs 32, reaching the first
            // idle tick at one second.
            if (words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                Host.Run(seconds);
            else if (words[0] == "click" && target != null && target.activeInHierarchy && target.GetComponent<Button>() != null)
                target.GetComponent<Button>().onClick.Invoke();
            else if (words[0] == "send" && target != null)
                Send(target, words[2]);
            else if (words[0] == "pause" || words[0] == "resume")
                Host.Pause(words[0] == "pause");
            else
                Console.WriteLine("Commands: wait SECONDS, click NAME (an active button), send NAME METHOD, pause, resume, quit");
            Print();
        }
    }

    /// <summary>
    /// The scene as Unity would load it: every object is built and wired under an inactive root,
    /// which is then activated, so each Awake sees its fields set.
    /// </summary>
    public static void BuildScene()
    {
        GameObject scene = new GameObject("Scene");
        scene.SetActive(false);

        GameObject game = Add("Game", scene, true);
        GameController gameController = game.AddComponent<GameController>();
        game.AddComponent<ClickerCore.MerchantController>();
        game.AddComponent<AudioManager>();

        GameObject mascott = Add("Mascott", scene, true);
        mascott.AddComponent<MascottManager>().bubble = AddText("Bubble", mascott, "", true);
        mascott.AddComponent<DialogsController>();
        // GameController.Start calls MoveIn and Say on this, so it must be set before the first
        // frame.
        gameController.mascott = mascott.AddComponent<MascottController>();

        // Starts hidden, so GiftPanelView's Awake waits until the panel is first shown, while its
        // fields are set now.
        GameObject gift = Add("GiftPanel", scene, false);
        GiftPanelView giftPanel = gift.AddComponent<GiftPanelView>();
        giftPanel.valueText = AddText("GiftValue", gift, "", true);
        giftPanel.acceptButton = AddButton("AcceptGift", gift, gameController.AcceptGift);
        giftPanel.closeButton = AddButton("CloseGift", gift, giftPanel.HidePanel);
        gameController.giftPanel = giftPanel;

        gameController.offerPanel = Add("OfferPanel", scene, false);
        gameController.offerText = AddText("OfferText", gameController.offerPanel, "", true);
        AddButton("Deal", gameController.offerPanel, gameController.AcceptOffer);
        AddButton("CloseOffer", gameController.offerPanel, gameController.CloseOffer);

        GameObject rateUs = Add("RateUs", scene, false);
        RateUsView rateUsView = rateUs.AddComponent<RateUsView>();
        rateUsView.laterButton = AddButton("Later", rateUs, rateUsView.Close);
        rateUsView.rateButton = AddButton("Rate", rateUs, rateUsView.Rate);

        gameController.idleText = AddText("IdleText", scene, "", false);
        gameController.idleText.gameObject.AddComponent<IdleTextTween>();
        gameController.maxCoinsText = AddText("MaxCoinsText", scene, "MAX COINS", false).gameObject;
        gameController.maxCoinsText.AddComponent<MaxCoinsTextDisable>();

        GameObject fps = Add("FPS", scene, true);
        fps.AddComponent<FPS>();
        foreach (string name in new[] { "FPSVal", "Min", "Max", "All" })
            AddText(name, fps, "", true);
        Add("Slider", fps, true).AddComponent<Slider>();
        Add("Gauge", fps, true).AddComponent<Image>();

        GameObject fighter = Add("Fighter", scene, true);
        fighter.AddComponent<Animator>();
        fighter.AddComponent<FighterManager>();
        AddText("Hint", scene, "Tap to earn coins", true).gameObject.AddComponent<SetNotActive>();
        Add("Notifications", scene, true).AddComponent<UM_NotificationController>();

        // Activation walks the tree depth-first in the order objects were added, giving each
        // behaviour Awake and then OnEnable before the next one: GameController subscribes to the
        // merchant's events before MerchantController wakes, and behaviours under hidden panels
        // wait until those are shown.
        scene.SetActive(true);
    }

    public static GameObject Find(string name)
    {
        // Includes inactive objects, so hidden panels are found; if names repeat, the first one
        // created wins.
        return Resources.FindObjectsOfTypeAll(typeof(GameObject)).Cast<GameObject>().FirstOrDefault(g => g.name == name);
    }

    /// <summary>
    /// Calls a public method without arguments on the object's components, as SendMessage would.
    /// </summary>
    static void Send(GameObject target, string method)
    {
        bool sent = false;
        foreach (Component component in target.GetComponents<Component>())
        {
            // GetMethod without binding flags finds only public methods, and Type.EmptyTypes picks
            // the parameterless overload: send Game BuyGem calls GameController.BuyGem, while the
            // private GiveIdleIncome is not found.
            MethodInfo info = component.GetType().GetMethod(method, Type.EmptyTypes);
            if (info == null)
                continue;
            info.Invoke(component, null);
            sent = true;
        }
        if (!sent)
            Console.WriteLine("No public method " + method + " on " + target.name);
    }

    static void Print()
    {
        // Lists each active GameObject in creation order, adding the text of its Text component,
        // then the coins of the first active GameController.
        Console.WriteLine(string.Join(" ", Resources.FindObjectsOfTypeAll(typeof(GameObject)).Cast<GameObject>()
            .Where(g => g.activeInHierarchy)
            .Select(g => g.GetComponent<Text>() == null ? "[" + g.name + "]" : "[" + g.name + ": " + g.GetComponent<Text>().text + "]"))
            + " coins: " + GameObject.FindObjectOfType<GameController>().Coins);
    }

    static GameObject Add(string name, GameObject parent, bool active)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(active);
        gameObject.transform.SetParent(parent.transform);
        return gameObject;
    }

    static Text AddText(string name, GameObject parent, string text, bool active)
    {
        Text component = Add(name, parent, active).AddComponent<Text>();
        component.text = text;
        return component;
    }

    static Button AddButton(string name, GameObject parent, UnityAction onClick)
    {
        Button button = Add(name, parent, true).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }
}
