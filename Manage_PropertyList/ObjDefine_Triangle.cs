/*
 * Defines the property-sheet layout for a triangle shape, built on the animation object
 * definition. LoadDefine_Object adds line width, line color, outline style, angle, a shape fill
 * group and an object style under the general element, then lets the base class add its own. Line
 * width is enabled only while no object in the current selection has the advanced flag on together
 * with a Dash or Dot outline. The advanced checkbox state also decides whether the fill group and
 * the outline style row are shown, including a mixed state across a multi-selection.
 */
using System;
using System.Collections.Generic;
using Manage_PropertyList;
using PPGLIB_CLI;
using PPGLIB_Managed;
using MovingLine;

using mePPGLIB=PPGLIB_Managed;
using mcePPGLIB=PPGLIB_CLI;
using mfPPGLIB=PPGLIB_CLI.PPGLIB_Func;
using mePPGLIBFunc=PPGLIB_Managed.PPGLIBFunc;
using Manage_PropertyList.Properties;

namespace Manage_PropertyList
{
    public class ObjDefine_Triangle : ObjDefine_Animation
    {
        public ObjDefine_Triangle(mePPGLIB.ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
            IsUsePassword = false;
        }
        public override void Dispose()
        {
            base.Dispose();
        }

        // 基本プロパティ用
        protected PropertyElement_NumericSpin lineWidthElement;
        /// <summary>
        /// Read by SetLineWidthEnable and OnAdvancedChangedSetVisible; stays null until
        /// LoadDefine_Object runs.
        /// </summary>
        protected PropertyElement_IntCombo outlineStyleElement;
        protected PropertyElementGroup_ShapeFillColor fillColorGroup;
        protected PropertyElement_ObjectStyle objectStyleElement;

        // 個別の設定
        protected override void LoadDefine_Object()
        {
            lineWidthElement = new PropertyElement_NumericSpin();
            // Line width can only be set from 1 through 4.
            lineWidthElement.Min = 1;
            lineWidthElement.Max = 4;

            AddDefine(generalElement, lineWidthElement, "Line Width", 9912, 0, true);

            PropertyElement_Color lineColorElement = new PropertyElement_Color();
            AddDefine(generalElement, lineColorElement, "Line Color", 12502, 0, true);

            outlineStyleElement = new PropertyElement_IntCombo();
            outlineStyleElement.AddItemDefine(0, "Solid", Resources.Graph_LineStyle_1);
            outlineStyleElement.AddItemDefine(1, "Dash", Resources.Graph_LineStyle_2);
            outlineStyleElement.AddItemDefine(2, "Dot", Resources.Graph_LineStyle_3);
            AddDefine(generalElement, outlineStyleElement, "Outline Style", 9910, 0, true);
            // Changing the outline style recomputes whether line width can be edited.
            outlineStyleElement.OnElementValueChanged += new EventHandler(outlineStyleElement_OnElementValueChanged);

            // 角度
            LoadDefine_Angle();

            //塗りつぶし
            fillColorGroup = new PropertyElementGroup_ShapeFillColor();
            // The group is given the library before Define builds its elements, and only then is
            // it attached to the general element.
            fillColorGroup.InitElementGroup(_manageLIB);
            fillColorGroup.Define();
            AddDefineGroup(generalElement, fillColorGroup);
            // オブジェクトスタイル
            objectStyleElement = new PropertyElement_ObjectStyle();
            objectStyleElement.ObjectStyleType = PropertyElement_ObjectStyle.ObjectStyleTypeEnum.Triangle;
            objectStyleElement.InitObjectStyle(2);//2:ObjectStyle_Triangle
            AddDefine(generalElement, objectStyleElement, "Object Style", 9844, 0, true);
            // The base definitions are added after all triangle-specific elements.
            base.LoadDefine_Object();
        }
        public override void LoadValue_FromElements()
        {
            // Values are loaded first so the enable and visibility checks below read the current
            // values.
            base.LoadValue_FromElements();
            SetLineWidthEnable();
            OnAdvancedChangedSetVisible();
        }

