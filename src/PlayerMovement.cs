/*
 * Moves the player sideways from keyboard input each frame and keeps the sprite inside two
 * boundary markers. The sprite flip and the camera's facing follow the direction pressed. Movement
 * stops while the game is lost or a dialog is running.
 */
using DefaultNamespace;
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerMovement : MonoBehaviour
{
    [SerializeField] private float _moveSpeed = 5f;
    [SerializeField] private SpriteRenderer _spriteRenderer;
    private float _halfWidth;

    private void Awake()
    {
        // Get half of the sprite's width (in world units)
        _halfWidth = _spriteRenderer.bounds.size.x / 2f;
    }

    void Update()
    {
        // Input is read before the early return, so the facing and sprite flip still update during
        // dialog or after game over.
        var input = GetHorizontalInput();

        if (GlobalAccessor.Singleton.GameManager.GameLost || GlobalAccessor.Singleton.DialogHandler.IsDialogInProgress)
        {
            return;
        }

        // Skip if no input
        if (input != 0)
        {
            float newX = transform.position.x + input * _moveSpeed * Time.deltaTime;

            // Clamp using boundary object and sprite size
            float minX = GlobalAccessor.Singleton.Environment.LeftBoundary.position.x + _halfWidth;
            // The half-width keeps the sprite's edge, not its center, inside the boundaries; for
            // example, a left boundary at −10 and a half-width of 0.5 give minX −9.5.
            float maxX = GlobalAccessor.Singleton.Environment.RightBoundary.position.x - _halfWidth;

            newX = Mathf.Clamp(newX, minX, maxX);

            // Apply final position
            transform.position = new Vector3(
                newX,
                transform.position.y,
                transform.position.z
            );
        }
    }

    private float GetHorizontalInput()
    {
        var keyboard = Keyboard.current;
        if (keyboard == null)
        {
            return 0f;
        }
        
        float horizontalInput = 0;
        if (keyboard.dKey.isPressed || keyboard.rightArrowKey.isPressed)
        {
            horizontalInput += 1;
            GlobalAccessor.Singleton.CameraMovement.IsLookingRight = true;
            _spriteRenderer.flipX = true;
        }
        // When both directions are held, input sums to zero and the player stays still, but this
        // check runs last and leaves the sprite facing left.
        if (keyboard.aKey.isPressed || keyboard.leftArrowKey.isPressed)
        {
            horizontalInput -= 1;
            GlobalAccessor.Singleton.CameraMovement.IsLookingRight = false;
            _spriteRenderer.flipX = false;
        }
        return horizontalInput;
    }
}
