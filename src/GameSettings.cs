using UnityEngine;

/// <summary>
/// One asset shared by every scene; holds the save slot chosen on the save screen.
/// </summary>
public class GameSettings : ScriptableObject
{
    public int currentSaveId;
}