        private void outlineStyleElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetLineWidthEnable();
        }

        protected void SetLineWidthEnable() 
        {
            if (lineWidthElement != null &&  outlineStyleElement != null && advancedElement != null ) 
            {
                Boolean isEnable = true;
                isEnable = IsLineWidthEnable(this, outlineStyleElement);
                // In a multi-selection the row is enabled only if every selected object allows it;
                // the loop stops at the first object that does not.
                if (isEnable && IsMultiObjectSelected)
                {
                    foreach (ObjDefine target in MultiSelectObjects)
                    {
                        isEnable = IsLineWidthEnable(target, outlineStyleElement);
                        if (isEnable != true) break;
                    }
                }
                lineWidthElement.IsEnable_Element = isEnable;
                lineWidthElement.UpdateRow(false);
            }
        }

        /// <summary>
        /// Looks up this definition's advanced and outline elements in the given object's own
        /// definition and reads that object's values.
        /// </summary>
        protected Boolean IsLineWidthEnable(ObjDefine obj, PropertyElement_IntCombo outlineElement) 
        {
            Boolean isEnable = true;
            PropertyElement_Bool advancedElemTmp = obj.SearchPropertyElement(this.advancedElement) as PropertyElement_Bool;
            PropertyElement_IntCombo outlineElemTmp = obj.SearchPropertyElement(outlineElement) as PropertyElement_IntCombo;
            // If either element is missing from the object's definition, line width stays enabled.
            if (advancedElemTmp != null && outlineElemTmp != null)
            {
                Boolean isAdvanced = advancedElemTmp.GetValue(obj);
                Int32 outlineVal = outlineElemTmp.GetValue(obj);
                if (isAdvanced == true)
                {
                    // Example: advanced on with value 1 (Dash) or 2 (Dot) gives false; advanced on
                    // with 0 (Solid), or advanced off with any value, gives true.
                    switch (outlineVal)
                    {
                        case 1:
                        case 2:
                            isEnable = false;
                            break;
                        default:
                            break;
                    }
                }
            }
            return isEnable;
        }

        protected override void OnAdvancedChangedSetVisible()
        {
            // A non-null fill group means LoadDefine_Object has already assigned
            // outlineStyleElement, which is set earlier in that method.
            if (advancedElement != null && fillColorGroup != null)
            {
                // An indeterminate advanced checkbox, which happens when the selected objects
                // disagree, hides both the fill group and the outline style.
                if (advancedElement.Indeterminate == true)
                {
                    fillColorGroup.groupRootElement.SetElementVisible(false, true, false);
                    outlineStyleElement.IsElementVisible = false;
                }
                else
                {
                    fillColorGroup.groupRootElement.SetElementVisible(true, true, false);
                    // Otherwise the fill group is shown, and its advanced parts and the outline
                    // style row follow the checkbox.
                    fillColorGroup.SetAdvancedVibisle(advancedElement.Checked);
                    outlineStyleElement.IsElementVisible = advancedElement.Checked;
                }
            }
            base.OnAdvancedChangedSetVisible();
        }

        protected override void OnAdvancedChangedUpdate()
        {
            // The fill group and outline rows are refreshed before line width is re-evaluated, and
            // the base update runs after that.
            if (fillColorGroup != null) fillColorGroup.RootElement.UpdateRow(true);
            if (outlineStyleElement != null) outlineStyleElement.UpdateRow(false);
            SetLineWidthEnable();
            base.OnAdvancedChangedUpdate();
        }

        /// <summary>
        /// Advanced対象グループをリストに追加
        /// </summary>
        protected override void SetAdvancedGroupToList(ref List<PropertyElementGroup_Advanced> result)
        {
            // Registers the fill group as a target of the base class's advanced-group handling,
            // alongside whatever the base adds.
            result.Add(fillColorGroup);
            base.SetAdvancedGroupToList(ref result);
        }
    }
}
