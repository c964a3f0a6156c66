/*
 * Builds the property rows for a line object on the shared animation definition, with the base
 * switched into line mode. It registers line width, line color, line style, angle, the
 * horizontal/vertical lock, a color group relabelled as "Line Color when ON/OFF", and the object
 * style, then adds the common rows. After that it marks Advanced and the move, size and rotation
 * animation groups so they need matching types to edit a multi-selection. Advanced and the group
 * root decide which color rows are shown or editable. The object style decides whether Angle is
 * enabled, both when it loads and when it changes.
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
    // ライン
    public class ObjDefine_Line : ObjDefine_Animation
    {
        // [General]
        //   [Advanced]
        //   Line Width
        //   Line Color
        //   Line Style
        //   Angle
        //   Fix Horizontal or Vertical[Enable]
        //   Line Color when ON
        //   Line Color when OFF
        //   Object Style

        // General

        protected PropertyElement_NumericSpin lineWidthElement;
        /// <summary>
        /// Kept as a field because OnAdvancedChangedSetVisible shows it and enables it according to
        /// Advanced and the group root.
        /// </summary>
        protected PropertyElement_Color lineColorElement;
        protected PropertyElement_IntCombo outlineStyleElement;
        /// <summary>
        /// Reused here for the ON/OFF line colors instead of fill colors.
        /// </summary>
        protected PropertyElementGroup_ShapeFillColor fillColorGroup;
        /// <summary>
        /// Its value decides whether Angle is enabled: 1 disables it.
        /// </summary>
        protected PropertyElement_ObjectStyle objectStyleElement;

        // コンストラクタ
        public ObjDefine_Line(ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
            IsUsePassword = false;
            // Switches the base definition into line mode.
            IsLineMode = true;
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
            lineWidthElement.Min = 1m;
            lineWidthElement.Max = 4m;
            // Line width must agree across the selection for a multi-select edit to apply.
            lineWidthElement.IsMultiEdit_SingleTypeOnly = true; // LineWidthだけカンスト判定する
            AddDefine(generalElement, lineWidthElement, "Line Width", 9912, 0); // DispID_Width

            // Line Color
            lineColorElement = new PropertyElement_Color();
            AddDefine(generalElement, lineColorElement, "Line Color", 12502, 0); // DISPID_LineColor

            // Line Style
            outlineStyleElement = new PropertyElement_IntCombo();
            // Same matching-type rule as Line Width, applied to the style combo.
            outlineStyleElement.IsMultiEdit_SingleTypeOnly = true;// LineStyleだけカンスト判定する
            outlineStyleElement.AddItemDefine(0, "Solid", Manage_PropertyList.Properties.Resources.Graph_LineStyle_1);
            outlineStyleElement.AddItemDefine(1, "Dash", Manage_PropertyList.Properties.Resources.Graph_LineStyle_2);
            outlineStyleElement.AddItemDefine(2, "Dot", Manage_PropertyList.Properties.Resources.Graph_LineStyle_3);
            AddDefine(generalElement, outlineStyleElement, "Line Style", 9910, 0); // DISPID_OutlineStyle

            // Angle,Rotation
            LoadDefine_Angle();

            // Fix Horizontal or Vertical[Enable]
            PropertyElement_Bool fixHorizontalVerticalElement = new PropertyElement_Bool();
            fixHorizontalVerticalElement.Text = "Enable";
            AddDefine(generalElement, fixHorizontalVerticalElement, "Fix Horizontal or Vertical", 5815, 0); // DispID_VHMode

            // Line Color when ON/OFF [Group]
            fillColorGroup = new PropertyElementGroup_ShapeFillColor();
            // Line mode has to be set before Define so that the root color shows its own text.
            fillColorGroup.IsLineMode = true; // RootカラーをGroupName: Line Colorでなくそのままの文字列で表示する

            // The names are set before InitElementGroup and Define, which build the rows from
            // them.
            fillColorGroup.GroupName = "Line Color";
            fillColorGroup.OnFillColorName = "Line Color when ON";
            fillColorGroup.OffFillColorName = "Line Color when OFF";

            fillColorGroup.InitElementGroup(_manageLIB);
            fillColorGroup.Define();
            AddDefineGroup(generalElement, fillColorGroup); // 配下に一括でAddDefineするのでDispIDなし

            // 高度な設定をチェックした時に「ON/OFF」用のLine Colorは行ごと非表示にし「Line Color」を表示する
            fillColorGroup.groupRootElement.OnElementValueChanged += new EventHandler(groupRootElement_OnElementValueChanged);

            // Object Style
            objectStyleElement = new PropertyElement_ObjectStyle();
            objectStyleElement.ObjectStyleType = PropertyElement_ObjectStyle.ObjectStyleTypeEnum.Line;
            objectStyleElement.InitObjectStyle(4);
            // Handled on load as well as on change, so Angle is correct from the first display.
            objectStyleElement.OnLoadComplete += new EventHandler(objectStyleElement_OnLoadComplete);
            objectStyleElement.OnElementValueChanged += new EventHandler(objectStyleElement_OnElementValueChanged);
            AddDefine(generalElement, objectStyleElement, "Object Style", 9844, 0); // DISPID_Style

            // (続く)共通設定の読み込み
            base.LoadDefine_Object();

            // XReadOnlyとするのはライブラリFB上でMulti不可のプロパティ

            // 高度な設定 : Multi要素は省かせる → LineWidthで処理
            advancedElement.IsMultiEdit_SingleTypeOnly = true;

            // 移動/サイズ変更/自転
            moveAnimationGroup.Set_IsMultiEdit_SingleTypeOnly(true);
            // Size and rotation animation groups get the same matching-type rule as move. These
            // groups exist only after base.LoadDefine_Object, which is why this runs last.
            sizeAnimationGroup.Set_IsMultiEdit_SingleTypeOnly(true);
            rotationAnimationGroup.Set_IsMultiEdit_SingleTypeOnly(true);
        }

        // Line Colorの切り替え
        void groupRootElement_OnElementValueChanged(object sender, EventArgs e)
        {
            // Toggling the group root can change whether Line Color is editable, so the visibility
            // pass runs again.
            OnAdvancedChangedSetVisible();
        }

        public override void LoadValue_FromElements()
        {
            // 共通要素は処理する
            base.LoadValue_FromElements();
            // The visibility pass runs after the base has copied the loaded values into the
            // elements.
            OnAdvancedChangedSetVisible();
        }

        // Enableを設定するイベント

        // Lineから回転が取れないので、線で回転があったらEnableを切り替えるイベント
        void objectStyleElement_OnLoadComplete(object sender, EventArgs e)
        {
            // Runs when the style element finishes loading, before any user change.
            SetStyleControlsEnable();
        }

        void objectStyleElement_OnElementValueChanged(object sender, EventArgs e)
        {
            // Every change of style recomputes Angle at once.
            SetStyleControlsEnable();
        }

        protected void SetStyleControlsEnable()
        {
            // 線/乗数なら回転を有効にする
            if (objectStyleElement != null && angleElement != null)
            {
                // Example: style 1 disables Angle; style 0 or any other value enables it. The row
                // is then redrawn alone.
                angleElement.IsEnable_Element = (objectStyleElement.Value != 1); // Enable切替
                angleElement.UpdateRow(false);
            }
        }

        // Visibleを設定するイベント
        protected override void OnAdvancedChangedSetVisible()
        {
            if (advancedElement != null && fillColorGroup != null)
            {
                if (advancedElement.Indeterminate)
                {
                    // When Advanced is mixed across the selection, both the ON/OFF colors and the
                    // plain Line Color are hidden.
                    fillColorGroup.RootElement.SetElementVisible(false, true, false);
                    lineColorElement.IsElementVisible = false;

                }
                else
                {
                    // 高度な設定のON/OFFに対して、ON/OFF用のLineColorに対して簡易表示用Lineに表示を切り替える
                    fillColorGroup.RootElement.SetElementVisible(advancedElement.Checked, true, false);
                    // Switches the group's advanced sub-rows to match Advanced.
                    fillColorGroup.SetAdvancedVibisle(advancedElement.Checked);
                    // Outside the mixed case, Line Color is always visible.
                    lineColorElement.IsElementVisible = true;
                    // Line Color can be edited unless Advanced and the group root are both
                    // checked. Example: Advanced on with root checked makes it read-only; Advanced
                    // off makes it editable whatever the root is.
                    lineColorElement.IsEnable_Element = (!advancedElement.Checked) || (!fillColorGroup.groupRootElement.Checked);
                }
                // Runs only when both elements exist, after the color rows are set.
                SetDescriptionVisible();
            }
            // The base runs even when the elements are missing.
            base.OnAdvancedChangedSetVisible();
        }

        protected override bool IsDescriptionVisible()
        {
            if (advancedElement != null)
            {
                // The description row follows this object's own Advanced value; the base decides
                // only before Advanced exists.
                return advancedElement.GetValue(this);
            }
            return base.IsDescriptionVisible();
        }

        protected override void OnAdvancedChangedUpdate()
        {
            if (fillColorGroup != null)
            {
                // Redraws the group with its subtree, then the Line Color row, so the visibility
                // and enable changes appear.
                fillColorGroup.RootElement.UpdateRow(true);
            }
            if (lineColorElement != null)
            {
                lineColorElement.UpdateRow(false);
            }
            base.OnAdvancedChangedUpdate();
        }

        protected override void SetAdvancedGroupToList(ref List<PropertyElementGroup_Advanced> result)
        {
            // ライン用のカラー「ON/OFF」をAdvancedにも登録
            result.Add(fillColorGroup);
            base.SetAdvancedGroupToList(ref result);
        }
    }
}
