/*
 * The engine's part: builds the game's scene and prefabs as the editor's scene file would hold
 * them (names, tags, components, inspector fields and saved button listeners). UI positions are
 * screen pixels of a 640 x 960 portrait screen; world positions are units of the main camera.
 */
using System.Collections.Generic;
using System.Globalization;
using RaldaNo.Advertisment.UnityAds.Components;
using RaldaNo.Billing.Components;
using RaldaNo.Feedback.Components;
using RaldaNo.GameCenter.Components;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    public static void Load()
    {
        // Both the current and the default thread culture are set, so number text such as the
        // diamond pack values is formatted the same way on every machine.
        CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("en-US");
        Host.Load(Build);
    }

    static void Build()
    {
        // The camera sits at z -10, so world objects built at z 0 lie in front of it.
        GameObject camera = Make("Main Camera", null, new Vector3(0, 0, -10));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        GameObject managerObject = Make("WICGameManager");
        WICGameManager manager = managerObject.AddComponent<WICGameManager>();
        Make("GameCenterManager").AddComponent<GameCenterManager>();
        FeedbackManager feedback = Make("FeedbackManager").AddComponent<FeedbackManager>();
        feedback.to = "feedback@example.com";
        feedback.subject = "Feedback.Subject";
        feedback.body = "Feedback.Body";
        Make("UnityAdsManager").AddComponent<UnityAdsManager>();
        Make("PaymentManager").AddComponent<PaymentManager>();

        // World: gears, conveyor, exit barrier, money labels
        GameObject tooth = Host.Prefab(Make("Tooth"));
        // A single tooth prefab is shared by both gears and also stored in manager.tooth10Prefab.
        tooth.AddComponent<CTooth>();
        tooth.AddComponent<PolygonCollider2D>();
        // The gears sit at x -1.65 and x 1.65, y 0.2, and each gear's tag is its own name.
        manager.leftGear = Gear("LeftGear", -1.65f, true, tooth);
        manager.rightGear = Gear("RightGear", 1.65f, false, tooth);
        // The SurfaceEffector2D's speed is what the state reports as the conveyor speed.
        manager.bottomSurface = Make("Conveyor", null, new Vector3(0, -2.4f, 0)).AddComponent<SurfaceEffector2D>();
        // The exit barrier sits below the conveyor (y -4.8 against -2.4); the "exit" command finds
        // it by this name.
        GameObject exit = Make("ExitBarrier", null, new Vector3(0, -4.8f, 0));
        exit.tag = "ExitBarrier";
        exit.AddComponent<Collider2D>();
        // BottomBar has no components of its own; it only serves as the tab controller's
        // BottomBar.
        GameObject bottomBar = Make("BottomBar", null, new Vector3(0, -2.9f, 0));
        // The money labels are world-space TextMesh objects, not canvas Text.
        manager.moneyLbl = Make("MoneyLabel", null, new Vector3(0, 3.8f, 0)).AddComponent<TextMesh>();
        manager.subMoneyLbl = Make("SubMoneyLabel", null, new Vector3(0, 3.4f, 0)).AddComponent<TextMesh>();

        // Canvas
        Transform canvas = Ui("Canvas", null, 0, 0, 640, 960).transform;
        // Children of the canvas are placed in screen pixels relative to it; deeper children are
        // offsets from their parent's position.
        canvas.gameObject.AddComponent<Canvas>();
        manager.topbar = Ui("TopBar", canvas, 320, 930, 640, 60).transform;
        manager.lvlTxt = Label("LevelText", canvas, 80, 890);
        CProgressBar progressBar = Ui("ProgressBar", canvas, 320, 890, 300, 20).AddComponent<CProgressBar>();
        progressBar.backgroundImage = Ui("Background", progressBar.transform, 0, 0, 300, 20).AddComponent<Image>();
        progressBar.indicator = Ui("Indicator", progressBar.transform, 0, 0, 300, 20).AddComponent<Image>();
        manager.progressBar = progressBar;
        // A persistent listener calls the named method on the target by name when clicked, so the
        // string must match a method of the target's type.
        manager.lvlUpBtn = MakeButton("LvlUpBtn", canvas, 560, 890, manager, "OnLvlUpBtnClickedAction");
        MakeButton("OptionsBtn", canvas, 600, 940, manager, "OnOptionsBtnClickedAction");
        GameObject optionsView = Ui("OptionsView", canvas, 320, 480, 500, 600);
        MakeButton("CloseBtn", optionsView.transform, 220, 270, manager, "OnOptionsViewCloseAction");
        // The options view starts inactive, so the first state reads "options: hidden".
        optionsView.SetActive(false);
        manager.optionsView = optionsView.transform;
        // These buttons get no listener here; what they do on click comes only from the component
        // added to them.
        MakeButton("LeaderboardBtn", canvas, 40, 940).gameObject.AddComponent<ShowLeaderboardOnButtonClick>();
        MakeButton("FeedbackBtn", canvas, 100, 940).gameObject.AddComponent<ShowFeedbackViewOnButtonClick>();

        Button bonusBtn = MakeButton("BonusBtn", canvas, 560, 700, manager, "OnBonusBtnClicked");
        bonusBtn.gameObject.AddComponent<CBonusBtn>().indicator = Ui("Ring", bonusBtn.transform, 0, 0, 80, 80).AddComponent<Image>();
        // The bonus button starts hidden; its ring's fill is reported in the state.
        bonusBtn.gameObject.SetActive(false);
        manager.bonusBtn = bonusBtn;

        GameObject multiplierBtn = Ui("MultiplierBtn", canvas, 80, 700, 100, 60);
        CMultiplierBtn badge = multiplierBtn.AddComponent<CMultiplierBtn>();
        badge.multiplierAlert = Ui("MultiplierAlert", multiplierBtn.transform, 120, 0, 240, 80);
        Label("Message", badge.multiplierAlert.transform, 0, 0, "Diamonds bought this multiplier: every payout is multiplied by it.");
        // The badge, its alert and the alert's fixed message all start inactive.
        badge.multiplierAlert.SetActive(false);
        manager.multiplierText = Label("MultiplierText", multiplierBtn.transform, 0, 0);
        multiplierBtn.SetActive(false);
        manager.multiplierBtn = multiplierBtn.transform;

        // Settings list with its tab bar and alert
        GameObject alert = Ui("AlertDialog", canvas, 320, 300, 500, 80);
        // One alert dialog, with a Message label and a Mark child, is shared by the tab controller
        // and the content list.
        Label("Message", alert.transform, 0, 0);
        Ui("Mark", alert.transform, 0, -40, 20, 20);
        alert.SetActive(false);

        GameObject scrollView = Ui("ScrollView", canvas, 0, 220, 640, 200);
        ScrollRect scrollRect = scrollView.AddComponent<ScrollRect>();
        GameObject content = Ui("Content", scrollView.transform, 0, 0, 0, 200);
        content.AddComponent<HorizontalLayoutGroup>();
        scrollRect.content = (RectTransform)content.transform;
        ContentList list = content.AddComponent<ContentList>();
        // Each change of the scroll position calls ContentList.Scroll through this saved listener.
        scrollRect.onValueChanged.AddPersistentListener(list, "Scroll");

        GameObject tabBar = Ui("TabBar", canvas, 0, 260, 640, 40);
        TabSelectController tabs = tabBar.AddComponent<TabSelectController>();
        tabs.BottomBar = bottomBar.transform;
        tabs.SettingContentList = scrollView.transform;
        tabs.currentAlertDialog = alert.transform;
        tabs.multiplierBtn = multiplierBtn.transform;
        tabs.diamondText = Label("DiamondText", canvas, 560, 840);
        tabs.tabDelegate = list;
        tabs.TabButtons = new List<Button>();
        string[] groups = { "GroupBooster", "GroupUpgrades", "GroupMultipliers", "GroupShop" };
        for (int i = 0; i < groups.Length; i++)
        {
            // The four tabs sit at x 80, 240, 400 and 560 (80 + 160 * i). Each tab's tag equals a
            // Group enum name, which ties a tab to its group.
            Button tab = MakeButton(groups[i], tabBar.transform, 80 + 160 * i, 0);
            tab.tag = groups[i];
            // The tab button itself is saved as the listener's argument, so ButtonClicked receives
            // the button that was clicked.
            tab.onClick.AddPersistentListener(tabs, "ButtonClicked", tab);
            Label("Text", tab.transform, 0, 0, groups[i]).color = Color.white;
            tabs.TabButtons.Add(tab);
        }

        // The list gets its item data, the prefab to copy for items, and the scroll view, alert,
        // tab controller and manager it works with.
        list.itemList = Items();
        list.prefab = SettingItemPrefab();
        list.scrollRect = scrollRect;
        list.currentAlertDialog = alert.transform;
        list.tabController = tabs;
        list.manager = manager;

        // Prefabs
        manager.tooth10Prefab = tooth;
        // The three brick prefabs differ only in the BrickBase subclass they carry.
        manager.brick10Prefab = BrickPrefab<Brick10>("Brick10");
        manager.brick20Prefab = BrickPrefab<Brick20>("Brick20");
        manager.brick40Prefab = BrickPrefab<Brick40>("Brick40");
        manager.diamondPrefab = DiamondPrefab();
        GameObject particle = Host.Prefab(Make("BrickExplode"));
        // The auto-destroy component's ps field points to the ParticleSystem on the same object.
        particle.AddComponent<CPartileAutoDestory>().ps = particle.AddComponent<ParticleSystem>();
        manager.brickExploadParticlePrefab = particle;
        manager.bonusViewPrefab = BonusViewPrefab();
    }

    static GearScript Gear(string name, float x, bool isLeft, GameObject tooth)
    {
        // The order of children matters: Donut, Core and Mask take indices 0 to 2, and Program
        // counts teeth as childCount - 3.
        GameObject go = Make(name, null, new Vector3(x, 0.2f, 0));
        go.tag = name;
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<PolygonCollider2D>();
        GearScript gear = go.AddComponent<GearScript>();
        gear.toothPrefab = tooth;
        gear.isLeft = isLeft;
        gear.donutOutside = Make("Donut", go.transform).AddComponent<SpriteRenderer>();
        gear.coreOutside = Make("Core", go.transform).AddComponent<SpriteRenderer>();
        GameObject mask = Make("Mask", go.transform);
        // The mask starts inactive, so the state reports it as hidden.
        mask.SetActive(false);
        gear.mask = mask.transform;
        return gear;
    }

    static GameObject BrickPrefab<T>(string name) where T : BrickBase
    {
        GameObject brick = Host.Prefab(Make(name));
        brick.AddComponent<Rigidbody2D>();
        brick.AddComponent<PolygonCollider2D>();
        // The T constraint allows only BrickBase subclasses as a brick's behaviour.
        brick.AddComponent<T>();
        return brick;
    }

    static GameObject DiamondPrefab()
    {
        GameObject diamond = Host.Prefab(Make("Diamond"));
        diamond.AddComponent<MeshFilter>();
        diamond.AddComponent<PolygonCollider2D>();
        diamond.AddComponent<Rigidbody2D>();
        Cuttable cuttable = diamond.AddComponent<Cuttable>();
        // The Cuttable gets a direct reference to the Diamond component on the same object.
        cuttable.diamondScript = diamond.AddComponent<Diamond>();
        return diamond;
    }

    static GameObject SettingItemPrefab()
    {
        GameObject item = Host.Prefab(Ui("SettingItem", null, 0, 0, 150, 200));
        SettingButton button = item.AddComponent<SettingButton>();
        button.titleLabel = Label("Title", item.transform, 0, 80);
        button.valueLabel = Label("Value", item.transform, 0, 40);
        button.unitLabel = Label("Unit", item.transform, 0, 10);
        // Down and up are wired to the SettingButton on this same prefab, so each copy of the
        // prefab steps its own item.
        button.downBtn = MakeButton("DownBtn", item.transform, -50, 40, button, "DownBtnAction");
        button.upBtn = MakeButton("UpBtn", item.transform, 50, 40, button, "UpBtnAction");
        button.removeAdImg = Ui("RemoveAdImg", item.transform, 0, 40, 60, 60).AddComponent<Image>();
        // The three purchase buttons overlap at (0, -70); Program.PurchaseButton chooses among
        // them by the item's group. Only the upgrade and diamond buttons get a "Text" child for a
        // price.
        button.videoBtn = MakeButton("VideoBtn", item.transform, 0, -70);
        button.upgradeBtn = MakeButton("UpgradeBtn", item.transform, 0, -70);
        Ui("Image", button.upgradeBtn.transform, -50, 0, 30, 30).AddComponent<Image>();
        Label("Text", button.upgradeBtn.transform, 10, 0);
        button.diamonBtn = MakeButton("DiamondBtn", item.transform, 0, -70);
        Label("Text", button.diamonBtn.transform, 10, 0);
        return item;
    }

    static GameObject BonusViewPrefab()
    {
        GameObject view = Host.Prefab(Ui("BonusView", null, 320, 480, 500, 400));
        CBonusView bonus = view.AddComponent<CBonusView>();
        bonus.titleLbl = Label("Title", view.transform, 0, 150);
        bonus.contentLbl = Label("Content", view.transform, 0, 80);
        bonus.moneyLbl = Label("Money", view.transform, 0, 0);
        MakeButton("CollectBtn", view.transform, -100, -150, bonus, "OnCollectBtnClickedAction");
        // Only the double button is kept as a field; the collect button is reached only through
        // its saved listener.
        bonus.doubleCollectBtn = MakeButton("DoubleBtn", view.transform, 100, -150, bonus, "OnDoubleCollecetBtnClickedAction");
        return view;
    }

    static List<SettingItem> Items()
    {
        // The list holds 25 items in order: 2 boosters, 11 upgrades, 6 multipliers, then
        // remove-ads and 5 diamond packs.
        List<SettingItem> items = new List<SettingItem>();
        Add(items, Group.GroupBooster, ItemTag.ItemTagBooster2, "2", 0);
        Add(items, Group.GroupBooster, ItemTag.ItemTagBooster3, "3", 0);
        foreach (ItemTag tag in new[] { ItemTag.ItemTagUpgraderSpeed, ItemTag.ItemTagUpgraderPower, ItemTag.ItemTagUpgraderReducer, ItemTag.ItemTagUpgraderOre, ItemTag.ItemTagUpgraderGravity, ItemTag.ItemTagUpgraderTooths, ItemTag.ItemTagUpgraderToothSize, ItemTag.ItemTagUpgraderManagement, ItemTag.ItemTagUpgraderMarketing, ItemTag.ItemTagUpgraderMining, ItemTag.ItemTagUpgraderResearch })
        {
            Add(items, Group.GroupUpgrades, tag, "", 0);
        }
        // A null value makes Add use a key instead, for example "Multiplier2.Value".
        Add(items, Group.GroupMultipliers, ItemTag.ItemTagMultiplier2, null, 10);
        Add(items, Group.GroupMultipliers, ItemTag.ItemTagMultiplier12, null, 50);
        Add(items, Group.GroupMultipliers, ItemTag.ItemTagMultiplier72, null, 250);
        Add(items, Group.GroupMultipliers, ItemTag.ItemTagMultiplier4Hours, null, 5);
        Add(items, Group.GroupMultipliers, ItemTag.ItemTagMultiplier1Day, null, 20);
        Add(items, Group.GroupMultipliers, ItemTag.ItemTagMultiplier7Days, null, 100);
        Add(items, Group.GroupShop, ItemTag.ItemTagShopRemoveAds, "", 0);
        foreach (int pack in new[] { 55, 115, 240, 625, 1300 })
        {
            // The tag name is built from the pack size, for example 55 gives
            // ItemTagShopDiamonds55; Enum.Parse throws ArgumentException if no such member exists.
            Add(items, Group.GroupShop, (ItemTag)System.Enum.Parse(typeof(ItemTag), "ItemTagShopDiamonds" + pack), pack.ToString(), (ulong)pack);
        }
        return items;
    }

    // Text keys are the tag's name without "ItemTag"; a multiplier's value is a key too.
    static void Add(List<SettingItem> items, Group group, ItemTag tag, string value, ulong reqMoney)
    {
        // For example, ItemTagBooster2 gives "Booster2", so its title key is "Booster2.Title". A
        // tag name shorter than the prefix would make Substring throw.
        string key = tag.ToString().Substring("ItemTag".Length);
        items.Add(new SettingItem(group, tag, key + ".Title", key + ".Unit", key + ".Alert", value ?? key + ".Value", reqMoney));
    }

    static GameObject Make(string name, Transform parent = null, Vector3 position = default(Vector3))
    {
        GameObject go = new GameObject(name);
        // Passing false keeps local values, so the position set next is relative to the parent, or
        // a world position when the parent is null.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        return go;
    }

    static GameObject Ui(string name, Transform parent, float x, float y, float width, float height)
    {
        // The RectTransform's sizeDelta sets the element's width and height in pixels.
        GameObject go = Make(name, parent, new Vector3(x, y, 0));
        ((RectTransform)go.AddComponent(typeof(RectTransform))).sizeDelta = new Vector2(width, height);
        return go;
    }

    static Text Label(string name, Transform parent, float x, float y, string text = "")
    {
        // Every label is 120 by 30 pixels and starts with the given text, which is empty by
        // default.
        Text label = Ui(name, parent, x, y, 120, 30).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button MakeButton(string name, Transform parent, float x, float y, Object target = null, string method = null)
    {
        Button button = Ui(name, parent, x, y, 80, 40).AddComponent<Button>();
        // Without a target no listener is added, so the button does nothing until a component or
        // later code handles its clicks.
        if (target != null) button.onClick.AddPersistentListener(target, method);
        return button;
    }
}
