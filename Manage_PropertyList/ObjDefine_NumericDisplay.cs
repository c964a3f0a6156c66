/*
 * Defines the property rows for a numeric display object: the tag it shows, an optional
 * decimal-point tag, a display format group, font and color rows, and a scaling group. The display
 * format group and the scaling group are both registered in a tag-associated complex, so their
 * rows can follow the data type of the display tag. Changes to the display tag first pass
 * VerifyTagChanged. That check may open a dialog for the associated properties and raise
 * _IsNeedReloadAll. After the tag is saved, displayTagElement_OnSaveComplete hands the tag to the
 * complex again and, if the flag is set, refreshes the groups' rows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PPGLIB_Managed;   // ManagedLibrary
using PPGLIB_Managed;

namespace Manage_PropertyList
{
    public class ObjDefine_NumericDisplay : ObjDefine_Label
    {
        // Properties
        protected PropertyElement_Tag displayTagElement;
        protected PropertyElement_Bool useDecimalPointElement;
        protected PropertyElement_Tag decimalTagElement;
        protected PropertyElement fontGroupElement;
        protected PropertyElement_Color textColorElement;
        protected PropertyElement_Bool textBlinkElement;
        protected PropertyElement_FontSize fontSizeElement;
        protected PropertyElement_FontInfo fontInfoElement;

        /// <summary>
        /// Total/fractional digit limits and data type choices depend on the display tag's data
        /// type. The scaling group is linked to this group once both have been defined.
        /// </summary>
        protected PropertyElementGroup_TotalFractDigits totalFractGroup;
        protected PropertyElementGroup_Scaling scalingGroup;

        /// <summary>
        /// Holds both groups so they can be re-bound to the display tag together and share one
        /// associated-properties dialog.
        /// </summary>
        protected PropertyElementGroup_TagAssociatedComplex tagAssociatedComplex;

        /// <summary>
        /// Set by VerifyTagChanged when the user confirms the associated-properties dialog. It is
        /// cleared once displayTagElement_OnSaveComplete has refreshed the group rows.
        /// </summary>
        protected bool _IsNeedReloadAll = false;

        // constructor & destructor
        public ObjDefine_NumericDisplay(ManagedLibrary library, PPGLIB_CLI.ObjectInfoCLI objInfo)
            : base(library, objInfo) 
        {
            IsUsePassword = false;
        }
        public override void Dispose()
        {
            base.Dispose();
        }

        public override string ControlName_Formatted
        {
            get { return "Numeric Display"; }
        }

        protected override void LoadDefine_Object()
        {
            // Only numeric tags from the value tag group can be chosen for the displayed value.
            // The decimal point tag below is limited to numeric constant tags.
            displayTagElement = new PropertyElement_Tag(TagGroup.TAG_GROUP_VALUE, TagIOType.TAG_IO_TYPE_NUMERIC);
            AddDefine(generalElement, displayTagElement,
                "Data Display Tag",
                12389, new XmlFileAttrInfo(), true);

            useDecimalPointElement = new PropertyElement_Bool() { Text = "Enable" };
            AddDefine(generalElement, useDecimalPointElement, 
                "Use Tag for Decimal Point",
                5762, new XmlFileAttrInfo(), true);

            decimalTagElement = new PropertyElement_Tag(TagGroup.TAG_GROUP_CONSTANT, TagIOType.TAG_IO_TYPE_NUMERIC);
            // Parented under the Use Tag for Decimal Point checkbox.
            // VerifyDecimalPointCheckedChanged requires this tag to be set before the checkbox can
            // be turned on.
            AddDefine(useDecimalPointElement, decimalTagElement, 
                "Decimal Point Tag",
                12397, new XmlFileAttrInfo(), true);

            // DispID_GroupRoot is left at 0, so Define creates a plain heading row named "Display
            // Format" instead of an enable checkbox. A nonzero DispID_DataType adds the Data Type
            // combo.
            totalFractGroup = new PropertyElementGroup_TotalFractDigits()
            {
                DispID_TotalDigits = 9860,
                DispID_FractDigits = 9861,
                DispID_DataType = 9853,
                GroupRootName = "Display Format"
            };
            // A group must be initialised with the library before Define builds its elements, and
            // it must be defined before AddDefineGroup attaches it under RootElement.
            totalFractGroup.InitElementGroup(_manageLIB);
            totalFractGroup.Define();
            AddDefineGroup(RootElement, totalFractGroup);

            // Prefix, suffix, comma separator and justify rows are added under the display format
            // group's root element, so they appear alongside the digit rows.
            PropertyElement_Text prefixElement = new PropertyElement_Text(8);
            AddDefine(totalFractGroup.GroupRootElement, prefixElement,
                "Prefix",
                26346, new XmlFileAttrInfo(), true);

            PropertyElement_Text suffixElement = new PropertyElement_Text(8);
            AddDefine(totalFractGroup.GroupRootElement, suffixElement,
                "Suffix",
                26347, new XmlFileAttrInfo(), true);

            PropertyElement_Bool commaSeparatorElement = new PropertyElement_Bool() { Text = "Enable" };
            AddDefine(totalFractGroup.GroupRootElement, commaSeparatorElement,
                "Comma Separator",
                5865, new XmlFileAttrInfo(), true);

            PropertyElement_IntCombo justifyElement = new PropertyElement_IntCombo();
            // The combo values are the NumDispInfo justify constants cast to int.
            justifyElement.AddItemDefine((int)PPGLIB_CLI.NumDispInfo.LEADING_ZERO, "Leading Zeros");
            justifyElement.AddItemDefine((int)PPGLIB_CLI.NumDispInfo.LEADING_SPACE, "Leading Spaces");
            justifyElement.AddItemDefine((int)PPGLIB_CLI.NumDispInfo.TRAILING_SPACE, "Trailing Spaces");
            AddDefine(totalFractGroup.GroupRootElement, justifyElement,
                "Justify",
                9859, new XmlFileAttrInfo(), true);

            fontGroupElement = new PropertyElement();
            AddDefine(RootElement, fontGroupElement, "Font & Color", 0, new XmlFileAttrInfo(), true);

            textColorElement = new PropertyElement_Color();
            AddDefine(fontGroupElement, textColorElement,
                "Text Color",
                12505, new XmlFileAttrInfo(), true);
            PropertyElement_Color backColorElement = new PropertyElement_Color()
            {
                DispID_Effect = 12941
            };
            AddDefine(fontGroupElement, backColorElement, "Back Color",
                12506, new XmlFileAttrInfo(), true);
            // Pairs the text and back colors as fore/back. The font row below is given the same
            // text color element.
            PropertyElement_Color.SetPatternPair(textColorElement, backColorElement, ColorPatternType.Pattern_Fore_Back);

            textBlinkElement = new PropertyElement_Bool();
            textBlinkElement.Text = "Blink";
            AddDefine(fontGroupElement, textBlinkElement,
                "Text Blink",
                4748, new XmlFileAttrInfo(), true);
            PropertyElement_Bool backBlinkElement = new PropertyElement_Bool();
            backBlinkElement.Text = "Blink";
            AddDefine(fontGroupElement, backBlinkElement,
                "Back Blink",
                4750, new XmlFileAttrInfo(), true);

            fontSizeElement = new PropertyElement_FontSize();
            AddDefine(fontGroupElement, fontSizeElement,
                "Font Size",
                12589, new XmlFileAttrInfo(), true);
            fontInfoElement = new PropertyElement_FontInfo();
            AddDefine(fontGroupElement, fontInfoElement, "Font",
                12589, new XmlFileAttrInfo(), true);
            PropertyElement_FontInfo.SetFontSettingPair(fontInfoElement, fontSizeElement);
            fontInfoElement.TextColorElement = textColorElement;

            // Each DispID property tells the scaling group which id to use for its root row and
            // for its two PLC-side and two display-side scale rows.
            scalingGroup = new PropertyElementGroup_Scaling()
            {
                DispID_ScaleRoot = 4997,
                DispID_ScalePLC1 = 21382,
                DispID_ScalePLC2 = 21383,
                DispID_ScaleDisplay1 = 21384,
                DispID_ScaleDisplay2 = 21385
            };
            scalingGroup.InitElementGroup(_manageLIB);
            scalingGroup.Define();
            AddDefineGroup(RootElement, scalingGroup);

            // Links scaling to the digits group. The data type change forwarding set up at the end
            // of LoadDefine_Object completes this link.
            scalingGroup.SetTotalFractDigitsGroup(totalFractGroup);

            // Both groups must be added before InitElementGroup, so the complex is initialised
            // with its full group list.
            tagAssociatedComplex = new PropertyElementGroup_TagAssociatedComplex();
            tagAssociatedComplex.AddGroup(totalFractGroup);
            tagAssociatedComplex.AddGroup(scalingGroup);
            tagAssociatedComplex.InitElementGroup(_manageLIB);

            base.LoadDefine_Object();

            // Handlers and verify callbacks are wired only after every element and group has been
            // defined and the base definitions have loaded.
            displayTagElement.OnSaveComplete +=
                new EventHandler(displayTagElement_OnSaveComplete);
            // VerifyExec runs before a change is accepted. Returning false rejects the change.
            displayTagElement.VerifyExec = VerifyTagChanged;
            useDecimalPointElement.VerifyExec = VerifyDecimalPointCheckedChanged;
            // Every data type change in the digits group, whether raised by its combo or by a
            // re-bind to a new tag, is passed on to the scaling group.
            totalFractGroup.OnDataTypeSelectedChanged += 
                new EventHandler(scalingGroup.OnDataTypeSelectedChanged);
        }

        /// <summary>
        /// Binds the complex to the display tag once all selected objects' values are present, so
        /// the digit and data type rows reflect the loaded tag type.
        /// </summary>
        protected override void OnLoadComplete_AllSelectedObjects()
        {
            base.OnLoadComplete_AllSelectedObjects();

            UpdateDigitsDataType();
        }

        /// <summary>
        /// Runs after each save of the display tag. It re-binds the complex to the tag whose type
        /// may have changed. Only if the verify step showed the dialog does it also refresh all
        /// rows in the group list.
        /// </summary>
        private void displayTagElement_OnSaveComplete(object sender, EventArgs e)
        {
            UpdateDigitsDataType();

            if(_IsNeedReloadAll)
            {
                _IsNeedReloadAll = false;
                tagAssociatedComplex.UpdateRows_InGroupList();
            }
        } // displayTagElement_OnSaveComplete()

        /// <summary>
        /// Assigns the display tag to the complex again on every call, even when it is the same
        /// element, so the associated groups are given the tag again after each load and each save.
        /// </summary>
        protected void UpdateDigitsDataType()
        {
            tagAssociatedComplex.AssociatedTagElement = displayTagElement;
        } // updateDigitsDataType()


        #region Verify Function
        /// <summary>
        /// Accepts a display tag change without further work unless the tag's data type or the
        /// digits group's data type combo is indeterminate. In that case, and only when the args
        /// are PL_TagValidateEventArgs, the associated-properties dialog is shown for the new tag
        /// ID.
        /// </summary>
        protected bool VerifyTagChanged(
            PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            PL_TagValidateEventArgs valArgs = args as PL_TagValidateEventArgs;
            if (sender == displayTagElement)
            {
                if (displayTagElement.IndeterminateTagDataType ||
                    totalFractGroup.IndeterminateDataType)
                {
                    if (valArgs != null)
                    {
                        // Cancelling the dialog returns false, which rejects the tag change.
                        if( !tagAssociatedComplex.ShowAssociatedPropertiesDialog(
                            valArgs.TagID, valArgs.Owner))
                        {
                            return false;
                        }
                        // The dialog's values were confirmed, so the save handler must refresh
                        // every group row afterwards.
                        _IsNeedReloadAll = true;
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Allows the decimal-point checkbox to be checked only when the decimal tag can be set.
        /// The check runs just when the checkbox is turning on and the decimal tag still contains
        /// an unset tag. The tag is then chosen directly from the tag database, and failure rejects
        /// the check. Unchecking the box, or checking it with a tag already set, always passes.
        /// </summary>
        protected bool VerifyDecimalPointCheckedChanged(
            PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            PL_CheckValidateEventArgs chkArgs = args as PL_CheckValidateEventArgs;
            if (sender == useDecimalPointElement && 
                decimalTagElement.IsContainNotSetTag &&
                chkArgs != null && chkArgs.Checked)
            {
                if (!decimalTagElement.SetTagFromTagDBDirect())
                    return false;
            }
            return true;
        }
        #endregion

    } // class ObjDefine_NumericDisplay
} // namespace Manage_PropertyList
