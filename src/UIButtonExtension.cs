/*
 * Exposes a sibling Button, fetched in Awake, together with a text label assigned in the
 * inspector.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class UIButtonExtension : MonoBehaviour {
	#region private references
	private Button _button;
	[SerializeField] private TMP_Text _text;
	#endregion

	#region public properties
	public Button Button {
		get { return _button; }
	}

	public TMP_Text Text {
		get { return _text; }
	}
	#endregion

	#region Unity functions
	/// <summary>
	/// Button is null until Awake has run.
	/// </summary>
	private void Awake() {
		_button = GetComponent<Button> ();
	}
	#endregion
}
