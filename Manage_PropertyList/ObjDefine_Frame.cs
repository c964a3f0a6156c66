/*
 * Builds the property rows for a frame object directly on ObjDefine, without the animation layer.
 * It registers its own Advanced flag under Misc, then four colors, the object style, and a Table
 * Setup parent with Rows and Cols under General, before adding the common rows. Both the Advanced
 * and Object Style value-changed handlers funnel into SetControlVisible_Advanced, which also runs
 * once every selected object has loaded. That method shows or hides the style and table rows
 * according to Advanced, and enables the table subtree only for style 1.
 */
using System;
using System.Windows.Forms;

using System.Drawing;
using System.Drawing.Design;

using PPGLIB_Managed; // PPGLIB_Managed == for managed C++ 用
using PPGLIB_CLI; // PPGLIB_CLI == for C++/CLI 用

namespace Manage_PropertyList
{
    // 枠
    public class ObjDefine_Frame : ObjDefine
    {
        // Table Setupはサブエレメント持ち
        // 枠は common と違い次のようにtable部分のみ高度な設定に移動。
        //   [General]
        //     [Advanced]
        //     Outline Color
        //     Top/Left Color
        //     Bottom/Right Color
        //     Interior Color
        //     Object Style
        //     Table Setup
        //       Rows
        //       Cols

        protected PropertyElement_Bool advancedElement;
        /// <summary>
        /// Its value decides whether Table Setup can be edited: 1 enables it, and any other value
        /// or a mixed selection disables it.
        /// </summary>
        protected PropertyElement_ObjectStyle objectStyleElement;
        /// <summary>
        /// A parent row with no property of its own; Rows and Cols are registered beneath it.
        /// </summary>
        protected PropertyElement tableSetupElement;
        protected PropertyElement_NumericSpin rowsElement;
        protected PropertyElement_NumericSpin colsElement;


        // コンストラクタ
        public ObjDefine_Frame(ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
            // パスワード
            IsUsePassword = false;

            // 枠では「前面/背面」「オブジェクト設定保存」は共に使用しない
            IsUseDisplayFrame = false;
        }

        // GCで解放されない弊社の非CLR登録Objectを解放する処理
        public override void Dispose()
        {
            base.Dispose();
        }

        // 個々の最下層の設定項目を登録する処理
        protected override void LoadDefine_Object()
        {
            // Advanced
            advancedElement = new PropertyElement_Bool();
            advancedElement.Text = "Advanced";
            // Advanced must agree across the selection for a multi-select edit to apply.
            advancedElement.IsMultiEdit_SingleTypeOnly = true; // Advancedだけカンスト判定する
            // Registered under miscElement rather than generalElement, unlike every other row in
            // this method.
            AddDefine(miscElement, advancedElement, "Advanced", 4602, 0); // DispID_Advanced

            // Outline Color
            PropertyElement_Color outlineColorElement = new PropertyElement_Color();
            AddDefine(generalElement, outlineColorElement, "Outline Color", 12533, 0); // DISPID_LineColor

            // Top/Left Color
            PropertyElement_Color TLColorElement = new PropertyElement_Color();
            AddDefine(generalElement, TLColorElement, "Top/Left Color", 12528, 0); // DISPID_COLOR_TOP

            // Bottom/Right Color
            PropertyElement_Color BRColorElement = new PropertyElement_Color();
            AddDefine(generalElement, BRColorElement, "Bottom/Right Color", 12529, 0); // DISPID_COLOR_BOTTOM

            // Interior Color
            PropertyElement_Color interiorColorElement = new PropertyElement_Color();
            // A second ID the color element uses for the fill effect, separate from its main color
            // ID.
            interiorColorElement.DispID_Effect = 13403; // DispID_FillEffect
            AddDefine(generalElement, interiorColorElement, "Interior Color", 12530, 0); // DISPID_InteriorColor

            // Object Style
            objectStyleElement = new PropertyElement_ObjectStyle();
            objectStyleElement.ObjectStyleType = PropertyElement_ObjectStyle.ObjectStyleTypeEnum.Frame;
            objectStyleElement.InitObjectStyle(2);
            AddDefine(generalElement, objectStyleElement, "Object Style", 9844, 0); // DISPID_Style


            // Table Setup
            tableSetupElement = new PropertyElement();
            // DispID 0: the parent row reads and writes nothing itself; each child uses its own
            // ID.
            AddDefine(generalElement, tableSetupElement, "Table Setup", 0, 0); // 子は独自IDで受け取る

            // Rows
            rowsElement = new PropertyElement_NumericSpin();
            // Rows and Cols are both limited to 1 through 32.
            rowsElement.Min = 1m;
            rowsElement.Max = 32m;
            AddDefine(tableSetupElement, rowsElement, "Rows", 9300, 0); // DispID_NoOfRows

            // Cols
            colsElement = new PropertyElement_NumericSpin();
            colsElement.Min = 1m;
            colsElement.Max = 32m;
            AddDefine(tableSetupElement, colsElement, "Cols", 9301, 0); // DispID_NoOfCols

            // (続く)共通設定の読み込み
            base.LoadDefine_Object();

            // 値変更イベントル登録
            #region ValueChangedEvent
            advancedElement.OnElementValueChanged += new EventHandler(advancedElement_OnElementValueChanged);
            // Both handlers are attached only after every row, including the common ones, has been
            // defined.
            objectStyleElement.OnElementValueChanged += new EventHandler(objectStyleElement_OnElementValueChanged);
            #endregion
        }

        // 設定読み込み後、全てのエレメントの設定値読み込み後に処理したい場合
        protected override void OnLoadComplete_AllSelectedObjects()
        {
            // The base load runs first, so Checked, Indeterminate and Value below hold the merged
            // values for the selection.
            base.OnLoadComplete_AllSelectedObjects();

            // Advanced以下要素のVisible制御
            SetControlVisible_Advanced();
        }

        // Enableを設定するイベント

        // Object Style変更時
        void objectStyleElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetControlVisible_Advanced();
        }

        // Visibleの設定
        void advancedElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetControlVisible_Advanced();
        }

        protected void SetControlVisible_Advanced()
        {
            // Example: two selected frames, one with Advanced on and one with it off.
            // Indeterminate is set, advanced becomes false, and the style and table rows are
            // hidden.
            bool advanced = advancedElement.Checked;
            // Multiで双方異なる場合に、見えてないところは直せなくなるのを防ぐ
            if (advancedElement.Indeterminate)
            {
                advanced = false;
            }
            // Example: style 1 on every selected frame gives fill true. A mix of 1 and 0 gives
            // Indeterminate, so fill becomes false.
            bool fill = (objectStyleElement.Value == 1);
            // Multiで双方異なる場合に、見えてないところは直せなくなるのを防ぐ
            if (objectStyleElement.Indeterminate)
            {
                fill = false;
            }

            // The style row and the three table rows share one visibility, driven only by
            // Advanced.
            objectStyleElement.IsElementVisible = advanced;
            tableSetupElement.IsElementVisible = advanced;
            rowsElement.IsElementVisible = advanced;
            colsElement.IsElementVisible = advanced;

            // Tree-level enable also covers the Rows and Cols children.
            tableSetupElement.IsEnable_Tree = fill;

            // Redraws General with its subtree (true), so every visibility change above appears at
            // once.
            generalElement.UpdateRow(true);

            SetVisibilityVisible();
        }

        /// <summary>
        /// Reads this object's own Advanced value rather than the merged multi-select state.
        /// </summary>
        protected override bool IsVisibilityVisible()
        {
            bool advanced = advancedElement.GetValue(this);
            return advanced;
        }
    }
}
