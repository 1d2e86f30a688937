// The start: plays the Unity player's part. Builds the scenes Menu, Game and Shop as their scene
// files would hold them, registers the resources, loads Menu, then turns typed lines into taps,
// key presses, button presses and physics contacts, and prints the screen on "show".
using System;
using System.Globalization;
using System.Linq;
using EaseTools;
using Soomla.Store;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Program
{
    static readonly Color Equipped = new Color(0, 1, 0);

    public static void Main()
    {
        Setup();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
        Engine.Frame();
        Engine.Frame();

        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Do(line);
        }
    }

    /// <summary>
    /// Carries out one typed line.
    /// </summary>
    public static void Do(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "tap": Engine.Tap(); Engine.Frame(); break;
            case "back": Engine.Back(); Engine.Frame(); break;
            case "wait":
                for (int i = 0; i < int.Parse(arg) && !Engine.quit; i++) Engine.Frame();
                break;
            case "press":
                Press(Engine.Objects.Where(go => go.name == arg && go.activeInHierarchy).Select(go => go.GetComponent<Button>()), arg);
                break;
            case "item":
                Press(Engine.Objects.Where(go => go.activeInHierarchy && go.GetComponent<ItemObject>()?.item?.ItemId == arg).Select(go => go.GetComponent<Button>()), arg);
                break;
            case "land":
                Engine.Frame(() =>
                {
                    Player player = UnityEngine.Object.FindObjectOfType<Player>();
                    player.transform.position = player.mainMover.transform.position;
                    player.mainMover.rectangleParent.gameObject.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
                });
                break;
            case "hit":
                Engine.Frame(() => UnityEngine.Object.FindObjectOfType<CollisionCollider>().gameObject.SendMessage("OnCollisionEnter2D", new Collision2D()));
                break;
            case "show": Show(); break;
            case "": break;
            default: Console.WriteLine("unknown line: " + line); break;
        }
    }

    /// <summary>
    /// Registers the resources and the scenes.
    /// </summary>
    public static void Setup()
    {
        var smoke = new GameObject("Smoke") { tag = "Smoke" };
        smoke.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "Smoke" };
        Engine.AddResource("Prefabs/Smoke", smoke);
        foreach (VirtualGood good in new IStore().GetGoods())
        {
            Engine.AddResource("Sprites/Player/" + good.ItemId, new Sprite { name = good.ItemId });
        }
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("Game", Game);
        Engine.AddScene("Shop", Shop);
    }

    static void Press(System.Collections.Generic.IEnumerable<Button> buttons, string name)
    {
        Button button = buttons.FirstOrDefault(b => b != null && b.interactable);
        if (button == null) Console.WriteLine("no button " + name);
        else Engine.Run(() => { button.onClick.Invoke(); return null; });
    }

    static void Show()
    {
        Console.WriteLine("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + ", state " + GameConfig.GameStateManager.currentGameState
            + ", timeScale " + Number(Time.timeScale) + ", quality " + QualitySettings.GetQualityLevel()
            + ", shadows " + (UnityEngine.Object.FindObjectOfType<Light>()?.shadows.ToString() ?? "-"));
        foreach (GameObject go in Engine.Objects.Where(go => go.activeInHierarchy))
        {
            bool inItem = false;
            for (Transform t = go.transform.parent; t != null; t = t.parent) inItem |= t.GetComponent<ItemObject>() != null;
            if (inItem) continue;
            string parts = "";
            if (go.GetComponent<ItemObject>() is ItemObject item)
            {
                if (item.item == null) continue;
                Text[] texts = go.GetComponentsInChildren<Text>();
                Image[] images = go.GetComponentsInChildren<Image>();
                parts = " " + item.item.ItemId + " \"" + texts[2].text + "\" sprite " + images[2].sprite?.name
                    + (texts[1].enabled ? " price " + texts[1].text : " owned") + (images[4].color.Equals(Equipped) ? " equipped" : "");
                Console.WriteLine(go.name + parts);
                continue;
            }
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled && go.transform.parent?.GetComponent<Button>() == null) parts += " \"" + text.text + "\"";
            if (go.GetComponent<Button>() is Button button)
            {
                parts += button.interactable ? " [on]" : " [off]";
                if (button.GetComponentInChildren<Text>() is Text label) parts += " \"" + label.text + "\"";
            }
            if (go.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
            {
                parts += " sprite " + sprite.sprite?.name + " at " + (Vector2)go.transform.position;
            }
            if (go.GetComponent<MeshRenderer>()?.material.mainTexture is Texture2D texture)
            {
                parts += " gradient " + texture.GetPixel(0, 0) + "-" + texture.GetPixel(0, 1) + " y " + Number(go.transform.position.y);
            }
            if (parts != "") Console.WriteLine(go.name + parts.Replace("\n", " "));
        }
    }

    static string Number(float value) { return value.ToString("0.##", CultureInfo.InvariantCulture); }

    static GameObject Make(string name, Transform parent = null, float y = 0)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(0, y, 0);
        return go;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Button Button(string name, Transform parent, UnityAction click, string text = null)
    {
        Button button = Add<Button>(name, parent);
        button.onClick.AddListener(click);
        if (text != null) Label("Label", button.transform, text);
        return button;
    }

    static SceneManager Common(bool exitToast)
    {
        Add<Light>("Directional Light");
        SceneManager manager = Add<SceneManager>("SceneManager");
        if (exitToast)
        {
            manager.exitToast = Label("ExitToast", manager.transform, "Press back again to exit").gameObject;
            manager.exitToast.SetActive(false);
        }
        return manager;
    }

    static void Menu()
    {
        Add<Camera>("Main Camera");
        SceneManager scenes = Common(true);
        BackgroundManager background = Add<BackgroundManager>("Background");
        background.quad1 = Make("Quad1", background.transform, 17);
        background.quad2 = Make("Quad2", background.transform, 85);
        background.quad1.AddComponent<MeshRenderer>();
        background.quad2.AddComponent<MeshRenderer>();
        Add<IntroMusic>("IntroMusic").gameObject.AddComponent<AudioSource>();

        MainMenuManager menu = Add<MainMenuManager>("MainMenu");
        menu.loggedAsText = Label("LoggedAs", menu.transform);
        menu.playerSkin = Make("PlayerSkin", menu.transform);
        menu.playerSkin.AddComponent<SpriteRenderer>();
        Transform buttons = Make("Buttons", menu.transform).transform;
        Transform settings = Make("Settings", menu.transform).transform;
        Button("Play", buttons, () => scenes.LoadScene("Game"));
        Button("Shop", buttons, () => scenes.LoadScene("Shop"));
        menu.smokeButton = Button("Smoke", settings, menu.OnSmoke, "").GetComponentInChildren<Text>();
        menu.shadowsButton = Button("Shadows", settings, menu.OnShadows, "").GetComponentInChildren<Text>();
        menu.musicButton = Button("Music", settings, menu.OnMusic, "").GetComponentInChildren<Text>();
        menu.signinButton = Button("SignIn", buttons, menu.OnSignIn, "Signin");
        menu.achievementButton = Button("Achievements", buttons, menu.OnAchievements);
        menu.leaderboardButton = Button("Leaderboard", buttons, menu.OnLeaderborads);
        Button("Star", buttons, menu.OnStar);
        menu.adTestUIButton = Button("AdTest", buttons, menu.OnAdTestUI);
        Button("Exit", buttons, scenes.ExitGame);
        menu.uiObjects = new[] { buttons.gameObject, settings.gameObject };
        menu.animateObjects = new[] { menu.playerSkin, buttons.gameObject, settings.gameObject }.Select(go => go.AddComponent<EaseUI>()).ToArray();
    }

    static void Game()
    {
        SceneManager scenes = Common(false);
        ScoreManager score = Add<ScoreManager>("ScoreManager");
        GameObject[] movers = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            RectangleMover mover = Add<RectangleMover>("Mover" + (i + 1));
            mover.transform.position = new Vector3(0, 6 * i, 0);
            mover.rectangleParent = Add<Rectangle>("Rectangle", mover.transform);
            mover.rectangleChild = Add<Rectangle>("Block", mover.rectangleParent.transform);
            mover.rectangleParent.jumpForceUpdate = new Vector2(3, 10);
            mover.rectangleChild.jumpForceUpdate = new Vector2(2, 12);
            mover.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "Rectangle" };
            movers[i] = mover.gameObject;
        }
        for (int i = 0; i < 3; i++)
        {
            movers[i].GetComponent<RectangleMover>().next = movers[(i + 1) % 3];
            movers[i].SetActive(i == 0);
        }

        Player player = Add<Player>("Player");
        player.gameObject.tag = "Player";
        player.transform.position = new Vector3(0, -6, 0);
        player.gameObject.AddComponent<SpriteRenderer>();
        player.gameObject.AddComponent<AudioSource>();
        player.gameObject.AddComponent<Collider2D>();
        player.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
        player.jumpForce = new Vector2(3, 10);
        player.mainMover = movers[0].GetComponent<RectangleMover>();
        player.scoreManager = score;
        Add<Camera>("Main Camera", player.transform).transform.localPosition = new Vector3(0, 0, -10);
        Add<CollisionCollider>("Obstacle");

        score.scoreText = Label("Score", null, "0");
        score.gameOverPanel = Make("GameOver");
        Transform panel = score.gameOverPanel.transform;
        score.recordObject = Label("Record", panel, "NEW RECORD").gameObject;
        score.rewardObject = Make("Reward", panel);
        Button("Watch", score.rewardObject.transform, score.LoadVideoRewardAd, "+50 for a video");
        score.rewardedObject = Label("Rewarded", panel, "+50").gameObject;
        score.NoAdsButton = Button("NoAds", panel, score.OnNoAds, "NO ADS").gameObject;
        score.moneyText = Label("Money", panel);
        score.moneyEarnedText = Label("MoneyEarned", panel);
        Button("Restart", panel, () => scenes.RestartScene("Game"));
        Button("Menu", panel, () => scenes.LoadScene("Menu"));
        Button("Share", panel, score.OnShare);
        Button("Achievements", panel, score.OnAchievements);
        Button("Leaderboard", panel, score.OnLeaderborads);
        Button("Star", panel, score.OnStar);
        score.animateObjects = new[] { score.recordObject, score.rewardObject, score.rewardedObject }.Select(go => go.AddComponent<EaseUI>()).ToArray();
        score.recordObject.SetActive(false);
        score.rewardedObject.SetActive(false);
        score.gameOverPanel.SetActive(false);
        Button("Pause", null, GameManager.instance.PauseGame);
        Button("Resume", null, GameManager.instance.ResumeGame);
    }

    static void Shop()
    {
        Add<Camera>("Main Camera");
        SceneManager scenes = Common(false);
        Make("PlayerPreview").tag = "Player";
        ShopManager shop = Add<ShopManager>("Shop");
        shop.moneyText = Label("Money", shop.transform);
        shop.scrollRect = Add<ScrollRect>("Scroll", shop.transform);
        shop.grid = Add<GridLayoutGroup>("Grid", shop.scrollRect.transform);
        shop.unEquippedColor = new Color(1, 1, 1);
        shop.equippedColor = Equipped;

        ItemObject template = Add<ItemObject>("Item");
        template.shopManager = shop;
        template.gameObject.AddComponent<Image>();
        template.gameObject.AddComponent<Button>().onClick.AddListener(template.OnClick);
        Add<Image>("Frame", template.transform);
        Label("Buy", template.transform, "BUY");
        Add<Image>("Skin", template.transform);
        Add<Image>("PriceIcon", Label("Price", template.transform).transform);
        Label("Name", template.transform);
        Add<Image>("EquippedMark", template.transform);
        shop.itemGO = template.gameObject;
        Button("Menu", null, () => scenes.LoadScene("Menu"));
    }
}
