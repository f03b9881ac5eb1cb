/*
 * Writes and reads one save slot as JSON in a file named save plus the slot id, so id 2 gives
 * save2.json under Application.dataPath, the same path SaveManager checks for.
 */
using System.IO;
using UnityEngine;

public class JsonManager
{
    public void SaveDataToJson(SaveData data)
    {
        // The arrays mirror the lists before serializing; loading rebuilds the lists from these
        // arrays.
        data.personList = data.persons.ToArray();

        for (int i = 0; i < data.personList.Length; i++)
        {
            data.personList[i].perksArray = data.personList[i].perks.ToArray();
        }

        string jsonData = JsonUtility.ToJson(data);

        using StreamWriter writer = new(Application.dataPath + Path.AltDirectorySeparatorChar + "save" + data.id.ToString() + ".json");
        writer.Write(jsonData);
    }

    public SaveData GetDataFromJson(int id)
    {
        string jsonData = string.Empty;
        using (StreamReader reader = new(Application.dataPath + Path.AltDirectorySeparatorChar + "save" + id.ToString() + ".json"))
        {
            jsonData = reader.ReadToEnd();
        }
        SaveData data = JsonUtility.FromJson<SaveData>(jsonData);
        data.persons = new(data.personList);

        for (int i = 0; i < data.personList.Length; i++)
        {
            // Per-person perk lists are rebuilt from perksArray, so both persons and perks are
            // usable as lists after loading.
            data.persons[i].perks = new(data.persons[i].perksArray);
        }

        return data;
    }
}
