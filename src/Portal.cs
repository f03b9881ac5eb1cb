/*
 * Ends a run with a win when the player presses Interact while standing in this trigger. Entering
 * or leaving toggles the player's prompt and the inside flag; on interact the result and the food
 * gathered are stored in PlayerPrefs before ResultScene loads, where ResultManager reads them.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class Portal : MonoBehaviour
{
    [SerializeField] private GameObject successPanel;
    private InputAction interactAction;

    bool inside;

    void Start()
    {
        interactAction = InputSystem.actions.FindAction("Interact");

        interactAction.performed += OnInteract;
    }

    void OnDestroy()
    {
        interactAction.performed -= OnInteract;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<PlayerInteract>() != null)
        {
            collision.GetComponent<PlayerInteract>().SetE(true);
            inside = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.GetComponent<PlayerInteract>() != null)
        {
            collision.GetComponent<PlayerInteract>().SetE(false);
            inside = false;
        }
    }

    void OnInteract(InputAction.CallbackContext ctx)
    {
        // Interact presses outside the trigger are ignored, since the handler stays subscribed for
        // this object's whole life.
        if (!inside) return;

        PlayerPrefs.SetInt("success", 1);

        PlayerInventory pi = FindAnyObjectByType<PlayerInventory>();
        PlayerPrefs.SetInt("earnedFood", pi.GetFood());
        GameManager.instance.OnWin();
        SceneManager.LoadScene("ResultScene");
    }
}
