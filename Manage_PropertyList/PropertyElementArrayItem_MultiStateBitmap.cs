/*
 * Edits one image state of a multi-state entry. Besides the inherited bit or message number, it
 * defines rows for the image, stretching, transparency, back color, alignment and a note. Define
 * creates every element, including the two number elements the base needs, then calls base.Define
 * to wire those before hooking its own change handlers. Image and note changes are forwarded
 * through Call_OnListValueChanged, and the image value also decides whether the transparent color
 * row is visible. Save writes the number through the base class first and then each remaining
 * element to ObjDef.
 */
using PPGLIB_Managed;
using System.Windows.Forms;
using System;
using System.Drawing.Design;
using System.Drawing;

namespace Manage_PropertyList
{
    /// <summary> Message_BitMap・Message_StateプロパティのBitmap部分 </summary>
    public class PropertyElementArrayItem_MultiStateBitmap : PropertyElementArrayItem_MultiStateBase
    {
        //子プロパティ
        protected PropertyElement_Bool stretchFitElement = null;
        protected PropertyElement_Alignment alignElement = null;
        protected PropertyElement_Text noteElement = null;
        protected PropertyElement_Bitmap bitmapElement = null;
        /// <summary>
        /// Group row added without an ID; it only parents the lock aspect and stretch to fit rows
        /// and is never saved itself.
        /// </summary>
        protected PropertyElement stretchElement = null; // "Image Stretching"
        protected PropertyElement_Bool lockAspectElement = null;
        protected PropertyElement_Bool transparentElement = null;
        protected PropertyElement_TransparentColor transColorElement = null;
        protected PropertyElement_Color backColorElement = null;

