/*
 * Checks the save-slot menu, the start-pack picker and the person card against saves written
 * through JsonManager. Each test builds the screen from bare GameObjects and hands the component
 * its references by field name with Set. It then runs host frames so the component starts, fires
 * clicks or picks, and compares texts, active flags, the loaded scene and the save read back. The
 * tests rely on the slot-0 save that the base class writes before each test.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void SlotsShowTheirSavesAndOpenTheirScene()
    {
        // The base class wrote slot 0, so deleting it leaves slots 0 and 2 empty and only slot 1
        // filled, with the Медик perk.
        File.Delete(Path.Combine(Application.dataPath, "save0.json"));
        WriteSave(1, "Медик");
        GameObject[] newGame = { new GameObject("new0"), new GameObject("new1"), new GameObject("new2") };
        Text[] days = Texts(3);
        Text[] food = Texts(3);
        Text[] people = Texts(3);
        Button[] buttons = { Add<Button>("slot0"), Add<Button>("slot1"), Add<Button>("slot2") };
        Add<SaveManager>("menu").Set("newGameText", newGame).Set("dayCountText", days).Set("foodCountText", food)
            .Set("personCountText", people).Set("buttons", buttons).Set("settings", settings).Set("aud", Add<AudioSource>("aud"));
        Host.Frame();

        // The figures come from WriteSave: day 4, 20 food and two persons.
        Assert.Equal(new[] { "День 4", "Еды: 20", "Людей: 2" }, new[] { days[1].text, food[1].text, people[1].text });
        // Empty slots show their new-game object and hide their stats; only slot 1 shows the day
        // text.
        Assert.Equal(new[] { true, false, true }, newGame.Select(g => g.activeSelf));
        Assert.Equal(new[] { false, true, false }, days.Select(t => t.gameObject.activeSelf));

        // A filled slot opens Lobby and records its id in settings. The frame after each click
        // lets the requested scene change take effect before Host.sceneName is read.
        buttons[1].onClick.Invoke();
        Host.Frame();
        Assert.Equal(("Lobby", 1), (Host.sceneName, settings.currentSaveId));

        // Slot 0 has no save, so its button starts a new game in StartPackScene instead.
        buttons[0].onClick.Invoke();
        Host.Frame();
        Assert.Equal(("StartPackScene", 0), (Host.sceneName, settings.currentSaveId));
    }

    [Fact]
    public void TwoPicksSaveTheChosenManAndWomanAndOpenLobby()
    {
        // The start pack writes its new save to this slot, which the test reads back below.
        settings.currentSaveId = 2;
        Sprite boy = new Sprite();
        Sprite girl = new Sprite();
        // Put in the scene without being wired to the pack.
        Add<PersonGenerator>("generator");
        StartPackManager pack = Add<StartPackManager>("pack").Set("settings", settings).Set("boySprite", boy).Set("girlSprite", girl);
        // Each of the three cards gets five Texts and a gender Image, with the field name built
        // from the stat and the side, such as "nameM" or "genderR".
        foreach (string side in new[] { "L", "M", "R" })
        {
            foreach (string field in new[] { "name", "durability", "strength", "speed", "perks" })
            {
                pack.Set(field + side, Add<Text>(field));
            }
            pack.Set("gender" + side, Add<Image>("gender"));
        }
        for (int i = 1; i <= 3; i++)
        {
            pack.Set("boy" + i, new GameObject("boy")).Set("girl" + i, new GameObject("girl"));
        }
        Host.Frame();

        // The first round shows men, so the right card carries the boy sprite. The middle card's
        // name, perks and speed are kept to compare with the saved man.
        Assert.Same(boy, pack.Get<Image>("genderR").sprite);
        string man = pack.Get<Text>("nameM").text;
        string manPerks = pack.Get<Text>("perksM").text;
        string manSpeed = pack.Get<Text>("speedM").text;
        // Picking index 1 takes the middle card and hides boy2. The cards then switch to women, so
        // the left card carries the girl sprite.
        pack.ChoosePerson(1);
        Assert.False(pack.Get<GameObject>("boy2").activeSelf);
        Assert.Same(girl, pack.Get<Image>("genderL").sprite);
        string woman = pack.Get<Text>("nameR").text;
        // The second pick takes the right card's woman, writes the save and requests Lobby.
        pack.ChoosePerson(2);
        Host.Frame();

        Assert.Equal("Lobby", Host.sceneName);
        SaveData save = new JsonManager().GetDataFromJson(2);
        // A new save starts at day 1 with 20 food.
        Assert.Equal((2, 1, 20), (save.id, save.currentDay, save.currentFood));
        // The card's perks line must equal the saved perks joined with ", ", and its speed text
        // must equal the saved speed as a string.
        Assert.Equal((man, Person.Gender.Male, manPerks, manSpeed),
            (save.persons[0].personName, save.persons[0].gender, string.Join(", ", save.persons[0].perks), save.persons[0].speed.ToString()));
        Assert.Equal((woman, Person.Gender.Female), (save.persons[1].personName, save.persons[1].gender));
        // No saved person may carry the same perk twice.
        Assert.All(save.persons, p => Assert.Equal(p.perks.Distinct(), p.perks));
    }

    [Fact]
    public void ASaveWithPerksReadsBackTheSame()
    {
        // Иван gets no perks, and Анна gets both perks in this order.
        WriteSave(1, "Медик", "Антон Чигур");
        SaveData read = new JsonManager().GetDataFromJson(1);
        Assert.Equal((1, 4, 20), (read.id, read.currentDay, read.currentFood));
        Assert.Equal(("Иван", 0), (read.persons[0].personName, read.persons[0].perks.Count));
        Assert.Equal(("Анна", Person.Gender.Female), (read.persons[1].personName, read.persons[1].gender));
        Assert.Equal(new[] { "Медик", "Антон Чигур" }, read.persons[1].perks);
    }

    [Fact]
    public void CardShowsTheGenderSpritesStatsAndPerksLine()
    {
        // The sprite order is boy gender, boy head, girl gender, girl head.
        Sprite[] sprites = { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        Text[] texts = Texts(5);
        Image gender = Add<Image>("gender");
        Image head = Add<Image>("head");
        PersonStatsView view = Add<PersonStatsView>("card").Set("nameText", texts[0]).Set("durabilityText", texts[1])
            .Set("strengthText", texts[2]).Set("speedText", texts[3]).Set("perksText", texts[4]).Set("genderImage", gender).Set("head", head)
            .Set("boyGender", sprites[0]).Set("boyHead", sprites[1]).Set("girlGender", sprites[2]).Set("girlHead", sprites[3]);

        // Gender is left unset, yet the boy sprites are expected. Numbers show as plain strings,
        // and three perks are joined with ", ".
        view.SetPersonUI(new Person { personName = "Иван", durability = 3, strength = 4, speed = 5, perks = new List<string> { "Медик", "Повар", "Силач" } });
        Assert.Equal(new[] { "Иван", "3", "4", "5", "Медик, Повар, Силач" }, texts.Select(t => t.text));
        Assert.Equal(new[] { sprites[0], sprites[1] }, new[] { gender.sprite, head.sprite });

        // A single perk shows alone, with no separator.
        view.SetPersonUI(new Person { personName = "Анна", gender = Person.Gender.Female, perks = new List<string> { "Медик" } });
        Assert.Equal("Медик", texts[4].text);
        Assert.Equal(new[] { sprites[2], sprites[3] }, new[] { gender.sprite, head.sprite });
    }
}
