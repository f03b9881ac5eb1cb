/*
 * Drives one scripted play-through against the engine stubs and prints what each screen shows.
 * Main sets a save folder and registers Build as the scene builder. It then loads the save screen,
 * clicks a slot, and fills the start pack if that scene comes up. In the run it holds fire, walks
 * right until the interact hint shows, presses interact and reports the result screen. Build wires
 * each scene's components and serialized fields through Host.Set and keeps the objects Main reads
 * between frames in screen, eHint and timerText.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part for one play-through: builds each scene's objects as its scene file would, runs
/// frames, clicks and presses, and prints what the screens show.
/// </summary>
public static class Program
{
    /// <summary>
    /// Suffixes of the three start-pack cards; joined to field names such as "nameL" or "perksR".
    /// </summary>
    static readonly string[] sides = { "L", "M", "R" };
    /// <summary>
    /// One settings instance, handed to every scene's scripts so the chosen slot carries from scene
    /// to scene.
    /// </summary>
    static readonly GameSettings settings = ScriptableObject.CreateInstance<GameSettings>();
    static MonoBehaviour screen;
    static GameObject eHint;
    static Text timerText;

    public static void Main()
    {
        // Application.dataPath is a plain field in the stub, so it is pointed at a saves folder
        // beside the program and the folder is created before any scene reads or writes saves.
        Application.dataPath = Path.Combine(AppContext.BaseDirectory, "saves");
        Directory.CreateDirectory(Application.dataPath);
        // Must be set before the first load, because Host builds a pending scene's objects by
        // calling buildScene at the end of a frame.
        Host.buildScene = Build;
        Load("SaveScene");

        GameObject[] newGame = screen.Get<GameObject[]>("newGameText");
        for (int i = 0; i < 3; i++)
        {
            // A slot whose "Новая игра" object is active is printed by that name; any other slot
            // is printed as its day, food and person texts.
            Console.WriteLine("Слот " + i + ": " + (newGame[i].activeSelf ? newGame[i].name : Shown("dayCountText", i) + ", "
                + Shown("foodCountText", i) + ", " + Shown("personCountText", i)));
        }
        // Picks the first empty slot; FindIndex gives -1 when all three are used, and Math.Max
        // turns that into slot 0 (slots 0 and 1 used, 2 empty gives 2).
        int slot = Math.Max(Array.FindIndex(newGame, g => g.activeSelf), 0);
        Console.WriteLine("Нажат слот " + slot);
        // Invoking onClick runs the button's listeners as a click would.
        screen.Get<Button[]>("buttons")[slot].onClick.Invoke();
        Host.Frame(2);
        // The cards are picked only when the click led to the start pack scene.
        if (Host.sceneName == "StartPackScene")
        {
            // Each Pick call reads whichever cards the screen shows at that moment; the title only
            // labels the printout.
            Pick("Мужчины");
            Pick("Женщины");
            Host.Frame(2);
        }

        Console.WriteLine(Host.sceneName + ": слот " + settings.currentSaveId + ", в забег");
        Load("RunScene");
        // With the stub camera at the origin, pixel (1160, 540) maps to world point ((1160 - 960)
        // / 100, 0) = (2, 0).
        Mouse.current.position.Set(new Vector2(1160, 540));
        // Fire is held for the whole loop: 75 frames of 0.02 s, 1.5 s of game time.
        InputSystem.actions.FindAction("Fire").Press(1f);
        string shown = "";
        for (int frame = 0; frame < 75; frame++)
        {
            EnemyHealth enemy = UnityEngine.Object.FindAnyObjectByType<EnemyHealth>();
            // The line is printed only when this text changes, so each change in health and the
            // enemy's destruction appear once.
            string now = enemy == null ? "Враг уничтожен" : "Здоровье врага " + enemy.Get<int>("health");
            if (now != shown)
            {
                Console.WriteLine(now + ", таймер " + timerText.text);
                shown = now;
            }
            Host.Frame();
        }
        InputSystem.actions.FindAction("Fire").Release();

        // The portal box spans x 5 to 7 and y -1 to 1, so the player's unit box triggers it once
        // its centre passes x 4.5; the loop gives up after 100 frames.
        InputSystem.actions.FindAction("Move").Press(new Vector2(1, 0));
        for (int frame = 0; frame < 100 && !eHint.activeSelf; frame++)
        {
            Host.Frame();
        }
        Console.WriteLine("У портала, подсказка E: " + eHint.activeSelf + ", таймер " + timerText.text);
        InputSystem.actions.FindAction("Interact").Press(1f);
        // Two frames, so the scene change can take effect and the result screen can wake and
        // start.
        Host.Frame(2);

        Console.WriteLine(Host.sceneName + ": " + (screen.Get<GameObject>("winPanel").activeSelf ? "победа, " : "поражение, ")
            + screen.Get<Text>("foodText").text + ", всего еды " + PlayerPrefs.GetInt("currentFood"));
    }

    static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        // Host builds a pending scene at a frame's end and wakes its behaviours only in the next
        // frame, so two frames run before the screen is read.
        Host.Frame(2);
    }

    static string Shown(string field, int i)
    {
        return screen.Get<Text[]>(field)[i].text;
    }

    /// <summary>
    /// Prints the three cards and picks the first one without the perk that blocks shooting.
    /// </summary>
    static void Pick(string title)
    {
        int pick = -1;
        for (int i = 0; i < 3; i++)
        {
            string perks = screen.Get<Text>("perks" + sides[i]).text;
            Console.WriteLine(title + ": " + screen.Get<Text>("name" + sides[i]).text + " " + screen.Get<Image>("gender" + sides[i]).sprite.name
                + ", перки: " + perks);
            // Keeps the first card whose perks lack "Антон Чигур"; later cards never replace it,
            // so if L has the perk and M does not, pick is 1.
            pick = pick < 0 && !perks.Contains("Антон Чигур") ? i : pick;
        }
        // If all three cards carry the perk, pick stays -1 and becomes card 0.
        pick = Math.Max(pick, 0);
        Console.WriteLine("Выбрана карточка " + pick);
        ((StartPackManager)screen).ChoosePerson(pick);
    }

    static void Build(string scene)
    {
        if (scene == "SaveScene")
        {
            // Each field is an array of three, indexed by slot, matching the printout loop in
            // Main.
            screen = Add<SaveManager>().Set("settings", settings).Set("aud", Add<AudioSource>())
                .Set("newGameText", new[] { new GameObject("Новая игра"), new GameObject("Новая игра"), new GameObject("Новая игра") })
                .Set("dayCountText", new[] { Add<Text>(), Add<Text>(), Add<Text>() })
                .Set("foodCountText", new[] { Add<Text>(), Add<Text>(), Add<Text>() })
                .Set("personCountText", new[] { Add<Text>(), Add<Text>(), Add<Text>() })
                .Set("buttons", new[] { Add<Button>(), Add<Button>(), Add<Button>() });
        }
        else if (scene == "StartPackScene")
        {
            // Added before the manager so it comes first in Host's scene list and its Awake sets
            // instance before StartPackManager wakes.
            Add<PersonGenerator>();
            screen = Add<StartPackManager>().Set("settings", settings).Set("boySprite", new Sprite { name = "(м)" })
                .Set("girlSprite", new Sprite { name = "(ж)" });
            for (int i = 0; i < 3; i++)
            {
                foreach (string field in new[] { "name", "durability", "strength", "speed", "perks" })
                {
                    screen.Set(field + sides[i], Add<Text>());
                }
                // Card objects are numbered 1 to 3, unlike the side letters; boy objects start
                // active and girl objects hidden.
                screen.Set("gender" + sides[i], Add<Image>()).Set("boy" + (i + 1), new GameObject("Мужчина"))
                    .Set("girl" + (i + 1), Hidden("Женщина"));
            }
        }
        else if (scene == "RunScene")
        {
            BuildRun();
        }
        else if (scene == "ResultScene")
        {
            screen = Add<ResultManager>().Set("winPanel", Hidden("Победа")).Set("losePanel", Hidden("Поражение")).Set("foodText", Add<Text>());
        }
    }

    static void BuildRun()
    {
        Add<Camera>();
        // Chunk prefabs come from Host.Prefab, so they stay outside the scene and run no scripts
        // until instantiated.
        Add<WorldGenerator>().Set("chunckPrefabs", new[] { Host.Prefab("Лес"), Host.Prefab("Поле") })
            .Set("startChunckPrefab", Host.Prefab("Старт")).Set("chuncks", new List<GameObject>())
            .Set("width", 3).Set("height", 3).Set("centerX", 2).Set("centerY", 2);

        GameObject bullet = Host.Prefab("Пуля");
        // Layer mask 1 << 8 matches the enemy's layer 8 set below, so bullets treat the enemy as
        // solid.
        bullet.AddComponent<Bullet>().Set("whatIsSolid", (LayerMask)(1 << 8));
        GameObject hand = new GameObject("Рука");
        eHint = Hidden("E");
        GameObject player = new GameObject("Игрок");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Collider2D>();
        Gun gun = player.AddComponent<Gun>().Set("cooldownTime", 0.3f).Set("damage", 10).Set("range", 2f)
            .Set("bulletSpeed", 10f).Set("bullet", bullet).Set("shotPoint", hand.transform);
        player.AddComponent<PlayerMovement>().Set("gun", gun).Set("handParent", hand)
            .Set("speed", 5f).Set("footstepsAud", player.AddComponent<AudioSource>());
        player.AddComponent<PlayerInit>().Set("settings", settings);
        player.AddComponent<PlayerInventory>().Set("food", 7);
        player.AddComponent<PlayerInteract>().Set("eHint", eHint);

        // An 8 by 8 box at (0, 3) spans x -4 to 4 and y -1 to 7, so the player's unit box at the
        // origin is inside it from the first frame.
        GameObject zone = Place("Зона врага", 0, 3, 8);
        zone.AddComponent<Collider2D>().isTrigger = true;
        GameObject enemy = Place("Враг", 0, 3, 1);
        enemy.layer = 8;
        enemy.AddComponent<Collider2D>();
        enemy.AddComponent<EnemyHealth>().Set("health", 30);
        enemy.AddComponent<EnemyFollow>().Set("checker", zone.AddComponent<PlayerChecker>()).Set("speed", 1f);
        GameObject portal = Place("Портал", 6, 0, 2);
        portal.AddComponent<Collider2D>().isTrigger = true;
        portal.AddComponent<Portal>();

        timerText = Add<Text>();
        // The timer starts at 90, and Main prints timerText after each change.
        Add<TimerManager>().Set("startTime", 90).Set("timerUI", timerText);
        Add<GameManager>().Set("settings", settings);
    }

    static T Add<T>() where T : Component, new()
    {
        // Each component gets its own GameObject, named after its type.
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    static GameObject Place(string name, float x, float y, float size)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y);
        go.transform.localScale = new Vector3(size, size, 1);
        return go;
    }

    static GameObject Hidden(string name)
    {
        GameObject go = new GameObject(name);
        // Inactive objects are skipped by Host for scripts, colliders and searches until shown.
        go.SetActive(false);
        return go;
    }
}
