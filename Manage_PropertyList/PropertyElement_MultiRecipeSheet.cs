/*
 * Edits a string property that names a recipe sheet, through a recipe-sheet grid cell.
 * LoadElementValue reads the text by DispID. A change in the cell copies the text and saves it at
 * once, and SaveElementValue writes it, notifies and refreshes the row. VerifyElement checks a
 * proposed sheet name when given recipe-sheet validation arguments. ShowRecipeSheetDialog opens
 * the dialog of the current cell.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PPGLIB_Managed;

namespace Manage_PropertyList
{
    public class PropertyElement_MultiRecipeSheet : PropertyElement
    {
        public string Value { get; set; }


        public PropertyElement_MultiRecipeSheet()
        {
            Value = "";
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public override void LoadElementValue()
        {
            Value = GetValue(ObjDef);
            base.LoadElementValue();
        }

        protected string GetValue(ObjDefine obj)
        {
            // Without an object, or with a DispID of 0, the cached Value is returned.
            if (obj != null && DispID != 0)
                return obj.GetProperty_String(DispID, Index);
            return Value;
        }

        protected override void CreateGridRow()
        {
            // Built once; Value goes into both the cell's Value and its shown Text, and the base
            // version is never called.
            if (Row == null)
            {
                Row = new PropertyGridRow();
                PropertyGridCell_MultiRecipeSheet valueCell = new PropertyGridCell_MultiRecipeSheet();
                valueCell.Value = Value;
                valueCell.Text = Value;

                Row.ValueCell = valueCell;

                valueCell.OnGridValueChanged += valueCell_OnGridValueChanged;
            }
        }
        
        void valueCell_OnGridValueChanged(object sender, EventArgs e)
        {
            PropertyGridCell_MultiRecipeSheet cell = sender as PropertyGridCell_MultiRecipeSheet;
            if (cell != null)
            {
                // Every change event saves, with no check that the text actually differs.
                Value = cell.Value;
                SaveElementValue();
            }
        }

        public override void SaveElementValue()
        {
            if (ObjDef != null && DispID != 0)
                ObjDef.SetProperty_String(DispID, Value, Index);

            NotifyElementValueChanged();
            UpdateRow();

            base.SaveElementValue();
        }

        public override bool VerifyElement(EventArgs args = null, bool isShowErrorDlg = true)
        {
            PL_MultiRecipeSheetValidateEventArgs recipeSheetNameArgs = args as PL_MultiRecipeSheetValidateEventArgs;
            // Name checks run only for recipe-sheet validation arguments with a library present.
            // An empty name fails with message 230, and a name rejected by IsInvalidFileName fails
            // with the message number it reports. Each message is shown only when isShowErrorDlg
            // is true.
            if (_manageLIB != null && recipeSheetNameArgs != null)
            {
                string sheetName = recipeSheetNameArgs.SheetName;
                if (sheetName.Length <= 0)
                {
                    if (isShowErrorDlg)
                        _manageLIB.ErrorMessageBox_OK_Owner(recipeSheetNameArgs.Owner, (short)(230));
                    return false;
                }

                short messageNumber = 0;
                if (ManagedLibrary.IsInvalidFileName(sheetName, out messageNumber))
                {
                    if (isShowErrorDlg)
                        _manageLIB.ErrorMessageBox_OK_Owner(recipeSheetNameArgs.Owner, messageNumber);
                    return false;
                }

                return true;
            }

            // Any other arguments go to the base check; isShowErrorDlg is not passed on, so the
            // base gets its default of true.
            return base.VerifyElement(args);

            
        }

        public bool ShowRecipeSheetDialog()
        {
            PropertyGridCell_MultiRecipeSheet cell = ValueCell as PropertyGridCell_MultiRecipeSheet;
            // With no recipe-sheet cell there is no dialog to show, and the call reports true.
            if (cell != null)
                return cell.ShowRecipeSheetDialog(true);
            else
                return true;
        }
        /// <summary>
        /// Get Value Text For Multiple ObjectSelected
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        protected override string GetValueTextFromObj(ObjDefine obj)
        {
            return GetValue(obj);
        }

        public override bool IsEqualValue(PropertyElement element)
        {
            PropertyElement_MultiRecipeSheet target = element as PropertyElement_MultiRecipeSheet;
            if (target == null)
                return false;
            // string.Compare is culture-sensitive; two null values also count as equal.
            if (string.Compare(Value, target.Value) == 0)
                return true;
            return false;
        }

        public override void SetValueFromElement(PropertyElement element, bool isSave)
        {
            PropertyElement_MultiRecipeSheet target = element as PropertyElement_MultiRecipeSheet;
            if (target != null)
            {
                // Copied unconditionally, so with isSave the object is written even when the value
                // is unchanged.
                Value = target.Value;
                if(isSave)
                    SaveElementValue();
            }

            base.SetValueFromElement(element,isSave);
        }

        protected override void SetDefineStringList(List<string> result, int defineNum)
        {
            base.SetDefineStringList(result, defineNum);
            result[2] = "Button(Call Recipe Sheet)";
        }
    }
}
