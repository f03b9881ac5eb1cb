using UnityEngine;

/// <summary>
/// Shows the E hint while the player can interact with something.
/// </summary>
public class PlayerInteract : MonoBehaviour
{
    [SerializeField] private GameObject eHint;

    public void SetE(bool val)
    {
        eHint.SetActive(val);
    }
}
