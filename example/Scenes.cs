/*
 * Builds the two scenes as object trees with their scripts wired up, and gives the host a text
 * interface to them. Register hands each builder to the engine under its scene index. During a
 * load the builders create objects, attach components, fill the components' fields and record
 * every pressable object with its action in a shared table. Input turns one typed line into a
 * button action, a wait of whole frames or a message to a named object. Screen walks the active
 * object tree to print what each shown object displays.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of the game: the two scenes laid out as the editor would, the buttons that a
/// player touches, one line of input and the screen that is printed after it.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Pressable objects and what pressing each one does. Keys compare by reference, so two objects
    /// with one name stay apart. Each builder clears the table because a scene load destroys the
    /// previous scene's objects.
    /// </summary>
    static readonly Dictionary<GameObject, System.Action> buttons = new Dictionary<GameObject, System.Action>();
    /// <summary>
    /// Parallel to colors: the name at an index is the name ColorName prints for the color at the
    /// same index.
    /// </summary>
    static readonly string[] colorNames = { "red", "yellow", "green", "blue" };
    static readonly Color[] colors = { new Color(1, 0, 0), new Color(1, 1, 0), new Color(0, 1, 0), new Color(0, 0, 1) };

    public static void Register()
    {
        Engine.RegisterScene(0, BuildGame);
        Engine.RegisterScene(1, BuildOlderGame);
    }

    /// <summary>
    /// While the engine is loading, Awake and OnEnable wait until the builder returns, so every
    /// field set below is in place before the scripts first run. Objects made inactive here get
    /// those calls only when they are activated.
    /// </summary>
    static void BuildGame()
    {
        buttons.Clear();
        var admob = Make("Admob");
        var menu = Make("Menu");
        var game = Make("Game", null, false);
        var over = Make("GameOverPopup", null, false);
        var complete = Make("LevelCompletePopup", null, false);
        var gc = game.AddComponent<GameController>();
        // The game object is handed to the ads object as the one listening for reward callbacks.
        AddAdmob(admob, game);

        var logo = Make("Logo", menu);
        logo.AddComponent<Animator>();
        logo.AddComponent<DisableLogoAnimation>().timing = 2;
        var menuScore = menu.AddComponent<MenuScoreUpdater>();
        menuScore.HighscoreText = Label("HighscoreText", menu, "");
        menuScore.LevelText = Label("LevelText", menu, "");
        var mainMenu = menu.AddComponent<MainMenu>();
        Button("Easy", menu, () => { gc.EasyMode(); Play(gc, menu); });
        Button("Hard", menu, () => { gc.HardMode(); Play(gc, menu); });
        Button("RateUs", menu, mainMenu.RateUsBtn);
        Button("Exit", menu, mainMenu.ExitButton);

        var timing = game.AddComponent<TimingController>();
        gc.ColorNameText = Label("ColorName", game, "");
        gc.ScoreText = Label("Score", game, "");
        gc.HighscoreText = Label("HighScore", game, "");
        gc.LevelText = Label("Level", game, "");
        timing.timingText = Label("Time", game, "TIME - 03");
        gc.LevelProgress = Make("Progress", game).AddComponent<Image>();
        gc.LevelProgress.fillAmount = 0;
        gc.Buttons = new Image[4];
        for (int i = 0; i < 4; i++)
        {
            // A copy per pass. A lambda capturing i itself would see its final value 4 on every
            // press, whereas number keeps 0 for Button1 through 3 for Button4.
            int number = i;
            gc.Buttons[i] = Button("Button" + (i + 1), game, () => gc.ColorButtonPressed(number)).AddComponent<Image>();
        }
        gc.TotalColors = colors;
        gc.ColorNames = new[] { "RED", "YELLOW", "GREEN", "BLUE" };
        gc.TotalShapes = new[] { new Sprite { name = "Round" }, new Sprite { name = "Square" } };
        gc.ColorSchemes = new[] { "0:1:2:3", "3:2:1:0", "1:3:0:2", "2:0:3:1" };
        gc.RightAnswerClip = new AudioClip { name = "RightAnswer" };
        gc.WrongAnswerClip = new AudioClip { name = "WrongAnswer" };
        gc.LevelCompleteClip = new AudioClip { name = "LevelComplete" };
        gc.GameOverClip = new AudioClip { name = "GameOver" };
        gc.GameOverPanle = over;
        gc.LevelCompletePopup = complete;
        gc.mainMenuObjects = new[] { menu };
        gc.GamePlayObjects = new[] { game, over, complete };

        // Adding RectTransform replaces the popup's plain Transform, giving it an anchoredPosition
        // that Screen prints when it is not 0,0.
        over.AddComponent<RectTransform>();
        var slide = over.AddComponent<MoveTo>();
        slide.MoveAngle = MoveTo.MovementPositions.Y_Position;
        slide.ValueFrom = -800;
        slide.AnimateOnStart = true;
        var popup = over.AddComponent<GameOverPopup>();
        popup.gc = gc;
        popup.ScoreText = Label("Score", over, "");
        popup.HighScoreText = Label("HighScore", over, "");
        popup.LevelText = Label("Level", over, "");
        Button("Continue", over, popup.ShowRewardVideo);
        Button("PlayAgain", over, popup.PlayAgain);
        Button("Quit", over, popup.QuitGame);
        var notAvailable = popup.VideoNotAvailablePopup = Make("VideoNotAvailable", over, false);
        Label("Message", notAvailable, "VIDEO NOT AVAILABLE");
        Button("OK", notAvailable, () => notAvailable.SetActive(false));

        var levelPopup = complete.AddComponent<LevelCompletePopup>();
        levelPopup.HighScoreText = Label("HighScore", complete, "");
        levelPopup.LevelText = Label("Level", complete, "");
        Button("Next", complete, gc.NextLevel);
    }

    /// <summary>The Easy and Hard buttons' other calls: the score reset, the menu swapped for the game, the timer.</summary>
    static void Play(GameController gc, GameObject menu)
    {
        gc.ResetScore();
        menu.SetActive(false);
        // Activating the game object wakes its scripts, which were built inactive, with Awake and
        // OnEnable; this comes before TimerRestart.
        gc.gameObject.SetActive(true);
        gc.TimerRestart();
    }

    /// <summary>
    /// Fields are set before the scripts wake, as in BuildGame. Each label's name and text are both
    /// the upper-case color name, and index i pairs with colors[i], so background bc1 is red.
    /// </summary>
    static void BuildOlderGame()
    {
        buttons.Clear();
        var admob = Make("Admob");
        var root = Make("ColorSelection");
        AddAdmob(admob, root);
        var cs = root.AddComponent<ColorSelection>();
        var names = new GameObject[4];
        var backgrounds = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            names[i] = Label(colorNames[i].ToUpperInvariant(), root, colorNames[i].ToUpperInvariant()).gameObject;
            var background = Make("bc" + (i + 1), root).AddComponent<Image>();
            background.color = colors[i];
            backgrounds[i] = background.gameObject;
        }
        (cs.RedTXT, cs.YellowTXT, cs.GreenTXT, cs.BlueTXT) = (names[0], names[1], names[2], names[3]);
        (cs.bc1, cs.bc2, cs.bc3, cs.bc4) = (backgrounds[0], backgrounds[1], backgrounds[2], backgrounds[3]);
        cs.Score = Label("Score", root, "");
        cs.Time = Label("Time", root, "");
        cs.Hs = Label("HiScore", root, "");
        Button("Red", root, cs.RebBtnClick);
        Button("Yellow", root, cs.YellowBtnClick);
        Button("Green", root, cs.GreenBtnClick);
        Button("Blue", root, cs.BlueBtnClick);
        cs.GameOverCanvas = Make("GameOverCanvas", null, false);
        cs.Adbutton = Make("Adbutton", cs.GameOverCanvas);
        Button("Restart", cs.GameOverCanvas, () => NewAdmob.Admob.Restart());
    }

    static void AddAdmob(GameObject admob, GameObject listener)
    {
        var ads = admob.AddComponent<NewAdmob>();
        ads.AdmobInfo = new AdmobInfoHolder
        {
            AdmobAds = true, BannerAds = true, InterstitialAds = true, RewardBasedVideo = true,
            AppID = "colorselect-app", BannerID = "colorselect-banner",
            InterstitialID = "colorselect-interstitial", RewardVideoID = "colorselect-rewarded",
        };
        ads.RewardCallBackListener = listener;
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent)
            g.transform.parent = parent.transform;
        // Set after parenting so that activeInHierarchy is judged with the parent in place; false
        // hides the object and everything later put under it.
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, GameObject parent, string text)
    {
        var label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject Button(string name, GameObject parent, System.Action press)
    {
        var button = Make(name, parent);
        buttons[button] = press;
        return button;
    }

    /// <summary>
    /// Carries out one line: a visible button's name, "wait SECONDS" or "send OBJECT METHOD [ARG]",
    /// then runs one frame. Returns the one-line refusal of a line that names nothing on the screen.
    /// </summary>
    public static string Input(string line)
    {
        // At most four words, so the ARG of send keeps its spaces. Program passes only trimmed,
        // non-empty lines, so words[0] exists.
        var words = line.Split(' ', 4, System.StringSplitOptions.RemoveEmptyEntries);
        if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
        {
            // 60 frames per second: wait 1.5 runs 90 frames, plus the one at the end. Zero or a
            // negative value runs none here, and a quit stops early. A wait whose seconds do not
            // parse falls through to the button lookup and is refused there.
            for (int i = Mathf.RoundToInt(seconds * 60); i > 0 && !Engine.HasQuit; i--)
                Engine.Frame();
        }
        else if (words[0] == "send" && words.Length >= 3)
        {
            var target = Engine.Objects.FirstOrDefault(o => o.name == words[1] && o.activeInHierarchy);
            if (target == null)
                return "no active object " + words[1];
            // The engine converts ARG from a string to the receiving method's parameter type, for
            // example "2" to an int or a name to an enum value.
            target.SendMessage(words[2], words.Length > 3 ? words[3] : null);
        }
        else
        {
            // The whole line is matched, and only among active buttons, so a button inside a
            // hidden popup is refused.
            var button = buttons.Keys.FirstOrDefault(b => b.name == line && b.activeInHierarchy);
            if (button == null)
                return "no button " + line + " on the screen";
            buttons[button]();
        }
        // The frame after the action runs Start for anything it activated, plus one Update. A
        // refused line returns before reaching it, so no time passes.
        Engine.Frame();
        return null;
    }

    /// <summary>A line for each visible object that shows something, indented by its depth.</summary>
    public static string Screen()
    {
        var screen = new StringBuilder();
        foreach (var root in Engine.Children(null))
            Print(root, 0, screen);
        return screen.ToString();
    }

    static void Print(GameObject g, int depth, StringBuilder screen)
    {
        // An inactive object hides its whole subtree. Checking activeSelf is enough because the
        // walk never enters an inactive parent.
        if (!g.activeSelf)
            return;
        var parts = new List<string>();
        var text = g.GetComponent<Text>();
        if (text)
            parts.Add("\"" + text.text + "\" " + ColorName(text.color));
        var image = g.GetComponent<Image>();
        if (image)
            parts.Add("image " + ColorName(image.color) + (image.sprite ? " " + image.sprite.name : "")
                + " fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
        var rect = g.GetComponent<RectTransform>();
        // Positions are rounded, and one that rounds to 0,0 adds nothing; a popup at 0,-800 prints
        // "at 0,-800".
        if (rect && (Mathf.RoundToInt(rect.anchoredPosition.x) != 0 || Mathf.RoundToInt(rect.anchoredPosition.y) != 0))
            parts.Add("at " + Mathf.RoundToInt(rect.anchoredPosition.x) + "," + Mathf.RoundToInt(rect.anchoredPosition.y));
        var animator = g.GetComponent<Animator>();
        if (animator && animator.enabled)
            parts.Add("animating");
        if (buttons.ContainsKey(g))
            parts.Add("[button]");
        // An object showing nothing gets no line, but its children are still printed one level
        // deeper; for example, Menu's children print at two spaces.
        if (parts.Count > 0)
            screen.AppendLine(new string(' ', 2 * depth) + g.name + " " + string.Join(" ", parts));
        foreach (var child in Engine.Children(g))
            Print(child, depth + 1, screen);
    }

    /// <summary>
    /// Colors compare component by component. White is the Text and Image default, and the others
    /// are found by their index in colors.
    /// </summary>
    static string ColorName(Color color) => color == new Color(1, 1, 1) ? "white" : colorNames[System.Array.IndexOf(colors, color)];
}
