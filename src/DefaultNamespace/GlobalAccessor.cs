/*
 * Holds the scene's GameManager, DialogHandler, Environment, CameraMovement and DialogueUI. It
 * publishes itself in Awake, so every script reaches them through one static Singleton. Before
 * that Awake runs, Singleton is null, or after a reload still the dropped scene's accessor. Awake
 * runs in the first frame of a scene, not while it is built.
 */
using UnityEngine;

namespace DefaultNamespace
{
    /// <summary>
    /// Hands the scene's shared objects to the scripts; Singleton is set in Awake.
    /// </summary>
    public class GlobalAccessor : MonoBehaviour
    {
        [SerializeField] private GameManager _gameManager;
        [SerializeField] private DialogHandler _dialogHandler;
        [SerializeField] private Environment _environment;
        [SerializeField] private CameraMovement _cameraMovement;
        [SerializeField] private DialogueUI _dialogueUI;
        public static GlobalAccessor Singleton { get; private set; }
        public GameManager GameManager => _gameManager;
        public DialogHandler DialogHandler => _dialogHandler;
        public Environment Environment => _environment;
        public CameraMovement CameraMovement => _cameraMovement;
        public DialogueUI DialogueUI => _dialogueUI;

        private void Awake()
        {
            // If a scene held two accessors, the one whose Awake ran last would win.
            Singleton = this;
        }
    }
}
