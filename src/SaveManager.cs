/*
 * Builds the save-slot menu: for each of savesCount slots it checks for a save file at the
 * JsonManager path, shows that save's day, food and people counts or a new-game label, and wires
 * the slot button to load it or start a new one. Both routes record the slot id in the shared
 * GameSettings before changing scene.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SaveManager : MonoBehaviour
{
    private string prefixPath;
    private JsonManager jsonManager;
    /// <summary>
    /// Each UI array needs at least savesCount entries, indexed by slot id.
    /// </summary>
    [SerializeField] private int savesCount = 3;

    [SerializeField] private GameObject[] newGameText;
    [SerializeField] private Text[] dayCountText;
    [SerializeField] private Text[] foodCountText;
    [SerializeField] private Text[] personCountText;
    [SerializeField] private Button[] buttons;

    [SerializeField] GameSettings settings;
    [SerializeField] private AudioSource aud;

    private void Start()
    {
        prefixPath = Application.dataPath + Path.AltDirectorySeparatorChar + "save";
        jsonManager = new();
        UpdateUI();
    }

    void UpdateUI()
    {
        for (int i = 0; i < savesCount; i++)
        {
            if (File.Exists(prefixPath + i.ToString() + ".json"))
            {
                SaveData saveData = jsonManager.GetDataFromJson(i);

                dayCountText[i].gameObject.SetActive(true);
                foodCountText[i].gameObject.SetActive(true);
                personCountText[i].gameObject.SetActive(true);
                newGameText[i].SetActive(false);

                dayCountText[i].text = "День " + saveData.currentDay.ToString();
                foodCountText[i].text = "Еды: " + saveData.currentFood.ToString();
                personCountText[i].text = "Людей: " + saveData.persons.Count.ToString();

                // Clearing first keeps repeated calls from stacking several handlers on one
                // button.
                buttons[i].onClick.RemoveAllListeners();
                // Each lambda needs its own copy, because the loop variable i is one variable
                // shared by all iterations; capturing i directly would pass 3 to every button once
                // the loop ends with savesCount 3.
                int temp = i;
                buttons[i].onClick.AddListener(() => GotoLoad(temp));
            }
            else
            {
                newGameText[i].SetActive(true);
                dayCountText[i].gameObject.SetActive(false);
                foodCountText[i].gameObject.SetActive(false);
                personCountText[i].gameObject.SetActive(false);
                buttons[i].onClick.RemoveAllListeners();
                int temp = i;
                buttons[i].onClick.AddListener(() => GotoNewSave(temp));
            }
        }
    }

    public void GotoNewSave(int id)
    {
        PlayEnter();
        Debug.Log(id);
        settings.currentSaveId = id;
        Debug.Log(settings.currentSaveId);
        SceneManager.LoadScene("StartPackScene");
    }

    public void GotoLoad(int id)
    {
        PlayEnter();
        settings.currentSaveId = id;
        SceneManager.LoadScene("Lobby");
    }

    private void PlayEnter()
    {
        aud.Play();
    }
}
