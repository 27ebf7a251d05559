/*
 * Plays the game through Host.Do on the scenes that Scenes builds, then checks scene names, texts,
 * positions, saved prefs and the lines the scripts print. Each test gets a fresh instance whose
 * constructor resets the static engine, captures Console output and loads Menu, so every test
 * starts in Menu with prefs held in memory. Tests run one at a time because they share that static
 * state. Several tests call Engine.Load to start in a scene without clicking their way there.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/jobs.md, played as the host plays typed commands on its scenes, then
// the rules that those jobs rest on. The engine's state is static, so each test starts it clean.
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so Printed holds only this test's lines.
    /// </summary>
    readonly StringWriter output = new();

    public GameTests()
    {
        Engine.Reset();
        Console.SetOut(output);
        Scenes.Start();
    }

    static void Do(params string[] lines) => Array.ForEach(lines, Host.Do);
    static GameObject Find(string name) => GameObject.Find(name);
    /// <summary>
    /// Unlike Find, which skips inactive objects, this searches all of GameObject.All, so a hidden
    /// text can still be read. First throws if no object has the name.
    /// </summary>
    static string Text(string name) => GameObject.All.First(g => g.name == name).GetComponent<TextMeshProUGUI>().text;
    static Transform Player => Find("Player").transform;
    string[] Printed => output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

    [Fact]
    public void Menu_buttons_show_one_panel_each_with_the_button_sound()
    {
        // GameObject.Find returns null for an inactive panel, so Shown lists only the visible
        // panels.
        string[] Shown() => new[] { "Menu", "Instrucoes", "Creditos" }.Where(n => Find(n) != null).ToArray();
        Do("Go_To_Instrucoes");
        Assert.Equal(new[] { "Instrucoes" }, Shown());
        Do("Go_To_Menu");
        Assert.Equal(new[] { "Menu" }, Shown());
        Do("Go_To_Credits");
        Assert.Equal(new[] { "Creditos" }, Shown());
        Assert.Equal(3, Printed.Count(l => l == "Button_Sound plays"));
    }

    [Fact]
    public void Language_switches_every_text_and_is_shown_at_the_next_start()
    {
        // A real file keeps the chosen language across Engine.Reset, which switches prefs to
        // memory. Use(file) reads the file back, and "wait 1" runs each script's Start before the
        // text is checked.
        string file = Path.GetTempFileName();
        PlayerPrefs.Use(file);
        Do("pick 1");
        Assert.Equal(new[] { "Jogar", "Créditos" }, new[] { Text("Menu_Text"), Text("Creditos_Text") });
        var dropdown = Find("Language_Dropdown").GetComponent<TMP_Dropdown>();
        Assert.Equal(new[] { "Inglês", "Português" }, dropdown.options.Select(o => o.text));
        Assert.Equal("Português", dropdown.caption);

        Engine.Reset();
        PlayerPrefs.Use(file);
        Scenes.Start();
        Do("wait 1");
        Assert.Equal("Jogar", Text("Menu_Text"));
        Do("pick 0");
        Assert.Equal("Play", Text("Menu_Text"));
        Assert.Equal("English", Find("Language_Dropdown").GetComponent<TMP_Dropdown>().caption);
        File.Delete(file);
    }

    [Fact]
    public void Links_open_their_addresses_after_the_button_sound()
    {
        Do("Open_Website_Zallanor", "Open_WB_Vertex_Studio", "Open_Website_Kenney_Assets");
        Assert.Equal(new[] { "Button_Sound plays", "opens portfolio.example", "Button_Sound plays", "opens studio.example/en/home-en/",
            "Button_Sound plays", "opens kenney.nl" }, Printed);
    }

    [Fact]
    public void Quit_ends_the_program_from_the_menu_and_from_the_pause_panel()
    {
        Do("Go_To_Desktop_Screen");
        Assert.True(Application.quit);
        // quit has to be cleared, or Frames would stop at once. "Escape 1" comes first because
        // Host.Do only finds buttons on active objects.
        Application.quit = false;
        Engine.Load("Jogo");
        Do("Escape 1", "Go_To_Desktop_Area");
        Assert.True(Application.quit);
    }

    [Fact]
    public void A_new_run_clears_the_count_and_fills_the_bar_into_Jogo()
    {
        PlayerPrefs.SetInt("Bitcoin", 3);
        Do("pick 1", "Go_To_Game");
        Assert.Equal(("Loading", 0, 1), (Engine.Scene, PlayerPrefs.GetInt("Bitcoin"), PlayerPrefs.GetInt("Language_Value")));
        Assert.Equal(50, Find("Loading_Bar").GetComponent<UnityEngine.UI.Slider>().value);
        Do("wait 5");
        Assert.Equal("Jogo", Engine.Scene);
    }

    [Fact]
    public void Player_moves_bounces_off_a_platform_and_the_camera_follows()
    {
        Engine.Load("Jogo");
        Do("D 10", "wait 30");
        Assert.Equal(1, Player.position.x, 2);
        Assert.Contains("Impact_Sound plays", Printed);
        Assert.True(Find("Player").GetComponent<Animator>().GetBool("Jump"));
        Do("wait 30");
        Assert.InRange(Player.position.y, 5.5f, 6f);
        Assert.Equal(Player.position.y, Find("Main Camera").transform.position.y, 0.2f);
        Do("A 10");
        Assert.Equal(0, Player.position.x, 2);
    }

    [Fact]
    public void Player_passes_up_through_a_platform_and_lands_on_it()
    {
        Engine.Load("Jogo");
        Do("wait 40", "D 20", "wait 40", "A 30");
        Assert.True(Player.position.y > 7.5f);
        float lowest = Player.position.y;
        for (int i = 0; i < 60; i++, lowest = Math.Min(lowest, Player.position.y)) Engine.Frame();
        // 6.75 is the y of the platform at (-2, 6) plus half the player's height of 1 plus half
        // the platform's 0.5. Engine.Rest sets a landing body at that height.
        Assert.Equal(6.75f, lowest, 2);
    }

    [Fact]
    public void A_coin_is_counted_once_shown_saved_and_hidden()
    {
        Engine.Load("Jogo");
        Do("wait 40", "wait 100");
        Assert.Equal((" 1", 1), (Text("Bitcoin_UI"), PlayerPrefs.GetInt("Bitcoin")));
        Assert.Single(Printed, "Coin_Sound plays");
        Assert.Single(GameObject.All, g => g.name == "Bitcoin" && g.activeInHierarchy);
    }

    [Fact]
    public void Falling_below_the_camera_loses_and_reaching_the_top_wins_both_with_the_count()
    {
        Engine.Load("Jogo");
        Do("wait 10");
        Assert.NotNull(Find("Lose"));
        Do("wait 30", "D 20", "wait 60", "D 30", "wait 100");
        Assert.Equal(("Derrota", " 2"), (Engine.Scene, Text("Bitcoins")));
        Engine.Load("Jogo");
        Do("wait 40", "D 20", "wait 60", "A 30", "wait 170");
        Assert.Equal(("Vitoria", " 2"), (Engine.Scene, Text("Bitcoins")));
    }

    [Fact]
    public void Escape_pauses_and_resumes_and_the_pause_menu_returns_to_the_menu()
    {
        Engine.Load("Jogo");
        Do("Escape 1");
        float y = Player.position.y;
        Do("wait 10");
        // At timeScale 0 the engine's dt is 0, so gravity adds nothing and the player's y stays
        // exactly the same.
        Assert.Equal((0f, y, true), (Time.timeScale, Player.position.y, Find("Pause_OBJ") != null));
        Do("Escape 1");
        Assert.Equal((1f, false), (Time.timeScale, Find("Pause_OBJ") != null));
        Do("Escape 1", "Go_To_Menu");
        Assert.Equal(("Menu", 1f), (Engine.Scene, Time.timeScale));
    }

    [Fact]
    public void Restart_clears_the_count_and_plays_a_new_run_from_0()
    {
        PlayerPrefs.SetInt("Bitcoin", 2);
        PlayerPrefs.SetInt("Language_Value", 1);
        Engine.Load("Vitoria");
        Do("Reiniciar", "wait 45");
        Assert.Equal(("Jogo", " 1", 1), (Engine.Scene, Text("Bitcoin_UI"), PlayerPrefs.GetInt("Language_Value")));
    }

    [Fact]
    public void One_music_object_lives_across_scene_loads()
    {
        Do("Go_To_Game", "wait 5");
        Assert.Single(GameObject.FindGameObjectsWithTag("Sound"));
        Do("Escape 1", "Go_To_Menu");
        Assert.Equal("Menu", Engine.Scene);
        Assert.Single(GameObject.FindGameObjectsWithTag("Sound"));
    }

    [Fact]
    public void The_background_scrolls_and_goes_back_to_Repos_Point_at_Limit()
    {
        Engine.Load("Jogo");
        Do("wait 100");
        // -2 is 100 frames of 0.02 s each at the downward speed of 1 that Scenes.Jogo sets.
        Assert.Equal(-2, Find("Background").transform.position.y, 1);
        Do("wait 400");
        // Background and Limit are both 1 high, so they overlap once Background is below -9, about
        // frame 450 at that speed. The range expects Background back near Repos_Point at 10,
        // slightly lower after the remaining frames.
        Assert.InRange(Find("Background").transform.position.y, 8.5f, 10f);
    }

    [Fact]
    public void A_language_other_than_0_or_1_leaves_the_texts_as_they_were()
    {
        Do("pick 1", "pick 2");
        Assert.Equal("Jogar", Text("Menu_Text"));
    }

    [Fact]
    public void The_background_collects_no_coin_and_ends_no_run()
    {
        Engine.Load("Jogo");
        Do("wait 2");
        var background = Find("Background").transform;
        // (2, 7.5) overlaps the coin at (2, 7). Both this contact and the one at Lose are reported
        // because Background has a Rigidbody2D, so the test checks that the scripts ignore them.
        background.position = new Vector3(2, 7.5f);
        Do("wait 1");
        background.position = Find("Lose").transform.position;
        Do("wait 1");
        Assert.Equal(("Jogo", " 0"), (Engine.Scene, Text("Bitcoin_UI")));
        Assert.Equal(2, GameObject.All.Count(g => g.name == "Bitcoin" && g.activeInHierarchy));
    }

    [Fact]
    public void A_platform_is_a_trigger_below_the_player_and_solid_more_than_valor_above_it()
    {
        Engine.Load("Jogo");
        foreach (var platform in new[] { Find("Liga_Col"), GameObject.All.First(g => g.transform.position.y == 6) })
            foreach (var (above, trigger) in new[] { (-0.5f, true), (0.5f, true), (1.5f, false), (0.5f, false), (-0.5f, true) })
            {
                // At x 5 the player is at least 3 from each platform sideways, which is not below
                // half their summed widths of 1.5, so only height is tested. The same 0.5 expects
                // a trigger on the way up but a solid box after being 1.5 above, so the state
                // follows the path, not the height alone.
                Player.position = new Vector3(5, platform.transform.position.y + above);
                Do("wait 1");
                Assert.All(platform.components.OfType<BoxCollider2D>(), c => Assert.Equal(trigger, c.isTrigger));
            }
    }

    [Fact]
    public void A_bounce_never_rises_faster_than_10()
    {
        Engine.Load("Jogo");
        Do("wait 1");
        // 30 is far above _Max_Vel, which Scenes.Jogo sets to 10. One frame later the speed has to
        // be back within that limit.
        Find("Player").GetComponent<Rigidbody2D>().velocity = new Vector2(0, 30);
        Do("wait 1");
        Assert.True(Find("Player").GetComponent<Rigidbody2D>().velocity.y <= 10);
    }
}