        public PropertyElementArrayItem_MultiStateBitmap()
            : base()
        {
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Returns the element's Icon, while OriginalBitmap below returns its Image; both give null
        /// until Define has created bitmapElement.
        /// </summary>
        public Bitmap PreviewBitmap
        {
            get
            {
                if (this.bitmapElement == null)
                    return null;
                else
                    return this.bitmapElement.Icon;         // プレビュー
            }
        }

        public Bitmap OriginalBitmap
        {
            get
            {
                if (this.bitmapElement == null)
                    return null;
                else
                    return this.bitmapElement.Image;
            }
        }

        /// <summary> 備考 </summary>
        public string Note
        {
            get
            {
                if (this.noteElement == null)
                    return "";
                return this.noteElement.Value;
            }
        }

        /// <summary>
        /// Setting the name refreshes the image row at once; before Define the setter does nothing
        /// and the getter returns an empty string.
        /// </summary>
        public string BmpName
        {
            get
            {
                if (this.bitmapElement == null)
                    return "";
                return this.bitmapElement.Value;
            }
            set
            {
                if (this.bitmapElement != null)
                {
                    this.bitmapElement.Value = value;
                    this.bitmapElement.UpdateRow(false);
                }
            }
        }

        protected override void Define()
        {
            //UpdateElementsで表示・非表示調整
            this.bitNoElement = new PropertyElement_IntCombo();
            this.bitNoElement.IsCalcDictKey_ContainIndex = false;   //Message_StateあるからOFF
            // The bit list is filled before the row is added, using the tag type and octal mode
            // current at this point; a later octal mode change rebuilds it.
            this.SetBitNoItems();   
            // Both number rows are registered under the same ID; the base Save writes only the one
            // matching IsBitMode, and UpdateElements hides the other.
            this.AddDefine(this.RootElement, this.bitNoElement, "Bit No.", 49873, this.Index, false);

            this.msgNoElement = new PropertyElement_NumericSpin();
            this.msgNoElement.IsCalcDictKey_ContainIndex = false;//Message_StateあるからOFF
            this.msgNoElement.IsRealTimeEdit = false;
            // Sets the range only if _manageLIB is already available; UpdateElements applies it
            // again later.
            this.SetMsgNumberRange();
            this.AddDefine(this.RootElement, this.msgNoElement, "Image No.", 49873, this.Index, false);

            this.bitmapElement = new PropertyElement_Bitmap();
            this.bitmapElement.IsCalcDictKey_ContainIndex = false;
            this.AddDefine(this.RootElement, this.bitmapElement, "Image", 57748, this.Index);

            //Stretch
            this.stretchElement = new PropertyElement();
            this.stretchElement.IsCalcDictKey_ContainIndex = false;
            this.AddDefine(this.RootElement, this.stretchElement, "Image Stretching");

            this.lockAspectElement = new PropertyElement_Bool();
            this.lockAspectElement.Text = "Enable";
            this.lockAspectElement.IsCalcDictKey_ContainIndex = false;
            this.AddDefine(this.stretchElement, this.lockAspectElement, "Lock Aspect Ratio", 37588, this.Index);

            this.stretchFitElement = new PropertyElement_Bool();
            this.stretchFitElement.Text = "Enable";
            this.stretchFitElement.IsCalcDictKey_ContainIndex = false;
            this.AddDefine(this.stretchElement, this.stretchFitElement, "Stretch to Fit", 37589, this.Index);

            this.stretchFitElement.OnElementValueChanged += this.stretchFitElement_OnElementValueChanged;
            this.stretchFitElement.OnLoadComplete += new EventHandler(stretchFitElement_OnLoadComplete);

            this.transparentElement = new PropertyElement_Bool();
            this.transparentElement.Text = "Enable";
            this.transparentElement.IsCalcDictKey_ContainIndex = false;
            this.AddDefine(this.RootElement, this.transparentElement, "Transparent", 37593, this.Index);

            this.transColorElement = new PropertyElement_TransparentColor();
            this.transColorElement.IsCalcDictKey_ContainIndex = false;
            this.AddDefine(this.transparentElement, this.transColorElement, "Transparent Color", 49882, this.Index);
            // The transparent color row is listed on the bitmap element as well as nested under
            // the Transparent checkbox.
            this.bitmapElement.TransparentColorElementList.Add(this.transColorElement);

            this.backColorElement = new PropertyElement_Color();
            this.backColorElement.DispID_Effect = 45784;
            this.backColorElement.UseNoFill = true;
            this.backColorElement.IsCalcDictKey_ContainIndex = false;
            this.AddDefine(this.RootElement, this.backColorElement, "Back Color", 45336, this.Index);

            this.alignElement = new PropertyElement_Alignment();
            this.alignElement.Mode = PPGLIB_Managed.UIAlignment_Selector.AlignmentMode.Both;
            this.alignElement.IsCalcDictKey_ContainIndex = false;
            this.AddDefine(this.RootElement, this.alignElement, "Alignment", 41686, this.Index);

            this.noteElement = new PropertyElement_Text(20, false);
            this.noteElement.IsCalcDictKey_ContainIndex = false;
            this.AddDefine(this.RootElement, this.noteElement, "Note", 58075, this.Index);

            // Must follow creation of every element above, because base.Define attaches handlers
            // to bitNoElement and msgNoElement.
            base.Define();

            //BitmapのValueが変更されたら
            this.bitmapElement.OnElementValueChanged += bitmapElement_OnElementValueChanged;
            this.noteElement.OnElementValueChanged += noteElement_OnElementValueChanged;
        }

        public override void UpdateGridRows()
        {
            //透過を変更
            SetTransColorVisible();
            base.UpdateGridRows();
        }

        //Bitmapが不定でなければ透過色を表示する
        protected void SetTransColorVisible()
        {
            // While the bitmap value is indeterminate, the transparent color row is hidden.
            this.transColorElement.IsElementVisible = !this.bitmapElement.Indeterminate;
            this.transColorElement.UpdateRow(false);
        }

        private void noteElement_OnElementValueChanged(object sender, EventArgs e)
        {
            this.Call_OnListValueChanged();

        }

        private void bitmapElement_OnElementValueChanged(object sender, EventArgs e)
        {
            // A new image can change whether the bitmap is indeterminate, so visibility is
            // recomputed before notifying the list.
            SetTransColorVisible();
            this.Call_OnListValueChanged();
        }

        /// <summary> 初期値をセット </summary>
        public void InitValue()
        {
            // Skipped until Define has run, since every element set below is created there.
            if (this.bitmapElement != null)
            {
                this.bitmapElement.Value = "";

                this.lockAspectElement.Checked = true;
                this.stretchFitElement.Checked = true;
                this.transparentElement.Checked = true;
                this.backColorElement.ColorValue = 255;
                this.alignElement.Value = PPGLIB_Managed.UIAlignment_Selector.AlignmentType.MiddleCenter;
                this.noteElement.Value = "";
                this.noteElement.Text = "";

            }
        }


        private void stretchFitElement_OnLoadComplete(object sender, EventArgs e)
        {
            // Runs after load as well as on edits, so the alignment row's enabled state follows
            // stretch to fit from the start.
            SetAlignmentEnable();
        }

        private void stretchFitElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetAlignmentEnable();
        }

        protected void SetAlignmentEnable()
        {
            // Alignment is editable only when stretch to fit is clearly off; checked or
            // indeterminate disables it.
            bool isEnable = !stretchFitElement.Checked && !stretchFitElement.Indeterminate;
            this.alignElement.IsEnable_Element = isEnable;
            this.alignElement.UpdateRow(false);
        }

        //dvdef_codeの更新
        public override void Save()
        {
            // The number is written first by the base class; the stretch group row is not written.
            base.Save();

            this.bitmapElement.SaveElementValue(this.ObjDef);
            this.lockAspectElement.SaveElementValue(this.ObjDef);
            this.stretchFitElement.SaveElementValue(this.ObjDef);
            this.transparentElement.SaveElementValue(this.ObjDef);
            this.transColorElement.SaveElementValue(this.ObjDef);
            this.backColorElement.SaveElementValue(this.ObjDef);
            this.alignElement.SaveElementValue(this.ObjDef);
            this.noteElement.SaveElementValue(this.ObjDef);
        }

        public override void UpdateElements()
        {
            // Adds nothing to the base behaviour.
            base.UpdateElements();
        }
    }
}
