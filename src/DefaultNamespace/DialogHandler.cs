using UnityEngine;

namespace DefaultNamespace
{
    /// <summary>
    /// Runs one dialog at a time: shows its lines on DialogueUI and applies the chosen options' actions.
    /// </summary>
    public class DialogHandler : MonoBehaviour
    {
        /// <summary>
        /// Null whenever no dialog runs; IsDialogInProgress reads only this.
        /// </summary>
        private DialogStarter _dialog;
        private int _lineIndex;
        public bool IsDialogInProgress => _dialog != null;

        public void StartDialog(DialogStarter dialog)
        {
            _dialog = dialog;
            ShowLine(0);
        }

        public void ChooseOption(int index)
        {
            // Needs a running dialog and an index below the current line's option count; Program
            // clicks only visible buttons, and those are the ones DialogueUI gave an option.
            var option = _dialog.Lines[_lineIndex].Options[index];
            // The answer is logged before ShowLine logs the next NPC line, so the history
            // alternates line, answer, line.
            GameInstance.Instance.DialogHistory += option.Text + "\n";
            ApplyAction(option.Action);
            ShowLine(option.NextLine);
        }

        /// <summary>
        /// An index outside the lines ends the dialog and hides the panel.
        /// </summary>
        private void ShowLine(int index)
        {
            // The dialog data uses -1 to end a dialog; a past-the-end index ends it the same way.
            if (index < 0 || index >= _dialog.Lines.Count)
            {
                _dialog = null;
                GlobalAccessor.Singleton.DialogueUI.gameObject.SetActive(false);
                return;
            }
            _lineIndex = index;
            GameInstance.Instance.DialogHistory += _dialog.Lines[index].Text + "\n";
            GlobalAccessor.Singleton.DialogueUI.ShowLine(_dialog.Lines[index]);
        }

        private void ApplyAction(DialogActions action)
        {
            var game = GameInstance.Instance;
            switch (action)
            {
                case DialogActions.AddFailurePoints:
                    // A failure costs one health point; there is no separate failure counter.
                    game.Health -= 1;
                    break;
                case DialogActions.AddSuccessPoints:
                    game.SuccessTracker += 1;
                    break;
                case DialogActions.ResetSuccesPoints:
                    game.SuccessTracker = 0;
                    break;
                case DialogActions.CheckGetMask:
                    // Points are not spent, and a mask already held is not added twice. With 1
                    // point against a threshold of 2 nothing happens; with 2 the mask is added.
                    if (game.SuccessTracker >= _dialog.SuccessPointsForMask && !game.MaskInventory.Contains(_dialog.Mask))
                    {
                        game.MaskInventory.Add(_dialog.Mask);
                    }
                    break;
            }
        }
    }
}
