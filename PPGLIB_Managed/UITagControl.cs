/*
 * Lets the user choose one project tag by picking from a filtered list, by typing a name, or
 * through the tag name database. LoadProperty must come first: until a library is set, the list
 * stays empty, validation accepts anything and SelectedTagDataType gives INVALID_TAG_DATA_TYPE.
 * LoadTagList fills _tagList and the combo box items in the same order, so a combo index is also a
 * _tagList index; ShowTag then shows the name of _tagID. Selecting, validating typed text, the
 * database button and SetTagID all change _tagID, and each raises SelectedTagChanged only when the
 * value differs. _isUpdating keeps the combo box's own events from treating programmatic updates
 * as user choices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PPGLIB_Managed
{
    /// <summary>
    /// Tag selector: a combo box of the project's tags that fit SelectableTagGroup and
    /// SelectableTagIOType, and a button that opens the tag name database. TagID is the chosen
    /// tag, 0 when none is set. A typed name is checked when the combo box is validated.
    /// </summary>
    public class UITagControl : UserControl
    {
        /// <summary>
        /// Width of the database button, and the space OnLayout leaves for it at the right.
        /// </summary>
        private const int ButtonWidth = 25;

        /// <summary>
        /// Null until LoadProperty.
        /// </summary>
        protected ManagedLibrary _manageLIB = null;
        protected ComboBox comboBox_TagSelect;
        protected Button button_CallTagDB;
        /// <summary>
        /// False while ValidateComboBox runs (its error message takes the focus), so that the
        /// check is not started again meanwhile.
        /// </summary>
        protected bool _ValidateComboBox = true;

        private short _tagID = 0;
        /// <summary>
        /// Error number passed to TagCheck by VerifyProperty when no tag is set.
        /// </summary>
        private ushort _blankErrorID = 0;
        private TagGroup _selectableTagGroup = TagGroup.ALL;
        private TagIOType _selectableTagIOType = TagIOType.ALL;
        private bool _isVisible = true;
        private bool _isUpdating = false;
        /// <summary>
        /// Parallel to comboBox_TagSelect.Items: the same tags in the same order.
        /// </summary>
        private List<TAGINFO> _tagList = new List<TAGINFO>();

        public event EventHandler SelectedTagChanged;

        public UITagControl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.comboBox_TagSelect = new ComboBox();
            this.button_CallTagDB = new Button();
            this.SuspendLayout();
            // 
            // comboBox_TagSelect
            // 
            this.comboBox_TagSelect.DrawMode = DrawMode.OwnerDrawFixed;
            this.comboBox_TagSelect.FormattingEnabled = true;
            this.comboBox_TagSelect.Location = new Point(0, 0);
            this.comboBox_TagSelect.Margin = new Padding(0);
            this.comboBox_TagSelect.MaxDropDownItems = 16;
            this.comboBox_TagSelect.Name = "comboBox_TagSelect";
            this.comboBox_TagSelect.Size = new Size(225, 21);
            this.comboBox_TagSelect.TabIndex = 0;
            this.comboBox_TagSelect.DrawItem += new DrawItemEventHandler(this.comboBox_TagSelect_DrawItem_Base);
            this.comboBox_TagSelect.DropDown += new EventHandler(this.comboBox_TagSelect_DropDown);
            this.comboBox_TagSelect.SelectedIndexChanged += new EventHandler(this.comboBox_TagSelect_SelectedIndexChanged);
            this.comboBox_TagSelect.Validating += new CancelEventHandler(this.comboBox_TagSelect_Validating);
            // 
            // button_CallTagDB
            // 
            this.button_CallTagDB.Location = new Point(225, 0);
            this.button_CallTagDB.Margin = new Padding(0);
            this.button_CallTagDB.Name = "button_CallTagDB";
            this.button_CallTagDB.Size = new Size(ButtonWidth, 21);
            this.button_CallTagDB.TabIndex = 1;
            this.button_CallTagDB.AccessibleName = "Tag Name Database";
            this.button_CallTagDB.Image = MakeButtonImage();
            this.button_CallTagDB.UseVisualStyleBackColor = true;
            this.button_CallTagDB.Click += new EventHandler(this.button_CallTagDB_Click);
            // 
            // UITagControl
            // 
            this.Controls.Add(this.button_CallTagDB);
            this.Controls.Add(this.comboBox_TagSelect);
            this.Margin = new Padding(0);
            this.Name = "UITagControl";
            this.Size = new Size(250, 21);
            this.ResumeLayout(false);
        }

        //ボタンの絵 ("..." の点。低いボタンでも文字のように切れない)
        private static Bitmap MakeButtonImage()
        {
            Bitmap bitmap = new Bitmap(12, 4);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // x = 0, 5 and 10 give three 2×2 dots on one row.
                for (int x = 0; x < 12; x += 5)
                    graphics.FillRectangle(Brushes.Black, x, 1, 2, 2);
            }
            return bitmap;
        }

        #region properties

        //選んでいるタグ (0: 未設定)
        public short TagID
        {
            get { return _tagID; }
        }

        //選んでいるタグのデータ型 (未設定・無いタグなら INVALID_TAG_DATA_TYPE)
        public TagDataType SelectedTagDataType
        {
            get
            {
                if (_manageLIB == null)
                    return TagDataType.INVALID_TAG_DATA_TYPE;
                return (TagDataType)_manageLIB.GetTagDataTypeFromID(_tagID);
            }
        }

        //選べるタグのグループ
        public TagGroup SelectableTagGroup
        {
            get { return _selectableTagGroup; }
            set
            {
                // The list is reloaded only on a real change.
                if (_selectableTagGroup != value)
                {
                    _selectableTagGroup = value;
                    LoadTagList();
                }
            }
        }

        //選べるタグのIOタイプ
        public TagIOType SelectableTagIOType
        {
            get { return _selectableTagIOType; }
            set
            {
                if (_selectableTagIOType != value)
                {
                    _selectableTagIOType = value;
                    LoadTagList();
                }
            }
        }

        //タグ名DBボタンを表示するか
        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                button_CallTagDB.Visible = value;
                // Re-runs OnLayout so the combo box takes or gives back the button's width.
                PerformLayout();
            }
        }

        #endregion

        #region load

        //タグを設定する (blankErrorID: タグが未設定のときのエラーの番号)
        public void LoadProperty(ManagedLibrary manageLIB, short tagID, ushort blankErrorID)
        {
            _manageLIB = manageLIB;
            _blankErrorID = blankErrorID;
            LoadTagList();
            SetTagID(tagID);
        }

        //タグを設定する (変わったときは SelectedTagChanged が起きる: ペン編集はそれで行の有効を決める)
        public void SetTagID(int tagID)
        {
            // The int is cast to short before comparing, so the change test and the stored ID use
            // the same value. ShowTag runs before the event so handlers see the new name in the
            // box.
            bool changed = _tagID != (short)tagID;
            _tagID = (short)tagID;
            ShowTag();
            if (changed)
                OnSelectedTagChanged();
        }

        //グループ・IOタイプに合うプロジェクトのタグを名前順に並べる
        private void LoadTagList()
        {
            // Without a library there is nothing to load, and the list and items stay as they are.
            if (_manageLIB == null)
                return;
            short dataInfo = MakeTagDataInfo(_selectableTagGroup, _selectableTagIOType);
            List<short> deviceList;
            OleDbConnection dbConnection = null;
            OleDbTransaction dbTransaction = null;
            using (dbConnection = new OleDbConnection(_manageLIB.ConnectionString))
            {
                dbConnection.Open();
                // Reads the project's device IDs over a short-lived connection; the tags are then
                // taken from those devices only.
                deviceList = TagManage.GetDeviceList(ref dbConnection, ref dbTransaction).Select(device => device.DeviceID).ToList();
                dbConnection.Close();
            }
            using (TagManage manageTag = new TagManage(_manageLIB, false, dataInfo, 0))
            {
                manageTag.Reload();
                _tagList = manageTag.GetSelectedDeviceTagList(deviceList, true, false, true);
            }

            // Clearing and refilling the items changes the selection, which must not count as a
            // user choice.
            _isUpdating = true;
            try
            {
                comboBox_TagSelect.BeginUpdate();
                comboBox_TagSelect.Items.Clear();
                foreach (TAGINFO tagInfo in _tagList)
                {
                    comboBox_TagSelect.Items.Add(tagInfo.TagName);
                }
                comboBox_TagSelect.EndUpdate();
            }
            finally
            {
                _isUpdating = false;
            }
            // Clearing the items lost the selection; ShowTag selects _tagID again in the new list.
            ShowTag();
        }

        //TagID のタグ名を表示する (一覧に無いタグも名前を表示する)
        private void ShowTag()
        {
            _isUpdating = true;
            try
            {
                int index = _tagList.FindIndex(tagInfo => tagInfo.TagID == _tagID);
                // The index is -1 when the tag is not in the filtered list, which clears the
                // selection; the Text set next still shows the tag's name.
                comboBox_TagSelect.SelectedIndex = index;
                comboBox_TagSelect.Text = (_tagID != 0 && _manageLIB != null) ? _manageLIB.GetTagNameFromID(_tagID) : "";
            }
            finally
            {
                _isUpdating = false;
            }
        }

        #endregion

        #region verify

        //グループ・IOタイプの組 (TagManage.GetDataInfo と同じ)
        static public short MakeTagDataInfo(TagGroup group, TagIOType ioType)
        {
            return TagManage.GetDataInfo(group, ioType);
        }

        //入力されたタグ名を確かめて TagID にする。空なら未設定 (0)。
        //無い・合わないタグ名はエラーを表示して前のタグに戻し、false を返す
        public bool ValidateComboBox()
        {
            if (!_ValidateComboBox || _manageLIB == null)
                return true;
            _ValidateComboBox = false;
            try
            {
                // Surrounding spaces are ignored, and an empty entry means no tag.
                string tagName = comboBox_TagSelect.Text.Trim();
                short tagID = 0;
                if (tagName.Length > 0)
                {
                    // The name is looked up first, and the resulting ID, whatever it is, is
                    // checked by TagCheck against the allowed group and IO type.
                    tagID = _manageLIB.GetTagIDFromName(tagName);
                    if (!_manageLIB.TagCheck(tagID, _selectableTagGroup, _selectableTagIOType))
                    {
                        ShowTag();
                        return false;
                    }
                }
                bool isChanged = tagID != _tagID;
                _tagID = tagID;
                ShowTag();
                if (isChanged)
                    OnSelectedTagChanged();
                return true;
            }
            finally
            {
                // Re-enabled even when a check throws, so later validations are not blocked.
                _ValidateComboBox = true;
            }
        }

        //タグが設定されていて、グループ・IOタイプに合うか (合わなければエラーを表示する)
        public bool VerifyProperty()
        {
            if (_manageLIB == null)
                return true;
            if (_tagID == 0)
            {
                // Called for its error message; the result is false either way.
                _manageLIB.TagCheck(_blankErrorID);
                return false;
            }
            return _manageLIB.TagCheck(_tagID, _selectableTagGroup, _selectableTagIOType);
        }

        #endregion

        #region tag database

        //タグ名DBを呼び出す (newTagID: 今のタグ → 選ばれたタグ)
        protected virtual bool CallTagNameDB(bool select, short dataInfo, ref short newTagID)
        {
            if (_manageLIB == null)
                return false;
            // Virtual so a derived control can open the database differently. newTagID goes in as
            // the current tag and comes back as the chosen one.
            return _manageLIB.CallTagNameDB(select, dataInfo, ref newTagID, this);
        }

        private void button_CallTagDB_Click(object sender, EventArgs e)
        {
            short newTagID = _tagID;
            // Only a successful call with a positive tag ID changes anything; any other outcome
            // leaves the tag as it was.
            if (CallTagNameDB(true, MakeTagDataInfo(_selectableTagGroup, _selectableTagIOType), ref newTagID) && newTagID > 0)
            {
                //タグ名DBでタグが増えたかもしれない
                LoadTagList();
                if (newTagID != _tagID)
                {
                    _tagID = newTagID;
                    ShowTag();
                    OnSelectedTagChanged();
                }
            }
            // Focus returns to the combo box in every case.
            comboBox_TagSelect.Focus();
        }

        #endregion

        #region events

        private void OnSelectedTagChanged()
        {
            if (SelectedTagChanged != null)
            {
                SelectedTagChanged(this, EventArgs.Empty);
            }
        }

        private void comboBox_TagSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            // No selection (-1) has no entry in _tagList.
            if (_isUpdating || comboBox_TagSelect.SelectedIndex < 0)
                return;
            short tagID = _tagList[comboBox_TagSelect.SelectedIndex].TagID;
            if (tagID != _tagID)
            {
                _tagID = tagID;
                OnSelectedTagChanged();
            }
        }

        private void comboBox_TagSelect_Validating(object sender, CancelEventArgs e)
        {
            // e.Cancel is never set, so focus always moves on; ValidateComboBox reverts a rejected
            // name instead.
            ValidateComboBox();
        }

        //開くたびにタグ一覧を読み直す (タグ名DBで変わったかもしれない)
        private void comboBox_TagSelect_DropDown(object sender, EventArgs e)
        {
            string text = comboBox_TagSelect.Text;
            // LoadTagList ends with ShowTag, which replaces the typed text with the name of
            // _tagID; that is why the text is saved first.
            LoadTagList();
            if (comboBox_TagSelect.Text != text)
            {
                //入力中の文字列は残す
                _isUpdating = true;
                comboBox_TagSelect.Text = text;
                _isUpdating = false;
            }
        }

        private void comboBox_TagSelect_DrawItem_Base(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            // Index -1 is the edit part of the box, which is drawn with its current text.
            string tagName = e.Index >= 0 ? comboBox_TagSelect.Items[e.Index].ToString() : comboBox_TagSelect.Text;
            // NoPrefix shows '&' in tag names as itself instead of as a mnemonic marker.
            TextRenderer.DrawText(e.Graphics, tagName, comboBox_TagSelect.Font, e.Bounds, e.ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
            e.DrawFocusRectangle();
        }

        #endregion

        #region layout

        //コンボボックスを左に、ボタンを右に並べる
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            // Skips layout until both controls exist.
            if (comboBox_TagSelect == null || button_CallTagDB == null)
                return;
            // A hidden button takes no width, so the combo box fills the control.
            int buttonWidth = _isVisible ? ButtonWidth : 0;
            comboBox_TagSelect.SetBounds(0, 0, Math.Max(ClientSize.Width - buttonWidth, 0), comboBox_TagSelect.Height);
            // The button is at least as high as the combo box.
            button_CallTagDB.SetBounds(ClientSize.Width - buttonWidth, 0, buttonWidth, Math.Max(comboBox_TagSelect.Height, ClientSize.Height));
        }

        #endregion
    }
}
