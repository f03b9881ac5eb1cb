/*
 * Runs the two-step starting-team pick for a new save. Start generates three boys into pl, pm and
 * pr and shows them; the first ChoosePerson call keeps one as choosenBoy, hides the boy objects,
 * shows the girl objects and regenerates the three slots as girls; the second call keeps
 * choosenGirl, writes a new save with both people and loads the Lobby. A null choosenBoy is what
 * marks the first step, so Start clears it before any choice.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartPackManager : MonoBehaviour
{
    /// <summary>
    /// The L, M and R fields display pl, pm and pr, which ChoosePerson maps to ids 0, 1 and 2.
    /// </summary>
    [SerializeField] private Text nameL;
    [SerializeField] private Text nameM;
    [SerializeField] private Text nameR;
    [SerializeField] private Text durabilityL;
    [SerializeField] private Text durabilityM;
    [SerializeField] private Text durabilityR;
    [SerializeField] private Text strengthL;
    [SerializeField] private Text strengthM;
    [SerializeField] private Text strengthR;
    [SerializeField] private Text speedL;
    [SerializeField] private Text speedM;
    [SerializeField] private Text speedR;
    [SerializeField] private Image genderL;
    [SerializeField] private Image genderM;
    [SerializeField] private Image genderR;

    [SerializeField] private GameObject boy1;
    [SerializeField] private GameObject boy2;
    [SerializeField] private GameObject boy3;
    [SerializeField] private GameObject girl1;
    [SerializeField] private GameObject girl2;
    [SerializeField] private GameObject girl3;

    [SerializeField] private Sprite boySprite;
    [SerializeField] private Sprite girlSprite;

    [SerializeField] private Text perksL;
    [SerializeField] private Text perksM;
    [SerializeField] private Text perksR;

    [SerializeField] GameSettings settings;
    private JsonManager jsonManager;

    Person choosenBoy;
    Person choosenGirl;

    /// <summary>
    /// The three candidates currently on screen, replaced wholesale when the girls are generated.
    /// </summary>
    Person pl;
    Person pm;
    Person pr;

    public void Start()
    {
        choosenBoy = null;
        choosenGirl = null;
        jsonManager = new();

        pl = PersonGenerator.instance.GenerateBoy();
        pm = PersonGenerator.instance.GenerateBoy();
        pr = PersonGenerator.instance.GenerateBoy();

        UpdateUI();
    }

    /// <summary>
    /// The choice is taken from pl, pm or pr as they stand at the moment of the call, which is why
    /// the boy is stored before GoToGirls overwrites them.
    /// </summary>
    public void ChoosePerson(int id)
    {
        if (choosenBoy == null)
        {
            if (id == 0)
            {
                choosenBoy = pl;
            }
            else if (id == 1)
            {
                choosenBoy = pm;
            }
            else if (id == 2)
            {
                choosenBoy = pr;
            }

            GoToGirls();
        }
        else
        {
            if (id == 0)
            {
                choosenGirl = pl;
            }
            else if (id == 1)
            {
                choosenGirl = pm;
            }
            else if (id == 2)
            {
                choosenGirl = pr;
            }

            // The save is written before the scene changes, so the file exists when the Lobby
            // scene starts.
            CreateNewSaveFile();
            SceneManager.LoadScene("Lobby");
        }
    }

    void CreateNewSaveFile()
    {
        // A new save starts on day 1 with 20 food and exactly the two chosen people; the slot id
        // comes from GameSettings, set by SaveManager.GotoNewSave before this scene loaded.
        SaveData saveData = new SaveData();
        saveData.id = settings.currentSaveId;
        saveData.currentFood = 20;
        saveData.currentDay = 1;
        saveData.persons = new();
        saveData.lastStartDay = 0;
        saveData.lastMixDay = 0;
        saveData.lastNewcomeDay = 1;
        saveData.persons.Add(choosenBoy);
        saveData.persons.Add(choosenGirl);
        // An existing file for this slot is overwritten.
        jsonManager.SaveDataToJson(saveData);
    }

    void UpdateUI()
    {
        // The gender icon for all three slots follows pl's gender alone.
        if (pl.gender == Person.Gender.Male)
        {
            genderL.sprite = boySprite;
            genderM.sprite = boySprite;
            genderR.sprite = boySprite;
        }
        else
        {
            genderL.sprite = girlSprite;
            genderM.sprite = girlSprite;
            genderR.sprite = girlSprite;
        }

        nameL.text = pl.personName;
        durabilityL.text = pl.durability.ToString();
        strengthL.text = pl.strength.ToString();
        speedL.text = pl.speed.ToString();




        nameM.text = pm.personName;
        durabilityM.text = pm.durability.ToString();
        strengthM.text = pm.strength.ToString();
        speedM.text = pm.speed.ToString();

        nameR.text = pr.personName;
        durabilityR.text = pr.durability.ToString();
        strengthR.text = pr.strength.ToString();
        speedR.text = pr.speed.ToString();


        // Each slot's perks are joined with ", ", so A and B give "A, B", and a person with no
        // perks shows an empty line.
        string perksStr = "";
        for (int i = 0; i < pl.perks.Count; i++)
        {
            if (i == 0)
            {
                perksStr += pl.perks[i];
            }
            else
            {
                perksStr = perksStr + ", " + pl.perks[i];
            }
        }
        perksL.text = perksStr;

        perksStr = "";
        for (int i = 0; i < pm.perks.Count; i++)
        {
            if (i == 0)
            {
                perksStr += pm.perks[i];
            }
            else
            {
                perksStr = perksStr + ", " + pm.perks[i];
            }
        }
        perksM.text = perksStr;

        perksStr = "";
        for (int i = 0; i < pr.perks.Count; i++)
        {
            if (i == 0)
            {
                perksStr += pr.perks[i];
            }
            else
            {
                perksStr = perksStr + ", " + pr.perks[i];
            }
        }
        perksR.text = perksStr;
    }

    void GoToGirls()
    {
        boy1.SetActive(false);
        boy2.SetActive(false);
        boy3.SetActive(false);
        girl1.SetActive(true);
        girl2.SetActive(true);
        girl3.SetActive(true);

        // The same three slot fields are reused for girls, so the refresh below shows the new
        // candidates.
        pl = PersonGenerator.instance.GenerateGirl();
        pm = PersonGenerator.instance.GenerateGirl();
        pr = PersonGenerator.instance.GenerateGirl();

        UpdateUI();
    }
}
