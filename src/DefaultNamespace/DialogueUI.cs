using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace DefaultNamespace
{
    /// <summary>
    /// The dialog panel: the current line, and one button for each of its options.
    /// </summary>
    public class DialogueUI : MonoBehaviour
    {
        [SerializeField] private TMP_Text _lineText;
        [SerializeField] private List<UIButtonExtension> _optionButtons;

        /// <summary>
        /// Shows the panel with the line; buttons past the last option are hidden, and a click chooses its option.
        /// </summary>
        public void ShowLine(DialogLine line)
        {
            gameObject.SetActive(true);
            _lineText.text = line.Text;
            for (int i = 0; i < _optionButtons.Count; i++)
            {
                var button = _optionButtons[i];
                var index = i;
                button.gameObject.SetActive(i < line.Options.Count);
                button.Text.text = i < line.Options.Count ? line.Options[i].Text : "";
                button.Button.onClick.RemoveAllListeners();
                button.Button.onClick.AddListener(() => GlobalAccessor.Singleton.DialogHandler.ChooseOption(index));
            }
        }
    }
}
