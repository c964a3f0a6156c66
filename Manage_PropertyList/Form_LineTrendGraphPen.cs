/*
 * Runs a modal dialog that edits the sixteen pens of a graph object: tag, colour index, line
 * style, point style and legend text. ShowPenEditDialog keeps the library, and LoadExec reads each
 * pen into a PenProperties and copies it into the matching row of PenControlList. The dialog then
 * runs, and on OK, SaveExec reads every row back and writes all sixteen pens between the grid's
 * start and end calls. The rows are kept as a block that starts at pen 1. SetEnable enables rows
 * down to the first empty tag, the Validating handler offers to delete a row whose tag was
 * cleared, and DeletePen moves the later rows up. OK closes the dialog only after VerifyExec
 * passes.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using PPGLIB_CLI;
using PPGLIB_Managed;
using System.Drawing;

namespace Manage_PropertyList
{
    /// <summary>
    /// Edits up to sixteen pens of one graph object. Pen index 0 to 15 is both the row on screen
    /// and the property index on the object.
    /// </summary>
    public class Form_LineTrendGraphPen : Form
    {
        /// <summary>
        /// Owns the two image lists, which InitializeComponent creates with this container, so
        /// Dispose releases them with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private UITagControl uiTagControl_Pen_16;
        /// <summary>
        /// Holds the line-style pictures, loaded from the form's resources in InitializeComponent
        /// and drawn by comboBox_LineStyle_DrawItem.
        /// </summary>
        private ImageList imageList_LineStyle;
        private ComboBox comboBox_PtStyle_16;
        private ComboBox comboBox_PtStyle_15;
        private ComboBox comboBox_PtStyle_14;
        private ComboBox comboBox_PtStyle_13;
        private ComboBox comboBox_PtStyle_12;
        private ComboBox comboBox_PtStyle_11;
        private ComboBox comboBox_PtStyle_10;
        private ComboBox comboBox_PtStyle_09;
        private ComboBox comboBox_PtStyle_08;
        /// <summary>
        /// Holds the point-style pictures, loaded from the form's resources and drawn by
        /// comboBox_PtStyle_DrawItem.
        /// </summary>
        private ImageList imageList_PtStyle;
        private ComboBox comboBox_PtStyle_07;
        private ComboBox comboBox_PtStyle_06;
        private ComboBox comboBox_PtStyle_05;
        private ComboBox comboBox_PtStyle_04;
        private ComboBox comboBox_PtStyle_03;
        private ComboBox comboBox_PtStyle_02;
        private UIColorPalette uiColorPalette_Pen_16;
        private UIColorPalette uiColorPalette_Pen_15;
        private UIColorPalette uiColorPalette_Pen_14;
        private UIColorPalette uiColorPalette_Pen_13;
        private UIColorPalette uiColorPalette_Pen_12;
        private UIColorPalette uiColorPalette_Pen_11;
        private UIColorPalette uiColorPalette_Pen_10;
        private UIColorPalette uiColorPalette_Pen_09;
        private UIColorPalette uiColorPalette_Pen_08;
        private UIColorPalette uiColorPalette_Pen_07;
        private UIColorPalette uiColorPalette_Pen_06;
        private UIColorPalette uiColorPalette_Pen_05;
        private UIColorPalette uiColorPalette_Pen_04;
        private UIColorPalette uiColorPalette_Pen_03;
        private UIColorPalette uiColorPalette_Pen_02;
        private UITagControl uiTagControl_Pen_15;
        private UITagControl uiTagControl_Pen_14;
        private UITagControl uiTagControl_Pen_13;
        private UITagControl uiTagControl_Pen_12;
        private UITagControl uiTagControl_Pen_11;
        private UITagControl uiTagControl_Pen_10;
        private UITagControl uiTagControl_Pen_09;
        private UITagControl uiTagControl_Pen_08;
        private UITagControl uiTagControl_Pen_07;
        private UITagControl uiTagControl_Pen_06;
        private UITagControl uiTagControl_Pen_05;
        private UITagControl uiTagControl_Pen_04;
        private Label label_Pen_Legends;
        private Label label_Pen_PtStyle;
        private Label label_Pen_LineStyle;
        private Label label_Pen_Color;
        private Label label_Pen_TagName;
        private Label label_PenNo_13;
        private Label label_PenNo;
        private Label label_PenNo_01;
        private Label label_PenNo_02;
        private Label label_PenNo_03;
        private Label label_PenNo_04;
        private Label label_PenNo_05;
        private Label label_PenNo_06;
        private Label label_PenNo_07;
        private Label label_PenNo_08;
        private Label label_PenNo_09;
        private Label label_PenNo_10;
        private Label label_PenNo_11;
        private Label label_PenNo_12;
        private Label label_PenNo_14;
        private Label label_PenNo_15;
        private Label label_PenNo_16;
        private UITagControl uiTagControl_Pen_01;
        private UITagControl uiTagControl_Pen_02;
        private UITagControl uiTagControl_Pen_03;
        private UIColorPalette uiColorPalette_Pen_01;
        private UILanguageTextBox uiLanguageTextBox_Pen_01;
        private UILanguageTextBox uiLanguageTextBox_Pen_02;
        private UILanguageTextBox uiLanguageTextBox_Pen_03;
        private UILanguageTextBox uiLanguageTextBox_Pen_04;
        private UILanguageTextBox uiLanguageTextBox_Pen_05;
        private UILanguageTextBox uiLanguageTextBox_Pen_06;
        private UILanguageTextBox uiLanguageTextBox_Pen_07;
        private UILanguageTextBox uiLanguageTextBox_Pen_08;
        private UILanguageTextBox uiLanguageTextBox_Pen_09;
        private UILanguageTextBox uiLanguageTextBox_Pen_10;
        private UILanguageTextBox uiLanguageTextBox_Pen_11;
        private UILanguageTextBox uiLanguageTextBox_Pen_12;
        private UILanguageTextBox uiLanguageTextBox_Pen_13;
        private UILanguageTextBox uiLanguageTextBox_Pen_14;
        private UILanguageTextBox uiLanguageTextBox_Pen_15;
        private UILanguageTextBox uiLanguageTextBox_Pen_16;
        private ComboBox comboBox_LineStyle_01;
        private ComboBox comboBox_LineStyle_16;
        private ComboBox comboBox_LineStyle_15;
        private ComboBox comboBox_LineStyle_14;
        private ComboBox comboBox_LineStyle_13;
        private ComboBox comboBox_LineStyle_12;
        private ComboBox comboBox_LineStyle_11;
        private ComboBox comboBox_LineStyle_10;
        private ComboBox comboBox_LineStyle_09;
        private ComboBox comboBox_LineStyle_08;
        private ComboBox comboBox_LineStyle_07;
        private ComboBox comboBox_LineStyle_06;
        private ComboBox comboBox_LineStyle_05;
        private ComboBox comboBox_LineStyle_04;
        private ComboBox comboBox_LineStyle_03;
        private ComboBox comboBox_LineStyle_02;
        private ComboBox comboBox_PtStyle_01;
        private Button button_OK;
        /// <summary>
        /// Built once in the constructor. Its row order is the pen index used by LoadExec,
        /// SaveExec, VerifyExec, DeletePen and the Validating handler.
        /// </summary>
        private PenControlList penControlList = new PenControlList();
        private Button button_Cancel;
        private Label label1;
        /// <summary>
        /// Its items come from the library's language list in LoadExec, and its selected index is
        /// pushed to all sixteen legend boxes.
        /// </summary>
        private ComboBox comboBox_Language;
        /// <summary>
        /// Filled by LoadExec; SaveExec indexes it 0 to 15, so it must hold sixteen entries before
        /// saving.
        /// </summary>
        protected List<PenProperties> penPropList = new List<PenProperties>();
        /// <summary>
        /// Stays null until ShowPenEditDialog sets it, and the tag handlers test it so that events
        /// raised before then do nothing.
        /// </summary>
        protected ManagedLibrary _manageLIB;
        protected bool LoadComplete;

        /// <summary>
        /// One pen's values as stored on the object. LineStyle and PtStyle are 1-based there; the
        /// combo boxes are 0-based.
        /// </summary>
        public class PenProperties
        {
            /// <summary>
            /// Passed to the row's tag control on load and read back from it on save. The form
            /// treats a tag ID of 0 as an empty pen.
            /// </summary>
            public short TagID { get; set; }
            /// <summary>
            /// Passed unchanged to the colour palette control. No fill-effect value is stored, so
            /// LoadExec always gives the palette 0 for it.
            /// </summary>
            public int ColorIndex { get; set; }
            public int LineStyle { get; set; }
            public int PtStyle { get; set; }
            public string Legends { get; set; }

            /// <summary>
            /// These defaults describe an empty pen. LoadProperty overwrites all five fields, so
            /// they only remain if an instance is saved without being loaded.
            /// </summary>
            public PenProperties()
            {
                TagID = 0;
                ColorIndex = 0;
                LineStyle = 0;
                PtStyle = 0;
                Legends = "";
            }

            /// <summary>
            /// Reads the five values of one pen. The index is the pen slot, 0 to 15 in LoadExec,
            /// and the same index goes to every property ID.
            /// </summary>
            public void LoadProperty(ObjDefine obj, int index)
            {
                // The cast to short keeps only the low 16 bits of the stored value.
                TagID = (short)obj.GetProperty_Long(45197, index);
                ColorIndex = obj.GetProperty_Long(45263, index);
                LineStyle = obj.GetProperty_Long(42649, index);
                PtStyle = obj.GetProperty_Long(42650, index);
                Legends = obj.GetProperty_String(59035, index);
            }
            /// <summary>
            /// Writes the same five property IDs that LoadProperty reads; change them in pairs.
            /// </summary>
            public void SaveProperty(ObjDefine obj, int index)
            {
                obj.SetProperty_Long(45197, (int)TagID, index, true);
                obj.SetProperty_Long(45263, ColorIndex, index, true);
                obj.SetProperty_Long(42649, LineStyle, index, true);
                obj.SetProperty_Long(42650, PtStyle, index, true);
                obj.SetProperty_String(59035, Legends, index, true);
            }
        }

        /// <summary>
        /// Five parallel lists in which one index is one pen row. Count comes from TagControlList
        /// only, so every row must be added to all five lists.
        /// </summary>
        public class PenControlList
        {
            /// <summary>
            /// Besides holding the tag column, this list lets the Validating handler find a row
            /// from its sender with IndexOf.
            /// </summary>
            public List<UITagControl> TagControlList = new List<UITagControl>();
            public List<UIColorPalette> ColorPaletteList = new List<UIColorPalette>();
            public List<ComboBox> LineStyleList = new List<ComboBox>();
            public List<ComboBox> PtStyleList = new List<ComboBox>();
            public List<UILanguageTextBox> LegendsList = new List<UILanguageTextBox>();
            public int Count
            {
                get { return TagControlList.Count; }
            }
            /// <summary>
            /// Appends one control to each list, so the five lists stay the same length. A null
            /// argument would fail later, when SetEnable or a load sets a property on it.
            /// </summary>
            public void Add(UITagControl tagControl, UIColorPalette colorPalette, ComboBox lineStyle, ComboBox ptStyle, UILanguageTextBox legends)
            {
                TagControlList.Add(tagControl);
                ColorPaletteList.Add(colorPalette);
                LineStyleList.Add(lineStyle);
                PtStyleList.Add(ptStyle);
                LegendsList.Add(legends);
            }
            public void Clear()
            {
                TagControlList.Clear();
                ColorPaletteList.Clear();
                LineStyleList.Clear();
                PtStyleList.Clear();
                LegendsList.Clear();
            }
            /// <summary>
            /// Rows are enabled down to and including the first row with no tag, and every row
            /// after it is disabled. Example: pens 1 to 3 tagged and pen 4 empty gives rows 1 to 4
            /// enabled and 5 to 16 disabled. Row 1 is always enabled.
            /// </summary>
            public void SetEnable()
            {
                // Once enable turns false it never becomes true again in the loop, so every row
                // after the first empty one is switched off.
                bool enable = true;

                for (int i = 0; i < Count; i++)
                {
                    TagControlList[i].Enabled = enable;
                    ColorPaletteList[i].Enabled = enable;
                    LineStyleList[i].Enabled = enable;
                    PtStyleList[i].Enabled = enable;
                    LegendsList[i].Enabled = enable;
                    // The test reads the tag shown in the control, not penPropList, so calling
                    // this after edits reflects the screen.
                    if (TagControlList[i].TagID == 0)
                        enable = false;
                }
            }
        }
        
        /// <summary>
        /// Only this constructor fills penControlList. The form is meant to be shown through
        /// ShowPenEditDialog, which supplies the library and the object.
        /// </summary>
        public Form_LineTrendGraphPen()
        {
            // Must run before the Add calls, because it creates the controls they store; adding
            // them first would store nulls.
            InitializeComponent();
            // The order of these calls sets each row's pen index, and it must match label_PenNo_01
            // to 16.
            penControlList.Add(uiTagControl_Pen_01, uiColorPalette_Pen_01, comboBox_LineStyle_01, comboBox_PtStyle_01, uiLanguageTextBox_Pen_01);
            penControlList.Add(uiTagControl_Pen_02, uiColorPalette_Pen_02, comboBox_LineStyle_02, comboBox_PtStyle_02, uiLanguageTextBox_Pen_02);
            penControlList.Add(uiTagControl_Pen_03, uiColorPalette_Pen_03, comboBox_LineStyle_03, comboBox_PtStyle_03, uiLanguageTextBox_Pen_03);
            penControlList.Add(uiTagControl_Pen_04, uiColorPalette_Pen_04, comboBox_LineStyle_04, comboBox_PtStyle_04, uiLanguageTextBox_Pen_04);
            penControlList.Add(uiTagControl_Pen_05, uiColorPalette_Pen_05, comboBox_LineStyle_05, comboBox_PtStyle_05, uiLanguageTextBox_Pen_05);
            penControlList.Add(uiTagControl_Pen_06, uiColorPalette_Pen_06, comboBox_LineStyle_06, comboBox_PtStyle_06, uiLanguageTextBox_Pen_06);
            penControlList.Add(uiTagControl_Pen_07, uiColorPalette_Pen_07, comboBox_LineStyle_07, comboBox_PtStyle_07, uiLanguageTextBox_Pen_07);
            penControlList.Add(uiTagControl_Pen_08, uiColorPalette_Pen_08, comboBox_LineStyle_08, comboBox_PtStyle_08, uiLanguageTextBox_Pen_08);
            penControlList.Add(uiTagControl_Pen_09, uiColorPalette_Pen_09, comboBox_LineStyle_09, comboBox_PtStyle_09, uiLanguageTextBox_Pen_09);
            penControlList.Add(uiTagControl_Pen_10, uiColorPalette_Pen_10, comboBox_LineStyle_10, comboBox_PtStyle_10, uiLanguageTextBox_Pen_10);
            penControlList.Add(uiTagControl_Pen_11, uiColorPalette_Pen_11, comboBox_LineStyle_11, comboBox_PtStyle_11, uiLanguageTextBox_Pen_11);
            penControlList.Add(uiTagControl_Pen_12, uiColorPalette_Pen_12, comboBox_LineStyle_12, comboBox_PtStyle_12, uiLanguageTextBox_Pen_12);
            penControlList.Add(uiTagControl_Pen_13, uiColorPalette_Pen_13, comboBox_LineStyle_13, comboBox_PtStyle_13, uiLanguageTextBox_Pen_13);
            penControlList.Add(uiTagControl_Pen_14, uiColorPalette_Pen_14, comboBox_LineStyle_14, comboBox_PtStyle_14, uiLanguageTextBox_Pen_14);
            penControlList.Add(uiTagControl_Pen_15, uiColorPalette_Pen_15, comboBox_LineStyle_15, comboBox_PtStyle_15, uiLanguageTextBox_Pen_15);
            penControlList.Add(uiTagControl_Pen_16, uiColorPalette_Pen_16, comboBox_LineStyle_16, comboBox_PtStyle_16, uiLanguageTextBox_Pen_16);
        }

        /// <summary>
        /// Blocks until the dialog closes and returns its result. The library must be set before
        /// loading, because LoadExec uses it for every row and for the language list.
        /// </summary>
        public DialogResult ShowPenEditDialog(ManagedLibrary library, ObjDefine obj, IWin32Window owner)
        {
            this._manageLIB = library;

            // Cleared while the controls are being filled and set only once all rows and the
            // language list are loaded.
            LoadComplete = false;

            // Filling the controls before ShowDialog means they hold the object's values before
            // the form first appears and before OnShown moves it.
            LoadExec(obj);

            // Returns once DialogResult is set: by button_OK_Click after a passed check, by the
            // Cancel button or Escape through CancelButton, or when the window is closed.
            DialogResult dlgResult = this.ShowDialog(owner);

            // The object is written only on OK. Cancel leaves it untouched.
            if (dlgResult == DialogResult.OK)
                SaveExec(obj);

            return dlgResult;
        }

        /// <summary>
        /// Always reads all sixteen pens, whether or not they are set, and rebuilds penPropList so
        /// that SaveExec can index it 0 to 15.
        /// </summary>
        private void LoadExec(ObjDefine obj)
        {
            penPropList.Clear();
            for (int i = 0; i < 16; i++)
            {
                PenProperties prop = new PenProperties();
                prop.LoadProperty(obj, i);
                penPropList.Add(prop);
                // The tag control is given the same property ID that PenProperties reads for the
                // tag.
                penControlList.TagControlList[i].LoadProperty(_manageLIB, prop.TagID, (ushort)45197);
                penControlList.ColorPaletteList[i].LoadProperty(_manageLIB, prop.ColorIndex, 0);
                // A stored 1 selects the first item, and a stored 0 gives -1, which means no
                // selection. Line style must be 0 to 6 and point style 0 to 4, because higher
                // values are past the last item.
                penControlList.LineStyleList[i].SelectedIndex = prop.LineStyle - 1;
                penControlList.PtStyleList[i].SelectedIndex = prop.PtStyle - 1;
                penControlList.LegendsList[i].LoadProperty(prop.Legends, _manageLIB);
            }

            // The languages are added in the library's order, so a combo index equals the
            // library's language index.
            List<LANGINFO> languageFontList = _manageLIB.ArrayLangInfo;
            foreach (LANGINFO language in languageFontList)
            {
                 comboBox_Language.Items.Add(language.Name);
            }
            // Setting this fires comboBox_Language_SelectedIndexChanged, which switches every
            // legend box to this language. That is why the legends are loaded first. The stored
            // index must be below the number of languages.
            comboBox_Language.SelectedIndex = obj.GetProperty_Long(8696);
            // Runs after every tag is loaded, so the enabled range follows the stored pens.
            // Example: tags on pens 1 and 2 only enable rows 1 to 3.
            penControlList.SetEnable();
            LoadComplete = true;
        }
        /// <summary>
        /// Rewrites penPropList from the controls and then writes each pen. Disabled rows are saved
        /// as well, with whatever their controls show.
        /// </summary>
        private void SaveExec(ObjDefine obj)
        {
            // The null checks guard only this bracket. All sixteen writes sit between Start and
            // End.
            if (obj != null && obj.Grid!= null)
                obj.Grid.StartSetProperty();
            // The count is fixed at sixteen, which matches the sixteen entries LoadExec puts in
            // penPropList.
            for (int i = 0; i < 16; i++)
            {
                // Takes the tag from the control, so a row cleared and not deleted is saved with
                // tag 0.
                penPropList[i].TagID = penControlList.TagControlList[i].TagID;
                penPropList[i].ColorIndex = penControlList.ColorPaletteList[i].ColorIndex;
                // The mapping is the inverse of the load. A combo with no selection (-1) saves 0.
                penPropList[i].LineStyle = penControlList.LineStyleList[i].SelectedIndex + 1;
                penPropList[i].PtStyle = penControlList.PtStyleList[i].SelectedIndex + 1;
                penPropList[i].Legends = penControlList.LegendsList[i].GetText();
                // Each pen is written as soon as its five fields are gathered.
                penPropList[i].SaveProperty(obj, i);
            }
            // Pairs with the StartSetProperty call above under the same condition.
            if (obj != null && obj.Grid != null)
                obj.Grid.EndSetProperty();
        }

        /// <summary>
        /// Returns false at the first row whose check fails, and true otherwise. Example: pens 1 to
        /// 3 tagged and pen 4 empty. Pen 1 is checked first, then pen 2 (row 3 enabled), pen 3 (row
        /// 4 enabled), and pen 4 is skipped because row 5 is disabled.
        /// </summary>
        private bool VerifyExec()
        {
            // Pen 1 is always checked, even when it has no tag.
            if (!penControlList.TagControlList[0].VerifyProperty())
                return false;
            for (int i = 1; i < penControlList.Count; i++)
            {
                // Only indexes that have a following row get here, so pen 16 (index 15) is never
                // checked.
                if (i < penControlList.Count - 1)
                {
                    // Pens 2 to 15 are checked only when the row below is enabled. SetEnable
                    // allows that only once this row and all rows above it have a tag, so the
                    // first empty row is skipped.
                    if (penControlList.TagControlList[i + 1].Enabled)
                    {
                        if (!penControlList.TagControlList[i].VerifyProperty())
                            return false;
                    }
                }
            }
            // Reached only when every checked row passed.
            return true;
        }

        // Mono centres a dialog on its owner without keeping it on the screen, as Windows does.
        protected override void OnShown(EventArgs e)
        {
            // The working area of the screen that shows most of the form, without the taskbar.
            System.Drawing.Rectangle area = Screen.FromControl(this).WorkingArea;
            // Pulls the form inside that area, right and bottom edges first and then left and top.
            // Example: area 0 to 1920 wide, form 559 wide at Left 1500 gives Min(1500, 1361) =
            // 1361. If the form is wider than the area, the left edge wins.
            Location = new System.Drawing.Point(Math.Max(area.Left, Math.Min(Left, area.Right - Width)), Math.Max(area.Top, Math.Min(Top, area.Bottom - Height)));
            // The base call comes after the move, so Shown handlers see the final position.
            base.OnShown(e);
        }

        private void Form_LineTrendGraphPen_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The combo boxes are OwnerDrawFixed, so this draws each item as a picture only and never
        /// draws its text.
        /// </summary>
        private void comboBox_LineStyle_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Index is -1 when there is no item to draw, for example the closed box with nothing
            // selected.
            if (e.Index == -1)
                return;
            ComboBox combo = sender as ComboBox;
            if (combo == null)
                return;
            // A disabled box gets a plain control-coloured fill with no picture, so disabled rows
            // show a blank style.
            if (combo.Enabled)
            {
                // The background follows the item's selected state, and the picture is drawn on
                // top at the item's top-left corner.
                e.Graphics.FillRectangle((e.State & DrawItemState.Selected) != (DrawItemState)0 ? SystemBrushes.Highlight : SystemBrushes.Window, e.Bounds);
                // The item index is used as the image index, so the six items must line up with
                // the six images in imageList_LineStyle.
                imageList_LineStyle.Draw(e.Graphics, e.Bounds.X, e.Bounds.Y, e.Index);
            }
            else
            {
                e.Graphics.FillRectangle(SystemBrushes.Control, e.Bounds);
            }
        }

        /// <summary>
        /// Works like comboBox_LineStyle_DrawItem, using the point-style images.
        /// </summary>
        private void comboBox_PtStyle_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index == -1)
                return;
            ComboBox combo = sender as ComboBox;
            if (combo == null)
                return;
            // As with line styles, disabled rows get a plain fill and no picture.
            if (combo.Enabled)
            {
                e.Graphics.FillRectangle((e.State & DrawItemState.Selected) != (DrawItemState)0 ? SystemBrushes.Highlight : SystemBrushes.Window, e.Bounds);
                // The four point-style items map one-to-one onto the four images in
                // imageList_PtStyle.
                imageList_PtStyle.Draw(e.Graphics, e.Bounds.X, e.Bounds.Y, e.Index);
            }
            else
            {
                e.Graphics.FillRectangle(SystemBrushes.Control, e.Bounds);
            }
        }

        /// <summary>
        /// SetEnable walks the whole column, so setting a tag on the first empty row enables just
        /// the row below it. Example: pens 1 to 3 tagged and pen 4 newly set gives rows 1 to 5
        /// enabled.
        /// </summary>
        private void uiTagControl_Pen_SelectedTagChanged(object sender, EventArgs e)
        {
            // This is null until ShowPenEditDialog runs, so events raised while the form is being
            // built are ignored.
            if (_manageLIB == null)
                return;
            UITagControl tagCtrl = sender as UITagControl;
            if (tagCtrl == null)
                return;
            // Only a newly set tag widens the enabled range. A tag cleared to 0 is handled by
            // Validating and DeletePen.
            if (tagCtrl.TagID != 0)
                penControlList.SetEnable();
        }

        /// <summary>
        /// Shifts every row below index up by one and resets the last row, so set pens stay
        /// contiguous from pen 1.
        /// </summary>
        private void DeletePen(int index)
        {
            // The only caller passes an IndexOf result it has already checked to be 0 or more.
            if (index < 0 || index > penControlList.Count)
                return;
            // Copies in ascending order, so each row is read before it is overwritten. Example:
            // deleting index 1 moves pens 3 to 16 into slots 2 to 15.
            for (int i = index; i < penControlList.Count - 1; i++)
            {
                penControlList.TagControlList[i].SetTagID(penControlList.TagControlList[i + 1].TagID);
                // FillEffectIndex is copied along with the colour, so the whole palette state
                // moves with the row.
                penControlList.ColorPaletteList[i].SetColorIndex(penControlList.ColorPaletteList[i + 1].ColorIndex, penControlList.ColorPaletteList[i + 1].FillEffectIndex);
                penControlList.LineStyleList[i].SelectedIndex = penControlList.LineStyleList[i + 1].SelectedIndex;
                penControlList.PtStyleList[i].SelectedIndex = penControlList.PtStyleList[i + 1].SelectedIndex;
                penControlList.LegendsList[i].SetText(penControlList.LegendsList[i + 1].GetText());
            }
            // The freed last row gets tag 0, colour 0 with fill effect 0, and the first item in
            // both style boxes, so it saves as style 1, not 0.
            penControlList.TagControlList[penControlList.Count - 1].SetTagID(0);
            penControlList.ColorPaletteList[penControlList.Count - 1].SetColorIndex(0, 0);
            penControlList.LineStyleList[penControlList.Count - 1].SelectedIndex = 0;
            penControlList.PtStyleList[penControlList.Count - 1].SelectedIndex = 0;
            // The last legend is reset to nine tab characters, not to an empty string.
            penControlList.LegendsList[penControlList.Count - 1].SetText("\t\t\t\t\t\t\t\t\t");
            // Focus goes to pen 1 before rows below are disabled, because SetEnable always leaves
            // pen 1 enabled.
            this.uiTagControl_Pen_01.Focus();
            // Recomputes the range now that one tagged row fewer remains.
            penControlList.SetEnable();
        }

        /// <summary>
        /// Runs when a tag control is about to lose focus, and acts only on rows whose tag is 0.
        /// </summary>
        private void uiTagControl_Pen_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (_manageLIB == null)
                return;
            // Without this return, pressing Cancel while a cleared tag box has focus would raise
            // the delete prompt. Answering Cancel there sets e.Cancel and keeps the dialog open.
            if (this.ActiveControl.Name == "button_Cancel")
                return;
            UITagControl tagCtrl = sender as UITagControl;
            if (tagCtrl == null)
                return;
            // IndexOf gives -1 for a control that is not in the pen list, and the test below then
            // skips it.
            int index = penControlList.TagControlList.IndexOf(tagCtrl);
            if (index >= 0 && tagCtrl.TagID == 0)
            {
                // A prompt appears when the cleared row is the last row, or when the row below is
                // enabled and may hold a pen. The first empty row at the end of the list passes
                // without a prompt.
                if (index >= penControlList.Count - 1 || penControlList.TagControlList[index + 1].Enabled)
                {
                    // The message comes from the library by table name and number. OK deletes the
                    // row and moves the rest up, while Cancel keeps focus in the cleared box.
                    if (_manageLIB.MessageBox_OKCancel_Owner(this, "STRING", 10525) == DialogResult.OK)
                        DeletePen(index);
                    else
                        e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Only the OK path checks the pens, because Cancel closes through its DialogResult without
        /// calling VerifyExec.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            // OK is also the AcceptButton, so Enter goes through the same check. The dialog closes
            // with OK only when verification passes.
            // Setting DialogResult closes the dialog: Close() would, under Mono, first validate
            // every pen row and ask to delete the empty last one.
            if (VerifyExec())
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        /// <summary>
        /// Sets the same index on every legend box, so one language is shown and edited for all
        /// pens at once.
        /// </summary>
        private void comboBox_Language_SelectedIndexChanged(object sender, EventArgs e)
        {
            // All sixteen legend boxes show the same language at once.
            for (int i = 0; i < 16; i++)
                penControlList.LegendsList[i].Language = this.comboBox_Language.SelectedIndex;
        }

        /// <summary>
        /// Disposes the components container, and with it the image lists, only when called from
        /// Dispose(), not from a finaliser.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the layout, with rows 22 pixels apart, and wires the events: each tag control to
        /// SelectedTagChanged and Validating, each style box to its DrawItem handler, OK to Click,
        /// and the language box to SelectedIndexChanged. Cancel needs no handler, because its
        /// DialogResult is Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_LineTrendGraphPen));
            this.uiTagControl_Pen_16 = new PPGLIB_Managed.UITagControl();
            this.imageList_LineStyle = new System.Windows.Forms.ImageList(this.components);
            this.comboBox_PtStyle_16 = new System.Windows.Forms.ComboBox();
            this.comboBox_PtStyle_15 = new System.Windows.Forms.ComboBox();
            this.comboBox_PtStyle_14 = new System.Windows.Forms.ComboBox();
            this.comboBox_PtStyle_13 = new System.Windows.Forms.ComboBox();
            this.comboBox_PtStyle_12 = new System.Windows.Forms.ComboBox();
            this.comboBox_PtStyle_11 = new System.Windows.Forms.ComboBox();
            this.comboBox_PtStyle_10 = new System.Windows.Forms.ComboBox();
            this.comboBox_PtStyle_09 = new System.Windows.Forms.ComboBox();
            this.comboBox_PtStyle_08 = new System.Windows.Forms.ComboBox();
            this.imageList_PtStyle = new System.Windows.Forms.ImageList(this.components);
            this.comboBox_PtStyle_07 = new System.Windows.Forms.ComboBox();
            this.comboBox_PtStyle_06 = new System.Windows.Forms.ComboBox();
            this.comboBox_PtStyle_05 = new System.Windows.Forms.ComboBox();
            this.comboBox_PtStyle_04 = new System.Windows.Forms.ComboBox();
            this.comboBox_PtStyle_03 = new System.Windows.Forms.ComboBox();
            this.comboBox_PtStyle_02 = new System.Windows.Forms.ComboBox();
            this.uiColorPalette_Pen_16 = new PPGLIB_Managed.UIColorPalette();
            this.uiColorPalette_Pen_15 = new PPGLIB_Managed.UIColorPalette();
            this.uiColorPalette_Pen_14 = new PPGLIB_Managed.UIColorPalette();
            this.uiColorPalette_Pen_13 = new PPGLIB_Managed.UIColorPalette();
            this.uiColorPalette_Pen_12 = new PPGLIB_Managed.UIColorPalette();
            this.uiColorPalette_Pen_11 = new PPGLIB_Managed.UIColorPalette();
            this.uiColorPalette_Pen_10 = new PPGLIB_Managed.UIColorPalette();
            this.uiColorPalette_Pen_09 = new PPGLIB_Managed.UIColorPalette();
            this.uiColorPalette_Pen_08 = new PPGLIB_Managed.UIColorPalette();
            this.uiColorPalette_Pen_07 = new PPGLIB_Managed.UIColorPalette();
            this.uiColorPalette_Pen_06 = new PPGLIB_Managed.UIColorPalette();
            this.uiColorPalette_Pen_05 = new PPGLIB_Managed.UIColorPalette();
            this.uiColorPalette_Pen_04 = new PPGLIB_Managed.UIColorPalette();
            this.uiColorPalette_Pen_03 = new PPGLIB_Managed.UIColorPalette();
            this.uiColorPalette_Pen_02 = new PPGLIB_Managed.UIColorPalette();
            this.uiTagControl_Pen_15 = new PPGLIB_Managed.UITagControl();
            this.uiTagControl_Pen_14 = new PPGLIB_Managed.UITagControl();
            this.uiTagControl_Pen_13 = new PPGLIB_Managed.UITagControl();
            this.uiTagControl_Pen_12 = new PPGLIB_Managed.UITagControl();
            this.uiTagControl_Pen_11 = new PPGLIB_Managed.UITagControl();
            this.uiTagControl_Pen_10 = new PPGLIB_Managed.UITagControl();
            this.uiTagControl_Pen_09 = new PPGLIB_Managed.UITagControl();
            this.uiTagControl_Pen_08 = new PPGLIB_Managed.UITagControl();
            this.uiTagControl_Pen_07 = new PPGLIB_Managed.UITagControl();
            this.uiTagControl_Pen_06 = new PPGLIB_Managed.UITagControl();
            this.uiTagControl_Pen_05 = new PPGLIB_Managed.UITagControl();
            this.uiTagControl_Pen_04 = new PPGLIB_Managed.UITagControl();
            this.label_Pen_Legends = new System.Windows.Forms.Label();
            this.label_Pen_PtStyle = new System.Windows.Forms.Label();
            this.label_Pen_LineStyle = new System.Windows.Forms.Label();
            this.label_Pen_Color = new System.Windows.Forms.Label();
            this.label_Pen_TagName = new System.Windows.Forms.Label();
            this.label_PenNo_13 = new System.Windows.Forms.Label();
            this.label_PenNo = new System.Windows.Forms.Label();
            this.label_PenNo_01 = new System.Windows.Forms.Label();
            this.label_PenNo_02 = new System.Windows.Forms.Label();
            this.label_PenNo_03 = new System.Windows.Forms.Label();
            this.label_PenNo_04 = new System.Windows.Forms.Label();
            this.label_PenNo_05 = new System.Windows.Forms.Label();
            this.label_PenNo_06 = new System.Windows.Forms.Label();
            this.label_PenNo_07 = new System.Windows.Forms.Label();
            this.label_PenNo_08 = new System.Windows.Forms.Label();
            this.label_PenNo_09 = new System.Windows.Forms.Label();
            this.label_PenNo_10 = new System.Windows.Forms.Label();
            this.label_PenNo_11 = new System.Windows.Forms.Label();
            this.label_PenNo_12 = new System.Windows.Forms.Label();
            this.label_PenNo_14 = new System.Windows.Forms.Label();
            this.label_PenNo_15 = new System.Windows.Forms.Label();
            this.label_PenNo_16 = new System.Windows.Forms.Label();
            this.uiTagControl_Pen_01 = new PPGLIB_Managed.UITagControl();
            this.uiTagControl_Pen_02 = new PPGLIB_Managed.UITagControl();
            this.uiTagControl_Pen_03 = new PPGLIB_Managed.UITagControl();
            this.uiColorPalette_Pen_01 = new PPGLIB_Managed.UIColorPalette();
            this.uiLanguageTextBox_Pen_01 = new PPGLIB_Managed.UILanguageTextBox();
            this.uiLanguageTextBox_Pen_02 = new PPGLIB_Managed.UILanguageTextBox();
            this.uiLanguageTextBox_Pen_03 = new PPGLIB_Managed.UILanguageTextBox();
            this.uiLanguageTextBox_Pen_04 = new PPGLIB_Managed.UILanguageTextBox();
            this.uiLanguageTextBox_Pen_05 = new PPGLIB_Managed.UILanguageTextBox();
            this.uiLanguageTextBox_Pen_06 = new PPGLIB_Managed.UILanguageTextBox();
            this.uiLanguageTextBox_Pen_07 = new PPGLIB_Managed.UILanguageTextBox();
            this.uiLanguageTextBox_Pen_08 = new PPGLIB_Managed.UILanguageTextBox();
            this.uiLanguageTextBox_Pen_09 = new PPGLIB_Managed.UILanguageTextBox();
            this.uiLanguageTextBox_Pen_10 = new PPGLIB_Managed.UILanguageTextBox();
            this.uiLanguageTextBox_Pen_11 = new PPGLIB_Managed.UILanguageTextBox();
            this.uiLanguageTextBox_Pen_12 = new PPGLIB_Managed.UILanguageTextBox();
            this.uiLanguageTextBox_Pen_13 = new PPGLIB_Managed.UILanguageTextBox();
            this.uiLanguageTextBox_Pen_14 = new PPGLIB_Managed.UILanguageTextBox();
            this.uiLanguageTextBox_Pen_15 = new PPGLIB_Managed.UILanguageTextBox();
            this.uiLanguageTextBox_Pen_16 = new PPGLIB_Managed.UILanguageTextBox();
            this.comboBox_LineStyle_01 = new System.Windows.Forms.ComboBox();
            this.comboBox_LineStyle_16 = new System.Windows.Forms.ComboBox();
            this.comboBox_LineStyle_15 = new System.Windows.Forms.ComboBox();
            this.comboBox_LineStyle_14 = new System.Windows.Forms.ComboBox();
            this.comboBox_LineStyle_13 = new System.Windows.Forms.ComboBox();
            this.comboBox_LineStyle_12 = new System.Windows.Forms.ComboBox();
            this.comboBox_LineStyle_11 = new System.Windows.Forms.ComboBox();
            this.comboBox_LineStyle_10 = new System.Windows.Forms.ComboBox();
            this.comboBox_LineStyle_09 = new System.Windows.Forms.ComboBox();
            this.comboBox_LineStyle_08 = new System.Windows.Forms.ComboBox();
            this.comboBox_LineStyle_07 = new System.Windows.Forms.ComboBox();
            this.comboBox_LineStyle_06 = new System.Windows.Forms.ComboBox();
            this.comboBox_LineStyle_05 = new System.Windows.Forms.ComboBox();
            this.comboBox_LineStyle_04 = new System.Windows.Forms.ComboBox();
            this.comboBox_LineStyle_03 = new System.Windows.Forms.ComboBox();
            this.comboBox_LineStyle_02 = new System.Windows.Forms.ComboBox();
            this.comboBox_PtStyle_01 = new System.Windows.Forms.ComboBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox_Language = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // uiTagControl_Pen_16
            // 
            this.uiTagControl_Pen_16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.uiTagControl_Pen_16.IsVisible = true;
            this.uiTagControl_Pen_16.Location = new System.Drawing.Point(45, 356);
            this.uiTagControl_Pen_16.Margin = new System.Windows.Forms.Padding(0);
            this.uiTagControl_Pen_16.MinimumSize = new System.Drawing.Size(150, 23);
            this.uiTagControl_Pen_16.Name = "uiTagControl_Pen_16";
            this.uiTagControl_Pen_16.SelectableTagGroup = PPGLIB_Managed.TagGroup.MultiData;
            this.uiTagControl_Pen_16.SelectableTagIOType = ((PPGLIB_Managed.TagIOType)((PPGLIB_Managed.TagIOType.IN_OUT | PPGLIB_Managed.TagIOType.NONIO)));
            this.uiTagControl_Pen_16.Size = new System.Drawing.Size(240, 23);
            this.uiTagControl_Pen_16.TabIndex = 198;
            this.uiTagControl_Pen_16.SelectedTagChanged += new System.EventHandler(this.uiTagControl_Pen_SelectedTagChanged);
            this.uiTagControl_Pen_16.Validating += new System.ComponentModel.CancelEventHandler(this.uiTagControl_Pen_Validating);
            // 
            // imageList_LineStyle
            // 
            this.imageList_LineStyle.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_LineStyle.ImageStream")));
            this.imageList_LineStyle.TransparentColor = System.Drawing.Color.White;
            this.imageList_LineStyle.Images.SetKeyName(0, "Graph_LineStyle_1.bmp");
            this.imageList_LineStyle.Images.SetKeyName(1, "Graph_LineStyle_2.bmp");
            this.imageList_LineStyle.Images.SetKeyName(2, "Graph_LineStyle_3.bmp");
            this.imageList_LineStyle.Images.SetKeyName(3, "Graph_LineStyle_4.bmp");
            this.imageList_LineStyle.Images.SetKeyName(4, "Graph_LineStyle_5.bmp");
            this.imageList_LineStyle.Images.SetKeyName(5, "Graph_LineStyle_6.bmp");
            // 
            // comboBox_PtStyle_16
            // 
            this.comboBox_PtStyle_16.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_PtStyle_16.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_PtStyle_16.FormattingEnabled = true;
            this.comboBox_PtStyle_16.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.comboBox_PtStyle_16.Location = new System.Drawing.Point(396, 356);
            this.comboBox_PtStyle_16.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_PtStyle_16.Name = "comboBox_PtStyle_16";
            this.comboBox_PtStyle_16.Size = new System.Drawing.Size(62, 21);
            this.comboBox_PtStyle_16.TabIndex = 257;
            this.comboBox_PtStyle_16.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_PtStyle_DrawItem);
            // 
            // comboBox_PtStyle_15
            // 
            this.comboBox_PtStyle_15.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_PtStyle_15.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_PtStyle_15.FormattingEnabled = true;
            this.comboBox_PtStyle_15.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.comboBox_PtStyle_15.Location = new System.Drawing.Point(396, 334);
            this.comboBox_PtStyle_15.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_PtStyle_15.Name = "comboBox_PtStyle_15";
            this.comboBox_PtStyle_15.Size = new System.Drawing.Size(62, 21);
            this.comboBox_PtStyle_15.TabIndex = 260;
            this.comboBox_PtStyle_15.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_PtStyle_DrawItem);
            // 
            // comboBox_PtStyle_14
            // 
            this.comboBox_PtStyle_14.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_PtStyle_14.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_PtStyle_14.FormattingEnabled = true;
            this.comboBox_PtStyle_14.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.comboBox_PtStyle_14.Location = new System.Drawing.Point(396, 312);
            this.comboBox_PtStyle_14.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_PtStyle_14.Name = "comboBox_PtStyle_14";
            this.comboBox_PtStyle_14.Size = new System.Drawing.Size(62, 21);
            this.comboBox_PtStyle_14.TabIndex = 263;
            this.comboBox_PtStyle_14.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_PtStyle_DrawItem);
            // 
            // comboBox_PtStyle_13
            // 
            this.comboBox_PtStyle_13.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_PtStyle_13.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_PtStyle_13.FormattingEnabled = true;
            this.comboBox_PtStyle_13.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.comboBox_PtStyle_13.Location = new System.Drawing.Point(396, 290);
            this.comboBox_PtStyle_13.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_PtStyle_13.Name = "comboBox_PtStyle_13";
            this.comboBox_PtStyle_13.Size = new System.Drawing.Size(62, 21);
            this.comboBox_PtStyle_13.TabIndex = 262;
            this.comboBox_PtStyle_13.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_PtStyle_DrawItem);
            // 
            // comboBox_PtStyle_12
            // 
            this.comboBox_PtStyle_12.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_PtStyle_12.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_PtStyle_12.FormattingEnabled = true;
            this.comboBox_PtStyle_12.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.comboBox_PtStyle_12.Location = new System.Drawing.Point(396, 268);
            this.comboBox_PtStyle_12.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_PtStyle_12.Name = "comboBox_PtStyle_12";
            this.comboBox_PtStyle_12.Size = new System.Drawing.Size(62, 21);
            this.comboBox_PtStyle_12.TabIndex = 261;
            this.comboBox_PtStyle_12.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_PtStyle_DrawItem);
            // 
            // comboBox_PtStyle_11
            // 
            this.comboBox_PtStyle_11.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_PtStyle_11.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_PtStyle_11.FormattingEnabled = true;
            this.comboBox_PtStyle_11.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.comboBox_PtStyle_11.Location = new System.Drawing.Point(396, 246);
            this.comboBox_PtStyle_11.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_PtStyle_11.Name = "comboBox_PtStyle_11";
            this.comboBox_PtStyle_11.Size = new System.Drawing.Size(62, 21);
            this.comboBox_PtStyle_11.TabIndex = 256;
            this.comboBox_PtStyle_11.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_PtStyle_DrawItem);
            // 
            // comboBox_PtStyle_10
            // 
            this.comboBox_PtStyle_10.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_PtStyle_10.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_PtStyle_10.FormattingEnabled = true;
            this.comboBox_PtStyle_10.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.comboBox_PtStyle_10.Location = new System.Drawing.Point(396, 224);
            this.comboBox_PtStyle_10.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_PtStyle_10.Name = "comboBox_PtStyle_10";
            this.comboBox_PtStyle_10.Size = new System.Drawing.Size(62, 21);
            this.comboBox_PtStyle_10.TabIndex = 251;
            this.comboBox_PtStyle_10.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_PtStyle_DrawItem);
            // 
            // comboBox_PtStyle_09
            // 
            this.comboBox_PtStyle_09.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_PtStyle_09.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_PtStyle_09.FormattingEnabled = true;
            this.comboBox_PtStyle_09.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.comboBox_PtStyle_09.Location = new System.Drawing.Point(396, 202);
            this.comboBox_PtStyle_09.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_PtStyle_09.Name = "comboBox_PtStyle_09";
            this.comboBox_PtStyle_09.Size = new System.Drawing.Size(62, 21);
            this.comboBox_PtStyle_09.TabIndex = 250;
            this.comboBox_PtStyle_09.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_PtStyle_DrawItem);
            // 
            // comboBox_PtStyle_08
            // 
            this.comboBox_PtStyle_08.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_PtStyle_08.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_PtStyle_08.FormattingEnabled = true;
            this.comboBox_PtStyle_08.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.comboBox_PtStyle_08.Location = new System.Drawing.Point(396, 180);
            this.comboBox_PtStyle_08.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_PtStyle_08.Name = "comboBox_PtStyle_08";
            this.comboBox_PtStyle_08.Size = new System.Drawing.Size(62, 21);
            this.comboBox_PtStyle_08.TabIndex = 249;
            this.comboBox_PtStyle_08.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_PtStyle_DrawItem);
            // 
            // imageList_PtStyle
            // 
            this.imageList_PtStyle.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_PtStyle.ImageStream")));
            this.imageList_PtStyle.TransparentColor = System.Drawing.Color.White;
            this.imageList_PtStyle.Images.SetKeyName(0, "Graph_PtStyle_1.bmp");
            this.imageList_PtStyle.Images.SetKeyName(1, "Graph_PtStyle_2.bmp");
            this.imageList_PtStyle.Images.SetKeyName(2, "Graph_PtStyle_3.bmp");
            this.imageList_PtStyle.Images.SetKeyName(3, "Graph_PtStyle_4.bmp");
            // 
            // comboBox_PtStyle_07
            // 
            this.comboBox_PtStyle_07.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_PtStyle_07.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_PtStyle_07.FormattingEnabled = true;
            this.comboBox_PtStyle_07.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.comboBox_PtStyle_07.Location = new System.Drawing.Point(396, 158);
            this.comboBox_PtStyle_07.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_PtStyle_07.Name = "comboBox_PtStyle_07";
            this.comboBox_PtStyle_07.Size = new System.Drawing.Size(62, 21);
            this.comboBox_PtStyle_07.TabIndex = 252;
            this.comboBox_PtStyle_07.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_PtStyle_DrawItem);
            // 
            // comboBox_PtStyle_06
            // 
            this.comboBox_PtStyle_06.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_PtStyle_06.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_PtStyle_06.FormattingEnabled = true;
            this.comboBox_PtStyle_06.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.comboBox_PtStyle_06.Location = new System.Drawing.Point(396, 136);
            this.comboBox_PtStyle_06.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_PtStyle_06.Name = "comboBox_PtStyle_06";
            this.comboBox_PtStyle_06.Size = new System.Drawing.Size(62, 21);
            this.comboBox_PtStyle_06.TabIndex = 255;
            this.comboBox_PtStyle_06.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_PtStyle_DrawItem);
            // 
            // comboBox_PtStyle_05
            // 
            this.comboBox_PtStyle_05.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_PtStyle_05.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_PtStyle_05.FormattingEnabled = true;
            this.comboBox_PtStyle_05.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.comboBox_PtStyle_05.Location = new System.Drawing.Point(396, 114);
            this.comboBox_PtStyle_05.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_PtStyle_05.Name = "comboBox_PtStyle_05";
            this.comboBox_PtStyle_05.Size = new System.Drawing.Size(62, 21);
            this.comboBox_PtStyle_05.TabIndex = 254;
            this.comboBox_PtStyle_05.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_PtStyle_DrawItem);
            // 
            // comboBox_PtStyle_04
            // 
            this.comboBox_PtStyle_04.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_PtStyle_04.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_PtStyle_04.FormattingEnabled = true;
            this.comboBox_PtStyle_04.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.comboBox_PtStyle_04.Location = new System.Drawing.Point(396, 92);
            this.comboBox_PtStyle_04.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_PtStyle_04.Name = "comboBox_PtStyle_04";
            this.comboBox_PtStyle_04.Size = new System.Drawing.Size(62, 21);
            this.comboBox_PtStyle_04.TabIndex = 253;
            this.comboBox_PtStyle_04.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_PtStyle_DrawItem);
            // 
            // comboBox_PtStyle_03
            // 
            this.comboBox_PtStyle_03.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_PtStyle_03.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_PtStyle_03.FormattingEnabled = true;
            this.comboBox_PtStyle_03.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.comboBox_PtStyle_03.Location = new System.Drawing.Point(396, 70);
            this.comboBox_PtStyle_03.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_PtStyle_03.Name = "comboBox_PtStyle_03";
            this.comboBox_PtStyle_03.Size = new System.Drawing.Size(62, 21);
            this.comboBox_PtStyle_03.TabIndex = 258;
            this.comboBox_PtStyle_03.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_PtStyle_DrawItem);
            // 
            // comboBox_PtStyle_02
            // 
            this.comboBox_PtStyle_02.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_PtStyle_02.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_PtStyle_02.FormattingEnabled = true;
            this.comboBox_PtStyle_02.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.comboBox_PtStyle_02.Location = new System.Drawing.Point(396, 48);
            this.comboBox_PtStyle_02.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_PtStyle_02.Name = "comboBox_PtStyle_02";
            this.comboBox_PtStyle_02.Size = new System.Drawing.Size(62, 21);
            this.comboBox_PtStyle_02.TabIndex = 259;
            this.comboBox_PtStyle_02.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_PtStyle_DrawItem);
            // 
            // uiColorPalette_Pen_16
            // 
            this.uiColorPalette_Pen_16.BackColor = System.Drawing.SystemColors.Control;
            this.uiColorPalette_Pen_16.ColorIndex = 0;
            this.uiColorPalette_Pen_16.EnableNoFill = false;
            this.uiColorPalette_Pen_16.FillEffectIndex = 0;
            this.uiColorPalette_Pen_16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uiColorPalette_Pen_16.Location = new System.Drawing.Point(295, 358);
            this.uiColorPalette_Pen_16.Margin = new System.Windows.Forms.Padding(9, 3, 9, 3);
            this.uiColorPalette_Pen_16.MaximumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_16.MinimumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_16.Name = "uiColorPalette_Pen_16";
            this.uiColorPalette_Pen_16.Size = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_16.TabIndex = 206;
            this.uiColorPalette_Pen_16.UseFillEffects = false;
            // 
            // uiColorPalette_Pen_15
            // 
            this.uiColorPalette_Pen_15.BackColor = System.Drawing.SystemColors.Control;
            this.uiColorPalette_Pen_15.ColorIndex = 0;
            this.uiColorPalette_Pen_15.EnableNoFill = false;
            this.uiColorPalette_Pen_15.FillEffectIndex = 0;
            this.uiColorPalette_Pen_15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uiColorPalette_Pen_15.Location = new System.Drawing.Point(295, 336);
            this.uiColorPalette_Pen_15.Margin = new System.Windows.Forms.Padding(9, 3, 9, 3);
            this.uiColorPalette_Pen_15.MaximumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_15.MinimumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_15.Name = "uiColorPalette_Pen_15";
            this.uiColorPalette_Pen_15.Size = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_15.TabIndex = 207;
            this.uiColorPalette_Pen_15.UseFillEffects = false;
            // 
            // uiColorPalette_Pen_14
            // 
            this.uiColorPalette_Pen_14.BackColor = System.Drawing.SystemColors.Control;
            this.uiColorPalette_Pen_14.ColorIndex = 0;
            this.uiColorPalette_Pen_14.EnableNoFill = false;
            this.uiColorPalette_Pen_14.FillEffectIndex = 0;
            this.uiColorPalette_Pen_14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uiColorPalette_Pen_14.Location = new System.Drawing.Point(295, 314);
            this.uiColorPalette_Pen_14.Margin = new System.Windows.Forms.Padding(9, 3, 9, 3);
            this.uiColorPalette_Pen_14.MaximumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_14.MinimumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_14.Name = "uiColorPalette_Pen_14";
            this.uiColorPalette_Pen_14.Size = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_14.TabIndex = 204;
            this.uiColorPalette_Pen_14.UseFillEffects = false;
            // 
            // uiColorPalette_Pen_13
            // 
            this.uiColorPalette_Pen_13.BackColor = System.Drawing.SystemColors.Control;
            this.uiColorPalette_Pen_13.ColorIndex = 0;
            this.uiColorPalette_Pen_13.EnableNoFill = false;
            this.uiColorPalette_Pen_13.FillEffectIndex = 0;
            this.uiColorPalette_Pen_13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uiColorPalette_Pen_13.Location = new System.Drawing.Point(295, 292);
            this.uiColorPalette_Pen_13.Margin = new System.Windows.Forms.Padding(9, 3, 9, 3);
            this.uiColorPalette_Pen_13.MaximumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_13.MinimumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_13.Name = "uiColorPalette_Pen_13";
            this.uiColorPalette_Pen_13.Size = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_13.TabIndex = 201;
            this.uiColorPalette_Pen_13.UseFillEffects = false;
            // 
            // uiColorPalette_Pen_12
            // 
            this.uiColorPalette_Pen_12.BackColor = System.Drawing.SystemColors.Control;
            this.uiColorPalette_Pen_12.ColorIndex = 0;
            this.uiColorPalette_Pen_12.EnableNoFill = false;
            this.uiColorPalette_Pen_12.FillEffectIndex = 0;
            this.uiColorPalette_Pen_12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uiColorPalette_Pen_12.Location = new System.Drawing.Point(295, 270);
            this.uiColorPalette_Pen_12.Margin = new System.Windows.Forms.Padding(9, 3, 9, 3);
            this.uiColorPalette_Pen_12.MaximumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_12.MinimumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_12.Name = "uiColorPalette_Pen_12";
            this.uiColorPalette_Pen_12.Size = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_12.TabIndex = 202;
            this.uiColorPalette_Pen_12.UseFillEffects = false;
            // 
            // uiColorPalette_Pen_11
            // 
            this.uiColorPalette_Pen_11.BackColor = System.Drawing.SystemColors.Control;
            this.uiColorPalette_Pen_11.ColorIndex = 0;
            this.uiColorPalette_Pen_11.EnableNoFill = false;
            this.uiColorPalette_Pen_11.FillEffectIndex = 0;
            this.uiColorPalette_Pen_11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uiColorPalette_Pen_11.Location = new System.Drawing.Point(295, 248);
            this.uiColorPalette_Pen_11.Margin = new System.Windows.Forms.Padding(9, 3, 9, 3);
            this.uiColorPalette_Pen_11.MaximumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_11.MinimumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_11.Name = "uiColorPalette_Pen_11";
            this.uiColorPalette_Pen_11.Size = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_11.TabIndex = 203;
            this.uiColorPalette_Pen_11.UseFillEffects = false;
            // 
            // uiColorPalette_Pen_10
            // 
            this.uiColorPalette_Pen_10.BackColor = System.Drawing.SystemColors.Control;
            this.uiColorPalette_Pen_10.ColorIndex = 0;
            this.uiColorPalette_Pen_10.EnableNoFill = false;
            this.uiColorPalette_Pen_10.FillEffectIndex = 0;
            this.uiColorPalette_Pen_10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uiColorPalette_Pen_10.Location = new System.Drawing.Point(295, 226);
            this.uiColorPalette_Pen_10.Margin = new System.Windows.Forms.Padding(9, 3, 9, 3);
            this.uiColorPalette_Pen_10.MaximumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_10.MinimumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_10.Name = "uiColorPalette_Pen_10";
            this.uiColorPalette_Pen_10.Size = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_10.TabIndex = 208;
            this.uiColorPalette_Pen_10.UseFillEffects = false;
            // 
            // uiColorPalette_Pen_09
            // 
            this.uiColorPalette_Pen_09.BackColor = System.Drawing.SystemColors.Control;
            this.uiColorPalette_Pen_09.ColorIndex = 0;
            this.uiColorPalette_Pen_09.EnableNoFill = false;
            this.uiColorPalette_Pen_09.FillEffectIndex = 0;
            this.uiColorPalette_Pen_09.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uiColorPalette_Pen_09.Location = new System.Drawing.Point(295, 204);
            this.uiColorPalette_Pen_09.Margin = new System.Windows.Forms.Padding(9, 3, 9, 3);
            this.uiColorPalette_Pen_09.MaximumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_09.MinimumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_09.Name = "uiColorPalette_Pen_09";
            this.uiColorPalette_Pen_09.Size = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_09.TabIndex = 213;
            this.uiColorPalette_Pen_09.UseFillEffects = false;
            // 
            // uiColorPalette_Pen_08
            // 
            this.uiColorPalette_Pen_08.BackColor = System.Drawing.SystemColors.Control;
            this.uiColorPalette_Pen_08.ColorIndex = 0;
            this.uiColorPalette_Pen_08.EnableNoFill = false;
            this.uiColorPalette_Pen_08.FillEffectIndex = 0;
            this.uiColorPalette_Pen_08.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uiColorPalette_Pen_08.Location = new System.Drawing.Point(295, 182);
            this.uiColorPalette_Pen_08.Margin = new System.Windows.Forms.Padding(9, 3, 9, 3);
            this.uiColorPalette_Pen_08.MaximumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_08.MinimumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_08.Name = "uiColorPalette_Pen_08";
            this.uiColorPalette_Pen_08.Size = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_08.TabIndex = 214;
            this.uiColorPalette_Pen_08.UseFillEffects = false;
            // 
            // uiColorPalette_Pen_07
            // 
            this.uiColorPalette_Pen_07.BackColor = System.Drawing.SystemColors.Control;
            this.uiColorPalette_Pen_07.ColorIndex = 0;
            this.uiColorPalette_Pen_07.EnableNoFill = false;
            this.uiColorPalette_Pen_07.FillEffectIndex = 0;
            this.uiColorPalette_Pen_07.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uiColorPalette_Pen_07.Location = new System.Drawing.Point(295, 160);
            this.uiColorPalette_Pen_07.Margin = new System.Windows.Forms.Padding(9, 3, 9, 3);
            this.uiColorPalette_Pen_07.MaximumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_07.MinimumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_07.Name = "uiColorPalette_Pen_07";
            this.uiColorPalette_Pen_07.Size = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_07.TabIndex = 215;
            this.uiColorPalette_Pen_07.UseFillEffects = false;
            // 
            // uiColorPalette_Pen_06
            // 
            this.uiColorPalette_Pen_06.BackColor = System.Drawing.SystemColors.Control;
            this.uiColorPalette_Pen_06.ColorIndex = 0;
            this.uiColorPalette_Pen_06.EnableNoFill = false;
            this.uiColorPalette_Pen_06.FillEffectIndex = 0;
            this.uiColorPalette_Pen_06.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uiColorPalette_Pen_06.Location = new System.Drawing.Point(295, 138);
            this.uiColorPalette_Pen_06.Margin = new System.Windows.Forms.Padding(9, 3, 9, 3);
            this.uiColorPalette_Pen_06.MaximumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_06.MinimumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_06.Name = "uiColorPalette_Pen_06";
            this.uiColorPalette_Pen_06.Size = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_06.TabIndex = 212;
            this.uiColorPalette_Pen_06.UseFillEffects = false;
            // 
            // uiColorPalette_Pen_05
            // 
            this.uiColorPalette_Pen_05.BackColor = System.Drawing.SystemColors.Control;
            this.uiColorPalette_Pen_05.ColorIndex = 0;
            this.uiColorPalette_Pen_05.EnableNoFill = false;
            this.uiColorPalette_Pen_05.FillEffectIndex = 0;
            this.uiColorPalette_Pen_05.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uiColorPalette_Pen_05.Location = new System.Drawing.Point(295, 116);
            this.uiColorPalette_Pen_05.Margin = new System.Windows.Forms.Padding(9, 3, 9, 3);
            this.uiColorPalette_Pen_05.MaximumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_05.MinimumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_05.Name = "uiColorPalette_Pen_05";
            this.uiColorPalette_Pen_05.Size = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_05.TabIndex = 209;
            this.uiColorPalette_Pen_05.UseFillEffects = false;
            // 
            // uiColorPalette_Pen_04
            // 
            this.uiColorPalette_Pen_04.BackColor = System.Drawing.SystemColors.Control;
            this.uiColorPalette_Pen_04.ColorIndex = 0;
            this.uiColorPalette_Pen_04.EnableNoFill = false;
            this.uiColorPalette_Pen_04.FillEffectIndex = 0;
            this.uiColorPalette_Pen_04.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uiColorPalette_Pen_04.Location = new System.Drawing.Point(295, 94);
            this.uiColorPalette_Pen_04.Margin = new System.Windows.Forms.Padding(9, 3, 9, 3);
            this.uiColorPalette_Pen_04.MaximumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_04.MinimumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_04.Name = "uiColorPalette_Pen_04";
            this.uiColorPalette_Pen_04.Size = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_04.TabIndex = 210;
            this.uiColorPalette_Pen_04.UseFillEffects = false;
            // 
            // uiColorPalette_Pen_03
            // 
            this.uiColorPalette_Pen_03.BackColor = System.Drawing.SystemColors.Control;
            this.uiColorPalette_Pen_03.ColorIndex = 0;
            this.uiColorPalette_Pen_03.EnableNoFill = false;
            this.uiColorPalette_Pen_03.FillEffectIndex = 0;
            this.uiColorPalette_Pen_03.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uiColorPalette_Pen_03.Location = new System.Drawing.Point(295, 72);
            this.uiColorPalette_Pen_03.Margin = new System.Windows.Forms.Padding(9, 3, 9, 3);
            this.uiColorPalette_Pen_03.MaximumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_03.MinimumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_03.Name = "uiColorPalette_Pen_03";
            this.uiColorPalette_Pen_03.Size = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_03.TabIndex = 211;
            this.uiColorPalette_Pen_03.UseFillEffects = false;
            // 
            // uiColorPalette_Pen_02
            // 
            this.uiColorPalette_Pen_02.BackColor = System.Drawing.SystemColors.Control;
            this.uiColorPalette_Pen_02.ColorIndex = 0;
            this.uiColorPalette_Pen_02.EnableNoFill = false;
            this.uiColorPalette_Pen_02.FillEffectIndex = 0;
            this.uiColorPalette_Pen_02.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uiColorPalette_Pen_02.Location = new System.Drawing.Point(295, 50);
            this.uiColorPalette_Pen_02.Margin = new System.Windows.Forms.Padding(9, 3, 9, 3);
            this.uiColorPalette_Pen_02.MaximumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_02.MinimumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_02.Name = "uiColorPalette_Pen_02";
            this.uiColorPalette_Pen_02.Size = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_02.TabIndex = 205;
            this.uiColorPalette_Pen_02.UseFillEffects = false;
            // 
            // uiTagControl_Pen_15
            // 
            this.uiTagControl_Pen_15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.uiTagControl_Pen_15.IsVisible = true;
            this.uiTagControl_Pen_15.Location = new System.Drawing.Point(45, 334);
            this.uiTagControl_Pen_15.Margin = new System.Windows.Forms.Padding(0);
            this.uiTagControl_Pen_15.MinimumSize = new System.Drawing.Size(150, 23);
            this.uiTagControl_Pen_15.Name = "uiTagControl_Pen_15";
            this.uiTagControl_Pen_15.SelectableTagGroup = PPGLIB_Managed.TagGroup.MultiData;
            this.uiTagControl_Pen_15.SelectableTagIOType = ((PPGLIB_Managed.TagIOType)((PPGLIB_Managed.TagIOType.IN_OUT | PPGLIB_Managed.TagIOType.NONIO)));
            this.uiTagControl_Pen_15.Size = new System.Drawing.Size(240, 23);
            this.uiTagControl_Pen_15.TabIndex = 185;
            this.uiTagControl_Pen_15.SelectedTagChanged += new System.EventHandler(this.uiTagControl_Pen_SelectedTagChanged);
            this.uiTagControl_Pen_15.Validating += new System.ComponentModel.CancelEventHandler(this.uiTagControl_Pen_Validating);
            // 
            // uiTagControl_Pen_14
            // 
            this.uiTagControl_Pen_14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.uiTagControl_Pen_14.IsVisible = true;
            this.uiTagControl_Pen_14.Location = new System.Drawing.Point(45, 312);
            this.uiTagControl_Pen_14.Margin = new System.Windows.Forms.Padding(0);
            this.uiTagControl_Pen_14.MinimumSize = new System.Drawing.Size(150, 23);
            this.uiTagControl_Pen_14.Name = "uiTagControl_Pen_14";
            this.uiTagControl_Pen_14.SelectableTagGroup = PPGLIB_Managed.TagGroup.MultiData;
            this.uiTagControl_Pen_14.SelectableTagIOType = ((PPGLIB_Managed.TagIOType)((PPGLIB_Managed.TagIOType.IN_OUT | PPGLIB_Managed.TagIOType.NONIO)));
            this.uiTagControl_Pen_14.Size = new System.Drawing.Size(240, 23);
            this.uiTagControl_Pen_14.TabIndex = 187;
            this.uiTagControl_Pen_14.SelectedTagChanged += new System.EventHandler(this.uiTagControl_Pen_SelectedTagChanged);
            this.uiTagControl_Pen_14.Validating += new System.ComponentModel.CancelEventHandler(this.uiTagControl_Pen_Validating);
            // 
            // uiTagControl_Pen_13
            // 
            this.uiTagControl_Pen_13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.uiTagControl_Pen_13.IsVisible = true;
            this.uiTagControl_Pen_13.Location = new System.Drawing.Point(45, 290);
            this.uiTagControl_Pen_13.Margin = new System.Windows.Forms.Padding(0);
            this.uiTagControl_Pen_13.MinimumSize = new System.Drawing.Size(150, 23);
            this.uiTagControl_Pen_13.Name = "uiTagControl_Pen_13";
            this.uiTagControl_Pen_13.SelectableTagGroup = PPGLIB_Managed.TagGroup.MultiData;
            this.uiTagControl_Pen_13.SelectableTagIOType = ((PPGLIB_Managed.TagIOType)((PPGLIB_Managed.TagIOType.IN_OUT | PPGLIB_Managed.TagIOType.NONIO)));
            this.uiTagControl_Pen_13.Size = new System.Drawing.Size(240, 23);
            this.uiTagControl_Pen_13.TabIndex = 188;
            this.uiTagControl_Pen_13.SelectedTagChanged += new System.EventHandler(this.uiTagControl_Pen_SelectedTagChanged);
            this.uiTagControl_Pen_13.Validating += new System.ComponentModel.CancelEventHandler(this.uiTagControl_Pen_Validating);
            // 
            // uiTagControl_Pen_12
            // 
            this.uiTagControl_Pen_12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.uiTagControl_Pen_12.IsVisible = true;
            this.uiTagControl_Pen_12.Location = new System.Drawing.Point(45, 268);
            this.uiTagControl_Pen_12.Margin = new System.Windows.Forms.Padding(0);
            this.uiTagControl_Pen_12.MinimumSize = new System.Drawing.Size(150, 23);
            this.uiTagControl_Pen_12.Name = "uiTagControl_Pen_12";
            this.uiTagControl_Pen_12.SelectableTagGroup = PPGLIB_Managed.TagGroup.MultiData;
            this.uiTagControl_Pen_12.SelectableTagIOType = ((PPGLIB_Managed.TagIOType)((PPGLIB_Managed.TagIOType.IN_OUT | PPGLIB_Managed.TagIOType.NONIO)));
            this.uiTagControl_Pen_12.Size = new System.Drawing.Size(240, 23);
            this.uiTagControl_Pen_12.TabIndex = 190;
            this.uiTagControl_Pen_12.SelectedTagChanged += new System.EventHandler(this.uiTagControl_Pen_SelectedTagChanged);
            this.uiTagControl_Pen_12.Validating += new System.ComponentModel.CancelEventHandler(this.uiTagControl_Pen_Validating);
            // 
            // uiTagControl_Pen_11
            // 
            this.uiTagControl_Pen_11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.uiTagControl_Pen_11.IsVisible = true;
            this.uiTagControl_Pen_11.Location = new System.Drawing.Point(45, 246);
            this.uiTagControl_Pen_11.Margin = new System.Windows.Forms.Padding(0);
            this.uiTagControl_Pen_11.MinimumSize = new System.Drawing.Size(150, 23);
            this.uiTagControl_Pen_11.Name = "uiTagControl_Pen_11";
            this.uiTagControl_Pen_11.SelectableTagGroup = PPGLIB_Managed.TagGroup.MultiData;
            this.uiTagControl_Pen_11.SelectableTagIOType = ((PPGLIB_Managed.TagIOType)((PPGLIB_Managed.TagIOType.IN_OUT | PPGLIB_Managed.TagIOType.NONIO)));
            this.uiTagControl_Pen_11.Size = new System.Drawing.Size(240, 23);
            this.uiTagControl_Pen_11.TabIndex = 189;
            this.uiTagControl_Pen_11.SelectedTagChanged += new System.EventHandler(this.uiTagControl_Pen_SelectedTagChanged);
            this.uiTagControl_Pen_11.Validating += new System.ComponentModel.CancelEventHandler(this.uiTagControl_Pen_Validating);
            // 
            // uiTagControl_Pen_10
            // 
            this.uiTagControl_Pen_10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.uiTagControl_Pen_10.IsVisible = true;
            this.uiTagControl_Pen_10.Location = new System.Drawing.Point(45, 224);
            this.uiTagControl_Pen_10.Margin = new System.Windows.Forms.Padding(0);
            this.uiTagControl_Pen_10.MinimumSize = new System.Drawing.Size(150, 23);
            this.uiTagControl_Pen_10.Name = "uiTagControl_Pen_10";
            this.uiTagControl_Pen_10.SelectableTagGroup = PPGLIB_Managed.TagGroup.MultiData;
            this.uiTagControl_Pen_10.SelectableTagIOType = ((PPGLIB_Managed.TagIOType)((PPGLIB_Managed.TagIOType.IN_OUT | PPGLIB_Managed.TagIOType.NONIO)));
            this.uiTagControl_Pen_10.Size = new System.Drawing.Size(240, 23);
            this.uiTagControl_Pen_10.TabIndex = 191;
            this.uiTagControl_Pen_10.SelectedTagChanged += new System.EventHandler(this.uiTagControl_Pen_SelectedTagChanged);
            this.uiTagControl_Pen_10.Validating += new System.ComponentModel.CancelEventHandler(this.uiTagControl_Pen_Validating);
            // 
            // uiTagControl_Pen_09
            // 
            this.uiTagControl_Pen_09.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.uiTagControl_Pen_09.IsVisible = true;
            this.uiTagControl_Pen_09.Location = new System.Drawing.Point(45, 202);
            this.uiTagControl_Pen_09.Margin = new System.Windows.Forms.Padding(0);
            this.uiTagControl_Pen_09.MinimumSize = new System.Drawing.Size(150, 23);
            this.uiTagControl_Pen_09.Name = "uiTagControl_Pen_09";
            this.uiTagControl_Pen_09.SelectableTagGroup = PPGLIB_Managed.TagGroup.MultiData;
            this.uiTagControl_Pen_09.SelectableTagIOType = ((PPGLIB_Managed.TagIOType)((PPGLIB_Managed.TagIOType.IN_OUT | PPGLIB_Managed.TagIOType.NONIO)));
            this.uiTagControl_Pen_09.Size = new System.Drawing.Size(240, 23);
            this.uiTagControl_Pen_09.TabIndex = 193;
            this.uiTagControl_Pen_09.SelectedTagChanged += new System.EventHandler(this.uiTagControl_Pen_SelectedTagChanged);
            this.uiTagControl_Pen_09.Validating += new System.ComponentModel.CancelEventHandler(this.uiTagControl_Pen_Validating);
            // 
            // uiTagControl_Pen_08
            // 
            this.uiTagControl_Pen_08.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.uiTagControl_Pen_08.IsVisible = true;
            this.uiTagControl_Pen_08.Location = new System.Drawing.Point(45, 180);
            this.uiTagControl_Pen_08.Margin = new System.Windows.Forms.Padding(0);
            this.uiTagControl_Pen_08.MinimumSize = new System.Drawing.Size(150, 23);
            this.uiTagControl_Pen_08.Name = "uiTagControl_Pen_08";
            this.uiTagControl_Pen_08.SelectableTagGroup = PPGLIB_Managed.TagGroup.MultiData;
            this.uiTagControl_Pen_08.SelectableTagIOType = ((PPGLIB_Managed.TagIOType)((PPGLIB_Managed.TagIOType.IN_OUT | PPGLIB_Managed.TagIOType.NONIO)));
            this.uiTagControl_Pen_08.Size = new System.Drawing.Size(240, 23);
            this.uiTagControl_Pen_08.TabIndex = 186;
            this.uiTagControl_Pen_08.SelectedTagChanged += new System.EventHandler(this.uiTagControl_Pen_SelectedTagChanged);
            this.uiTagControl_Pen_08.Validating += new System.ComponentModel.CancelEventHandler(this.uiTagControl_Pen_Validating);
            // 
            // uiTagControl_Pen_07
            // 
            this.uiTagControl_Pen_07.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.uiTagControl_Pen_07.IsVisible = true;
            this.uiTagControl_Pen_07.Location = new System.Drawing.Point(45, 158);
            this.uiTagControl_Pen_07.Margin = new System.Windows.Forms.Padding(0);
            this.uiTagControl_Pen_07.MinimumSize = new System.Drawing.Size(150, 23);
            this.uiTagControl_Pen_07.Name = "uiTagControl_Pen_07";
            this.uiTagControl_Pen_07.SelectableTagGroup = PPGLIB_Managed.TagGroup.MultiData;
            this.uiTagControl_Pen_07.SelectableTagIOType = ((PPGLIB_Managed.TagIOType)((PPGLIB_Managed.TagIOType.IN_OUT | PPGLIB_Managed.TagIOType.NONIO)));
            this.uiTagControl_Pen_07.Size = new System.Drawing.Size(240, 23);
            this.uiTagControl_Pen_07.TabIndex = 195;
            this.uiTagControl_Pen_07.SelectedTagChanged += new System.EventHandler(this.uiTagControl_Pen_SelectedTagChanged);
            this.uiTagControl_Pen_07.Validating += new System.ComponentModel.CancelEventHandler(this.uiTagControl_Pen_Validating);
            // 
            // uiTagControl_Pen_06
            // 
            this.uiTagControl_Pen_06.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.uiTagControl_Pen_06.IsVisible = true;
            this.uiTagControl_Pen_06.Location = new System.Drawing.Point(45, 136);
            this.uiTagControl_Pen_06.Margin = new System.Windows.Forms.Padding(0);
            this.uiTagControl_Pen_06.MinimumSize = new System.Drawing.Size(150, 23);
            this.uiTagControl_Pen_06.Name = "uiTagControl_Pen_06";
            this.uiTagControl_Pen_06.SelectableTagGroup = PPGLIB_Managed.TagGroup.MultiData;
            this.uiTagControl_Pen_06.SelectableTagIOType = ((PPGLIB_Managed.TagIOType)((PPGLIB_Managed.TagIOType.IN_OUT | PPGLIB_Managed.TagIOType.NONIO)));
            this.uiTagControl_Pen_06.Size = new System.Drawing.Size(240, 23);
            this.uiTagControl_Pen_06.TabIndex = 196;
            this.uiTagControl_Pen_06.SelectedTagChanged += new System.EventHandler(this.uiTagControl_Pen_SelectedTagChanged);
            this.uiTagControl_Pen_06.Validating += new System.ComponentModel.CancelEventHandler(this.uiTagControl_Pen_Validating);
            // 
            // uiTagControl_Pen_05
            // 
            this.uiTagControl_Pen_05.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.uiTagControl_Pen_05.IsVisible = true;
            this.uiTagControl_Pen_05.Location = new System.Drawing.Point(45, 114);
            this.uiTagControl_Pen_05.Margin = new System.Windows.Forms.Padding(0);
            this.uiTagControl_Pen_05.MinimumSize = new System.Drawing.Size(150, 23);
            this.uiTagControl_Pen_05.Name = "uiTagControl_Pen_05";
            this.uiTagControl_Pen_05.SelectableTagGroup = PPGLIB_Managed.TagGroup.MultiData;
            this.uiTagControl_Pen_05.SelectableTagIOType = ((PPGLIB_Managed.TagIOType)((PPGLIB_Managed.TagIOType.IN_OUT | PPGLIB_Managed.TagIOType.NONIO)));
            this.uiTagControl_Pen_05.Size = new System.Drawing.Size(240, 23);
            this.uiTagControl_Pen_05.TabIndex = 197;
            this.uiTagControl_Pen_05.SelectedTagChanged += new System.EventHandler(this.uiTagControl_Pen_SelectedTagChanged);
            this.uiTagControl_Pen_05.Validating += new System.ComponentModel.CancelEventHandler(this.uiTagControl_Pen_Validating);
            // 
            // uiTagControl_Pen_04
            // 
            this.uiTagControl_Pen_04.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.uiTagControl_Pen_04.IsVisible = true;
            this.uiTagControl_Pen_04.Location = new System.Drawing.Point(45, 92);
            this.uiTagControl_Pen_04.Margin = new System.Windows.Forms.Padding(0);
            this.uiTagControl_Pen_04.MinimumSize = new System.Drawing.Size(150, 23);
            this.uiTagControl_Pen_04.Name = "uiTagControl_Pen_04";
            this.uiTagControl_Pen_04.SelectableTagGroup = PPGLIB_Managed.TagGroup.MultiData;
            this.uiTagControl_Pen_04.SelectableTagIOType = ((PPGLIB_Managed.TagIOType)((PPGLIB_Managed.TagIOType.IN_OUT | PPGLIB_Managed.TagIOType.NONIO)));
            this.uiTagControl_Pen_04.Size = new System.Drawing.Size(240, 23);
            this.uiTagControl_Pen_04.TabIndex = 192;
            this.uiTagControl_Pen_04.SelectedTagChanged += new System.EventHandler(this.uiTagControl_Pen_SelectedTagChanged);
            this.uiTagControl_Pen_04.Validating += new System.ComponentModel.CancelEventHandler(this.uiTagControl_Pen_Validating);
            // 
            // label_Pen_Legends
            // 
            this.label_Pen_Legends.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label_Pen_Legends.Location = new System.Drawing.Point(460, 5);
            this.label_Pen_Legends.Margin = new System.Windows.Forms.Padding(1);
            this.label_Pen_Legends.Name = "label_Pen_Legends";
            this.label_Pen_Legends.Size = new System.Drawing.Size(90, 20);
            this.label_Pen_Legends.TabIndex = 183;
            this.label_Pen_Legends.Text = "Legends";
            this.label_Pen_Legends.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_Pen_PtStyle
            // 
            this.label_Pen_PtStyle.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label_Pen_PtStyle.Location = new System.Drawing.Point(396, 5);
            this.label_Pen_PtStyle.Margin = new System.Windows.Forms.Padding(1);
            this.label_Pen_PtStyle.Name = "label_Pen_PtStyle";
            this.label_Pen_PtStyle.Size = new System.Drawing.Size(62, 20);
            this.label_Pen_PtStyle.TabIndex = 182;
            this.label_Pen_PtStyle.Text = "Pt Style";
            this.label_Pen_PtStyle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_Pen_LineStyle
            // 
            this.label_Pen_LineStyle.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label_Pen_LineStyle.Location = new System.Drawing.Point(328, 5);
            this.label_Pen_LineStyle.Margin = new System.Windows.Forms.Padding(1);
            this.label_Pen_LineStyle.Name = "label_Pen_LineStyle";
            this.label_Pen_LineStyle.Size = new System.Drawing.Size(65, 20);
            this.label_Pen_LineStyle.TabIndex = 181;
            this.label_Pen_LineStyle.Text = "Line Style";
            this.label_Pen_LineStyle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_Pen_Color
            // 
            this.label_Pen_Color.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label_Pen_Color.Location = new System.Drawing.Point(287, 5);
            this.label_Pen_Color.Margin = new System.Windows.Forms.Padding(1);
            this.label_Pen_Color.Name = "label_Pen_Color";
            this.label_Pen_Color.Size = new System.Drawing.Size(38, 20);
            this.label_Pen_Color.TabIndex = 180;
            this.label_Pen_Color.Text = "Color";
            this.label_Pen_Color.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_Pen_TagName
            // 
            this.label_Pen_TagName.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label_Pen_TagName.Location = new System.Drawing.Point(45, 5);
            this.label_Pen_TagName.Margin = new System.Windows.Forms.Padding(1);
            this.label_Pen_TagName.Name = "label_Pen_TagName";
            this.label_Pen_TagName.Size = new System.Drawing.Size(240, 20);
            this.label_Pen_TagName.TabIndex = 179;
            this.label_Pen_TagName.Text = "Tag Name";
            this.label_Pen_TagName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_PenNo_13
            // 
            this.label_PenNo_13.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label_PenNo_13.Location = new System.Drawing.Point(5, 291);
            this.label_PenNo_13.Margin = new System.Windows.Forms.Padding(1);
            this.label_PenNo_13.Name = "label_PenNo_13";
            this.label_PenNo_13.Size = new System.Drawing.Size(38, 20);
            this.label_PenNo_13.TabIndex = 175;
            this.label_PenNo_13.Text = "13";
            this.label_PenNo_13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_PenNo
            // 
            this.label_PenNo.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label_PenNo.Location = new System.Drawing.Point(5, 5);
            this.label_PenNo.Margin = new System.Windows.Forms.Padding(1);
            this.label_PenNo.Name = "label_PenNo";
            this.label_PenNo.Size = new System.Drawing.Size(38, 20);
            this.label_PenNo.TabIndex = 162;
            this.label_PenNo.Text = "Pen#";
            this.label_PenNo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_PenNo_01
            // 
            this.label_PenNo_01.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label_PenNo_01.Location = new System.Drawing.Point(5, 27);
            this.label_PenNo_01.Margin = new System.Windows.Forms.Padding(1);
            this.label_PenNo_01.Name = "label_PenNo_01";
            this.label_PenNo_01.Size = new System.Drawing.Size(38, 20);
            this.label_PenNo_01.TabIndex = 163;
            this.label_PenNo_01.Text = "1";
            this.label_PenNo_01.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_PenNo_02
            // 
            this.label_PenNo_02.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label_PenNo_02.Location = new System.Drawing.Point(5, 49);
            this.label_PenNo_02.Margin = new System.Windows.Forms.Padding(1);
            this.label_PenNo_02.Name = "label_PenNo_02";
            this.label_PenNo_02.Size = new System.Drawing.Size(38, 20);
            this.label_PenNo_02.TabIndex = 164;
            this.label_PenNo_02.Text = "2";
            this.label_PenNo_02.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_PenNo_03
            // 
            this.label_PenNo_03.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label_PenNo_03.Location = new System.Drawing.Point(5, 71);
            this.label_PenNo_03.Margin = new System.Windows.Forms.Padding(1);
            this.label_PenNo_03.Name = "label_PenNo_03";
            this.label_PenNo_03.Size = new System.Drawing.Size(38, 20);
            this.label_PenNo_03.TabIndex = 165;
            this.label_PenNo_03.Text = "3";
            this.label_PenNo_03.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_PenNo_04
            // 
            this.label_PenNo_04.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label_PenNo_04.Location = new System.Drawing.Point(5, 93);
            this.label_PenNo_04.Margin = new System.Windows.Forms.Padding(1);
            this.label_PenNo_04.Name = "label_PenNo_04";
            this.label_PenNo_04.Size = new System.Drawing.Size(38, 20);
            this.label_PenNo_04.TabIndex = 166;
            this.label_PenNo_04.Text = "4";
            this.label_PenNo_04.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_PenNo_05
            // 
            this.label_PenNo_05.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label_PenNo_05.Location = new System.Drawing.Point(5, 115);
            this.label_PenNo_05.Margin = new System.Windows.Forms.Padding(1);
            this.label_PenNo_05.Name = "label_PenNo_05";
            this.label_PenNo_05.Size = new System.Drawing.Size(38, 20);
            this.label_PenNo_05.TabIndex = 167;
            this.label_PenNo_05.Text = "5";
            this.label_PenNo_05.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_PenNo_06
            // 
            this.label_PenNo_06.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label_PenNo_06.Location = new System.Drawing.Point(5, 137);
            this.label_PenNo_06.Margin = new System.Windows.Forms.Padding(1);
            this.label_PenNo_06.Name = "label_PenNo_06";
            this.label_PenNo_06.Size = new System.Drawing.Size(38, 20);
            this.label_PenNo_06.TabIndex = 168;
            this.label_PenNo_06.Text = "6";
            this.label_PenNo_06.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_PenNo_07
            // 
            this.label_PenNo_07.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label_PenNo_07.Location = new System.Drawing.Point(5, 159);
            this.label_PenNo_07.Margin = new System.Windows.Forms.Padding(1);
            this.label_PenNo_07.Name = "label_PenNo_07";
            this.label_PenNo_07.Size = new System.Drawing.Size(38, 20);
            this.label_PenNo_07.TabIndex = 169;
            this.label_PenNo_07.Text = "7";
            this.label_PenNo_07.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_PenNo_08
            // 
            this.label_PenNo_08.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label_PenNo_08.Location = new System.Drawing.Point(5, 181);
            this.label_PenNo_08.Margin = new System.Windows.Forms.Padding(1);
            this.label_PenNo_08.Name = "label_PenNo_08";
            this.label_PenNo_08.Size = new System.Drawing.Size(38, 20);
            this.label_PenNo_08.TabIndex = 170;
            this.label_PenNo_08.Text = "8";
            this.label_PenNo_08.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_PenNo_09
            // 
            this.label_PenNo_09.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label_PenNo_09.Location = new System.Drawing.Point(5, 203);
            this.label_PenNo_09.Margin = new System.Windows.Forms.Padding(1);
            this.label_PenNo_09.Name = "label_PenNo_09";
            this.label_PenNo_09.Size = new System.Drawing.Size(38, 20);
            this.label_PenNo_09.TabIndex = 171;
            this.label_PenNo_09.Text = "9";
            this.label_PenNo_09.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_PenNo_10
            // 
            this.label_PenNo_10.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label_PenNo_10.Location = new System.Drawing.Point(5, 225);
            this.label_PenNo_10.Margin = new System.Windows.Forms.Padding(1);
            this.label_PenNo_10.Name = "label_PenNo_10";
            this.label_PenNo_10.Size = new System.Drawing.Size(38, 20);
            this.label_PenNo_10.TabIndex = 172;
            this.label_PenNo_10.Text = "10";
            this.label_PenNo_10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_PenNo_11
            // 
            this.label_PenNo_11.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label_PenNo_11.Location = new System.Drawing.Point(5, 247);
            this.label_PenNo_11.Margin = new System.Windows.Forms.Padding(1);
            this.label_PenNo_11.Name = "label_PenNo_11";
            this.label_PenNo_11.Size = new System.Drawing.Size(38, 20);
            this.label_PenNo_11.TabIndex = 173;
            this.label_PenNo_11.Text = "11";
            this.label_PenNo_11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_PenNo_12
            // 
            this.label_PenNo_12.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label_PenNo_12.Location = new System.Drawing.Point(5, 269);
            this.label_PenNo_12.Margin = new System.Windows.Forms.Padding(1);
            this.label_PenNo_12.Name = "label_PenNo_12";
            this.label_PenNo_12.Size = new System.Drawing.Size(38, 20);
            this.label_PenNo_12.TabIndex = 174;
            this.label_PenNo_12.Text = "12";
            this.label_PenNo_12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_PenNo_14
            // 
            this.label_PenNo_14.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label_PenNo_14.Location = new System.Drawing.Point(5, 313);
            this.label_PenNo_14.Margin = new System.Windows.Forms.Padding(1);
            this.label_PenNo_14.Name = "label_PenNo_14";
            this.label_PenNo_14.Size = new System.Drawing.Size(38, 20);
            this.label_PenNo_14.TabIndex = 176;
            this.label_PenNo_14.Text = "14";
            this.label_PenNo_14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_PenNo_15
            // 
            this.label_PenNo_15.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label_PenNo_15.Location = new System.Drawing.Point(5, 335);
            this.label_PenNo_15.Margin = new System.Windows.Forms.Padding(1);
            this.label_PenNo_15.Name = "label_PenNo_15";
            this.label_PenNo_15.Size = new System.Drawing.Size(38, 20);
            this.label_PenNo_15.TabIndex = 177;
            this.label_PenNo_15.Text = "15";
            this.label_PenNo_15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_PenNo_16
            // 
            this.label_PenNo_16.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label_PenNo_16.Location = new System.Drawing.Point(5, 357);
            this.label_PenNo_16.Margin = new System.Windows.Forms.Padding(1);
            this.label_PenNo_16.Name = "label_PenNo_16";
            this.label_PenNo_16.Size = new System.Drawing.Size(38, 20);
            this.label_PenNo_16.TabIndex = 178;
            this.label_PenNo_16.Text = "16";
            this.label_PenNo_16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // uiTagControl_Pen_01
            // 
            this.uiTagControl_Pen_01.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.uiTagControl_Pen_01.IsVisible = true;
            this.uiTagControl_Pen_01.Location = new System.Drawing.Point(45, 26);
            this.uiTagControl_Pen_01.Margin = new System.Windows.Forms.Padding(0);
            this.uiTagControl_Pen_01.MinimumSize = new System.Drawing.Size(150, 23);
            this.uiTagControl_Pen_01.Name = "uiTagControl_Pen_01";
            this.uiTagControl_Pen_01.SelectableTagGroup = PPGLIB_Managed.TagGroup.MultiData;
            this.uiTagControl_Pen_01.SelectableTagIOType = ((PPGLIB_Managed.TagIOType)((PPGLIB_Managed.TagIOType.IN_OUT | PPGLIB_Managed.TagIOType.NONIO)));
            this.uiTagControl_Pen_01.Size = new System.Drawing.Size(240, 23);
            this.uiTagControl_Pen_01.TabIndex = 184;
            this.uiTagControl_Pen_01.SelectedTagChanged += new System.EventHandler(this.uiTagControl_Pen_SelectedTagChanged);
            this.uiTagControl_Pen_01.Validating += new System.ComponentModel.CancelEventHandler(this.uiTagControl_Pen_Validating);
            // 
            // uiTagControl_Pen_02
            // 
            this.uiTagControl_Pen_02.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.uiTagControl_Pen_02.IsVisible = true;
            this.uiTagControl_Pen_02.Location = new System.Drawing.Point(45, 48);
            this.uiTagControl_Pen_02.Margin = new System.Windows.Forms.Padding(0);
            this.uiTagControl_Pen_02.MinimumSize = new System.Drawing.Size(150, 23);
            this.uiTagControl_Pen_02.Name = "uiTagControl_Pen_02";
            this.uiTagControl_Pen_02.SelectableTagGroup = PPGLIB_Managed.TagGroup.MultiData;
            this.uiTagControl_Pen_02.SelectableTagIOType = ((PPGLIB_Managed.TagIOType)((PPGLIB_Managed.TagIOType.IN_OUT | PPGLIB_Managed.TagIOType.NONIO)));
            this.uiTagControl_Pen_02.Size = new System.Drawing.Size(240, 23);
            this.uiTagControl_Pen_02.TabIndex = 194;
            this.uiTagControl_Pen_02.SelectedTagChanged += new System.EventHandler(this.uiTagControl_Pen_SelectedTagChanged);
            this.uiTagControl_Pen_02.Validating += new System.ComponentModel.CancelEventHandler(this.uiTagControl_Pen_Validating);
            // 
            // uiTagControl_Pen_03
            // 
            this.uiTagControl_Pen_03.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.uiTagControl_Pen_03.IsVisible = true;
            this.uiTagControl_Pen_03.Location = new System.Drawing.Point(45, 70);
            this.uiTagControl_Pen_03.Margin = new System.Windows.Forms.Padding(0);
            this.uiTagControl_Pen_03.MinimumSize = new System.Drawing.Size(150, 23);
            this.uiTagControl_Pen_03.Name = "uiTagControl_Pen_03";
            this.uiTagControl_Pen_03.SelectableTagGroup = PPGLIB_Managed.TagGroup.MultiData;
            this.uiTagControl_Pen_03.SelectableTagIOType = ((PPGLIB_Managed.TagIOType)((PPGLIB_Managed.TagIOType.IN_OUT | PPGLIB_Managed.TagIOType.NONIO)));
            this.uiTagControl_Pen_03.Size = new System.Drawing.Size(240, 23);
            this.uiTagControl_Pen_03.TabIndex = 199;
            this.uiTagControl_Pen_03.SelectedTagChanged += new System.EventHandler(this.uiTagControl_Pen_SelectedTagChanged);
            this.uiTagControl_Pen_03.Validating += new System.ComponentModel.CancelEventHandler(this.uiTagControl_Pen_Validating);
            // 
            // uiColorPalette_Pen_01
            // 
            this.uiColorPalette_Pen_01.BackColor = System.Drawing.SystemColors.Control;
            this.uiColorPalette_Pen_01.ColorIndex = 0;
            this.uiColorPalette_Pen_01.EnableNoFill = false;
            this.uiColorPalette_Pen_01.FillEffectIndex = 0;
            this.uiColorPalette_Pen_01.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uiColorPalette_Pen_01.Location = new System.Drawing.Point(295, 28);
            this.uiColorPalette_Pen_01.Margin = new System.Windows.Forms.Padding(9, 3, 9, 3);
            this.uiColorPalette_Pen_01.MaximumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_01.MinimumSize = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_01.Name = "uiColorPalette_Pen_01";
            this.uiColorPalette_Pen_01.Size = new System.Drawing.Size(22, 17);
            this.uiColorPalette_Pen_01.TabIndex = 200;
            this.uiColorPalette_Pen_01.UseFillEffects = false;
            // 
            // uiLanguageTextBox_Pen_01
            // 
            this.uiLanguageTextBox_Pen_01.IsMultiline = false;
            this.uiLanguageTextBox_Pen_01.IsSingleByteOnly = false;
            this.uiLanguageTextBox_Pen_01.Language = 0;
            this.uiLanguageTextBox_Pen_01.Location = new System.Drawing.Point(460, 27);
            this.uiLanguageTextBox_Pen_01.Margin = new System.Windows.Forms.Padding(1);
            this.uiLanguageTextBox_Pen_01.MaxLength = 16;
            this.uiLanguageTextBox_Pen_01.Name = "uiLanguageTextBox_Pen_01";
            this.uiLanguageTextBox_Pen_01.Size = new System.Drawing.Size(90, 20);
            this.uiLanguageTextBox_Pen_01.TabIndex = 216;
            // 
            // uiLanguageTextBox_Pen_02
            // 
            this.uiLanguageTextBox_Pen_02.IsMultiline = false;
            this.uiLanguageTextBox_Pen_02.IsSingleByteOnly = false;
            this.uiLanguageTextBox_Pen_02.Language = 0;
            this.uiLanguageTextBox_Pen_02.Location = new System.Drawing.Point(460, 49);
            this.uiLanguageTextBox_Pen_02.Margin = new System.Windows.Forms.Padding(1);
            this.uiLanguageTextBox_Pen_02.MaxLength = 16;
            this.uiLanguageTextBox_Pen_02.Name = "uiLanguageTextBox_Pen_02";
            this.uiLanguageTextBox_Pen_02.Size = new System.Drawing.Size(90, 20);
            this.uiLanguageTextBox_Pen_02.TabIndex = 217;
            // 
            // uiLanguageTextBox_Pen_03
            // 
            this.uiLanguageTextBox_Pen_03.IsMultiline = false;
            this.uiLanguageTextBox_Pen_03.IsSingleByteOnly = false;
            this.uiLanguageTextBox_Pen_03.Language = 0;
            this.uiLanguageTextBox_Pen_03.Location = new System.Drawing.Point(460, 71);
            this.uiLanguageTextBox_Pen_03.Margin = new System.Windows.Forms.Padding(1);
            this.uiLanguageTextBox_Pen_03.MaxLength = 16;
            this.uiLanguageTextBox_Pen_03.Name = "uiLanguageTextBox_Pen_03";
            this.uiLanguageTextBox_Pen_03.Size = new System.Drawing.Size(90, 20);
            this.uiLanguageTextBox_Pen_03.TabIndex = 218;
            // 
            // uiLanguageTextBox_Pen_04
            // 
            this.uiLanguageTextBox_Pen_04.IsMultiline = false;
            this.uiLanguageTextBox_Pen_04.IsSingleByteOnly = false;
            this.uiLanguageTextBox_Pen_04.Language = 0;
            this.uiLanguageTextBox_Pen_04.Location = new System.Drawing.Point(460, 93);
            this.uiLanguageTextBox_Pen_04.Margin = new System.Windows.Forms.Padding(1);
            this.uiLanguageTextBox_Pen_04.MaxLength = 16;
            this.uiLanguageTextBox_Pen_04.Name = "uiLanguageTextBox_Pen_04";
            this.uiLanguageTextBox_Pen_04.Size = new System.Drawing.Size(90, 20);
            this.uiLanguageTextBox_Pen_04.TabIndex = 219;
            // 
            // uiLanguageTextBox_Pen_05
            // 
            this.uiLanguageTextBox_Pen_05.IsMultiline = false;
            this.uiLanguageTextBox_Pen_05.IsSingleByteOnly = false;
            this.uiLanguageTextBox_Pen_05.Language = 0;
            this.uiLanguageTextBox_Pen_05.Location = new System.Drawing.Point(460, 115);
            this.uiLanguageTextBox_Pen_05.Margin = new System.Windows.Forms.Padding(1);
            this.uiLanguageTextBox_Pen_05.MaxLength = 16;
            this.uiLanguageTextBox_Pen_05.Name = "uiLanguageTextBox_Pen_05";
            this.uiLanguageTextBox_Pen_05.Size = new System.Drawing.Size(90, 20);
            this.uiLanguageTextBox_Pen_05.TabIndex = 220;
            // 
            // uiLanguageTextBox_Pen_06
            // 
            this.uiLanguageTextBox_Pen_06.IsMultiline = false;
            this.uiLanguageTextBox_Pen_06.IsSingleByteOnly = false;
            this.uiLanguageTextBox_Pen_06.Language = 0;
            this.uiLanguageTextBox_Pen_06.Location = new System.Drawing.Point(460, 137);
            this.uiLanguageTextBox_Pen_06.Margin = new System.Windows.Forms.Padding(1);
            this.uiLanguageTextBox_Pen_06.MaxLength = 16;
            this.uiLanguageTextBox_Pen_06.Name = "uiLanguageTextBox_Pen_06";
            this.uiLanguageTextBox_Pen_06.Size = new System.Drawing.Size(90, 20);
            this.uiLanguageTextBox_Pen_06.TabIndex = 221;
            // 
            // uiLanguageTextBox_Pen_07
            // 
            this.uiLanguageTextBox_Pen_07.IsMultiline = false;
            this.uiLanguageTextBox_Pen_07.IsSingleByteOnly = false;
            this.uiLanguageTextBox_Pen_07.Language = 0;
            this.uiLanguageTextBox_Pen_07.Location = new System.Drawing.Point(460, 159);
            this.uiLanguageTextBox_Pen_07.Margin = new System.Windows.Forms.Padding(1);
            this.uiLanguageTextBox_Pen_07.MaxLength = 16;
            this.uiLanguageTextBox_Pen_07.Name = "uiLanguageTextBox_Pen_07";
            this.uiLanguageTextBox_Pen_07.Size = new System.Drawing.Size(90, 20);
            this.uiLanguageTextBox_Pen_07.TabIndex = 222;
            // 
            // uiLanguageTextBox_Pen_08
            // 
            this.uiLanguageTextBox_Pen_08.IsMultiline = false;
            this.uiLanguageTextBox_Pen_08.IsSingleByteOnly = false;
            this.uiLanguageTextBox_Pen_08.Language = 0;
            this.uiLanguageTextBox_Pen_08.Location = new System.Drawing.Point(460, 181);
            this.uiLanguageTextBox_Pen_08.Margin = new System.Windows.Forms.Padding(1);
            this.uiLanguageTextBox_Pen_08.MaxLength = 16;
            this.uiLanguageTextBox_Pen_08.Name = "uiLanguageTextBox_Pen_08";
            this.uiLanguageTextBox_Pen_08.Size = new System.Drawing.Size(90, 20);
            this.uiLanguageTextBox_Pen_08.TabIndex = 223;
            // 
            // uiLanguageTextBox_Pen_09
            // 
            this.uiLanguageTextBox_Pen_09.IsMultiline = false;
            this.uiLanguageTextBox_Pen_09.IsSingleByteOnly = false;
            this.uiLanguageTextBox_Pen_09.Language = 0;
            this.uiLanguageTextBox_Pen_09.Location = new System.Drawing.Point(460, 203);
            this.uiLanguageTextBox_Pen_09.Margin = new System.Windows.Forms.Padding(1);
            this.uiLanguageTextBox_Pen_09.MaxLength = 16;
            this.uiLanguageTextBox_Pen_09.Name = "uiLanguageTextBox_Pen_09";
            this.uiLanguageTextBox_Pen_09.Size = new System.Drawing.Size(90, 20);
            this.uiLanguageTextBox_Pen_09.TabIndex = 224;
            // 
            // uiLanguageTextBox_Pen_10
            // 
            this.uiLanguageTextBox_Pen_10.IsMultiline = false;
            this.uiLanguageTextBox_Pen_10.IsSingleByteOnly = false;
            this.uiLanguageTextBox_Pen_10.Language = 0;
            this.uiLanguageTextBox_Pen_10.Location = new System.Drawing.Point(460, 225);
            this.uiLanguageTextBox_Pen_10.Margin = new System.Windows.Forms.Padding(1);
            this.uiLanguageTextBox_Pen_10.MaxLength = 16;
            this.uiLanguageTextBox_Pen_10.Name = "uiLanguageTextBox_Pen_10";
            this.uiLanguageTextBox_Pen_10.Size = new System.Drawing.Size(90, 20);
            this.uiLanguageTextBox_Pen_10.TabIndex = 225;
            // 
            // uiLanguageTextBox_Pen_11
            // 
            this.uiLanguageTextBox_Pen_11.IsMultiline = false;
            this.uiLanguageTextBox_Pen_11.IsSingleByteOnly = false;
            this.uiLanguageTextBox_Pen_11.Language = 0;
            this.uiLanguageTextBox_Pen_11.Location = new System.Drawing.Point(460, 247);
            this.uiLanguageTextBox_Pen_11.Margin = new System.Windows.Forms.Padding(1);
            this.uiLanguageTextBox_Pen_11.MaxLength = 16;
            this.uiLanguageTextBox_Pen_11.Name = "uiLanguageTextBox_Pen_11";
            this.uiLanguageTextBox_Pen_11.Size = new System.Drawing.Size(90, 20);
            this.uiLanguageTextBox_Pen_11.TabIndex = 226;
            // 
            // uiLanguageTextBox_Pen_12
            // 
            this.uiLanguageTextBox_Pen_12.IsMultiline = false;
            this.uiLanguageTextBox_Pen_12.IsSingleByteOnly = false;
            this.uiLanguageTextBox_Pen_12.Language = 0;
            this.uiLanguageTextBox_Pen_12.Location = new System.Drawing.Point(460, 269);
            this.uiLanguageTextBox_Pen_12.Margin = new System.Windows.Forms.Padding(1);
            this.uiLanguageTextBox_Pen_12.MaxLength = 16;
            this.uiLanguageTextBox_Pen_12.Name = "uiLanguageTextBox_Pen_12";
            this.uiLanguageTextBox_Pen_12.Size = new System.Drawing.Size(90, 20);
            this.uiLanguageTextBox_Pen_12.TabIndex = 227;
            // 
            // uiLanguageTextBox_Pen_13
            // 
            this.uiLanguageTextBox_Pen_13.IsMultiline = false;
            this.uiLanguageTextBox_Pen_13.IsSingleByteOnly = false;
            this.uiLanguageTextBox_Pen_13.Language = 0;
            this.uiLanguageTextBox_Pen_13.Location = new System.Drawing.Point(460, 291);
            this.uiLanguageTextBox_Pen_13.Margin = new System.Windows.Forms.Padding(1);
            this.uiLanguageTextBox_Pen_13.MaxLength = 16;
            this.uiLanguageTextBox_Pen_13.Name = "uiLanguageTextBox_Pen_13";
            this.uiLanguageTextBox_Pen_13.Size = new System.Drawing.Size(90, 20);
            this.uiLanguageTextBox_Pen_13.TabIndex = 228;
            // 
            // uiLanguageTextBox_Pen_14
            // 
            this.uiLanguageTextBox_Pen_14.IsMultiline = false;
            this.uiLanguageTextBox_Pen_14.IsSingleByteOnly = false;
            this.uiLanguageTextBox_Pen_14.Language = 0;
            this.uiLanguageTextBox_Pen_14.Location = new System.Drawing.Point(460, 313);
            this.uiLanguageTextBox_Pen_14.Margin = new System.Windows.Forms.Padding(1);
            this.uiLanguageTextBox_Pen_14.MaxLength = 16;
            this.uiLanguageTextBox_Pen_14.Name = "uiLanguageTextBox_Pen_14";
            this.uiLanguageTextBox_Pen_14.Size = new System.Drawing.Size(90, 20);
            this.uiLanguageTextBox_Pen_14.TabIndex = 229;
            // 
            // uiLanguageTextBox_Pen_15
            // 
            this.uiLanguageTextBox_Pen_15.IsMultiline = false;
            this.uiLanguageTextBox_Pen_15.IsSingleByteOnly = false;
            this.uiLanguageTextBox_Pen_15.Language = 0;
            this.uiLanguageTextBox_Pen_15.Location = new System.Drawing.Point(460, 335);
            this.uiLanguageTextBox_Pen_15.Margin = new System.Windows.Forms.Padding(1);
            this.uiLanguageTextBox_Pen_15.MaxLength = 16;
            this.uiLanguageTextBox_Pen_15.Name = "uiLanguageTextBox_Pen_15";
            this.uiLanguageTextBox_Pen_15.Size = new System.Drawing.Size(90, 20);
            this.uiLanguageTextBox_Pen_15.TabIndex = 230;
            // 
            // uiLanguageTextBox_Pen_16
            // 
            this.uiLanguageTextBox_Pen_16.IsMultiline = false;
            this.uiLanguageTextBox_Pen_16.IsSingleByteOnly = false;
            this.uiLanguageTextBox_Pen_16.Language = 0;
            this.uiLanguageTextBox_Pen_16.Location = new System.Drawing.Point(460, 357);
            this.uiLanguageTextBox_Pen_16.Margin = new System.Windows.Forms.Padding(1);
            this.uiLanguageTextBox_Pen_16.MaxLength = 16;
            this.uiLanguageTextBox_Pen_16.Name = "uiLanguageTextBox_Pen_16";
            this.uiLanguageTextBox_Pen_16.Size = new System.Drawing.Size(90, 20);
            this.uiLanguageTextBox_Pen_16.TabIndex = 231;
            // 
            // comboBox_LineStyle_01
            // 
            this.comboBox_LineStyle_01.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_LineStyle_01.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_LineStyle_01.FormattingEnabled = true;
            this.comboBox_LineStyle_01.Items.AddRange(new object[] {
            "Line1",
            "Line2",
            "Line3",
            "Line4",
            "Line5",
            "Line6"});
            this.comboBox_LineStyle_01.Location = new System.Drawing.Point(328, 26);
            this.comboBox_LineStyle_01.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_LineStyle_01.Name = "comboBox_LineStyle_01";
            this.comboBox_LineStyle_01.Size = new System.Drawing.Size(65, 21);
            this.comboBox_LineStyle_01.TabIndex = 232;
            this.comboBox_LineStyle_01.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_LineStyle_DrawItem);
            // 
            // comboBox_LineStyle_16
            // 
            this.comboBox_LineStyle_16.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_LineStyle_16.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_LineStyle_16.FormattingEnabled = true;
            this.comboBox_LineStyle_16.Items.AddRange(new object[] {
            "Line1",
            "Line2",
            "Line3",
            "Line4",
            "Line5",
            "Line6"});
            this.comboBox_LineStyle_16.Location = new System.Drawing.Point(328, 356);
            this.comboBox_LineStyle_16.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_LineStyle_16.Name = "comboBox_LineStyle_16";
            this.comboBox_LineStyle_16.Size = new System.Drawing.Size(66, 21);
            this.comboBox_LineStyle_16.TabIndex = 247;
            this.comboBox_LineStyle_16.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_LineStyle_DrawItem);
            // 
            // comboBox_LineStyle_15
            // 
            this.comboBox_LineStyle_15.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_LineStyle_15.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_LineStyle_15.FormattingEnabled = true;
            this.comboBox_LineStyle_15.Items.AddRange(new object[] {
            "Line1",
            "Line2",
            "Line3",
            "Line4",
            "Line5",
            "Line6"});
            this.comboBox_LineStyle_15.Location = new System.Drawing.Point(328, 334);
            this.comboBox_LineStyle_15.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_LineStyle_15.Name = "comboBox_LineStyle_15";
            this.comboBox_LineStyle_15.Size = new System.Drawing.Size(66, 21);
            this.comboBox_LineStyle_15.TabIndex = 246;
            this.comboBox_LineStyle_15.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_LineStyle_DrawItem);
            // 
            // comboBox_LineStyle_14
            // 
            this.comboBox_LineStyle_14.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_LineStyle_14.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_LineStyle_14.FormattingEnabled = true;
            this.comboBox_LineStyle_14.Items.AddRange(new object[] {
            "Line1",
            "Line2",
            "Line3",
            "Line4",
            "Line5",
            "Line6"});
            this.comboBox_LineStyle_14.Location = new System.Drawing.Point(328, 312);
            this.comboBox_LineStyle_14.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_LineStyle_14.Name = "comboBox_LineStyle_14";
            this.comboBox_LineStyle_14.Size = new System.Drawing.Size(66, 21);
            this.comboBox_LineStyle_14.TabIndex = 245;
            this.comboBox_LineStyle_14.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_LineStyle_DrawItem);
            // 
            // comboBox_LineStyle_13
            // 
            this.comboBox_LineStyle_13.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_LineStyle_13.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_LineStyle_13.FormattingEnabled = true;
            this.comboBox_LineStyle_13.Items.AddRange(new object[] {
            "Line1",
            "Line2",
            "Line3",
            "Line4",
            "Line5",
            "Line6"});
            this.comboBox_LineStyle_13.Location = new System.Drawing.Point(328, 290);
            this.comboBox_LineStyle_13.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_LineStyle_13.Name = "comboBox_LineStyle_13";
            this.comboBox_LineStyle_13.Size = new System.Drawing.Size(66, 21);
            this.comboBox_LineStyle_13.TabIndex = 244;
            this.comboBox_LineStyle_13.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_LineStyle_DrawItem);
            // 
            // comboBox_LineStyle_12
            // 
            this.comboBox_LineStyle_12.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_LineStyle_12.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_LineStyle_12.FormattingEnabled = true;
            this.comboBox_LineStyle_12.Items.AddRange(new object[] {
            "Line1",
            "Line2",
            "Line3",
            "Line4",
            "Line5",
            "Line6"});
            this.comboBox_LineStyle_12.Location = new System.Drawing.Point(328, 268);
            this.comboBox_LineStyle_12.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_LineStyle_12.Name = "comboBox_LineStyle_12";
            this.comboBox_LineStyle_12.Size = new System.Drawing.Size(66, 21);
            this.comboBox_LineStyle_12.TabIndex = 243;
            this.comboBox_LineStyle_12.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_LineStyle_DrawItem);
            // 
            // comboBox_LineStyle_11
            // 
            this.comboBox_LineStyle_11.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_LineStyle_11.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_LineStyle_11.FormattingEnabled = true;
            this.comboBox_LineStyle_11.Items.AddRange(new object[] {
            "Line1",
            "Line2",
            "Line3",
            "Line4",
            "Line5",
            "Line6"});
            this.comboBox_LineStyle_11.Location = new System.Drawing.Point(328, 246);
            this.comboBox_LineStyle_11.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_LineStyle_11.Name = "comboBox_LineStyle_11";
            this.comboBox_LineStyle_11.Size = new System.Drawing.Size(66, 21);
            this.comboBox_LineStyle_11.TabIndex = 242;
            this.comboBox_LineStyle_11.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_LineStyle_DrawItem);
            // 
            // comboBox_LineStyle_10
            // 
            this.comboBox_LineStyle_10.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_LineStyle_10.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_LineStyle_10.FormattingEnabled = true;
            this.comboBox_LineStyle_10.Items.AddRange(new object[] {
            "Line1",
            "Line2",
            "Line3",
            "Line4",
            "Line5",
            "Line6"});
            this.comboBox_LineStyle_10.Location = new System.Drawing.Point(328, 224);
            this.comboBox_LineStyle_10.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_LineStyle_10.Name = "comboBox_LineStyle_10";
            this.comboBox_LineStyle_10.Size = new System.Drawing.Size(66, 21);
            this.comboBox_LineStyle_10.TabIndex = 241;
            this.comboBox_LineStyle_10.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_LineStyle_DrawItem);
            // 
            // comboBox_LineStyle_09
            // 
            this.comboBox_LineStyle_09.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_LineStyle_09.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_LineStyle_09.FormattingEnabled = true;
            this.comboBox_LineStyle_09.Items.AddRange(new object[] {
            "Line1",
            "Line2",
            "Line3",
            "Line4",
            "Line5",
            "Line6"});
            this.comboBox_LineStyle_09.Location = new System.Drawing.Point(328, 202);
            this.comboBox_LineStyle_09.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_LineStyle_09.Name = "comboBox_LineStyle_09";
            this.comboBox_LineStyle_09.Size = new System.Drawing.Size(66, 21);
            this.comboBox_LineStyle_09.TabIndex = 240;
            this.comboBox_LineStyle_09.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_LineStyle_DrawItem);
            // 
            // comboBox_LineStyle_08
            // 
            this.comboBox_LineStyle_08.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_LineStyle_08.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_LineStyle_08.FormattingEnabled = true;
            this.comboBox_LineStyle_08.Items.AddRange(new object[] {
            "Line1",
            "Line2",
            "Line3",
            "Line4",
            "Line5",
            "Line6"});
            this.comboBox_LineStyle_08.Location = new System.Drawing.Point(328, 180);
            this.comboBox_LineStyle_08.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_LineStyle_08.Name = "comboBox_LineStyle_08";
            this.comboBox_LineStyle_08.Size = new System.Drawing.Size(66, 21);
            this.comboBox_LineStyle_08.TabIndex = 239;
            this.comboBox_LineStyle_08.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_LineStyle_DrawItem);
            // 
            // comboBox_LineStyle_07
            // 
            this.comboBox_LineStyle_07.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_LineStyle_07.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_LineStyle_07.FormattingEnabled = true;
            this.comboBox_LineStyle_07.Items.AddRange(new object[] {
            "Line1",
            "Line2",
            "Line3",
            "Line4",
            "Line5",
            "Line6"});
            this.comboBox_LineStyle_07.Location = new System.Drawing.Point(328, 158);
            this.comboBox_LineStyle_07.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_LineStyle_07.Name = "comboBox_LineStyle_07";
            this.comboBox_LineStyle_07.Size = new System.Drawing.Size(66, 21);
            this.comboBox_LineStyle_07.TabIndex = 238;
            this.comboBox_LineStyle_07.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_LineStyle_DrawItem);
            // 
            // comboBox_LineStyle_06
            // 
            this.comboBox_LineStyle_06.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_LineStyle_06.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_LineStyle_06.FormattingEnabled = true;
            this.comboBox_LineStyle_06.Items.AddRange(new object[] {
            "Line1",
            "Line2",
            "Line3",
            "Line4",
            "Line5",
            "Line6"});
            this.comboBox_LineStyle_06.Location = new System.Drawing.Point(328, 136);
            this.comboBox_LineStyle_06.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_LineStyle_06.Name = "comboBox_LineStyle_06";
            this.comboBox_LineStyle_06.Size = new System.Drawing.Size(66, 21);
            this.comboBox_LineStyle_06.TabIndex = 237;
            this.comboBox_LineStyle_06.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_LineStyle_DrawItem);
            // 
            // comboBox_LineStyle_05
            // 
            this.comboBox_LineStyle_05.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_LineStyle_05.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_LineStyle_05.FormattingEnabled = true;
            this.comboBox_LineStyle_05.Items.AddRange(new object[] {
            "Line1",
            "Line2",
            "Line3",
            "Line4",
            "Line5",
            "Line6"});
            this.comboBox_LineStyle_05.Location = new System.Drawing.Point(328, 114);
            this.comboBox_LineStyle_05.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_LineStyle_05.Name = "comboBox_LineStyle_05";
            this.comboBox_LineStyle_05.Size = new System.Drawing.Size(66, 21);
            this.comboBox_LineStyle_05.TabIndex = 236;
            this.comboBox_LineStyle_05.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_LineStyle_DrawItem);
            // 
            // comboBox_LineStyle_04
            // 
            this.comboBox_LineStyle_04.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_LineStyle_04.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_LineStyle_04.FormattingEnabled = true;
            this.comboBox_LineStyle_04.Items.AddRange(new object[] {
            "Line1",
            "Line2",
            "Line3",
            "Line4",
            "Line5",
            "Line6"});
            this.comboBox_LineStyle_04.Location = new System.Drawing.Point(328, 92);
            this.comboBox_LineStyle_04.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_LineStyle_04.Name = "comboBox_LineStyle_04";
            this.comboBox_LineStyle_04.Size = new System.Drawing.Size(66, 21);
            this.comboBox_LineStyle_04.TabIndex = 235;
            this.comboBox_LineStyle_04.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_LineStyle_DrawItem);
            // 
            // comboBox_LineStyle_03
            // 
            this.comboBox_LineStyle_03.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_LineStyle_03.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_LineStyle_03.FormattingEnabled = true;
            this.comboBox_LineStyle_03.Items.AddRange(new object[] {
            "Line1",
            "Line2",
            "Line3",
            "Line4",
            "Line5",
            "Line6"});
            this.comboBox_LineStyle_03.Location = new System.Drawing.Point(328, 70);
            this.comboBox_LineStyle_03.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_LineStyle_03.Name = "comboBox_LineStyle_03";
            this.comboBox_LineStyle_03.Size = new System.Drawing.Size(66, 21);
            this.comboBox_LineStyle_03.TabIndex = 234;
            this.comboBox_LineStyle_03.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_LineStyle_DrawItem);
            // 
            // comboBox_LineStyle_02
            // 
            this.comboBox_LineStyle_02.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_LineStyle_02.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_LineStyle_02.FormattingEnabled = true;
            this.comboBox_LineStyle_02.Items.AddRange(new object[] {
            "Line1",
            "Line2",
            "Line3",
            "Line4",
            "Line5",
            "Line6"});
            this.comboBox_LineStyle_02.Location = new System.Drawing.Point(328, 48);
            this.comboBox_LineStyle_02.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_LineStyle_02.Name = "comboBox_LineStyle_02";
            this.comboBox_LineStyle_02.Size = new System.Drawing.Size(66, 21);
            this.comboBox_LineStyle_02.TabIndex = 233;
            this.comboBox_LineStyle_02.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_LineStyle_DrawItem);
            // 
            // comboBox_PtStyle_01
            // 
            this.comboBox_PtStyle_01.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_PtStyle_01.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_PtStyle_01.FormattingEnabled = true;
            this.comboBox_PtStyle_01.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.comboBox_PtStyle_01.Location = new System.Drawing.Point(396, 26);
            this.comboBox_PtStyle_01.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.comboBox_PtStyle_01.Name = "comboBox_PtStyle_01";
            this.comboBox_PtStyle_01.Size = new System.Drawing.Size(62, 21);
            this.comboBox_PtStyle_01.TabIndex = 248;
            this.comboBox_PtStyle_01.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_PtStyle_DrawItem);
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.Location = new System.Drawing.Point(394, 386);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 264;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(475, 386);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 265;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 391);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 266;
            this.label1.Text = "Language:";
            // 
            // comboBox_Language
            // 
            this.comboBox_Language.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Language.FormattingEnabled = true;
            this.comboBox_Language.Location = new System.Drawing.Point(71, 388);
            this.comboBox_Language.Name = "comboBox_Language";
            this.comboBox_Language.Size = new System.Drawing.Size(121, 21);
            this.comboBox_Language.TabIndex = 267;
            this.comboBox_Language.SelectedIndexChanged += new System.EventHandler(this.comboBox_Language_SelectedIndexChanged);
            // 
            // Form_LineTrendGraphPen
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(559, 413);
            this.Controls.Add(this.comboBox_Language);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.uiTagControl_Pen_16);
            this.Controls.Add(this.comboBox_PtStyle_16);
            this.Controls.Add(this.comboBox_PtStyle_15);
            this.Controls.Add(this.comboBox_PtStyle_14);
            this.Controls.Add(this.comboBox_PtStyle_13);
            this.Controls.Add(this.comboBox_PtStyle_12);
            this.Controls.Add(this.comboBox_PtStyle_11);
            this.Controls.Add(this.comboBox_PtStyle_10);
            this.Controls.Add(this.comboBox_PtStyle_09);
            this.Controls.Add(this.comboBox_PtStyle_08);
            this.Controls.Add(this.comboBox_PtStyle_07);
            this.Controls.Add(this.comboBox_PtStyle_06);
            this.Controls.Add(this.comboBox_PtStyle_05);
            this.Controls.Add(this.comboBox_PtStyle_04);
            this.Controls.Add(this.comboBox_PtStyle_03);
            this.Controls.Add(this.comboBox_PtStyle_02);
            this.Controls.Add(this.uiColorPalette_Pen_16);
            this.Controls.Add(this.uiColorPalette_Pen_15);
            this.Controls.Add(this.uiColorPalette_Pen_14);
            this.Controls.Add(this.uiColorPalette_Pen_13);
            this.Controls.Add(this.uiColorPalette_Pen_12);
            this.Controls.Add(this.uiColorPalette_Pen_11);
            this.Controls.Add(this.uiColorPalette_Pen_10);
            this.Controls.Add(this.uiColorPalette_Pen_09);
            this.Controls.Add(this.uiColorPalette_Pen_08);
            this.Controls.Add(this.uiColorPalette_Pen_07);
            this.Controls.Add(this.uiColorPalette_Pen_06);
            this.Controls.Add(this.uiColorPalette_Pen_05);
            this.Controls.Add(this.uiColorPalette_Pen_04);
            this.Controls.Add(this.uiColorPalette_Pen_03);
            this.Controls.Add(this.uiColorPalette_Pen_02);
            this.Controls.Add(this.uiTagControl_Pen_15);
            this.Controls.Add(this.uiTagControl_Pen_14);
            this.Controls.Add(this.uiTagControl_Pen_13);
            this.Controls.Add(this.uiTagControl_Pen_12);
            this.Controls.Add(this.uiTagControl_Pen_11);
            this.Controls.Add(this.uiTagControl_Pen_10);
            this.Controls.Add(this.uiTagControl_Pen_09);
            this.Controls.Add(this.uiTagControl_Pen_08);
            this.Controls.Add(this.uiTagControl_Pen_07);
            this.Controls.Add(this.uiTagControl_Pen_06);
            this.Controls.Add(this.uiTagControl_Pen_05);
            this.Controls.Add(this.uiTagControl_Pen_04);
            this.Controls.Add(this.label_Pen_Legends);
            this.Controls.Add(this.label_Pen_PtStyle);
            this.Controls.Add(this.label_Pen_LineStyle);
            this.Controls.Add(this.label_Pen_Color);
            this.Controls.Add(this.label_Pen_TagName);
            this.Controls.Add(this.label_PenNo_13);
            this.Controls.Add(this.label_PenNo);
            this.Controls.Add(this.label_PenNo_01);
            this.Controls.Add(this.label_PenNo_02);
            this.Controls.Add(this.label_PenNo_03);
            this.Controls.Add(this.label_PenNo_04);
            this.Controls.Add(this.label_PenNo_05);
            this.Controls.Add(this.label_PenNo_06);
            this.Controls.Add(this.label_PenNo_07);
            this.Controls.Add(this.label_PenNo_08);
            this.Controls.Add(this.label_PenNo_09);
            this.Controls.Add(this.label_PenNo_10);
            this.Controls.Add(this.label_PenNo_11);
            this.Controls.Add(this.label_PenNo_12);
            this.Controls.Add(this.label_PenNo_14);
            this.Controls.Add(this.label_PenNo_15);
            this.Controls.Add(this.label_PenNo_16);
            this.Controls.Add(this.uiTagControl_Pen_01);
            this.Controls.Add(this.uiTagControl_Pen_02);
            this.Controls.Add(this.uiTagControl_Pen_03);
            this.Controls.Add(this.uiColorPalette_Pen_01);
            this.Controls.Add(this.uiLanguageTextBox_Pen_01);
            this.Controls.Add(this.uiLanguageTextBox_Pen_02);
            this.Controls.Add(this.uiLanguageTextBox_Pen_03);
            this.Controls.Add(this.uiLanguageTextBox_Pen_04);
            this.Controls.Add(this.uiLanguageTextBox_Pen_05);
            this.Controls.Add(this.uiLanguageTextBox_Pen_06);
            this.Controls.Add(this.uiLanguageTextBox_Pen_07);
            this.Controls.Add(this.uiLanguageTextBox_Pen_08);
            this.Controls.Add(this.uiLanguageTextBox_Pen_09);
            this.Controls.Add(this.uiLanguageTextBox_Pen_10);
            this.Controls.Add(this.uiLanguageTextBox_Pen_11);
            this.Controls.Add(this.uiLanguageTextBox_Pen_12);
            this.Controls.Add(this.uiLanguageTextBox_Pen_13);
            this.Controls.Add(this.uiLanguageTextBox_Pen_14);
            this.Controls.Add(this.uiLanguageTextBox_Pen_15);
            this.Controls.Add(this.uiLanguageTextBox_Pen_16);
            this.Controls.Add(this.comboBox_LineStyle_01);
            this.Controls.Add(this.comboBox_LineStyle_16);
            this.Controls.Add(this.comboBox_LineStyle_15);
            this.Controls.Add(this.comboBox_LineStyle_14);
            this.Controls.Add(this.comboBox_LineStyle_13);
            this.Controls.Add(this.comboBox_LineStyle_12);
            this.Controls.Add(this.comboBox_LineStyle_11);
            this.Controls.Add(this.comboBox_LineStyle_10);
            this.Controls.Add(this.comboBox_LineStyle_09);
            this.Controls.Add(this.comboBox_LineStyle_08);
            this.Controls.Add(this.comboBox_LineStyle_07);
            this.Controls.Add(this.comboBox_LineStyle_06);
            this.Controls.Add(this.comboBox_LineStyle_05);
            this.Controls.Add(this.comboBox_LineStyle_04);
            this.Controls.Add(this.comboBox_LineStyle_03);
            this.Controls.Add(this.comboBox_LineStyle_02);
            this.Controls.Add(this.comboBox_PtStyle_01);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_LineTrendGraphPen";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Pens";
            this.Load += new System.EventHandler(this.Form_LineTrendGraphPen_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
