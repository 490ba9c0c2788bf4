/*
 * Checks the shared health value each frame and, once it is zero or below, runs a single game-over
 * sequence. The sequence waits for any dialog to finish, fades a canvas group in over two seconds,
 * and waits for Enter. It then resets the shared game instance and reloads the current scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

namespace DefaultNamespace
{
    public class GameManager : MonoBehaviour
    {
        private bool _gameLost;
        [SerializeField] private CanvasGroup _fadeImage;
        public bool GameLost => _gameLost;
        
        public void InitiateDialogue(NpcBehaviour currentNpcInVicinity)
        {
            currentNpcInVicinity.DialogStarter.StartDialog();
        }

        void Start()
        {
            GlobalAccessor.Singleton.DialogueUI.gameObject.SetActive(false);
        }

        void Update()
        {
            // The flag keeps the coroutine from starting again on later frames while health stays
            // at or below zero.
            if (_gameLost)
            {
                return;
            }

            if (GameInstance.Instance.Health <= 0)
            {
                _gameLost = true;
                StartCoroutine(StartGameOverRoutine());
            }
        }

        private IEnumerator StartGameOverRoutine()
        {
            while (GlobalAccessor.Singleton.DialogHandler.IsDialogInProgress)
            {
                yield return null;  // wait one frame
            }
            float elapsed = 0f;
            float duration = 2f; // fade duration
            
            while (elapsed < duration)
            {
                elapsed += Time.deltaTime;
                // Alpha rises linearly with elapsed time, so after one second it is 0.5.
                float t = elapsed / duration; // 0 → 1
                _fadeImage.alpha = t;        // set alpha directly
                yield return null;           // wait for next frame
            }
            
            // The last frame's step can push t past 1, so alpha is pinned to exactly 1 here.
            _fadeImage.alpha = 1f;
            while(!Keyboard.current.enterKey.wasPressedThisFrame)
            {
                yield return null;
            }
            // The shared instance is reset before the active scene is reloaded by its build index.
            GameInstance.Instance.ResetGameInstance();
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
}
