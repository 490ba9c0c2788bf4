using UnityEngine;
using UnityEngine.InputSystem;

namespace DefaultNamespace
{
    /// <summary>
    /// Starts its dialog when E is pressed with the player in reach, no dialog running and the game not lost.
    /// </summary>
    [RequireComponent(typeof(DialogStarter))]
    public class NpcBehaviour : MonoBehaviour
    {
        [SerializeField] private Player _player;
        [SerializeField] private float _reach = 1.5f;
        public DialogStarter DialogStarter => GetComponent<DialogStarter>();

        private void Update()
        {
            var keyboard = Keyboard.current;
            if (keyboard == null || !keyboard.eKey.wasPressedThisFrame)
            {
                return;
            }
            var accessor = GlobalAccessor.Singleton;
            if (Mathf.Abs(_player.transform.position.x - transform.position.x) <= _reach
                && !accessor.DialogHandler.IsDialogInProgress && !accessor.GameManager.GameLost)
            {
                accessor.GameManager.InitiateDialogue(this);
            }
        }
    }
}
