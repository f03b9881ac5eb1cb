/*
 * Gives the test classes a fresh engine, a per-test save folder and helpers that build
 * GameObjects. The constructor resets Host, moves Application.dataPath to a new temp directory and
 * then writes the slot-0 save, and Dispose removes that directory. The assembly attribute runs
 * tests one at a time, since Host, Application.dataPath and PlayerPrefs are static and shared by
 * every test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine and a folder of its own with a save of day 4 in slot 0.
public abstract class SceneTest : IDisposable
{
    /// <summary>
    /// xUnit creates a new test-class instance per test, so each test gets its own GameSettings.
    /// </summary>
    protected readonly GameSettings settings = ScriptableObject.CreateInstance<GameSettings>();

    protected SceneTest()
    {
        Host.Reset();
        // The path must change before WriteSave, so the slot-0 save lands in the new folder, where
        // MenuTests looks for save0.json.
        Application.dataPath = Directory.CreateTempSubdirectory().FullName;
        WriteSave(0);
    }

    public void Dispose()
    {
        // The recursive delete also removes every save a test wrote.
        Directory.Delete(Application.dataPath, true);
    }

    protected static void WriteSave(int id, params string[] perks)
    {
        // Every save holds day 4 and 20 food. Only Анна receives the given perks.
        SaveData save = new SaveData { id = id, currentDay = 4, currentFood = 20 };
        save.persons = new List<Person>
        {
            new Person { personName = "Иван", perks = new List<string>() },
            new Person { personName = "Анна", gender = Person.Gender.Female, perks = new List<string>(perks) }
        };
        new JsonManager().SaveDataToJson(save);
    }

    protected static T Add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    protected static GameObject At(string name, float x, float y, float size = 1)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y);
        // Size scales x and y, and the tests use it for trigger zones and the portal.
        go.transform.localScale = new Vector3(size, size, 1);
        return go;
    }

    protected static GameObject Hidden(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    protected static Text[] Texts(int count)
    {
        Text[] texts = new Text[count];
        for (int i = 0; i < count; i++)
        {
            texts[i] = Add<Text>("text");
        }
        return texts;
    }

    // Bullets stop on layer 8.
    protected static GameObject BulletPrefab()
    {
        GameObject bullet = Host.Prefab("bullet");
        // The mask 1 << 8 = 256 selects layer 8 alone.
        bullet.AddComponent<Bullet>().Set("whatIsSolid", (LayerMask)(1 << 8));
        return bullet;
    }

    // The player at the origin, with its hand (also the shot point) and a camera.
    protected GameObject Player()
    {
        Add<Camera>("camera");
        GameObject hand = new GameObject("hand");
        GameObject player = new GameObject("player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Collider2D>();
        // These bases are what RunTests adjusts, such as damage 10 becoming 18. The hand doubles
        // as the shot point, so bullets start where the hand is.
        Gun gun = player.AddComponent<Gun>().Set("cooldownTime", 0.5f).Set("damage", 10).Set("range", 5f)
            .Set("bulletSpeed", 10f).Set("bullet", BulletPrefab()).Set("shotPoint", hand.transform);
        player.AddComponent<PlayerMovement>().Set("gun", gun).Set("handParent", hand)
            .Set("speed", 5f).Set("footstepsAud", player.AddComponent<AudioSource>());
        player.AddComponent<PlayerInit>().Set("settings", settings);
        return player;
    }
}
