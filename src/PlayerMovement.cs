/*
 * Drives the player body from the Move input and aims the hand at the mouse. Input callbacks store
 * the direction and start or stop footsteps, FixedUpdate applies it through the Rigidbody2D,
 * Update turns the hand toward the pointer, and LateUpdate mirrors the body when the pointer
 * crosses to its other side, which also tells the Gun to reverse its bullets.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerMovement : MonoBehaviour
{
    [SerializeField] private Gun gun;
    [SerializeField] private GameObject shotPoint;
    [SerializeField] private GameObject handParent;

    bool isRight = true;
    Vector2 pointerVector;

    InputAction moveAction;

    Vector2 dir;
    Rigidbody2D rb;
    [SerializeField] private float speed;
    [SerializeField] private AudioSource footstepsAud;

    public void SetSpeed(float val) { speed = val; }

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        moveAction = InputSystem.actions.FindAction("Move");
        moveAction.started += OnMovement;
        moveAction.performed += OnMovement;
        moveAction.canceled += StopMovement;

    }

    private void OnDestroy()
    {
        moveAction.started -= OnMovement;
        moveAction.performed -= OnMovement;
        moveAction.canceled -= StopMovement;
    }

    private void Update()
    {
        pointerVector = Camera.main.ScreenToWorldPoint(Mouse.current.position.ReadValue());
        // Setting transform.right aims the hand's local x axis straight at the pointer.
        handParent.transform.right = (pointerVector - (Vector2)handParent.transform.position).normalized;
    }

    private void LateUpdate()
    {
        // Flips only on crossing: facing right with the pointer at x 3 and the body at x 5 flips
        // once, then isRight is false and no further flip happens until the pointer passes back
        // over x 5.
        if (isRight)
        {
            if (pointerVector.x < transform.position.x)
            {
                Flip();
            }
        }
        else
        {
            if (pointerVector.x > transform.position.x)
            {
                Flip();
            }
        }
    }

    private void FixedUpdate()
    {
        rb.MovePosition(rb.position + dir*speed*Time.fixedDeltaTime);
    }

    void OnMovement(InputAction.CallbackContext ctx)
    {
        dir = ctx.ReadValue<Vector2>();
        footstepsAud.Play();
    }

    void StopMovement(InputAction.CallbackContext ctx)
    {
        dir = Vector2.zero;
        footstepsAud.Stop();
    }

    void Flip()
    {
        isRight = !isRight;

        Vector3 scaler = transform.localScale;
        scaler.x *= -1;
        transform.localScale = scaler;

        Vector3 scaler2 = handParent.transform.localScale;
        scaler2.x *= -1;
        scaler2.y *= -1;
        handParent.transform.localScale = scaler2;

        // Keeps the Gun's facing in step with the body, so the bullets' travel direction is
        // reversed together with it.
        gun.SwitchFlip();
    }
}
