/*
 * Checks the run scene: walking and aiming, shooting, bullets, enemy chase, the portal win, the
 * timer loss, the result screen and the world's chunk grid. Each test builds a small scene with
 * the SceneTest helpers. It drives input through InputSystem actions and Mouse.current, advances
 * Host.Frame, and then checks positions, active flags, PlayerPrefs, the loaded scene and the save
 * in slot 0. The expected distances assume a step of 0.02 per frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

public class RunTests : SceneTest
{
    [Fact]
    public void MoveActionWalksWithFootstepsAndThePointerFlipsBodyHandAndGun()
    {
        GameObject player = Player();
        GameObject hand = player.GetComponent<PlayerMovement>().Get<GameObject>("handParent");
        AudioSource footsteps = player.GetComponent<AudioSource>();
        InputAction move = InputSystem.actions.FindAction("Move");
        // The pointer starts on the right, and later moves to 560 on the left, which mirrors the
        // player.
        Mouse.current.position.Set(new Vector2(1160, 540));
        Host.Frame();

        move.Press(new Vector2(1, 0));
        Host.Frame(10);
        // Ten frames at speed 5 with the 0.02 step move the player 10 × 5 × 0.02 = 1 unit along x.
        Assert.Equal(10 * 5 * 0.02f, player.transform.position.x, 4);
        Assert.True(footsteps.isPlaying);
        Assert.Equal(1, hand.transform.right.x, 4);
        move.Release();
        Host.Frame(10);
        // After release the player stays at x 1 and the footsteps stop.
        Assert.Equal((1, false), (player.transform.position.x, footsteps.isPlaying));

        Mouse.current.position.Set(new Vector2(560, 540));
        Host.Frame();
        // With the pointer on the left, the body and hand are mirrored on x, and the hand is also
        // mirrored on y. The hand points left, and the gun records the flip.
        Assert.Equal((-1, -1, -1), (player.transform.localScale.x, hand.transform.localScale.x, hand.transform.localScale.y));
        Assert.Equal(-1, hand.transform.right.x, 4);
        Assert.True(player.GetComponent<Gun>().Get<bool>("flipped"));
    }

    [Fact]
    public void FireHeldShootsOncePerCooldownWithDamagePlusBonusUnlessAntonChigurIsThere()
    {
        Gun gun = Player().GetComponent<Gun>();
        InputAction fire = InputSystem.actions.FindAction("Fire");
        Host.Frame();
        // Damage becomes 10 + 3 + 5 bonus = 18. ChangeCooldown(-10) on the 0.5 base is expected to
        // give 0.2.
        gun.SetBonusDamage(5);
        gun.ChangeDamage(3);
        gun.ChangeCooldown(-10);
        Assert.Equal(0.2f, gun.Get<float>("cooldownTime"));

        fire.Press(1f);
        Host.Frame(15);
        // No shots follow the release, so the two bullets are what holding fire for 15 frames
        // produced.
        fire.Release();
        Host.Frame(20);
        Bullet[] bullets = Object.FindObjectsByType<Bullet>(FindObjectsSortMode.None);
        Assert.Equal(2, bullets.Length);
        Assert.Equal(18, bullets[0].Get<int>("damage"));

        // A fresh scene whose slot-0 save gives Анна the Антон Чигур perk. Thirty frames of held
        // fire then must leave no bullet at all.
        Host.Reset();
        WriteSave(0, "Антон Чигур");
        Player();
        Host.Frame();
        InputSystem.actions.FindAction("Fire").Press(1f);
        Host.Frame(30);
        Assert.Empty(Object.FindObjectsByType<Bullet>(FindObjectsSortMode.None));
    }

    [Fact]
    public void BulletsHitWhatIsSolidOnTheirWayOrVanishAfterRange()
    {
        // The enemy is on layer 8, which BulletPrefab treats as solid. The wall keeps the default
        // layer, so bullets pass it.
        GameObject enemy = At("enemy", 0, 2);
        enemy.layer = 8;
        enemy.AddComponent<Collider2D>();
        EnemyHealth health = enemy.AddComponent<EnemyHealth>().Set("health", 15);
        At("wall", 0, -2).AddComponent<Collider2D>();
        GameObject prefab = BulletPrefab();

        // The bullet flies up toward the enemy at y 2. Its 10 damage takes health from 15 to 5,
        // and the hit destroys the bullet.
        Object.Instantiate(prefab, new Vector3(0, 0), Quaternion.identity).GetComponent<Bullet>().BulletInit(10, 10, 5, false);
        Host.Frame(20);
        Assert.Equal(5, health.Get<int>("health"));
        Assert.Null(Object.FindAnyObjectByType<Bullet>());
        // A second hit takes health below zero, and the EnemyHealth disappears with it.
        Object.Instantiate(prefab, new Vector3(0, 0), Quaternion.identity).GetComponent<Bullet>().BulletInit(10, 10, 5, false);
        Host.Frame(20);
        Assert.Null(Object.FindAnyObjectByType<EnemyHealth>());

        GameObject flipped = Object.Instantiate(prefab, new Vector3(0, 0), Quaternion.identity);
        // Flipped, the bullet moves down instead, at 0.2 a frame: 45 frames give y -9, past the
        // wall. With the last argument 1 it is gone 10 frames later.
        flipped.GetComponent<Bullet>().BulletInit(10, 10, 1, true);
        Host.Frame(45);
        Assert.Equal(-9, flipped.transform.position.y, 3);
        Host.Frame(10);
        Assert.Null(Object.FindAnyObjectByType<Bullet>());
    }

    [Fact]
    public void EnemyChasesOnlyWhileThePlayerIsInItsZone()
    {
        GameObject player = Player();
        player.transform.position = new Vector3(10, 0);
        // The zone trigger has scale 6 around the origin, so the player at x 10 is outside it and
        // the enemy must not move.
        GameObject zone = At("zone", 0, 0, 6);
        zone.AddComponent<Collider2D>().isTrigger = true;
        GameObject enemy = At("enemy", 0, 0);
        enemy.AddComponent<Collider2D>();
        enemy.AddComponent<EnemyFollow>().Set("checker", zone.AddComponent<PlayerChecker>()).Set("speed", 2f);
        Host.Frame(5);
        Assert.Equal(0, enemy.transform.position.x);

        player.transform.position = new Vector3(2, 1);
        Host.Frame(2);
        // Two frames give only one step of speed 2 × 0.02 = 0.04 toward the player.
        Assert.Equal(2 * 0.02f, ((Vector2)enemy.transform.position).magnitude, 4);
        Host.Frame(100);
        // The distance to (2, 1) is about 2.24, or 56 steps of 0.04. The enemy must stop exactly
        // on the player rather than overshoot.
        Assert.Equal((2f, 1f), (enemy.transform.position.x, enemy.transform.position.y));

        player.transform.position = new Vector3(10, 0);
        Host.Frame();
        // Once the player leaves the zone, the enemy holds the position reached in the next frame.
        float left = enemy.transform.position.x;
        Host.Frame(10);
        Assert.Equal(left, enemy.transform.position.x);
    }

    [Fact]
    public void InteractInsideThePortalWinsWithTheCarriedFood()
    {
        GameObject player = Player();
        GameObject hint = Hidden("E");
        player.AddComponent<PlayerInteract>().Set("eHint", hint);
        player.AddComponent<PlayerInventory>().Set("food", 7);
        GameObject portal = At("portal", 5, 0, 2);
        portal.AddComponent<Collider2D>().isTrigger = true;
        portal.AddComponent<Portal>();
        Add<GameManager>("game").Set("settings", settings);
        InputAction interact = InputSystem.actions.FindAction("Interact");
        Host.Frame();

        // At the origin the player is outside the portal at (5, 0) with scale 2, so Interact does
        // nothing.
        interact.Press(1f);
        interact.Release();
        Host.Frame();
        Assert.Null(Host.sceneName);

        player.transform.position = new Vector3(5, 0);
        Host.Frame();
        Assert.True(hint.activeSelf);
        player.transform.position = new Vector3(0, 0);
        Host.Frame();
        Assert.False(hint.activeSelf);

        player.transform.position = new Vector3(4, 0);
        Host.Frame();
        interact.Press(1f);
        Host.Frame();
        // A win sets success to 1 and earnedFood to the carried 7. It also stores the save's
        // current day, 4, as lastStartDay.
        Assert.Equal((1, 7, "ResultScene"), (PlayerPrefs.GetInt("success"), PlayerPrefs.GetInt("earnedFood"), Host.sceneName));
        Assert.Equal(4, new JsonManager().GetDataFromJson(0).lastStartDay);

        PlayerPrefs.SetInt("success", 0);
        // A press without a frame changes nothing, so success stays at the 0 set just before.
        interact.Press(1f);
        Assert.Equal(0, PlayerPrefs.GetInt("success"));
    }

    [Fact]
    public void TimerCountsDownInRedUnderAMinuteAndLosesAfterZero()
    {
        Text timer = Add<Text>("timer");
        Add<TimerManager>("timer").Set("startTime", 61).Set("timerUI", timer);
        Add<GameManager>("game").Set("settings", settings);
        PlayerPrefs.SetInt("success", 1);
        // Each frame counts 0.5 s.
        Time.deltaTime = 0.5f;
        Host.Frame();
        Assert.Equal(("01:01", Color.white), (timer.text, timer.color));

        Host.Frame(3);
        // Four frames take 2 s off 61, so the timer reads 00:59, and under a minute it turns red.
        Assert.Equal(("00:59", Color.red), (timer.text, timer.color));
        Host.Frame(118);
        // After 122 frames, 61 s in all, the timer reads 00:00 but no scene is requested yet. Two
        // more frames end the run as a loss, which overwrites the success of 1 set before.
        Assert.Equal(("00:00", null), (timer.text, Host.sceneName));
        Host.Frame(2);
        Assert.Equal((0, "ResultScene"), (PlayerPrefs.GetInt("success"), Host.sceneName));
        Assert.Equal(4, new JsonManager().GetDataFromJson(0).lastStartDay);
    }

    [Fact]
    public void AWinAddsTheEarnedFoodAndALossShowsTheLosePanel()
    {
        PlayerPrefs.SetInt("success", 1);
        PlayerPrefs.SetInt("earnedFood", 7);
        PlayerPrefs.SetInt("currentFood", 20);
        ResultManager win = Result();
        Host.Frame();
        Assert.Equal((true, false), (win.Get<GameObject>("winPanel").activeSelf, win.Get<GameObject>("losePanel").activeSelf));
        // On a win, the earned 7 is added to the 20 food.
        Assert.Equal(("Добыто еды: 7", 27), (win.Get<Text>("foodText").text, PlayerPrefs.GetInt("currentFood")));
        win.GoToLobby();
        Host.Frame();
        Assert.Equal("Lobby", Host.sceneName);

        PlayerPrefs.SetInt("success", 0);
        ResultManager loss = Result();
        Host.Frame();
        Assert.Equal((false, true), (loss.Get<GameObject>("winPanel").activeSelf, loss.Get<GameObject>("losePanel").activeSelf));
        // On a loss, the food stays at the 27 left by the win.
        Assert.Equal(27, PlayerPrefs.GetInt("currentFood"));
    }

    [Fact]
    public void WorldLaysChunksFiftyApartWithTheStartChunkInPlace()
    {
        WorldGenerator world = Add<WorldGenerator>("world").Set("chunckPrefabs", new[] { Host.Prefab("a"), Host.Prefab("b") })
            .Set("startChunckPrefab", Host.Prefab("start")).Set("chuncks", new List<GameObject>())
            .Set("width", 3).Set("height", 2).Set("centerX", 3).Set("centerY", 2);
        Host.Frame();

        List<GameObject> chunks = world.Get<List<GameObject>>("chuncks");
        Assert.Equal(6, chunks.Count);
        for (int k = 0; k < 6; k++)
        {
            // Chunk k lies in column k % 3 and row k / 3, 50 apart, with rows going down. For
            // example, k 5 is at (100, -50). With centerX 3 and centerY 2, the start chunk is
            // expected at k 5.
            Assert.Equal((50f * (k % 3), -50f * (k / 3)), (chunks[k].transform.position.x, chunks[k].transform.position.y));
            Assert.Equal(k == 5, chunks[k].name == "start(Clone)");
        }
    }

    /// <summary>
    /// Both panels start hidden, so the test sees which one the manager turns on.
    /// </summary>
    private static ResultManager Result()
    {
        return Add<ResultManager>("result").Set("winPanel", Hidden("win")).Set("losePanel", Hidden("lose")).Set("foodText", Add<Text>("food"));
    }
}
