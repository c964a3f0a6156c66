/*
 * One animation-bitmap frame as an array item: Define builds its element tree (frame number,
 * image, stretching options, transparency, back color, alignment, note), and the properties give
 * the list editor the number, image and note. Frame-number checks go through the static
 * VerifyNumberExec hook, which is shared by every frame, so one check can compare a frame with the
 * others. Changes to number, image or note raise the list's value-changed notification. CompareTo
 * orders frames by Number. InitValue and Save use the element fields directly, so Define must have
 * run before either is called.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Manage_PropertyList
{
    /// <summary> アニメーションビットマップの1コマ (コマ番号 0～15 と画像の設定) </summary>
    public class PropertyElementArrayItem_AnimationBitmap : PropertyElementArrayItem, IComparable
    {
        /// <summary> コマ番号の検査 (重複など)。null の間はすべて受け付ける (sender, value, isShowErrorDlg, owner) </summary>
        public delegate bool VerifyNumberDelegate(PropertyElementArrayItem_AnimationBitmap sender, uint value, bool isShowErrorDlg, IWin32Window owner);
        /// <summary>
        /// Static, so one hook serves all frames; while it is null VerifyNumber accepts any number.
        /// </summary>
        public static VerifyNumberDelegate VerifyNumberExec = null;

        /// <summary>
        /// All fields stay null until Define runs; until then the properties return 0, "" or null.
        /// </summary>
        protected PropertyElement_NumericSpin numberElement = null;
        protected PropertyElement_Bitmap bitmapElement = null;
        protected PropertyElement stretchElement = null;
        protected PropertyElement_Bool lockAspectElement = null;
        protected PropertyElement_Bool stretchFitElement = null;
        protected PropertyElement_Bool transparentElement = null;
        protected PropertyElement_TransparentColor transColorElement = null;
        protected PropertyElement_Color backColorElement = null;
        protected PropertyElement_Alignment alignElement = null;
        protected PropertyElement_Text noteElement = null;

        public PropertyElementArrayItem_AnimationBitmap()
            : base()
        {
        }

        //コマ番号の順 (UIAnimationBitmapEdit の並べ替え)
        public int CompareTo(object obj)
        {
            PropertyElementArrayItem_AnimationBitmap item = obj as PropertyElementArrayItem_AnimationBitmap;
            // A null or non-frame argument throws, so a sort over a list that mixes item types
            // fails.
            if (item == null)
                throw new ArgumentException();
            // Example: frames numbered 3 and 1 sort as 1, 3.
            return Number.CompareTo(item.Number);
        }

        /// <summary> コマ番号 </summary>
        public uint Number
        {
            get { return numberElement == null ? 0 : (uint)numberElement.Value; }
            set
            {
                if (numberElement != null)
                {
                    numberElement.Value = value;
                    // The shown row is refreshed after a value set from code.
                    numberElement.UpdateRow(false);
                }
            }
        }

        public Image PreviewBitmap
        {
            get { return bitmapElement == null ? null : bitmapElement.Icon; }
        }

        public Image OriginalBitmap
        {
            get { return bitmapElement == null ? null : bitmapElement.Image; }
        }

        /// <summary> 備考 </summary>
        public string Note
        {
            get { return noteElement == null ? "" : noteElement.Value; }
        }

        public string BmpName
        {
            get { return bitmapElement == null ? "" : bitmapElement.Value; }
            set
            {
                if (bitmapElement != null)
                {
                    bitmapElement.Value = value;
                    bitmapElement.UpdateRow(false);
                }
            }
        }

        protected override void Define()
        {
            numberElement = new PropertyElement_NumericSpin();
            numberElement.IsCalcDictKey_ContainIndex = false;
            numberElement.IsRealTimeEdit = false;
            numberElement.Min = 0;
            // The spinner keeps the number within 0..15; duplicates are left to VerifyNumber.
            numberElement.Max = 15;
            numberElement.VerifyExec = VerifyNumber;
            AddDefine(RootElement, numberElement, "Frame No.", 49873, Index, false);

            bitmapElement = new PropertyElement_Bitmap();
            bitmapElement.IsCalcDictKey_ContainIndex = false;
            AddDefine(RootElement, bitmapElement, "Image", 57748, Index);

            stretchElement = new PropertyElement();
            stretchElement.IsCalcDictKey_ContainIndex = false;
            // A heading only: its two Bool children carry the values, and Save skips it.
            AddDefine(RootElement, stretchElement, "Image Stretching");

            lockAspectElement = new PropertyElement_Bool() { Text = "Enable", IsCalcDictKey_ContainIndex = false };
            AddDefine(stretchElement, lockAspectElement, "Lock Aspect Ratio", 37588, Index);

            stretchFitElement = new PropertyElement_Bool() { Text = "Enable", IsCalcDictKey_ContainIndex = false };
            AddDefine(stretchElement, stretchFitElement, "Stretch to Fit", 37589, Index);
            stretchFitElement.OnElementValueChanged += stretchFitElement_OnElementValueChanged;
            // The same handler runs after loading and after each edit, so the alignment row's
            // enabled state is right in both cases.
            stretchFitElement.OnLoadComplete += stretchFitElement_OnElementValueChanged;

            transparentElement = new PropertyElement_Bool() { Text = "Enable", IsCalcDictKey_ContainIndex = false };
            AddDefine(RootElement, transparentElement, "Transparent", 37593, Index);

            transColorElement = new PropertyElement_TransparentColor() { IsCalcDictKey_ContainIndex = false };
            AddDefine(transparentElement, transColorElement, "Transparent Color", 49882, Index);
            bitmapElement.TransparentColorElementList.Add(transColorElement);

            backColorElement = new PropertyElement_Color() { DispID_Effect = 45784, UseNoFill = true, IsCalcDictKey_ContainIndex = false };
            AddDefine(RootElement, backColorElement, "Back Color", 45336, Index);

            alignElement = new PropertyElement_Alignment() { Mode = PPGLIB_Managed.UIAlignment_Selector.AlignmentMode.Both, IsCalcDictKey_ContainIndex = false };
            AddDefine(RootElement, alignElement, "Alignment", 41686, Index);

            noteElement = new PropertyElement_Text(20, false) { IsCalcDictKey_ContainIndex = false };
            AddDefine(RootElement, noteElement, "Note", 58075, Index);

            // Only the three values the list editor shows (number, image, note) notify the list.
            numberElement.OnElementValueChanged += element_OnListValueChanged;
            bitmapElement.OnElementValueChanged += element_OnListValueChanged;
            noteElement.OnElementValueChanged += element_OnListValueChanged;
        }

        private void element_OnListValueChanged(object sender, EventArgs e)
        {
            Call_OnListValueChanged();
        }

        //番号の検査 (VerifyNumberExec)
        protected bool VerifyNumber(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            // Arguments of any other type, or no hook, pass the check.
            PL_NumericSpinValidateEventArgs spinArgs = args as PL_NumericSpinValidateEventArgs;
            if (spinArgs != null && VerifyNumberExec != null)
            {
                return VerifyNumberExec(this, (uint)spinArgs.Value, isShowErrorDlg, spinArgs.Owner);
            }
            return true;
        }

        //伸縮しないときだけ配置を使う
        private void stretchFitElement_OnElementValueChanged(object sender, EventArgs e)
        {
            // Alignment is enabled only when Stretch to Fit is clearly off: checked disables it,
            // and so does indeterminate (mixed values).
            alignElement.IsEnable_Element = !stretchFitElement.Checked && !stretchFitElement.Indeterminate;
            alignElement.UpdateRow(false);
        }

        /// <summary> 新しいコマの初期値 </summary>
        public void InitValue()
        {
            // The frame number and the transparent color are not set here and keep their current
            // values.
            bitmapElement.Value = "";
            lockAspectElement.Checked = true;
            stretchFitElement.Checked = true;
            transparentElement.Checked = true;
            backColorElement.ColorValue = 255;
            alignElement.Value = PPGLIB_Managed.UIAlignment_Selector.AlignmentType.MiddleCenter;
            noteElement.Value = "";
            noteElement.Text = "";
        }

        public override void Save()
        {
            // Each value element writes itself to ObjDef in definition order; the stretching
            // heading has no value of its own and is not written.
            numberElement.SaveElementValue(this.ObjDef);
            bitmapElement.SaveElementValue(this.ObjDef);
            lockAspectElement.SaveElementValue(this.ObjDef);
            stretchFitElement.SaveElementValue(this.ObjDef);
            transparentElement.SaveElementValue(this.ObjDef);
            transColorElement.SaveElementValue(this.ObjDef);
            backColorElement.SaveElementValue(this.ObjDef);
            alignElement.SaveElementValue(this.ObjDef);
            noteElement.SaveElementValue(this.ObjDef);
        }
    }
}
