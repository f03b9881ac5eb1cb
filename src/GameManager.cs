using UnityEngine;

/// <summary>
/// Records the end of a run, won or lost, in the current slot's save.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    [SerializeField] GameSettings settings;

    private void Awake()
    {
        instance = this;
    }

    public void OnWin()
    {
        RecordRun();
    }

    public void OnLost()
    {
        RecordRun();
    }

    /// <summary>
    /// Either way the day's run is used up, so the save marks this day as the last start.
    /// </summary>
    void RecordRun()
    {
        JsonManager jsonManager = new();
        SaveData saveData = jsonManager.GetDataFromJson(settings.currentSaveId);
        saveData.lastStartDay = saveData.currentDay;
        jsonManager.SaveDataToJson(saveData);
    }
}
