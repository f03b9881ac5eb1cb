/*
 * Serializable save state for one slot; persons is the working list and personList its array copy,
 * filled and read back by JsonManager.
 */
using System.Collections.Generic;

[System.Serializable]
public class SaveData
{
    public int id;
    public List<Person> persons;
    public Person[] personList;
    public int currentFood;
    public int currentDay;
    public int lastStartDay;
    public int lastMixDay;
    public int lastNewcomeDay;
}

[System.Serializable]
public class PersonsList
{
    public List<Person> persons;
}
