// The console host: it does the editor's part for the game's scripts on the stand-in engine in
// stubs/. It builds each scene's objects with their inspector fields set, loads Menu, then plays
// the commands typed on standard input, one a line, and prints the scene after each.
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Host.Main is the only entry point; Host.Do runs one command and Host.Print shows the scene after
/// it.
/// </summary>
public static class Host
{
    public static void Main()
    {
        // Prefs go to prefs.txt in the working directory, so values the scripts save survive
        // between runs. Use clears the cache, so the first read loads that file.
        PlayerPrefs.Use("prefs.txt");
        Scenes.Start();
        string line;
        // Application.quit is tested before the next line is read, so once a script calls
        // Application.Quit no more input is taken. The end of input also ends the loop.
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            Do(line);
            Print();
        }
    }

    // `A N`, `D N`, `Escape N` hold the key for N frames and let it go on one more;
    // `wait N` runs N frames; `pick N` chooses language N; any other word clicks that button.
    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // A missing count means 10, so "wait" alone runs 10 frames and a bare click is followed by
        // 10. A second word that is not a number makes int.Parse throw, which ends the host.
        int n = words.Length > 1 ? int.Parse(words[1]) : 10;
        // Enum.TryParse is case-sensitive here, so "a" is looked up as a button instead. It also
        // accepts a numeric word, so "0" holds KeyCode.A.
        if (Enum.TryParse(words[0], out KeyCode key))
        {
            Input.held.Add(key);
            Frames(n);
            Input.held.Remove(key);
            // The key leaves Input.held before the extra frame, so that frame sees it released and
            // GetKeyUp fires. "D 10" thus runs 11 frames, 10 of them with D down.
            n = 1;
        }
        else if (words[0] == "pick")
        {
            // First throws when there is no active Language_Configs, and of the scenes that Scenes
            // builds only Menu has one.
            var configs = Engine.Active<Language_Configs>().First();
            configs._Language_Dropdown.value = n;
            configs.SetLanguage();
            // n held the language index, so it is set back to give the usual 10 frames.
            n = 10;
        }
        else if (words[0] != "wait")
        {
            // Only public parameterless instance methods declared on the script's own class match,
            // so members inherited from MonoBehaviour or Component are never taken as buttons.
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
            // Engine.Active skips objects that are inactive in the hierarchy, so a button on a
            // hidden panel cannot be clicked. When several active scripts declare the name, the
            // first in GameObject.All order wins.
            var (button, click) = Engine.Active<MonoBehaviour>().Select(b => (b, b.GetType().GetMethod(words[0], flags, Type.EmptyTypes)))
                .FirstOrDefault(found => found.Item2 != null);
            if (click == null)
            {
                Console.WriteLine("no button " + words[0] + " here");
                return;
            }
            click.Invoke(button, null);
        }
        // A scene change that a click queues in Engine.next happens at the end of the first of
        // these frames, so the remaining frames run in the new scene.
        Frames(n);
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n && !Application.quit; i++) Engine.Frame();
    }

    static void Print()
    {
        Console.WriteLine("scene " + Engine.Scene);
        foreach (var g in GameObject.All.Where(g => g.activeInHierarchy))
        {
            var p = g.transform.position;
            var animator = g.GetComponent<Animator>();
            // The first component found decides what is shown: text, then dropdown caption, then
            // slider value, then the Animator's Jump bool as Jump or Fall. Fall is also shown when
            // Jump was never set. A null text falls through to the next check, and an object with
            // none of these shows nothing.
            string shows = g.GetComponent<TextMeshProUGUI>()?.text ?? g.GetComponent<TMP_Dropdown>()?.caption
                ?? g.GetComponent<Slider>()?.value.ToString() ?? (animator == null ? "" : animator.GetBool("Jump") ? "Jump" : "Fall");
            // 0.## prints at most two decimals and drops trailing zeros: 1.5 prints as 1.5, 6.754
            // as 6.75 and 0 as 0.
            Console.WriteLine($"  {g.name} ({p.x:0.##}, {p.y:0.##}) {shows}");
        }
    }
}

