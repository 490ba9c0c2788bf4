using UnityEngine;

namespace DefaultNamespace
{
    /// <summary>
    /// The two boundaries the player walks between.
    /// </summary>
    public class Environment : MonoBehaviour
    {
        [SerializeField] private Transform _leftBoundary;
        [SerializeField] private Transform _rightBoundary;
        public Transform LeftBoundary => _leftBoundary;
        public Transform RightBoundary => _rightBoundary;
    }
}
