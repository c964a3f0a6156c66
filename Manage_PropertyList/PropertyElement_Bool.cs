/*
 * A boolean property-list element shows its value as a checkbox cell in a property grid and reads
 * and writes it on an ObjDefine through DispID and Index. LoadElementValue pulls the stored value
 * into Checked. A checkbox click copies the cell state into Checked and calls SaveElementValue,
 * which writes it back, refreshes the children, notifies listeners and updates the row. While
 * IsRefreshTree_OnSave is set, the checked state also decides whether child elements are enabled.
 * Comparison and reading use DispID directly, or find the matching element on each object when
 * IsUseSearchDispID is set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using PPGLIB_CLI;

namespace Manage_PropertyList
{
    public class PropertyElement_Bool : PropertyElement
    {
        /// <summary>
        /// Setting Checked never writes to ObjDef; only SaveElementValue does that, though children
        /// may be re-enabled or disabled at once.
        /// </summary>
        public bool Checked
        {
            get
            {
                return _Checked;
            }
            set
            {
                _Checked = value;

                if (IsRefreshTree_OnSave && IsEnable_Tree)
                {
                    SetEnableTree_ToChildren(value);
                }
            }
        }
        protected bool _Checked = true;

        protected bool _IsRefreshTree_OnSave = true;


        public PropertyElement_Bool()
            : base()
        {
            // Assigning through the setter rather than the field lets the child-enable logic run
            // if the tree conditions already hold.
            this.Checked = true;
        }

        public override void Dispose()
        {
            if (Row != null && Row.ValueCell != null)
            {
                // Removes the handler added in CreateGridRow, so a disposed element no longer
                // reacts to grid edits.
                Row.ValueCell.OnGridValueChanged -= valueCell_OnCheckedChanged;
            }
            base.Dispose();
        }

        public override void LoadElementValue()
        {
            // A DispID of 0 means no bound property, so Checked keeps its current value.
            if (this.DispID != 0)
            {
                this.Checked = GetValue(this.ObjDef);
            }
            base.LoadElementValue();
        }

        public virtual bool GetValue(ObjDefine obj)
        {
            if (DispID != 0 && obj != null)
            {
                return obj.GetProperty_Bool(DispID, Index);
            }
            // With no DispID or no object the result is false rather than an error.
            return false;
        }
        /// <summary>
        /// obj must not be null. With search enabled, objects lacking a matching element are
        /// skipped, so the list can be shorter than the object list.
        /// </summary>
        public List<bool> GetValueAll(ObjDefine obj)
        {
            List<bool> result = new List<bool>();

            List<ObjDefine> list = obj.GetObjDefineList();

            foreach (ObjDefine o in list)
            {
                if (IsUseSearchDispID)
                {
                    PropertyElement_Bool me = o.SearchPropertyElement(this) as PropertyElement_Bool;
                    if (me != null)
                    {
                        result.Add(me.GetValue(o));
                    }
                }
                else
                {
                    result.Add(GetValue(o));
                }
            }
            return result;
        }

        public override bool IsEqualValue(ObjDefine objA, ObjDefine objB)
        {
            if (IsUseSearchDispID)
            {
                PropertyElement_Bool elemA = objA.SearchPropertyElement(this) as PropertyElement_Bool;
                PropertyElement_Bool elemB = objB.SearchPropertyElement(this) as PropertyElement_Bool;

                if (elemA != null && elemB != null)
                {
                    bool valueA = elemA.GetValue(objA);
                    bool valueB = elemB.GetValue(objB);

                    return (valueA == valueB);
                }
                // If either object lacks a matching element the values count as unequal, even when
                // both lack one.
                return false;
            }
            bool a = GetValue(objA);
            bool b = GetValue(objB);

            bool result = (a == b);

            return result;
        }

        protected override void SetEnableTree(bool isEnable)
        {
            _IsEnable_Tree = isEnable;

            if (IsRefreshTree_OnSave)
            {
                // Children are enabled only if this element is both enabled and checked: isEnable
                // true with Checked false gives disabled children.
                isEnable = (isEnable ? Checked : false);
            }
            SetEnableTree_ToChildren(isEnable);
        }

        protected override void CreateGridRow()
        {
            if (Row == null)
            {
                base.CreateGridRow();

                Row.ValueCell.EditType = PropertyGridCell.GridEditType.Checkbox;
                Row.ValueCell.Checked = Checked;
                Row.ValueCell.OnGridValueChanged += valueCell_OnCheckedChanged;
            }
        }

        protected override void SetGridRowProperty()
        {
            base.SetGridRowProperty();

            if (Row != null && Row.ValueCell != null && Row.ValueCell.EditType == PropertyGridCell.GridEditType.Checkbox)
            {
                // Updating without the event keeps a redraw from re-entering
                // valueCell_OnCheckedChanged and saving again.
                Row.ValueCell.SetCheck_WithoutEvent(Checked);
            }
        }

        protected virtual void valueCell_OnCheckedChanged(Object sender, EventArgs e)
        {
            if (this.ValueCell != null)
            {
                Checked = ValueCell.Checked;

                SaveElementValue();
            }
        }

        public bool IsRefreshTree_OnSave
        {
            get
            {
                return _IsRefreshTree_OnSave;
            }
            set
            {
                _IsRefreshTree_OnSave = value;
            }
        }

        public override void SaveElementValue()
        {
            if (ObjDef != null && DispID != 0)
            {
                // The search form passes this element to locate the property; the other form
                // writes straight to DispID.
                if (IsUseSearchDispID)
                {
                    ObjDef.SetProperty_Bool(this, Checked, Index);
                }
                else
                {
                    ObjDef.SetProperty_Bool(DispID, Checked, Index, true);
                }
            }

            if (IsRefreshTree_OnSave)
            {
                SetEnableTree_ToChildren(Checked);
            }

            // Listeners are notified only after the value and child states are settled, and the
            // row is redrawn last.
            NotifyElementValueChanged(null);

            UpdateRow(IsRefreshTree_OnSave);

            base.SaveElementValue();
        }

        public override bool IsEqualValue(PropertyElement element)
        {
            PropertyElement_Bool elemBool = element as PropertyElement_Bool;
            // An element of any other type is never equal.
            return (elemBool != null && this.Checked == elemBool.Checked);
        }

        public override void SetValueFromElement(PropertyElement element, bool isSave)
        {
            PropertyElement_Bool elemBool = element as PropertyElement_Bool;

            if (elemBool != null)
            {
                // Checked is copied even when isSave is false; only then is nothing written to
                // ObjDef.
                this.Checked = elemBool.Checked;

                if (isSave)
                {
                    SaveElementValue();
                }
            }
            base.SetValueFromElement(element, isSave);
        }

        #region 定義文字列の取得
        protected override void SetDefineStringList(List<string> result, int defineNum)
        {
            base.SetDefineStringList(result, defineNum);

            // The base must have filled at least three entries, or this index throws.
            result[2] = "Checkbox";
        }
        #endregion 定義文字列の取得
    }
}
