using UnityEngine;

namespace DefaultNamespace
{
    /// <summary>
    /// Follows the player on x, shifted to the side it is looking; y and z stay.
    /// </summary>
    public class CameraMovement : MonoBehaviour
    {
        [SerializeField] private Transform _player;
        [SerializeField] private float _lookAheadDistance = 2f;
        public bool IsLookingRight { get; set; }

        private void LateUpdate()
        {
            float offset = IsLookingRight ? _lookAheadDistance : -_lookAheadDistance;
            transform.position = new Vector3(_player.position.x + offset, transform.position.y, transform.position.z);
        }
    }
}
