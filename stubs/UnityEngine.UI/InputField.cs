// Stand-in for the Unity engine (UnityEngine.UI.InputField): an editable single-line text with a caret, fed key events.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Every change of text is shown at once in textComponent. ProcessEvent edits at the caret:
    /// Backspace and Delete remove a character, Return/Enter are ignored (single line), any other
    /// non-zero character is inserted while characterLimit (0 = none) allows.
    /// </summary>
    public class InputField : Selectable
    {
        private string _text = "";
        private int _caretPosition;
        private Text _textComponent;
        private bool _focused;

        public int characterLimit { get; set; }

        public Text textComponent
        {
            get { return _textComponent; }
            set
            {
                _textComponent = value;
                UpdateLabel();
            }
        }

        /// <summary>Null is stored as empty; a longer text than characterLimit is cut.</summary>
        public string text
        {
            get { return _text; }
            set
            {
                string newText = value ?? "";
                if (characterLimit > 0 && newText.Length > characterLimit)
                    newText = newText.Substring(0, characterLimit);
                _text = newText;
                _caretPosition = Mathf.Clamp(_caretPosition, 0, _text.Length);
                UpdateLabel();
            }
        }

        public int caretPosition
        {
            get { return _caretPosition; }
            set { _caretPosition = Mathf.Clamp(value, 0, _text.Length); }
        }

        public bool isFocused
        {
            get { return _focused; }
        }

        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable())
                return;
            _focused = true;
            _caretPosition = _text.Length;
        }

        public void DeactivateInputField()
        {
            _focused = false;
        }

        /// <summary>Applies one key event to the text.</summary>
        public void ProcessEvent(Event e)
        {
            if (e == null)
                return;
            switch (e.keyCode)
            {
                case KeyCode.Backspace:
                    if (_caretPosition > 0)
                    {
                        _text = _text.Remove(_caretPosition - 1, 1);
                        _caretPosition--;
                        UpdateLabel();
                    }
                    return;
                case KeyCode.Delete:
                    if (_caretPosition < _text.Length)
                    {
                        _text = _text.Remove(_caretPosition, 1);
                        UpdateLabel();
                    }
                    return;
                case KeyCode.Return:
                case KeyCode.KeypadEnter:
                    return;
            }

            char c = e.character;
            if (c == '\0' || c == '\t' || c == '\r' || c == '\n')
                return;
            if (characterLimit > 0 && _text.Length >= characterLimit)
                return;
            _text = _text.Insert(_caretPosition, c.ToString());
            _caretPosition++;
            UpdateLabel();
        }

        protected override void OnDisable()
        {
            DeactivateInputField();
            base.OnDisable();
        }

        private void UpdateLabel()
        {
            if (_textComponent != null)
                _textComponent.text = _text;
        }
    }
}
