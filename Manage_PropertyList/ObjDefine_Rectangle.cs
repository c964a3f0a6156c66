/*
 * Builds the property rows for square, rectangle and regular-polygon objects on the shared
 * animation definition. It registers line width, line color, outline style, angle and rotation, a
 * fill-color group, the object style and a number-of-sides spinner, then adds the common rows. The
 * outline style together with Advanced decides whether Line Width can be edited. The object style
 * decides whether Rotation, Angle and No. of Sides can be edited. These checks run on load
 * completion, on each change and on each Advanced update. A validator on the sides spinner skips
 * the value 7.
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
    // 正方形/長方形/正多角形
    public class ObjDefine_Rectangle : ObjDefine_Animation
    {
        // プロパティディレクトリ
        // [General]
        //   // 高度な設定
        //   [Advanced]
        //   // 境界線の太さ
        //   Line Width
        //   // 境界線の色
        //   Line Color
        //   // 境界線の種類
        //   Outline Style
        //   // 角度(自転)
        //   Angle
        //   // 自転有効
        //   Rotation
        //   // オブジェクトスタイル
        //   Object Style
        //   // 多角形の辺数
        //   No. of Sides


        // General
        protected PropertyElement_NumericSpin lineWidthElement;
        /// <summary>
        /// Read by IsLineWidthEnable; values 0, 1 and 2 are registered below as Solid, Dash and
        /// Dot.
        /// </summary>
        protected PropertyElement_IntCombo outlineStyleElement;
        /// <summary>
        /// Handed to the base through SetAdvancedGroupToList, so its sub-rows follow Advanced.
        /// </summary>
        protected PropertyElementGroup_ShapeFillColor fillColorGroup;
        /// <summary>
        /// Value 1 disables Rotation and Angle; value 4 is the only one that enables No. of Sides.
        /// </summary>
        protected PropertyElement_ObjectStyle objectStyleElement;
        /// <summary>
        /// Editable only while the style is 4; the value 7 is replaced by VerifyNoOfSides.
        /// </summary>
        protected PropertyElement_NumericSpin noOfSidesElement;

        // コンストラクタ
        public ObjDefine_Rectangle(ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
            // Rectangles show no password rows.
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
            outlineStyleElement.AddItemDefine(0, "Solid", Manage_PropertyList.Properties.Resources.Graph_LineStyle_1);
            outlineStyleElement.AddItemDefine(1, "Dash", Manage_PropertyList.Properties.Resources.Graph_LineStyle_2);
            outlineStyleElement.AddItemDefine(2, "Dot", Manage_PropertyList.Properties.Resources.Graph_LineStyle_3);
            AddDefine(generalElement, outlineStyleElement, "Outline Style", 9910, 0); // DISPID_OutlineStyle
            // Outline Styleによる「Line Width」の使用可否切替
            outlineStyleElement.OnElementValueChanged += new EventHandler(outlineStyleElement_OnElementValueChanged);

            // 角度,回転
            LoadDefine_Angle();

            // 内部のFillColor
            fillColorGroup = new PropertyElementGroup_ShapeFillColor();
            fillColorGroup.InitElementGroup(_manageLIB);
            fillColorGroup.Define();
            AddDefineGroup(generalElement, fillColorGroup); // 配下に一括でAddDefineするのでDispIDなし

            // Object Style
            objectStyleElement = new PropertyElement_ObjectStyle();
            objectStyleElement.ObjectStyleType = PropertyElement_ObjectStyle.ObjectStyleTypeEnum.Rectangle;
            // The argument is passed as-is to the style element.
            objectStyleElement.InitObjectStyle(5);
            AddDefine(generalElement, objectStyleElement, "Object Style", 9844, 0); // DISPID_Style
            // Object Styleにより辺数・回転・自転角度の使用可否を切り替える
            objectStyleElement.OnElementValueChanged += new EventHandler(objectStyleElement_OnElementValueChanged);

            // 多角形の辺数
            noOfSidesElement = new PropertyElement_NumericSpin();
            // Sides range from 4 to 8; the validator never keeps 7.
            noOfSidesElement.Min = 4m;
            noOfSidesElement.Max = 8m;
            AddDefine(generalElement, noOfSidesElement, "No. of Sides", 9917, 0); // DispID_RndRectSides
            // 辺数の値検証
            noOfSidesElement.VerifyExec = new PropertyElement.VerifyDelegate(VerifyNoOfSides);

            // (続く)共通設定の読み込み
            base.LoadDefine_Object();

        }

        // 設定読み込み後、全てのエレメントの設定値読み込み後に処理したい場合
        protected override void OnLoadComplete_AllSelectedObjects()
        {
            // The order matters: the style-based enable comes first, then line width, then
            // visibility, and each step reads values that the base load has just filled in.
            base.OnLoadComplete_AllSelectedObjects();

            // 辺数・回転の使用可否
            SetStyleControlsEnable();

            // Enableの設定
            SetLineWidthEnable();

            // Visibleの設定
            OnAdvancedChangedSetVisible();
        }

        // Enableを設定するイベント

        // アウトラインタイプの変更
        void outlineStyleElement_OnElementValueChanged(object sender, EventArgs e)
        {
            // Every change of outline style recomputes Line Width at once.
            SetLineWidthEnable();
        }

        // Object Styleが1の場合は[Rotation],[Angle]の操作を使用不可とする
        protected override bool GetRotationEnable_OnObject()
        {
            // Only this object's style is read. Until both Advanced and the style exist, Rotation
            // stays enabled.
            if (advancedElement != null && objectStyleElement != null)
            {
                int selElement = objectStyleElement.GetValue(this);
                if (selElement == 1)
                {
                    // Example: style 1 returns false, and GetAngleEnable_OnObject gives the same
                    // result.
                    return false;
                }
            }
            return true;
        }

        protected override bool GetAngleEnable_OnObject()
        {
            // Angle follows exactly the same rule as Rotation.
            return GetRotationEnable_OnObject();
        }

        // 線幅の有効化
        protected void SetLineWidthEnable()
        {
            // All three elements must exist; before then, Line Width keeps its current enable
            // state.
            if (lineWidthElement != null && outlineStyleElement != null && advancedElement != null)
            {
                bool lineEnable = true;

                // 選択中Objから
                lineEnable = IsLineWidthEnable(this, outlineStyleElement);
                // 複数選択時は、1つでも使用不可なら使用不可とする
                if (lineEnable && IsMultiObjectSelected)
                {
                    foreach (ObjDefine objDefine in MultiSelectObjects)
                    {
                        // Any selected object with Advanced on and Dash or Dot disables Line Width
                        // for the whole selection; the loop stops at the first one.
                        lineEnable = IsLineWidthEnable(objDefine, outlineStyleElement);
                        if (!lineEnable)
                        {
                            break;
                        }
                    }
                }

                // Enable切替
                lineWidthElement.IsEnable_Element = lineEnable;
                // Redraws only this row.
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
                        // Dash (1) or Dot (2) with Advanced checked returns false; Solid or
                        // Advanced off leaves result true.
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

        // 辺数, Rotation, Angle
        void objectStyleElement_OnElementValueChanged(object sender, EventArgs e)
        {
            // A style change updates No. of Sides, Rotation and Angle together.
            SetStyleControlsEnable();
        }

        // 多角形以外の選択時は辺数を、スタイルに応じて回転・自転角度を使用不可にする制御
        protected void SetStyleControlsEnable()
        {
            // Does nothing until both the style and Angle exist.
            if (objectStyleElement != null && angleElement != null)
            {
                // Example: every selected object at style 4 enables the spinner. One object at 4
                // and another at 0 makes the value Indeterminate, so the spinner is disabled.
                noOfSidesElement.IsEnable_Element = (objectStyleElement.Value == 4) && !objectStyleElement.Indeterminate; // Enable切替
                noOfSidesElement.UpdateRow(false);

                // The base then recomputes Rotation and Angle, which consults the overrides above.
                SetRotationAndAngleEnable();
            }
        }

        protected override void OnAdvancedChangedSetVisible()
        {
            if (advancedElement != null && fillColorGroup != null)
            {
                if (advancedElement.Indeterminate)
                {
                    // When Advanced is mixed across the selection, the fill group root and the
                    // outline style are hidden.
                    fillColorGroup.groupRootElement.SetElementVisible(false, true, false);
                    outlineStyleElement.IsElementVisible = false;
                }
                else
                {
                    // The group root stays visible, its advanced sub-rows follow Advanced, and the
                    // outline style appears only while Advanced is checked.
                    fillColorGroup.groupRootElement.SetElementVisible(true, true, false);
                    fillColorGroup.SetAdvancedVibisle(advancedElement.Checked);
                    outlineStyleElement.IsElementVisible = advancedElement.Checked;
                }
            }

            // Runs whether or not the visibility branch ran, so No. of Sides is rechecked on every
            // Advanced change.
            SetStyleControlsEnable();// 辺数制御

            base.OnAdvancedChangedSetVisible();
        }

        protected override void OnAdvancedChangedUpdate()
        {
            // 表示を制御した事を反映する為の更新
            if (fillColorGroup != null)
            {
                // Redraws the fill group subtree and the outline style row so the visibility
                // changes appear; Line Width is then recomputed because Advanced affects it.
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

        // ValueChange

        // 値の検証 : 辺数7は使用しないので、6か8に置き換える
        protected bool VerifyNoOfSides(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            // Only a value of exactly 7 is rewritten; every other value passes through unchanged.
            if (noOfSidesElement != null)
            {
                // Arguments of any other type are ignored.
                PL_NumericSpinValidateEventArgs target = args as PL_NumericSpinValidateEventArgs;
                if (target != null)
                {
                    // 6からの増加なら8、それ以外は6にする
                    if (target.Value == 7m)
                    {
                        // The element's current value tells the direction. If it is 6, the user
                        // was going up, so the result is 8. From 8 or anything else, the result is
                        // 6.
                        if (noOfSidesElement.Value == 6m)
                        {
                            noOfSidesElement.Value = 8m;
                        }
                        else
                        {
                            noOfSidesElement.Value = 6m;
                        }

                        // 値の上書きを検出させる為に、開始・終了の最速ペア実行
                        if (Grid != null)
                        {
                            // The grid may be null; the save below still runs, just without the
                            // bracketing start and end calls.
                            Grid.StartSetProperty(0, 0);
                        }
                        // Writes the replacement value back to the object between the start and
                        // end calls.
                        noOfSidesElement.SaveElementValue();
                        if (Grid != null)
                        {
                            Grid.EndSetProperty(0, 0);
                        }

                        // 行の表示を更新
                        noOfSidesElement.UpdateRow(false);
                    }
                }
            }
            // 処理を進め継続
            return true;
        }

    }
}
