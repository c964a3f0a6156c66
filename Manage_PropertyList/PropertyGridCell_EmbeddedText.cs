/*
 * Specialises the language-text cell to edit text with embedded tags, swapping in an embedded-text
 * box as the pull-down editor. It reuses the inherited LanguageText value, language choice and
 * all-language event. Because GetEditControl and InitTextBox are replaced, this class does not
 * create the inherited language text box, so inherited hooks that check for it fall through to the
 * grid-cell base. Text changes update LanguageText and notify the grid, and finishing an edit
 * closes the pull-down. While the box's menu is shown, the pull-down is kept open, and it is
 * refocused after the menu closes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using PPGLIB_Managed;
using System.Drawing;

namespace Manage_PropertyList
{
    public class PropertyGridCell_EmbeddedText : PropertyGridCell_LanguageText
    {
        protected UIEmbeddedTextBox_OnList _EmbeddedTextBox;

        public PropertyGridCell_EmbeddedText()
            : base()
        {
            EditType = GridEditType.FlowRayout;
            // The limit is lower than the inherited 400, and the initial text is the embedded-tags
            // keyword instead of the default one.
            MaxLength = 200;
            MultiLine = false;
            Offset = new Point(0, 0);
            LanguageText = ManageProperty.EmbeddedTags_Keyword;
        }

        public override void Dispose()
        {
            if (_EmbeddedTextBox != null)
            {
                _EmbeddedTextBox.EmbeddedTextChanged -= new EventHandler(_TextBox_TextChanged);
                _EmbeddedTextBox.OnAllLanguageChanged -= new EventHandler(_LanguageTextBox_OnAllLanguageChanged);
                _EmbeddedTextBox.OnMenuClosed -= new EventHandler(_EmbeddedTextBox_OnMenuClosed);
            }
            base.Dispose();
        }

        protected override Control GetEditControl()
        {
            InitTextBox();
            return _EmbeddedTextBox;
        }

        protected override void InitTextBox()
        {
            if (_EmbeddedTextBox == null)
            {
                _EmbeddedTextBox = new UIEmbeddedTextBox_OnList();
                _EmbeddedTextBox.Location = new Point(0, 0);
                _EmbeddedTextBox.IsMultiline = MultiLine;
                _EmbeddedTextBox.AutoSize = false;
                _EmbeddedTextBox.Width = Grid.ValueCellWidth;
                // Height is one value row, or four rows when multiline, plus the box's own button
                // area; the result also becomes the drop-down's minimum size.
                _EmbeddedTextBox.Height = MultiLine ? Grid.ValueCellHeight * 4 + _EmbeddedTextBox.ButtonAreaHeight : Grid.ValueCellHeight + _EmbeddedTextBox.ButtonAreaHeight;
                DropDownMinimumSize = _EmbeddedTextBox.Size;
                _EmbeddedTextBox.MaxLength = MaxLength;
                _EmbeddedTextBox.Margin = new Padding(0);
                _EmbeddedTextBox.EmbeddedTextChanged += new EventHandler(_TextBox_TextChanged);
                _EmbeddedTextBox.OnAllLanguageChanged += new EventHandler(_LanguageTextBox_OnAllLanguageChanged);
                _EmbeddedTextBox.OnMenuClosed += new EventHandler(_EmbeddedTextBox_OnMenuClosed);
                _EmbeddedTextBox.OnEditFinished += new EventHandler(_EmbeddedTextBox_OnEditFinished);
            }
        }

        void _EmbeddedTextBox_OnEditFinished(object sender, EventArgs e)
        {
            ClosePullDown();
        }

        void _EmbeddedTextBox_OnMenuClosed(object sender, EventArgs e)
        {
            FocusPullDown();
        }

        protected override void OnEditControlFocusAfter()
        {
            base.OnEditControlFocusAfter();
            if (_EmbeddedTextBox != null)
            {
                _EmbeddedTextBox.SetSelectionToEnd();
            }
        }

        protected override void OnShowEditControlBefore()
        {
            if (_EmbeddedTextBox != null)
            {
                // Reloads the current text and library each time the pull-down opens and picks the
                // language: Language_Direct when it is 0 or more, otherwise the grid's language.
                _EmbeddedTextBox.LoadProperty(LanguageText, _manageLIB);
                _EmbeddedTextBox.Language = (Language_Direct >= 0) ? Language_Direct : Grid.EALanguage;
            }
            base.OnShowEditControlBefore();
        }

        /// <summary>
        /// Reads the embedded box's Value instead of the base text box and notifies only when it
        /// differs from LanguageText.
        /// </summary>
        protected override void ApplyValueChange()
        {
            String tmpStr = _EmbeddedTextBox.Value;
            if (String.Compare(LanguageText, tmpStr) != 0)
            {
                LanguageText = tmpStr;
                NotifyGridValueChanged(null);
            }
        }

        /// <summary>
        /// Brackets the update with StartSetProperty/EndSetProperty like the base, and raises
        /// OnAllLanguageChanged instead of the grid value notification.
        /// </summary>
        protected override void _LanguageTextBox_OnAllLanguageChanged(object sender, EventArgs e)
        {
            if (Grid != null)
            {
                Grid.StartSetProperty();
            }
            String tmpStr = _EmbeddedTextBox.Value;
            if (String.Compare(LanguageText, tmpStr) != 0)
            {
                LanguageText = tmpStr;
                Call_OnAllLanguageChanged();
            }

            if (Grid != null)
            {
                Grid.EndSetProperty();
            }
        }

        /// <summary>
        /// The base is not called, so closing is cancelled only while the box's menu is open.
        /// </summary>
        protected override void ValidateDropDownClosing(ToolStripDropDownClosingEventArgs e)
        {
            if (_EmbeddedTextBox != null &&
                _EmbeddedTextBox.MenuVisible)
            {
                e.Cancel = true;
            }
        }

        protected override void OnDropDownLostFocus()
        {
            Point tmpCurPos = Cursor.Position;
            ToolStripDropDown tmpDropDown = GetDropDown();
            // Closes when the cursor is outside the drop-down. Otherwise it refocuses the
            // drop-down unless the menu is showing, so moving focus into the menu does not dismiss
            // the editor.
            if (!tmpDropDown.ClientRectangle.Contains(tmpDropDown.PointToClient(tmpCurPos)))
            {
                ClosePullDown();
                return;
            }
            if (_EmbeddedTextBox != null)
            {
                if (!_EmbeddedTextBox.MenuVisible)
                {
                    FocusPullDown();
                }
            }
        }

        protected override void dropDown_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            base.dropDown_Closed(sender, e);
        }
    }
}
