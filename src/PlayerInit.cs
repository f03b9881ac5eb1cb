using UnityEngine;

/// <summary>
/// Reads the people of the current slot's save, so the run can ask which perks they bring.
/// </summary>
public class PlayerInit : MonoBehaviour
{
    public static PlayerInit instance;

    [SerializeField] GameSettings settings;
    private SaveData saveData;

    private void Awake()
    {
        instance = this;
        saveData = new JsonManager().GetDataFromJson(settings.currentSaveId);
    }

    public bool ContainsPerk(string perk)
    {
        foreach (Person p in saveData.persons)
        {
            if (p.perks.Contains(perk))
            {
                return true;
            }
        }
        return false;
    }
}
