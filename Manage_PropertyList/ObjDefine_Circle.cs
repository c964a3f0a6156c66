/*
 * Builds the property rows for a circle or ellipse object on top of the shared animation
 * definition. LoadDefine_Object registers line width, line color, outline style, angle and
 * rotation, the Ellipse switch and a fill-color group under General, then calls the base to add
 * the common rows. Two value-changed handlers keep dependent rows in step. Outline style together
 * with Advanced decides whether Line Width can be edited, and the Ellipse flag decides whether
 * Angle can be edited. The fill group and outline style are shown or hidden by the Advanced
 * checkbox, and the two Advanced overrides redraw the affected rows after each change.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Drawing;
using System.Drawing.Design;

using PPGLIB_Managed; // PPGLIB_Managed == for managed C++ 用
using PPGLIB_CLI; // PPGLIB_CLI == for C++/CLI 用

namespace Manage_PropertyList
{
    // 円/楕円
    public class ObjDefine_Circle : ObjDefine_Animation
    {
        // [General]
        //   [Advanced]
        //   Line Width
        //   Line Color
        //   Outline Style
        //   Angle
        //   Rotation
        //   Ellipse[Enable]

        // General
        protected PropertyElement_NumericSpin lineWidthElement;
        /// <summary>
        /// Kept as a field, unlike the local line-color element, because SetLineWidthEnable and the
        /// visibility overrides read or toggle it after LoadDefine_Object has finished.
        /// </summary>
        protected PropertyElement_IntCombo outlineStyleElement;
        /// <summary>
        /// Handed to the base through SetAdvancedGroupToList, so its sub-rows are shown or hidden
        /// together with the Advanced flag.
        /// </summary>
        protected PropertyElementGroup_ShapeFillColor fillColorGroup;
        /// <summary>
        /// When this object's value is off, GetAngleEnable_OnObject returns false and Angle is
        /// disabled.
        /// </summary>
        protected PropertyElement_Bool ellipseElement;

        // コンストラクタ
        public ObjDefine_Circle(ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
            // Circles show no password rows.
            IsUsePassword = false;
        }

        // GCで解放されない弊社の非CLR登録Objectを解放する処理
        public override void Dispose()
        {
            base.Dispose();
        }

        // 個々の最下層の設定項目を登録する処理
        protected override void LoadDefine_Object()
        {
            // Line Width
            lineWidthElement = new PropertyElement_NumericSpin();
            // The width spinner accepts only 1 to 4.
            lineWidthElement.Min = 1m;
            lineWidthElement.Max = 4m;
            AddDefine(generalElement, lineWidthElement, "Line Width", 9912, 0); // DispID_Width

            // Line Color
            PropertyElement_Color lineColorElement = new PropertyElement_Color();
            AddDefine(generalElement, lineColorElement, "Line Color", 12502, 0); // DISPID_LineColor

            // Outline Style
            outlineStyleElement = new PropertyElement_IntCombo();
            // The item values 0, 1 and 2 are the values IsLineWidthEnable tests; 1 and 2 disable
            // Line Width when Advanced is on.
            outlineStyleElement.AddItemDefine(0, "Solid", Manage_PropertyList.Properties.Resources.Graph_LineStyle_1);
            outlineStyleElement.AddItemDefine(1, "Dash", Manage_PropertyList.Properties.Resources.Graph_LineStyle_2);
            outlineStyleElement.AddItemDefine(2, "Dot", Manage_PropertyList.Properties.Resources.Graph_LineStyle_3);
            AddDefine(generalElement, outlineStyleElement, "Outline Style", 9910, 0); // DISPID_OutlineStyle
            // Outline Styleによる「Line Width」の使用可否切替
            outlineStyleElement.OnElementValueChanged += new EventHandler(outlineStyleElement_OnElementValueChanged);

            // 角度,回転
            LoadDefine_Angle();

            // Ellipse[Enable]
            ellipseElement = new PropertyElement_Bool();
            // Text shown beside the checkbox; the row label itself is "Ellipse".
            ellipseElement.Text = "Enable";
            AddDefine(generalElement, ellipseElement, "Ellipse", 5203, 0); // DispID_Ellipse
            // 楕円でない場合は角度を使用不可にする
            ellipseElement.OnElementValueChanged += new EventHandler(ellipseElement_OnElementValueChanged);

            // 内部のFillColor
            fillColorGroup = new PropertyElementGroup_ShapeFillColor();
            // The group has to be initialized with the library and defined before AddDefineGroup,
            // because AddDefineGroup registers all of its child rows under General in one step.
            fillColorGroup.InitElementGroup(_manageLIB);
            fillColorGroup.Define();
            AddDefineGroup(generalElement, fillColorGroup); // 配下に一括でAddDefineするのでDispIDなし

            // (続く)共通設定の読み込み
            base.LoadDefine_Object();
        }

        // 設定読み込み後、全てのエレメントの設定値読み込み後に処理したい場合
        protected override void OnLoadComplete_AllSelectedObjects()
        {
            // The base runs first, so every element already holds its loaded value when the
            // Ellipse flag is read for the angle state.
            base.OnLoadComplete_AllSelectedObjects();

            // 角度の使用可否
            SetAngleEnable();
        }

        // Enableを設定するイベント

        // 楕円設定の変更
        void ellipseElement_OnElementValueChanged(object sender, EventArgs e)
        {
            // Every toggle of Ellipse recomputes Angle at once, so the row never shows a stale
            // enabled state.
            SetAngleEnable();
        }

        // 角度の有効化
        protected void SetAngleEnable()
        {
            // Both elements exist only after LoadDefine_Object has run; a call that arrives
            // earlier does nothing.
            if (angleElement != null && ellipseElement != null)
            {
                // Recomputes the rotation and angle enable state through the base, then reloads
                // the angle value and redraws only its own row (false) so the grid shows the
                // change.
                SetRotationAndAngleEnable();
                angleElement.LoadElementValue();
                angleElement.UpdateRow(false);
            }
        }

        // 楕円でなければ角度は使用不可
        protected override bool GetAngleEnable_OnObject()
        {
            // With no ellipse element, Angle stays enabled. False is returned only when this
            // object's own Ellipse value reads off.
            if (ellipseElement != null)
            {
                bool ellipse = ellipseElement.GetValue(this);
                if (!ellipse)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Once the base has copied the element values, the Line Width enable state and the
        /// visibility that depends on Advanced are rebuilt from those values.
        /// </summary>
        public override void LoadValue_FromElements()
        {
            // 共通要素は処理する
            base.LoadValue_FromElements();
            SetLineWidthEnable();
            OnAdvancedChangedSetVisible();
        }

        // アウトラインタイプの変更
        void outlineStyleElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetLineWidthEnable();
        }

        // 線幅の有効化
        protected void SetLineWidthEnable()
        {
            // All three elements must exist. Before LoadDefine_Object has run, Line Width keeps
            // its current enable state.
            if (lineWidthElement != null && outlineStyleElement != null && advancedElement != null)
            {
                bool lineEnable = true;

                // 選択中Objから
                lineEnable = IsLineWidthEnable(this, outlineStyleElement);
                // 複数選択時は、1つでも使用不可なら使用不可とする
                if (lineEnable && IsMultiObjectSelected)
                {
                    // Example: this object is Solid, and a second selected object is Dash with
                    // Advanced on. The loop stops at the second object, and Line Width is disabled
                    // for the whole selection.
                    foreach (ObjDefine objDefine in MultiSelectObjects)
                    {
                        lineEnable = IsLineWidthEnable(objDefine, outlineStyleElement);
                        if (!lineEnable)
                        {
                            break;
                        }
                    }
                }

                // Enable切替
                lineWidthElement.IsEnable_Element = lineEnable;
                // Redraws only this row, so the new enable state becomes visible.
                lineWidthElement.UpdateRow(false);
            }
        }

        // 線幅使用可否
        protected bool IsLineWidthEnable(ObjDefine obj, PropertyElement_IntCombo outlineElement)
        {
            // 線幅
            bool result = true;

            // 高度な設定のチェック
            PropertyElement_Bool elem = obj.SearchPropertyElement(advancedElement) as PropertyElement_Bool;
            // ラインスタイルの値
            PropertyElement_IntCombo outline = obj.SearchPropertyElement(outlineElement) as PropertyElement_IntCombo;

            // If obj has no matching Advanced or style element, the width stays enabled.
            if (elem != null && outline != null)
            {
                bool elemCheck = elem.GetValue(obj);
                int outlineValue = outline.GetValue(obj);

                // [Advanced]ONで...
                if (elemCheck)
                {
                    // DashやDotなら使用不可、Solidなら使用可能
                    switch (outlineValue)
                    {
                        // Dash (1) or Dot (2) with Advanced checked returns false. Solid (0), any
                        // other value, or Advanced off leaves result true.
                        case 1: // Dash
                        case 2: // Dot
                            return false;
                        default:
                            break;
                    }
                }
            }

            return result;
        }

        // Visibleを設定するイベント
        protected override void OnAdvancedChangedSetVisible()
        {
            if (advancedElement != null && fillColorGroup != null)
            {
                // Indeterminate means the selection mixes Advanced on and off. The fill group root
                // and the outline style are then hidden entirely.
                if (advancedElement.Indeterminate)
                {
                    fillColorGroup.groupRootElement.SetElementVisible(false, true, false);
                    outlineStyleElement.IsElementVisible = false;
                }
                else
                {
                    // The group root stays visible, SetAdvancedVibisle switches its advanced
                    // sub-rows, and the outline style appears only while Advanced is checked.
                    fillColorGroup.groupRootElement.SetElementVisible(true, true, false);
                    fillColorGroup.SetAdvancedVibisle(advancedElement.Checked);
                    outlineStyleElement.IsElementVisible = advancedElement.Checked;
                }
            }

            // Runs after the local visibility changes, so the base sees the final state of these
            // rows.
            base.OnAdvancedChangedSetVisible();
        }

        protected override void OnAdvancedChangedUpdate()
        {
            // 表示を制御した事を反映する為の更新
            if (fillColorGroup != null)
            {
                // Redraws the fill group together with its subtree (true), and the outline style
                // row, so the visibility set in OnAdvancedChangedSetVisible appears on screen.
                fillColorGroup.RootElement.UpdateRow(true);
            }
            if (outlineStyleElement != null)
            {
                outlineStyleElement.UpdateRow(false);
            }

            // AdvancedかDotスタイルによりEnable制御
            SetLineWidthEnable();

            base.OnAdvancedChangedUpdate();
        }

        // Advancedと共に制御すべき物
        protected override void SetAdvancedGroupToList(ref List<PropertyElementGroup_Advanced> result)
        {
            // Added before the base adds its own groups.
            result.Add(fillColorGroup);
            base.SetAdvancedGroupToList(ref result);
        }
    }
}
