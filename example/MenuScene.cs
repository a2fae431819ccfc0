/*
 * Builds the menu scene's object tree in code, with one screen per UIScreenType under a root, plus
 * a popup, a top bar and the shared service objects. Each menu script's serialized fields are
 * filled by name through reflection, and frames are then run so that the scripts' Awake and Start
 * see them. Press and Describe then act as a player. Press finds an active button by its shown
 * label, invokes its click and runs frames. Describe prints the visible screen, any popup, the
 * store's weapon and every pressable button in scene order.
 */
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu scene, built in code as the scene file would hold it, and a player's view of it.
/// </summary>
public static class MenuScene
{
    static GameObject Make(string name, Transform parent)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent);
        return gameObject;
    }

    static Button MakeButton(string name, Transform parent)
    {
        GameObject gameObject = Make(name, parent);
        // The Image is added before the Button, so Button.image finds one on the same object.
        gameObject.AddComponent<Image>();
        return gameObject.AddComponent<Button>();
    }

    static T Make<T>(string name, Transform parent) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Adds the component with its inspector fields, given as name and value pairs.
    /// </summary>
    static T Add<T>(GameObject gameObject, params object[] fields) where T : Component
    {
        // Fields go in as name and value pairs: fields[0] names the field that fields[1] fills. An
        // odd count throws at fields[i + 1], and a name that GetField does not find on T gives
        // null, on which SetValue throws. The values are in place before Awake, which runs only at
        // the next PlayerLoop.RunFrame.
        T component = gameObject.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        return component;
    }

    static UIScreen Screen(Transform root, UIScreenType type, bool withBack)
    {
        // Only the main menu starts shown and taking raycasts. Every other screen starts
        // transparent, and Pressable treats its buttons as blocked.
        bool visible = type == UIScreenType.MainMenu;
        UIScreen screen = Add<UIScreen>(Make(type.ToString(), root), "screenID", type, "visibility", visible);
        screen.GetComponent<CanvasGroup>().alpha = visible ? 1 : 0;
        screen.GetComponent<CanvasGroup>().blocksRaycasts = visible;
        // Back is the screen's child, so it is blocked together with its screen.
        if (withBack)
            screen.backButton = MakeButton("Back", screen.transform);
        return screen;
    }

    static void Weapon(GameObject showCase, int index, string name, int price, float width, float height, float accuracy, float damage, float range)
    {
        // The button's first child is the Tint image and Lock is its second. Lock shows only for a
        // priced weapon: the Glock at price 0 gets a hidden lock and isPurchaseable false, while
        // the Revolver at 100 gets a shown lock and true.
        Button button = MakeButton(name, showCase.transform);
        Make<Image>("Tint", button.transform);
        GameObject lockIcon = Make("Lock", button.transform);
        lockIcon.SetActive(price > 0);
        // The SKU joins weapon_ and the index, for example weapon_6 for the AK47.
        Add<WeaponItem2D>(button.gameObject, "weaponIndex", index, "weaponName", name, "weaponPrice", price, "weaponInAppPrice", "$0.99",
            "weaponSKU", "weapon_" + index, "weaponSprite", new Sprite(new Rect(width, height)), "weaponAccuracy", accuracy,
            "weaponDamage", damage, "weaponRange", range, "isPurchaseable", price > 0, "img_Lock", lockIcon);
    }

    public static void Build()
    {
        // Ends any scene still held, so a second Build starts from an empty scene list, and
        // Singleton lookups find only the new objects.
        PlayerLoop.EndScene();
        Transform root = new GameObject("UIRoot").transform;
        root.gameObject.AddComponent<UIManager>();

        Transform menu = Screen(root, UIScreenType.MainMenu, false).transform;
        // Argument order is creation order, and so the order in which Describe lists these
        // buttons.
        Add<UIMainMenu>(menu.gameObject, "btn_RemoveAds", MakeButton("Remove Ads", menu), "btn_PrivacyPolicy", MakeButton("Privacy Policy", menu),
            "btn_Start", MakeButton("Start", menu), "btn_MoreGames", MakeButton("More Games", menu), "btn_RateUs", MakeButton("Rate Us", menu),
            "btn_Setting", MakeButton("Setting", menu), "btn_Quit", MakeButton("Quit", menu));

        Transform levels = Screen(root, UIScreenType.LevelSelection, true).transform;
        Add<UILevelSelection>(levels.gameObject, "btn_Levels", new[] { MakeButton("Level 1", levels), MakeButton("Level 2", levels), MakeButton("Level 3", levels) });

        UIScreen setting = Screen(root, UIScreenType.Setting, true);
        // Home leads back through the screen's navigation list rather than through a menu script.
        setting.ButtonToScreenList.Add(new NavigationPair { button = MakeButton("Home", setting.transform), screen = UIScreenType.MainMenu });

        UIScreen storeScreen = Screen(root, UIScreenType.Store, false);
        Transform store = storeScreen.transform;
        // Showcase 0 holds side arms, 1 assault rifles and 2 sniper rifles; Select's index gives
        // each WeaponType2D that same position.
        GameObject[] showCases = { Make("SideArms", store), Make("Assault Rifles", store), Make("Sniper Rifles", store) };
        var showCaseAttributes = new[] { WeaponType2D.SideArms, WeaponType2D.Assault, WeaponType2D.Sniper }
            .Select((type, index) => new WeaponStoreManager2D.WeaponShowCaseAttributes { type = type, index = index }).ToArray();
        // Add returns the new WeaponStoreManager2D, and its Init becomes a listener of the store
        // screen's OnShow event.
        storeScreen.OnShow.AddListener(Add<WeaponStoreManager2D>(store.gameObject, "btn_Back", MakeButton("Back", store), "btn_Next", MakeButton("Next", store),
            "btn_Purchase", MakeButton("Purchase", store), "btn_UnLocKAll", MakeButton("Unlock All", store), "btn_Pistol", MakeButton("Pistol", store),
            "btn_Assault", MakeButton("Assault", store), "btn_Sniper", MakeButton("Sniper", store), "sldr_Accuracy", Make<Slider>("Accuracy", store),
            "sldr_Damge", Make<Slider>("Damage", store), "sldr_Range", Make<Slider>("Range", store),
            "img_SelectedWeapon", Make<Image>("Selected Weapon", store), "img_Locked", Make<Image>("Locked", store),
            "txt_WeaponName", Make<Text>("Weapon Name", store), "txt_weaponPrice", Make<Text>("Price", store),
            "spr_SelectedBox", new Sprite(new Rect(200, 60)), "spr_UnSelectedBox", new Sprite(new Rect(200, 60)),
            "weaponsShowCase", showCases, "weaponShowCaseAttributes", showCaseAttributes).Init);
        // index, name, price (0: free), sprite size, accuracy, damage, range
        Weapon(showCases[0], 0, "Glock", 0, 120, 80, .6f, .3f, .3f);
        Weapon(showCases[0], 1, "Revolver", 100, 140, 90, .7f, .5f, .4f);
        Weapon(showCases[1], 6, "AK47", 500, 300, 110, .5f, .7f, .6f);
        Weapon(showCases[1], 7, "M4", 800, 320, 100, .7f, .6f, .6f);
        Weapon(showCases[2], 15, "Dragunov", 1000, 380, 90, .8f, .8f, .9f);
        Weapon(showCases[2], 16, "AWP", 1500, 400, 100, .9f, .9f, 1f);

        Add<UILoading>(Screen(root, UIScreenType.Loading, false).gameObject);

        GameObject popup = Make("Popup", root);
        // Each popup button gets a Text child named Label, which UIPopup.Show fills with a key
        // such as Yes and which Label reads, so a popup button is pressed by that key.
        Button[] popupButtons = { MakeButton("Popup Button 1", popup.transform), MakeButton("Popup Button 2", popup.transform) };
        foreach (Button button in popupButtons)
            Make<Text>("Label", button.transform);
        Add<UIPopup>(popup, "txt_Title", Make<Text>("Title", popup.transform), "txt_Description", Make<Text>("Description", popup.transform), "buttons", popupButtons);
        // The popup is hidden after its fields are set, so GameObject.Find in Describe sees it
        // only while it is shown.
        popup.SetActive(false);

        Transform topBar = Make("TopBar", root).transform;
        GameObject particles = Make("Cash Particles", topBar);
        particles.AddComponent<AudioSource>();
        Add<UITopBar>(topBar.gameObject, "btn_Store", MakeButton("Store", topBar), "btn_FreeCash", MakeButton("Free Cash", topBar),
            "txt_CashInHand", Make<Text>("Cash", topBar), "spendCurrenyParticles", particles.AddComponent<ParticleSystem>());

        new GameObject("IntegrationManager").AddComponent<IntegrationManager>();
        new GameObject("RateUS_Popup").AddComponent<RateUS_Popup>();
        // GameConfiguration.PlayButtonSound finds this object by this exact name.
        new GameObject("ButtonSound").AddComponent<AudioSource>();
        // The first frames run Awake and Start on every script made above.
        RunFrames();
    }

    /// <summary>
    /// Two seconds of frames: longer than a fade out and a fade in.
    /// </summary>
    public static void RunFrames()
    {
        // Each frame runs Awake and Start for behaviours made since the last one, then Update on
        // all active ones.
        for (int i = 0; i < 120; i++)
            PlayerLoop.RunFrame();
    }

    /// <summary>
    /// A button answers to its label, or to its name when it has none.
    /// </summary>
    static string Label(Button button)
    {
        Text label = button.GetComponentInChildren<Text>();
        // The Text is looked for on the button itself first, then depth first among its children.
        // Weapon and screen buttons have none and answer to their object name, such as Back.
        return label ? label.text : button.name;
    }

    /// <summary>
    /// Active, interactable, and under no screen whose raycasts are off.
    /// </summary>
    static bool Pressable(Button button)
    {
        // Being active is not tested here, because the buttons come from FindObjectsOfType, which
        // skips inactive objects.
        for (Transform t = button.transform; t; t = t.parent)
            if (t.GetComponent<CanvasGroup>() is CanvasGroup group && !group.blocksRaycasts)
                return false;
        return button.interactable;
    }

    public static void Press(string name)
    {
        // Several buttons can share a label, such as each screen's Back; the first pressable one
        // in scene order is taken.
        Button[] buttons = Object.FindObjectsOfType<Button>().Where(b => Label(b) == name).ToArray();
        Button button = buttons.FirstOrDefault(Pressable);
        if (button)
        {
            button.onClick.Invoke();
            RunFrames();
        }
        else
            System.Console.WriteLine(buttons.Length == 0 ? "No button " + name + " is shown." : name + " cannot be pressed now.");
    }

    static string Text(string name)
    {
        // Throws when no active object has this name or when it has no Text, so Describe reads
        // popup and store texts only after checking that they are shown.
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    public static string Describe()
    {
        // Once a scene load has ended the objects, the Singleton finds none, so both this view and
        // the program's loop stop.
        if (!UIManager.Instance)
            return "The menu scene has ended.";
        var view = new StringBuilder();
        UIScreen screen = Object.FindObjectsOfType<UIScreen>().FirstOrDefault(s => s.isVisible);
        view.AppendLine("Screen: " + screen.screenID + "  Cash: " + Text("Cash"));
        if (GameObject.Find("Popup"))
            view.AppendLine("Popup: " + Text("Title") + " | " + Text("Description").Replace("\n", " "));
        if (screen.screenID == UIScreenType.Store)
            view.AppendLine("Weapon: " + Text("Weapon Name") + (GameObject.Find("Locked") ? ", price " + Text("Price") + ", locked" : ", unlocked"));
        // On level selection with one level unlocked, the list begins Back, Level 1, Store.
        return view.Append("Buttons: " + string.Join(", ", Object.FindObjectsOfType<Button>().Where(Pressable).Select(Label))).ToString();
    }
}
