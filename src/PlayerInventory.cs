/*
 * Holds the player's serialized food count and returns it through GetFood.
 */
using UnityEngine;

public class PlayerInventory : MonoBehaviour
{
    [SerializeField] private int food;

    public int GetFood()
    {
        return food;
    }
}
