using System.Collections.Generic;
using UnityEngine;

namespace DefaultNamespace
{
    /// <summary>
    /// This NPC's dialog, the mask it can give and the success points that mask takes.
    /// </summary>
    public class DialogStarter : MonoBehaviour
    {
        [SerializeField] private List<DialogLine> _lines;
        [SerializeField] private MaskEnum _mask;
        [SerializeField] private int _successPointsForMask;
        public List<DialogLine> Lines => _lines;
        public MaskEnum Mask => _mask;
        public int SuccessPointsForMask => _successPointsForMask;

        public void StartDialog()
        {
            GlobalAccessor.Singleton.DialogHandler.StartDialog(this);
        }
    }

    /// <summary>
    /// A line the NPC says, and the options the player can answer with.
    /// </summary>
    [System.Serializable]
    public class DialogLine
    {
        [SerializeField] private string _text;
        [SerializeField] private List<DialogOption> _options;
        public string Text => _text;
        public List<DialogOption> Options => _options;

        public DialogLine(string text, params DialogOption[] options)
        {
            _text = text;
            _options = new List<DialogOption>(options);
        }
    }

    /// <summary>
    /// An answer: its action, and the index of the next line (an index outside the lines ends the dialog).
    /// </summary>
    [System.Serializable]
    public class DialogOption
    {
        [SerializeField] private string _text;
        [SerializeField] private DialogActions _action;
        [SerializeField] private int _nextLine;
        public string Text => _text;
        public DialogActions Action => _action;
        public int NextLine => _nextLine;

        public DialogOption(string text, DialogActions action, int nextLine)
        {
            _text = text;
            _action = action;
            _nextLine = nextLine;
        }
    }
}
