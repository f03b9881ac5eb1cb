using System.Collections.Generic;

/// <summary>
/// One survivor. perksArray is the copy of perks that JsonManager writes and reads.
/// </summary>
[System.Serializable]
public class Person
{
    public enum Gender
    {
        Male,
        Female
    }

    public string personName;
    public Gender gender;
    public int durability;
    public int strength;
    public int speed;
    public List<string> perks;
    public string[] perksArray;
}
