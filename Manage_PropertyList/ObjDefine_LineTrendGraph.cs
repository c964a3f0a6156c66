/*
 * Defines the property list for a line trend graph object. LoadDefine_Object builds a tree under
 * RootElement with general, pen, sample rate, X-axis, Y-axis and option elements. It then runs the
 * ObjDefine_Label base definition and attaches verifiers to the start/stop and clear tag
 * checkboxes. The nested PropertyElementGroup_LineTrendRange owns the Y-axis range: its data type
 * combo sets the visibility, number format and limits of the Min and Max fields, and its verifiers
 * keep Min below Max within the limits the library reports for that type. When a data type is
 * picked while the combo is indeterminate, a reduced temporary copy of the group is edited in a
 * dialog and its values are copied back.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using PPGLIB_Managed;
using PPGLIB_CLI;
using Manage_PropertyList;
using Manage_PropertyList.Properties;

namespace Manage_PropertyList
{
    /// <summary>
    /// Extends the label definition. As fields it keeps only the elements needed after
    /// LoadDefine_Object returns: the range group, and the two checkbox and tag pairs that the
    /// verifiers read.
    /// </summary>
    public class ObjDefine_LineTrendGraph : ObjDefine_Label
    {
        #region Property

        /// <summary>
        /// プロパティリストに定義されたElement情報
        /// </summary>
        protected PropertyElementGroup_LineTrendRange   rangeGroup;
        /// <summary>
        /// Checkbox for the start/stop tag. LoadDefine_Object attaches VerifyUseStartStopTag to it,
        /// and that verifier reads stopTagElement.
        /// </summary>
        protected PropertyElement_Bool                  useStopTagElement;
        protected PropertyElement_Tag                   stopTagElement;
        /// <summary>
        /// Checkbox for the clear tag. LoadDefine_Object attaches VerifyClearTag to it, and that
        /// verifier reads clearTagElement.
        /// </summary>
        protected PropertyElement_Bool                  useClearTagElement;
        protected PropertyElement_Tag                   clearTagElement;

        #endregion

        #region Constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ObjDefine_LineTrendGraph(PPGLIB_Managed.ManagedLibrary library, PPGLIB_CLI.ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
            // Runs after the base constructor, so this value replaces whatever the label base set
            // for password use.
            IsUsePassword = false;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        #endregion

        #region Property Function

        public override string ControlName_Formatted
        {
            // The display name is fixed and does not depend on the object info passed to the
            // constructor.
            get { return "Line Trend Graph"; }
        }

        #endregion

        #region Define

        /// <summary>
        /// 初期定義
        /// </summary>
        protected override void LoadDefine_Object()
        {
            //General
            PropertyElement_Color objectFillColorElement = new PropertyElement_Color();
            // Each AddDefine call attaches a new element under the parent given as its first
            // argument. That parent is generalElement, RootElement or an element created earlier
            // in this method, which is how the nested layout of the list is formed.
            AddDefine(generalElement, objectFillColorElement, "Object Fill Color", 12540, 0, true);

            PropertyElement_Color chartFillColorElement = new PropertyElement_Color();
            chartFillColorElement.DispID_Effect = 13958;
            AddDefine(generalElement, chartFillColorElement, "Chart Fill Color", 12489, 0, true);

            PropertyElement_Color gridLinesColorElement = new PropertyElement_Color();
            AddDefine(generalElement, gridLinesColorElement, "Grid Lines Color", 12582, 0, true);

            PropertyElement_Color axisColorElement = new PropertyElement_Color();
            AddDefine(generalElement, axisColorElement, "Axis Color", 12518, 0, true);

            PropertyElement_Color axisNumbersColorElement = new PropertyElement_Color();
            AddDefine(generalElement, axisNumbersColorElement, "Axis Numbers Color", 12583, 0, true);

            PropertyElement_FontSize fontSizeElement = new PropertyElement_FontSize();
            AddDefine(generalElement, fontSizeElement, "Font Size", 12595, 0, true);

            PropertyElement_FontInfo fontElement = new PropertyElement_FontInfo();
            // Font and Font Size are registered with the same id. After both exist,
            // SetFontSettingPair links them as a pair.
            AddDefine(generalElement, fontElement, "Font", 12595, 0, true);
            PropertyElement_FontInfo.SetFontSettingPair(fontElement, fontSizeElement);

            PropertyElement_Bool displayLegendsElement = new PropertyElement_Bool();
            displayLegendsElement.Text = "Enable";
            AddDefine(generalElement, displayLegendsElement, "Display Legends", 5788, 0, true);

            PropertyElement_BoolCombo legendModeElement = new PropertyElement_BoolCombo();
            legendModeElement.BoolFormat = PropertyElement_BoolToggle.BoolFormatEnum.AdvancedNormal;
            // Legend mode is a child of the Display Legends checkbox and is shown as a bool combo
            // in the AdvancedNormal format.
            AddDefine(displayLegendsElement, legendModeElement, "Mode", 4602, 0, true);

            //Pen
            PropertyElement penElement = new PropertyElement();
            // Pen is a plain header element. Its only child is the Edit pen button, which opens
            // the pen dialog instead of holding a value.
            AddDefine(RootElement, penElement, "Pen", 0, 0, false);

            PropertyElement_WideButton penEditElement = new PropertyElement_WideButton();
            penEditElement.Text = "Edit pen";
            penEditElement.IsPointup_Name = true;
            penEditElement.Icon = Resources.Edit;
            AddDefine(penElement, penEditElement, "Edit pen", 0, 0, false);
            // The click handler is attached after registration. Clicks reach
            // penEditElement_OnButtonClicked.
            penEditElement.OnButtonClicked += penEditElement_OnButtonClicked;

            //Sample Rate
            PropertyElementGroup_SampleRateSetup sampleRateGroup = new PropertyElementGroup_SampleRateSetup();
            // This must be set before Define, because Define reads IsOnZero when it fills the
            // trigger state combo. False stores ON as 1 and OFF as 0.
            sampleRateGroup.IsOnZero = false;
            // InitElementGroup gives the group the library before Define creates its elements.
            // AddDefineGroup then attaches the finished group under RootElement.
            sampleRateGroup.InitElementGroup(_manageLIB);
            sampleRateGroup.Define();
            AddDefineGroup(RootElement, sampleRateGroup);

            //X-Axis
            PropertyElement xAxisElement = new PropertyElement();
            AddDefine(RootElement, xAxisElement, "X-Axis", 0, 0, true);

            // X-axis options hang under checkbox elements. Label holds the text and its color;
            // Divisions holds the division counts, the grid and the tick numbers.
            PropertyElement_Bool xLabelElement = new PropertyElement_Bool();
            xLabelElement.Text = "Enable";
            AddDefine(xAxisElement, xLabelElement, "Label", 4858, 0, true);

            PropertyElement_LanguageText xLabelTextElement = new PropertyElement_LanguageText(40, true);
            AddDefine(xLabelElement, xLabelTextElement, "Text", 25339, 0, true);

            PropertyElement_Color xLabelTextColorElement = new PropertyElement_Color();
            AddDefine(xLabelElement, xLabelTextColorElement, "Text Color", 12519, 0, true);

            PropertyElement_Bool xDivisionsElement = new PropertyElement_Bool();
            xDivisionsElement.Text = "Enable";
            AddDefine(xAxisElement, xDivisionsElement, "Divisions", 4853, 0, true);

            // Major and minor division counts are each limited to 1 through 20 by the spin
            // control's Min and Max.
            PropertyElement_NumericSpin xMajorDivisionElement = new PropertyElement_NumericSpin();
            xMajorDivisionElement.Min = (decimal)1;
            xMajorDivisionElement.Max = (decimal)20;
            AddDefine(xDivisionsElement, xMajorDivisionElement, "Major Divison", 13046, 0, true);

            PropertyElement_NumericSpin xMinorDivisionElement = new PropertyElement_NumericSpin();
            xMinorDivisionElement.Min = (decimal)1;
            xMinorDivisionElement.Max = (decimal)20;
            AddDefine(xDivisionsElement, xMinorDivisionElement, "Minor Divison", 13047, 0, true);

            PropertyElement_Bool xAxisGridElement = new PropertyElement_Bool();
            xAxisGridElement.Text = "Enable";
            AddDefine(xDivisionsElement, xAxisGridElement, "Axis Grid", 4856, 0, true);

            PropertyElement_Bool xTickNumbersElement = new PropertyElement_Bool();
            xTickNumbersElement.Text = "Enable";
            AddDefine(xDivisionsElement, xTickNumbersElement, "Tick Numbers", 4857, 0, true);

            // Number of Sample is only a header. Its three spin children carry their own limits.
            PropertyElement numberOfSampleElement = new PropertyElement();
            AddDefine(xAxisElement, numberOfSampleElement, "Number of Sample", 0, 0, true);

            PropertyElement_NumericSpin pointsPerChartElement = new PropertyElement_NumericSpin();
            pointsPerChartElement.Min = (decimal)4;
            pointsPerChartElement.Max = (decimal)99;
            AddDefine(numberOfSampleElement, pointsPerChartElement, "Points per Chart", 9052, 0, true);

            PropertyElement_NumericSpin totalStoredPointsElement = new PropertyElement_NumericSpin();
            totalStoredPointsElement.Min = (decimal)10;
            totalStoredPointsElement.Max = (decimal)65535;
            AddDefine(numberOfSampleElement, totalStoredPointsElement, "Total Stored Points", 13147, 0, true);

            PropertyElement_NumericSpin samplesToAverageElement = new PropertyElement_NumericSpin();
            samplesToAverageElement.Min = (decimal)1;
            samplesToAverageElement.Max = (decimal)255;
            AddDefine(numberOfSampleElement, samplesToAverageElement, "Samples to average per Point", 9053, 0, true);

            //Y-Axis
            PropertyElement yAxisElement = new PropertyElement();
            // The Y-axis mirrors the X-axis layout of Label and Divisions with its own ids, and it
            // also holds the range group.
            AddDefine(RootElement, yAxisElement, "Y-Axis", 0, 0, true);

            PropertyElement_Bool yLabelElement = new PropertyElement_Bool();
            yLabelElement.Text = "Enable";
            AddDefine(yAxisElement, yLabelElement, "Label", 4865, 0, true);

            PropertyElement_LanguageText yLabelTextElement = new PropertyElement_LanguageText(40, true);
            AddDefine(yLabelElement, yLabelTextElement, "Text", 25346, 0, true);

            PropertyElement_Color yLabelTextColorElement = new PropertyElement_Color();
            AddDefine(yLabelElement, yLabelTextColorElement, "Text Color", 12520, 0, true);

            PropertyElement_Bool yDivisionsElement = new PropertyElement_Bool();
            yDivisionsElement.Text = "Enable";
            AddDefine(yAxisElement, yDivisionsElement, "Divisions", 4860, 0, true);

            PropertyElement_NumericSpin yMajorDivisionElement = new PropertyElement_NumericSpin();
            yMajorDivisionElement.Min = (decimal)1;
            yMajorDivisionElement.Max = (decimal)20;
            AddDefine(yDivisionsElement, yMajorDivisionElement, "Major Divison", 13053, 0, true);

            PropertyElement_NumericSpin yMinorDivisionElement = new PropertyElement_NumericSpin();
            yMinorDivisionElement.Min = (decimal)1;
            yMinorDivisionElement.Max = (decimal)20;
            AddDefine(yDivisionsElement, yMinorDivisionElement, "Minor Divison", 13054, 0, true);

            PropertyElement_Bool yAxisGridElement = new PropertyElement_Bool();
            yAxisGridElement.Text = "Enable";
            AddDefine(yDivisionsElement, yAxisGridElement, "Axis Grid", 4863, 0, true);

            PropertyElement_Bool yTickNumbersElement = new PropertyElement_Bool();
            yTickNumbersElement.Text = "Enable";
            AddDefine(yDivisionsElement, yTickNumbersElement, "Tick Numbers", 4864, 0, true);

            //Range
            rangeGroup = new PropertyElementGroup_LineTrendRange();
            rangeGroup.InitElementGroup(_manageLIB);
            rangeGroup.Define(true, 0);
            AddDefineGroup(yAxisElement, rangeGroup);

            //Option
            PropertyElement optionElement = new PropertyElement();
            // Option groups the logging, start/stop, clear, scroll, pause and date/time settings.
            // Each setting that has an Enable checkbox hangs its details under that checkbox.
            AddDefine(RootElement, optionElement, "Option", 0, 0, true);

            PropertyElement_Bool saveLogDataElement = new PropertyElement_Bool();
            saveLogDataElement.Text = "Enable";
            AddDefine(optionElement, saveLogDataElement, "Save Log Data", 5347, 0, true);

            // The storage combo is a child of Save Log Data and stores 0, 1 and 2 for the three
            // listed targets.
            PropertyElement_IntCombo storageElement = new PropertyElement_IntCombo();
            storageElement.AddItemDefine(0, "SD1", null);
            storageElement.AddItemDefine(1, "SD2", null);
            storageElement.AddItemDefine(2, "USB", null);
            AddDefine(saveLogDataElement, storageElement, "Storage", 9446, 0, true);

            //Start & Stop
            PropertyElement startStopElement = new PropertyElement();
            AddDefine(optionElement, startStopElement, "Start & Stop", 0, 0, true);

            PropertyElement_Bool displayStartStopElement = new PropertyElement_Bool();
            displayStartStopElement.Text = "Enable";
            AddDefine(startStopElement, displayStartStopElement, "Display Start & Stop Button", 4867, 0, true);

            // Kept in a field because VerifyUseStartStopTag is attached to it at the end of this
            // method.
            useStopTagElement = new PropertyElement_Bool();
            useStopTagElement.Text = "Enable";
            AddDefine(startStopElement, useStopTagElement, "Use Start & Stop Tag", 5297, 0, true);

            // A project tag restricted to bit input, placed under the Use Start & Stop Tag
            // checkbox so it belongs to that option.
            stopTagElement = new PropertyElement_Tag(TagGroup.Project, TagIOType.bit_input);
            AddDefine(useStopTagElement, stopTagElement, "Start & Stop Tag", 12415, 0, true);

            //Clear
            PropertyElement clearElement = new PropertyElement();
            AddDefine(optionElement, clearElement, "Clear", 0, 0, true);

            PropertyElement_Bool displayClearElement = new PropertyElement_Bool();
            displayClearElement.Text = "Enable";
            AddDefine(clearElement, displayClearElement, "Display Clear Button", 4868, 0, true);

            useClearTagElement = new PropertyElement_Bool();
            useClearTagElement.Text = "Enable";
            AddDefine(clearElement, useClearTagElement, "Use Clear Tag", 5298, 0, true);

            clearTagElement = new PropertyElement_Tag(TagGroup.Project, TagIOType.bit_input);
            AddDefine(useClearTagElement, clearTagElement, "Clear Tag", 12416, 0, true);

            //Scroll Buttons
            PropertyElement_Bool displayScrollElement = new PropertyElement_Bool();
            displayScrollElement.Text = "Enable";
            AddDefine(optionElement, displayScrollElement, "Display Scroll Buttons", 5310, 0, true);

            PropertyElement_IntCombo scrollButtonsElement = new PropertyElement_IntCombo();
            // Each scroll button style shows a resource image next to its name in the combo.
            scrollButtonsElement.AddItemDefine(0, "Style 1", Resources.proplist_graphButton_1);
            scrollButtonsElement.AddItemDefine(1, "Style 2", Resources.proplist_graphButton_2);
            AddDefine(displayScrollElement, scrollButtonsElement, "Scroll Buttons", 10252, 0, true);

            PropertyElement_Bool displayPauseElement = new PropertyElement_Bool();
            displayPauseElement.Text = "Enable";
            AddDefine(optionElement, displayPauseElement, "Display Pause Button", 5309, 0, true);

            //Date & Time
            PropertyElement_Bool dateTimeElement = new PropertyElement_Bool();
            // Date and time formats are children of this checkbox. Each combo stores 0 through 3
            // in the listed order.
            dateTimeElement.Text = "Enable";
            AddDefine(optionElement, dateTimeElement, "Date & Time is Displayed on X-Axis", 5989, 0, true);

            PropertyElement_IntCombo dateFormatElement = new PropertyElement_IntCombo();
            dateFormatElement.AddItemDefine(0, "dd-mmm-yy", null);
            dateFormatElement.AddItemDefine(1, "dd/mm/yy", null);
            dateFormatElement.AddItemDefine(2, "mm/dd/yy", null);
            dateFormatElement.AddItemDefine(3, "yy/mm/dd", null);
            AddDefine(dateTimeElement, dateFormatElement, "Date Format", 9870, 0, true);

            PropertyElement_IntCombo timeFormatElement = new PropertyElement_IntCombo();
            timeFormatElement.AddItemDefine(0, "12 hour mode without sec", null);
            timeFormatElement.AddItemDefine(1, "12 hour mode with sec", null);
            timeFormatElement.AddItemDefine(2, "24 hour mode without sec", null);
            timeFormatElement.AddItemDefine(3, "24 hour mode with sec", null);
            AddDefine(dateTimeElement, timeFormatElement, "Time Format", 10086, 0, true);

            // Runs the label base definition once all line trend elements exist. The verifier
            // assignments follow it.
            base.LoadDefine_Object();

            // Both verifiers go on the checkboxes, not on the tag elements. They therefore run
            // when a checkbox is validated, and they demand a tag when the box is checked with
            // none set.
            useStopTagElement.VerifyExec = VerifyUseStartStopTag;
            useClearTagElement.VerifyExec = VerifyClearTag;
        }

        #endregion

        #region Event

        /// <summary>
        /// ペン編集ボタン押下時の処理
        /// </summary>
        void penEditElement_OnButtonClicked(object sender, EventArgs e)
        {
            // Nothing happens unless the sender is a PropertyElement_Button.
            PropertyElement_Button button = sender as PropertyElement_Button;
            if (button != null)
            {
                // The dialog receives the library, this definition and the grid. The using block
                // disposes the form whether the dialog returns OK or not.
                using (Form_LineTrendGraphPen form = new Form_LineTrendGraphPen())
                {
                    if (form.ShowPenEditDialog(_manageLIB, this, Grid) == DialogResult.OK)
                    {
                        // Only on OK is the button row marked as changed and redrawn with
                        // UpdateRow(false). Any other result leaves the change flag untouched.
                        button.SetIsChangeValueOn();
                        button.UpdateRow(false);
                    }
                }
            }
        }

        #endregion

        #region Verify

        /// <summary>
        /// Use Clear Tag
        /// </summary>
        protected bool VerifyClearTag(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            // Acts only when Use Clear Tag is being checked and the clear tag is not set.
            // SetTagFromTagDBDirect must then fill the tag, otherwise the check is refused by
            // returning false. Unchecking, an already set tag, or args of another type all return
            // true.
            PL_CheckValidateEventArgs e = args as PL_CheckValidateEventArgs;
            if ((e != null) && e.Checked && clearTagElement.IsContainNotSetTag)
            {
                if (!clearTagElement.SetTagFromTagDBDirect())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Use Start & Stop Tag
        /// </summary>
        protected bool VerifyUseStartStopTag(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            // Same rule as VerifyClearTag, applied to the start/stop tag. Checking the box while
            // the tag is unset succeeds only if SetTagFromTagDBDirect succeeds.
            PL_CheckValidateEventArgs e = args as PL_CheckValidateEventArgs;
            if ((e != null) && e.Checked && stopTagElement.IsContainNotSetTag)
            {
                if (!stopTagElement.SetTagFromTagDBDirect())
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region <PropertyElementGroup_LineTrendRange>
        /// <summary>
        /// Range
        /// </summary>
        protected class PropertyElementGroup_LineTrendRange : PropertyElementGroup
        {
            #region Property

            /// <summary>
            /// プロパティリストに定義されたElement情報
            /// </summary>
            protected PropertyElement                   rangeGroupElement;              
            /// <summary>
            /// The data type and floating point combos exist only in some Define modes and are null
            /// otherwise, so methods test them before use. Min and Max are created in every mode.
            /// </summary>
            protected PropertyElement_IntCombo          rangeDataTypeElement;   
            protected PropertyElement_IntCombo          floatingPointElement;   
            protected PropertyElement_Numeric           rangeMinElement;        
            protected PropertyElement_Numeric           rangeMaxElement;        
            
            #endregion
            
            #region Constructor

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public PropertyElementGroup_LineTrendRange()
                : base()
            {
            }

            #endregion

            #region Property Function

            /// <summary>
            /// ダイアログ用に指定されたデータタイプ
            /// </summary>
            protected int DataType_Dup { get; set; }

            #endregion

            #region Define

            /// <summary>
            /// 初期定義
            /// </summary>
            public void Define(bool isAllMode = true, int dataType = 0)     // 0 = 符号付整数
            {
                // Records the type passed in. Methods fall back to DataType_Dup when
                // rangeDataTypeElement is null, as in the reduced copy that VerifyDataType builds.
                DataType_Dup = dataType;       // DataType_Dup
    
                //Range
                rangeGroupElement = new PropertyElement();
                AddDefine(RootElement, rangeGroupElement, "Axis Range",      0, 0, true);
    
                // Full mode adds the data type combo together with its change handler and its
                // verifier. The reduced mode used for the dialog copy leaves the combo null.
                if(isAllMode)
                {
                    //Data Type
                    rangeDataTypeElement = new PropertyElement_IntCombo();
                    rangeDataTypeElement.AddItemDefine(0, "Signed", null);
                    rangeDataTypeElement.AddItemDefine(1, "Unsigned", null);
                    rangeDataTypeElement.AddItemDefine(2, "Floating Point", null);
    
                    AddDefine(rangeGroupElement, rangeDataTypeElement, "Data Type",  9853, 0, true);

                    rangeDataTypeElement.OnElementValueChanged += rangeDataTypeElement_OnElementValueChanged;
                    rangeDataTypeElement.VerifyExec = VerifyDataType;
                }
                
                // The floating point combo exists in full mode, or in reduced mode only when the
                // fixed type is 2. For example, Define(false, 1) creates only the header, Min and
                // Max.
                if(isAllMode || (dataType == 2))    // 2 = 浮動小数点
                {
                    // 浮動小数点
                    floatingPointElement = new PropertyElement_IntCombo();
                    floatingPointElement.IsMultiEdit = false;

                    // Offers 0 through 5, each used as both the stored value and the label.
                    for (int i = 0; i < 6; i++)
                    {
                        floatingPointElement.AddItemDefine(i, i.ToString(),  null);
                    }
                    
                    AddDefine(rangeGroupElement, floatingPointElement, "Floating Point", 13972, 0, false);       //r054 IsAll=true固定なので、falseにしました
                }
    
                //Min
                rangeMinElement = new PropertyElement_Numeric();
                AddDefine(rangeGroupElement, rangeMinElement, "Min",                 21332, 0, true);
    
                //Max
                rangeMaxElement = new PropertyElement_Numeric();
                AddDefine(rangeGroupElement, rangeMaxElement, "Max",                 21333, 0, true);

                // Min and Max share one verifier. VerifyRangeValue tells them apart by comparing
                // the sender with rangeMinElement.
                rangeMinElement.VerifyExec = VerifyRangeValue;
                rangeMaxElement.VerifyExec = VerifyRangeValue;
            }

            #endregion
            
            #region Function

            /// <summary>
            /// すべてのプロパティリスト情報をロードしたときのコールバック 
            /// </summary>
            public override void OnLoadComplete_AllSelectedObjects()
            {
                // The base handler runs first. SetRangeDataType then applies visibility, format
                // and limits to the values that were just loaded.
                base.OnLoadComplete_AllSelectedObjects();   //r320

                SetRangeDataType();
            }

            /// <summary>
            /// 画面上で編集した値を他のプロパティリスト定義クラスにも反映させる
            /// </summary>
            /// <param name="fromGroup"></param>
            public override void MoveElementsValue(PropertyElementGroup fromGroup)
            {
                // Copies values from another range group. A group of any other type is ignored.
                ObjDefine_LineTrendGraph.PropertyElementGroup_LineTrendRange from_line = fromGroup as ObjDefine_LineTrendGraph.PropertyElementGroup_LineTrendRange;
                if (from_line != null)
                {
                    // The optional combos are copied only when both groups have them. A reduced
                    // source without a data type combo therefore leaves this group's combo value
                    // as it was.
                    if ((rangeDataTypeElement != null) && (from_line.rangeDataTypeElement != null)) 
                    {
                        rangeDataTypeElement.Value = from_line.rangeDataTypeElement.Value;
                    }

                    if ((floatingPointElement != null) && (from_line.floatingPointElement != null))
                    {
                        floatingPointElement.Value = from_line.floatingPointElement.Value;
                    }

                    // Min and Max are copied unconditionally, so Define must already have run on
                    // both groups.
                    rangeMinElement.Value = from_line.rangeMinElement.Value;
                    rangeMaxElement.Value = from_line.rangeMaxElement.Value;
                }
            }
            /// <summary>
            /// 自身に保持しているエレメントに値をセットする
            /// </summary>
            public void SaveElements()
            {
                // Saves each element that exists, in the order Define created them, then redraws
                // the range header row.
                if (rangeDataTypeElement != null)
                {
                    rangeDataTypeElement.SaveElementValue();
                }

                if (floatingPointElement != null)
                {
                    floatingPointElement.SaveElementValue();
                }
                
                rangeMinElement.SaveElementValue();
                rangeMaxElement.SaveElementValue();

                rangeGroupElement.UpdateRow(true);   //r333
            }

            #endregion

            #region Verify

            /// <summary>
            /// データタイプが未定義に変更しようとした場合の処理
            /// </summary>
            /// <param name="sender">イベントの発生元</param>
            /// <param name="args">PL_ComboValidateEventArgs:入力された値</param>
            /// <param name="isShowErrorDlg">エラーメッセージボックスを出力するか</param>
            /// <returns>(true:正常終了,false:異常終了)</returns>
            protected bool VerifyDataType(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
            {
                // Intervenes only when the data type combo is Indeterminate and the args are combo
                // validation args. In every other case the change is accepted.
                PL_ComboValidateEventArgs e = args as PL_ComboValidateEventArgs;
                if (rangeDataTypeElement.Indeterminate && (e != null))
                {
                    //ダイアログには値を設定したバージョンのインスタンスを渡すこと
                    using (Form_SetAssociatedProperties form = new Form_SetAssociatedProperties())
                    {
                        // The temporary group is defined in reduced mode with the chosen value as
                        // its type. It has Min and Max, plus the floating point combo when that
                        // value is 2. DuplicateFrom links it to this group.
                        PropertyElementGroup_LineTrendRange pre = new PropertyElementGroup_LineTrendRange();
                        pre.InitElementGroup(_manageLIB);
                        pre.Define(false, (int)e.Value);
                        pre.DuplicateFrom = this;

                        // On OK the dialog's values are copied in and saved, and the type change
                        // is accepted. Any other result returns false and rejects it.
                        if (form.ShowSetAssociatedPropertiesDialog(_manageLIB, pre, e.Owner) == DialogResult.OK)
                        {
                            // ●Nativeから返却された値を自身に保持する
                            MoveElementsValue(pre);
                            
                            // ●自身に持っているエレメントに値をセットする
                            SaveElements();
                            
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                return true;
            }

            /// <summary>
            /// データタイプ変更時の処理
            /// </summary>
            void rangeDataTypeElement_OnElementValueChanged(object sender, EventArgs e)
            {
                // Reapplies visibility, format and limits each time the data type combo changes
                // value.
                SetRangeDataType();
            }

            /// <summary>
            /// RangeMax,Minのデータタイプ設定
            /// </summary>
            protected void SetRangeDataType()
            {
                // Does nothing until Define has created Min and Max.
                if((rangeMinElement != null) && (rangeMaxElement != null))
                {
                    // An indeterminate data type hides the floating point, Min and Max fields and
                    // skips all value adjustment, but the header row is still redrawn.
                    if((rangeDataTypeElement != null) && rangeDataTypeElement.Indeterminate)
                    {
                        //不定の場合は非表示
                        if (floatingPointElement != null)        
                        {
                            floatingPointElement.IsElementVisible = false;
                        }

                        rangeMinElement.IsElementVisible = false;
                        rangeMaxElement.IsElementVisible = false;
                    }
                    else
                    {
                        if (floatingPointElement != null)
                        {
                            floatingPointElement.IsElementVisible = true;
                        }

                        rangeMinElement.IsElementVisible = true;
                        rangeMaxElement.IsElementVisible = true;
                  
                        //修正前の値を保持
                        decimal defMinValue  = rangeMinElement.Value;
                        // The values before adjustment are kept so that only fields actually
                        // changed below get saved.
                        decimal defMaxValue  = rangeMaxElement.Value;

                        // Range切り替え
                        int dataType = rangeDataTypeElement != null ? rangeDataTypeElement.Value : DataType_Dup;

                        // Each field gets the type's format and RangeDataType and is clamped to
                        // the type's limits. The ordering check below then works on the clamped
                        // values.
                        SetRangeDataType(ref rangeMinElement, dataType);
                        SetRangeDataType(ref rangeMaxElement, dataType);
  
                        // Restores Min below Max after clamping. For example, Min 50 and Max 50
                        // gives Max 51 if 51 is within the type's maximum. If Min already sits at
                        // that maximum M, Max cannot become M+1, so Min becomes M-1 instead.
                        if (rangeMinElement.Value >= rangeMaxElement.Value)
                        {
                            // The Float limits are only starting values. GetRangeMinMax replaces
                            // them with the limits of the selected type when a library is present.
                            decimal min = (decimal)_manageLIB.TagMinValue(TagDataType.Float);
                            decimal max = (decimal)_manageLIB.TagMaxValue(TagDataType.Float);
    
                            GetRangeMinMax(dataType, ref min, ref max);

                            if((rangeMinElement.Value + 1) <= max)     //r333
                            {
                                rangeMaxElement.Value = (rangeMinElement.Value + 1);       //r333_debug
                            }
                            else
                            {
                                rangeMinElement.Value = (rangeMaxElement.Value - 1);      //r333_debug
                            }
                        }

                        if (floatingPointElement != null)
                        {
                            // The number of floating point digits can be edited only for type 2.
                            // For other types the combo stays visible but is disabled.
                            floatingPointElement.IsEnable_Element = (dataType == 2);
                        }

                        //Keyが起動しない現象への対応
                        if(defMinValue != rangeMinElement.Value) rangeMinElement.SaveElementValue();
                        if(defMaxValue != rangeMaxElement.Value) rangeMaxElement.SaveElementValue();
                    }

                    //表示の更新
                    rangeGroupElement.UpdateRow(true);   //r333
                }
            }

            /// <summary>
            /// RangeMax,Minのデータタイプ設定
            /// </summary>
            protected void SetRangeDataType(ref PropertyElement_Numeric target, int dataType)
            {
                //Format指定
                target.FormatMode = (dataType == 2) ? PropertyGridCell_NumText.FormatStyle.DecimalMode : PropertyGridCell_NumText.FormatStyle.Normal;
                // Format is decimal only for type 2. RangeDataType comes from
                // GetTagDataTypeFromDataType, which maps 0, 1 and 2 to INT16, UINT16 and Float.
                target.RangeDataType = GetTagDataTypeFromDataType(dataType);

                decimal min = (decimal)_manageLIB.TagMinValue(TagDataType.Float);
                decimal max = (decimal)_manageLIB.TagMaxValue(TagDataType.Float);

                GetRangeMinMax(dataType, ref min, ref max);

                // Clamps the value into the type's limits and flags the element as changed. For
                // example, a Min of -10 on a switch to type 1 becomes whatever TagMinValue returns
                // for UINT16.
                if (target.Value < min)
                {
                    target.Value = min;
                    target.SetIsChangeValueOn();
                }

                if (target.Value > max)
                {
                    target.Value = max;
                    target.SetIsChangeValueOn();
                }
            }

            /// <summary>
            /// データタイプ値からタグのデータタイプの値を取得
            /// </summary>
            /// <param name="dataType">データタイプの値</param>
            protected TagDataType GetTagDataTypeFromDataType(int dataType)
            {
                // INT16 is the default, so type 0 and any value other than 1 or 2 map to it.
                TagDataType min_range = TagDataType.INT16;     // 符号付整数
                switch (dataType)
                {
                    case 1: // 符号なし整数
                        min_range = TagDataType.UINT16;
                        break;
                    case 2: // 浮動小数点
                        min_range = TagDataType.Float;
                        break;
                }
                return min_range;
            }

            /// <summary>
            /// Native define range min max 取得
            /// </summary>
            protected void GetRangeMinMax(int dataType, ref decimal min, ref decimal max)
            {
                // Without a library, the caller's min and max are left as passed in.
                if (_manageLIB != null)
                {
                    TagDataType dataType2 = GetTagDataTypeFromDataType(dataType);
    
                    min = (decimal)_manageLIB.TagMinValue(dataType2);
                    max = (decimal)_manageLIB.TagMaxValue(dataType2);
                }
            }

            /// <summary>
            /// 入力された値が正常かのチェック
            /// </summary>
            protected bool VerifyRangeValue(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
            {
                // Returns false outright when no library is set.
                if (_manageLIB != null)
                {
                    PropertyElement_Numeric element = sender as PropertyElement_Numeric;   //r333
                    if (element != null) 
                    {
                        // A pending value from numeric text args takes precedence over the stored
                        // value, and their Owner parents any error box. With other args, the
                        // current value is checked and no owner is given.
                        decimal value = element.Value;    //r333 注：１要素なので、green barを外す
                        IWin32Window owner = null;
                        PL_NumericTextValidateEventArgs e = args as PL_NumericTextValidateEventArgs;   //r333
                        if(e != null)
                        {
                            value = e.Value;
                            owner = e.Owner;
                        }
    
                        // Disabled or hidden fields pass without checks. This includes Min and Max
                        // while the data type is indeterminate, because SetRangeDataType hides
                        // them then.
                        if (element.IsEnable && element.IsElementVisible)   //r333   //green bar混在時のエラー表示の対策
                        {
                            // First check: the value must fit the element's numeric range. When a
                            // message is wanted, 105 is shown with the type's min and max, looked
                            // up with the same DataType_Dup fallback that SetRangeDataType uses.
                            if(!(element.IsRangeNumeric(value)))
                            {
                                if(isShowErrorDlg == true)
                                {
                                    // These zeros are always replaced, because the library was
                                    // already checked for null above.
                                    decimal min = 0;
                                    decimal max = 0;
                                    int dataType = rangeDataTypeElement != null ? rangeDataTypeElement.Value : DataType_Dup;
    
                                    GetRangeMinMax(dataType, ref min, ref max);
    
                                    _manageLIB.ErrorMessageBox_OK_Owner(owner, 105, (double)(min), (double)(max));
                                }
                                return false;
                            }
                            
                            // Second check: Min must be strictly below Max's IndeterminateMin, and
                            // Max strictly above Min's IndeterminateMax. For example, with Max at
                            // 100, entering 100 for Min fails with message 151, while 99 passes.
                            bool isMin = (element == rangeMinElement);
                            if(!((isMin == true) ? value < rangeMaxElement.IndeterminateMin : (rangeMinElement.IndeterminateMax < value)))
                            {
                                if(isShowErrorDlg == true)
                                {
                                    _manageLIB.ErrorMessageBox_OK_Owner(owner, 151);
                                }
                                return false;
                            }
                        }
                    }
                    
                    return true;
                }
                return false;
            }

            #endregion
        }
        #endregion
    }
}