// The scenes, as the editor's scene files would hold them.
public static class Scenes
{
    public static void Start()
    {
        Engine.BuildScene = Build;
        Engine.Load("Menu");
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent. Lose at (0,
    /// -6) under Main Camera sits 6 below the camera and moves with it.
    /// </summary>
    static GameObject Object(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged")
    {
        var g = new GameObject(name, tag);
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, y);
        return g;
    }

    static GameObject Box(GameObject g, float width, float height, bool trigger = false)
    {
        var box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return g;
    }

    static T Text<T>(string name) where T : MonoBehaviour, new()
    {
        var g = Object(name);
        g.AddComponent<TextMeshProUGUI>();
        return g.AddComponent<T>();
    }

    static AudioSource Sound(string name) => Object(name).AddComponent<AudioSource>();

    public static void Build(string scene)
    {
        if (scene == "Menu") Menu();
        if (scene == "Loading")
        {
            var bar = Object("Loading_Bar").AddComponent<Slider>();
            bar.maxValue = 100;
            var loading = bar.gameObject.AddComponent<Loading_Bar>();
            loading._Barra = bar;
            loading._Valor_A_Ser_Adicionado = 10;
        }
        if (scene == "Jogo") Jogo();
        if (scene == "Derrota" || scene == "Vitoria")
        {
            var count = Text<Mostra_Bitcoin>("Bitcoins");
            count.Interface = count.GetComponent<TextMeshProUGUI>();
            Object("Reinicia_Jogo").AddComponent<Reinicia_Jogo>()._Button_Sound = Sound("Button_Sound");
        }
    }

    static void Menu()
    {
        var music = Object("Music", tag: "Sound");
        music.AddComponent<AudioSource>();
        music.AddComponent<Dont_Destroy_Music>();
        var sound = Sound("Button_Sound");
        var controller = Object("Menu_Controller").AddComponent<Menu_Controller>();
        controller.Menu = Object("Menu");
        controller.Instrucoes = Object("Instrucoes");
        controller.Creditos = Object("Creditos");
        controller.Instrucoes.SetActive(false);
        controller.Creditos.SetActive(false);
        controller._Button_Sound = sound;

        var dropdown = Object("Language_Dropdown", 0, -1, controller.Menu).AddComponent<TMP_Dropdown>();
        dropdown.options.Add(new TMP_Dropdown.OptionData { text = "English" });
        dropdown.options.Add(new TMP_Dropdown.OptionData { text = "Portuguese" });
        var configs = Object("Language_Configs").AddComponent<Language_Configs>();
        configs._Language_Dropdown = dropdown;
        configs._Button_Sound = sound;
        // Each panel gets one text, named after it and placed at (0, 1) inside it. The two word
        // arrays follow the same order, so index 0 is Menu_Text, 1 is Instrucoes_Text and 2 is
        // Creditos_Text.
        configs._Texts = new[] { controller.Menu, controller.Instrucoes, controller.Creditos }
            .Select(panel => Object(panel.name + "_Text", 0, 1, panel).AddComponent<TextMeshProUGUI>()).ToArray();
        configs._English = new[] { "Play", "A and D move", "Credits" };
        configs._Portuguese = new[] { "Jogar", "A e D movem", "Créditos" };
    }

    static void Jogo()
    {
        // At y 1.5 the player's bottom is at 1, above the platform's top at 0.25. A resting
        // contact leaves it at 0.75, half its height plus half the platform's.
        var player = Box(Object("Player", 0, 1.5f, tag: "Player"), 1, 1);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        var script = player.AddComponent<Player>();
        script._vel = 5;
        script._Vel_Y = 500;
        script._Max_Vel = 10;
        script._Impact = Sound("Impact_Sound");

        foreach (var (x, y) in new[] { (0f, 0f), (-2f, 6f), (0f, 9f) })
            Box(Object("Plataforma", x, y, tag: "Plataforma"), 2, 0.5f).AddComponent<Plataformas>().Player = player.transform;
        // Liga_Col gets two equal boxes. Col_2 has to be the second one, which GetComponent never
        // returns because it gives the first.
        var liga = Box(Box(Object("Liga_Col", 2, 3, tag: "Plataforma"), 2, 0.5f), 2, 0.5f).AddComponent<Liga_Col>();
        liga.Col_2 = liga.gameObject.components.OfType<BoxCollider2D>().Last();
        liga.Player = player.transform;
        liga.valor = 1;

        var camera = Object("Main Camera");
        var move = camera.AddComponent<Cam_Move>();
        move.Player = player.transform;
        move.Cam_Point_Center = Object("Cam_Point_Center", 0, 0, camera).transform;
        move.Lose_Game = Box(Object("Lose", 0, -6, camera), 20, 1, true);
        move.Lose_Game.AddComponent<Lose>();

        var ui = Text<Bitcoin_UI>("Bitcoin_UI");
        ui.TMP_Pro_Bitcoin_UI = ui.GetComponent<TextMeshProUGUI>();
        Sound("Coin_Sound");
        Box(Object("Bitcoin", 0, 4), 1, 1, true).AddComponent<Bitcoin>().BTC_UI_Script = ui;
        Box(Object("Bitcoin", 2, 7), 1, 1, true).AddComponent<Bitcoin>().BTC_UI_Script = ui;
        Box(Object("Victory", 0, 13), 20, 1, true).AddComponent<Victory>();

        // Gravity is off, so the engine does not pull Background down. Its Rigidbody2D still lets
        // its trigger box get contacts with bodiless objects such as the coins, Lose and Limit.
        var background = Box(Object("Background"), 1, 1, true);
        background.AddComponent<Rigidbody2D>().gravityScale = 0;
        var scroll = background.AddComponent<Mov_Background>();
        scroll._vel_y = -1;
        scroll.Repos_Point = Object("Repos_Point", 0, 10).transform;
        Box(Object("Limit", 0, -10), 1, 1, true);

        var pause = Object("Pause_OBJ");
        Object("Buttons_Pause_Menu", 0, 0, pause).AddComponent<Buttons_Pause_Menu>()._Button_Sound = Sound("Button_Sound");
        var menu = Object("Pause_Menu").AddComponent<Pause_Menu>();
        menu.Pause_OBJ = pause;
        menu.pode_pausar = true;
    }
}
