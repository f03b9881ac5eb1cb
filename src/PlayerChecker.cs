using UnityEngine;

/// <summary>
/// Trigger zone of an enemy: result is true while the player stands in it.
/// </summary>
public class PlayerChecker : MonoBehaviour
{
    public bool result;
    private Transform target;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<PlayerMovement>() != null)
        {
            result = true;
            target = collision.transform;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.GetComponent<PlayerMovement>() != null)
        {
            result = false;
        }
    }

    public Transform GetTarget()
    {
        return target;
    }
}
