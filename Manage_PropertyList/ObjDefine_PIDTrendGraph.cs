/*
 * Builds the property-grid definition for a PID faceplate trend graph control on top of the label
 * definition. It covers general colors and legend, PV/SP tags and line colors, the output tag and
 * its range, mode and alarm bits, legend texts, sample rate, the X and Y axes, and options for
 * logging, start/stop and clear tags, and scroll buttons. LoadDefine_Object builds the tree, loads
 * the base definitions, and then attaches change handlers and verify delegates. SetScalingEnable
 * runs after every PV tag, SP tag or scaling-type change and once after the selected objects load.
 * It recomputes which Y-axis scale fields are enabled, their format and range type, and clamps the
 * stored min and max to the PV/SP limits. Output tag entry goes through VerifyOutputTagChanged and
 * outTagElement_OnSaveComplete, which share the _IsNeedReloadAll flag.
 */
using System;
using PPGLIB_CLI;
using PPGLIB_Managed;
using Manage_PropertyList;
using Manage_PropertyList.Properties;

namespace Manage_PropertyList
{
    /// <summary>
    /// 오브젝트별 정의 - PIDTrendGraph.
    /// </summary>
    public class ObjDefine_PIDTrendGraph : ObjDefine_Label
    {
        // member attribute

        /// <summary>
        /// PV 태그.
        /// </summary>
        protected PropertyElement_Tag pvTagElement;
        /// <summary>
        /// SP 태그.
        /// </summary>
        protected PropertyElement_Tag spTagElement;

        // Output.
        /// <summary>
        /// Output.
        /// </summary>
        protected PropertyElement_Tag outTagElement;

        /// <summary>
        /// Range max/min
        /// \brief Output
        /// </summary>
        protected PropertyElementGroup_Range rangeGroup_Out;

        /// <summary>
        /// 눈금 범위 지정 형태 [ Auto / Manual ].
        /// </summary>
        protected PropertyElement_IntCombo scaleTypeElement;
        /// <summary>
        /// 눈금 지정 - 하한.
        /// </summary>
        protected PropertyElement_Numeric scaleMinElement;
        /// <summary>
        /// 눈금 지정 - 상한.
        /// </summary>
        protected PropertyElement_Numeric scaleMaxElement;
        /// <summary>
        /// 소수점.
        /// </summary>
        protected PropertyElement_IntCombo floatingPointElement;

        /// <summary>
        /// Stop Checkbox.
        /// </summary>
        protected PropertyElement_Bool useStopTagElement;
        /// <summary>
        /// Stop - Tag.
        /// </summary>
        protected PropertyElement_Tag stopTagElement;
        /// <summary>
        /// Clear Checkbox.
        /// </summary>
        protected PropertyElement_Bool useClearTagElement;
        /// <summary>
        /// Clear - Tag.
        /// </summary>
        protected PropertyElement_Tag clearTagElement;

        /// <summary>
        /// 저장후 다시 Loading을 해야 하는지?
        /// </summary>
        protected bool _IsNeedReloadAll;

        /// <summary>
        /// 생성자.
        /// </summary>
        /// <param name="library">라이브러리.</param>
        /// <param name="objInfo">오브젝트 정보.</param>
        public ObjDefine_PIDTrendGraph(ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
            // The base constructor runs first; password use is then switched off for this control.
            IsUsePassword = false;
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        public override void Dispose()
        {
            // Only forwards to the base; the elements held by this class are not released
            // separately.
            base.Dispose();
        }

        // properties

        /// <summary>
        /// 컨트롤(그룹) 명 읽어옴.
        /// </summary>
        public override string ControlName_Formatted { get { return "PID Faceplate Trend Graph"; } }

        // method

        // 정의 메서드들

        /// <summary>
        /// 객체에 대한 정의.
        /// </summary>
        protected override void LoadDefine_Object()
        {
            #region General

            // Background.
            //// ㄴ PV & SP Back Color.
            PropertyElement_Color backColorElement = new PropertyElement_Color();
            // These two colors go under generalElement rather than RootElement, so they appear
            // alongside the label's general entries.
            AddDefine(generalElement, backColorElement, "PV & SP Back Color", 12536, 0, true);
            PropertyElement_Color lineColorElement = new PropertyElement_Color();
            AddDefine(generalElement, lineColorElement, "Axis Tick Marks Color", 12518, 0, true);

            // Legend.
            PropertyElement_Bool legendBool = new PropertyElement_Bool();
            legendBool.Text = "Enable";
            AddDefine(generalElement, legendBool, "Display Legends", 5788, 0, true);
            PropertyElement_BoolCombo legendModeBoolCombo = new PropertyElement_BoolCombo();
            // The legend mode combo is added as a child of the Display Legends checkbox and uses
            // the AdvancedNormal bool format.
            legendModeBoolCombo.BoolFormat = PropertyElement_BoolToggle.BoolFormatEnum.AdvancedNormal;
            AddDefine(legendBool, legendModeBoolCombo, "Mode", 4602, 0, true);

            #endregion

            #region PV & SP

            // PV & SP.
            PropertyElement pvSPAreaElement = new PropertyElement();
            pvSPAreaElement.IsMultiEdit_SingleTypeOnly = true;
            AddDefine(RootElement, pvSPAreaElement, "Process Variable & Set Point", 0, 0, true);

            // PV Tag
            pvTagElement = new PropertyElement_Tag(TagGroup.ANALOG | TagGroup.SYSTEM, TagIOType.ALL);
            pvTagElement.IsMultiEdit_SingleTypeOnly = true;
            // PV and SP tags are added with false as the last argument, as are the Y-axis scaling
            // elements, while the other leaves here pass true.
            AddDefine(pvSPAreaElement, pvTagElement, "PV Tag", 12398, 0, false);
            // SP Tag
            spTagElement = new PropertyElement_Tag(TagGroup.ANALOG | TagGroup.SYSTEM, TagIOType.ALL);
            spTagElement.IsMultiEdit_SingleTypeOnly = true;
            // Both tags are kept as fields because their value-change handlers and the scale
            // min/max logic read their selected data types.
            AddDefine(pvSPAreaElement, spTagElement, "SP Tag", 12399, 0, false);

            // PV Color.
            PropertyElement_Color pvLineColorElement = new PropertyElement_Color();
            pvLineColorElement.IsMultiEdit_SingleTypeOnly = true;
            // The PV and SP line colors are not linked as a pattern pair.
            AddDefine(pvSPAreaElement, pvLineColorElement, "PV Line Color", 12534, 0, true);
            // SP Color.
            PropertyElement_Color spLineColorElement = new PropertyElement_Color();
            spLineColorElement.IsMultiEdit_SingleTypeOnly = true;
            AddDefine(pvSPAreaElement, spLineColorElement, "SP Line Color", 12535, 0, true);


            #endregion

            #region Output.

            PropertyElement outputElement = new PropertyElement();
            AddDefine(RootElement, outputElement, "Output", 0, 0, true);

            // Output tag
            outTagElement = new PropertyElement_Tag(TagGroup.ANALOG | TagGroup.SYSTEM, TagIOType.ALL);
            // Unlike the PV/SP elements, the output tag is not flagged single-type-only for
            // multi-edit.
            AddDefine(outputElement, outTagElement, "Output Tag", 12400, 0, true);

            PropertyElement_Color outputForeColorElement = new PropertyElement_Color();
            AddDefine(outputElement, outputForeColorElement, "Output Fore Color", 12497, 0, true);
            PropertyElement_Color outputBackColorElement = new PropertyElement_Color();
            AddDefine(outputElement, outputBackColorElement, "Output Back Color", 12496, 0, true);
            // 색상 패턴 매칭.
            PropertyElement_Color.SetPatternPair(outputForeColorElement, outputBackColorElement, ColorPatternType.FORE_CONTRARY_BACK);
            // After pairing, SetPatternText gives both output color elements the labels "Fore" and
            // "Back".
            outputForeColorElement.SetPatternText("Fore", "Back");
            outputBackColorElement.SetPatternText("Fore", "Back");

            // Range max/min
            rangeGroup_Out = new PropertyElementGroup_Range();
            // This control has no digits group or associated complex, so the range group alone
            // carries the output tag association and the dialog for an indeterminate tag type.
            rangeGroup_Out.DispID_Root = 0;
            rangeGroup_Out.DispID_Min = 21335;
            rangeGroup_Out.DispID_Max = 21336;
            // 초기화.
            rangeGroup_Out.InitElementGroup(_manageLIB);

            // The group follows the order InitElementGroup, then Define, then AddDefineGroup under
            // the Output section.
            rangeGroup_Out.Define();
            AddDefineGroup(outputElement, rangeGroup_Out);

            #endregion

            #region Mode & Alarm Tag

            // Mode & Alarm.
            PropertyElement modeAlarmElement = new PropertyElement();
            AddDefine(RootElement, modeAlarmElement, "Mode & Alarm Tag", 0, 0, true);

            // Mode.
            PropertyElement_Tag modeElement = new PropertyElement_Tag(TagGroup.DIGITAL | TagGroup.SYSTEM, TagIOType.ALL);
            // Mode and alarm are digital-or-system bit tags kept as locals, since no handler
            // refers to them.
            AddDefine(modeAlarmElement, modeElement, "Mode Bit Tag", 12401, 0, true);
            // Alarm.
            PropertyElement_Tag alarmElement = new PropertyElement_Tag(TagGroup.DIGITAL | TagGroup.SYSTEM, TagIOType.ALL);
            AddDefine(modeAlarmElement, alarmElement, "Alarm Bit Tag", 12402, 0, true);

            #endregion



            #region Legends

            // Legends.
            PropertyElement legendsElement = new PropertyElement();
            AddDefine(RootElement, legendsElement, "Legends", 0, 0, true);


            // Legend - PV.
            PropertyElement_LanguageText legendPVElement = new PropertyElement_LanguageText(10, false);
            // The PV and SP legend texts are added ahead of the Auto, Manual, Alarm and Output
            // legends. Each is created with (10, false).
            AddDefine(legendsElement, legendPVElement, "PV Text", 26350, 0, true);
            // Legend - SP.
            PropertyElement_LanguageText legendSPElement = new PropertyElement_LanguageText(10, false);
            AddDefine(legendsElement, legendSPElement, "SP Text", 26351, 0, true);

            // Legend - Auto(Off).
            // Legend - Auto(On).
            PropertyElement_LanguageText autotTextOneElement = new PropertyElement_LanguageText(10, false);
            AddDefine(legendsElement, autotTextOneElement, "Auto Text", 25327, 0, true);
            // Legend - Manual(Off).
            // Legend - Manual(On).
            PropertyElement_LanguageText manualTextOneElement = new PropertyElement_LanguageText(10, false);
            AddDefine(legendsElement, manualTextOneElement, "Manual Text", 25328, 0, true);
            // Legend - Alarm(Off).
            // Legend - Alarm(On).
            PropertyElement_LanguageText alarmTextOneElement = new PropertyElement_LanguageText(10, false);
            AddDefine(legendsElement, alarmTextOneElement, "Alarm Text", 25330, 0, true);
            // Legend - Output(Off).
            // Legend - Output(On).
            PropertyElement_LanguageText outputTextOneElement = new PropertyElement_LanguageText(10, false);
            AddDefine(legendsElement, outputTextOneElement, "Output Text", 25332, 0, true);

            // Legend text foreground/backgroud color (Auto, Manual)
            PropertyElement_Color legendsTextAutoManualForeColorElement = new PropertyElement_Color();
            AddDefine(legendsElement, legendsTextAutoManualForeColorElement, "Auto & Manual Text Color", 12514, 0, true);
            PropertyElement_Color legendsTextAutoManualBackColorElement = new PropertyElement_Color();
            // Auto and Manual share one fore/back pair, and Alarm has its own pair below.
            AddDefine(legendsElement, legendsTextAutoManualBackColorElement, "Auto & Manual Back Color", 12515, 0, true);

            // Legend text foreground/backgroud color (Alarm)
            PropertyElement_Color legendsTextAlarmForeColorElement = new PropertyElement_Color();
            AddDefine(legendsElement, legendsTextAlarmForeColorElement, "Alarm Text Color", 12516, 0, true);
            PropertyElement_Color legendsTextAlarmBackColorElement = new PropertyElement_Color();
            AddDefine(legendsElement, legendsTextAlarmBackColorElement, "Alarm Back Color", 12517, 0, true);
            // Legend text foreground color (Output)
            PropertyElement_Color legendsTextOutputForeColorElement = new PropertyElement_Color();
            // The output legend has a text color only. It is not passed to SetPatternPair.
            AddDefine(legendsElement, legendsTextOutputForeColorElement, "Output Text Color", 12570, 0, true);

            // 글자 패턴 매칭.
            PropertyElement_Color.SetPatternPair(legendsTextAutoManualForeColorElement, legendsTextAutoManualBackColorElement, ColorPatternType.FORE_DEFAULT_BACK);
            // Legend color pairs use FORE_DEFAULT_BACK rather than the contrary pattern used for
            // the output colors.
            PropertyElement_Color.SetPatternPair(legendsTextAlarmForeColorElement, legendsTextAlarmBackColorElement, ColorPatternType.FORE_DEFAULT_BACK);

            #endregion



            #region Sample Rate Setup

            // Sample Rate Setup (전용 정의).
            PropertyElementGroup_SampleRateSetup sampleRateSetupGroup = new PropertyElementGroup_SampleRateSetup();
            // 초기화.
            sampleRateSetupGroup.InitElementGroup(_manageLIB);
            // The sample-rate group sets no IDs before Init and Define, and it is attached
            // directly to RootElement rather than inside a section header.
            sampleRateSetupGroup.Define();
            AddDefineGroup(RootElement, sampleRateSetupGroup);

            #endregion

            #region X-Axis

            // X-Axis.
            PropertyElement xAxisElement = new PropertyElement();
            AddDefine(RootElement, xAxisElement, "X-Axis", 0, 0, true);

            // Division 하위 항목.
            PropertyElement_Bool MajorMinorDigisionBool = new PropertyElement_Bool();
            MajorMinorDigisionBool.Text = "Enable";
            // The major and minor division spinners, the axis grid and the tick numbers checkboxes
            // are all children of this Divisions checkbox.
            AddDefine(xAxisElement, MajorMinorDigisionBool, "Divisions", 4853, 0, true);

            PropertyElement_NumericSpin xMajorDivisionSpin= new PropertyElement_NumericSpin();
            xMajorDivisionSpin.Min = 1;
            xMajorDivisionSpin.Max = 20; 
            // Major and minor divisions each accept values from 1 to 20.
            AddDefine(MajorMinorDigisionBool, xMajorDivisionSpin, "Major Divison", 13046, 0, true);

            PropertyElement_NumericSpin xMinorDivisionSpin = new PropertyElement_NumericSpin();
            xMinorDivisionSpin.Min = 1;
            xMinorDivisionSpin.Max = 20;
            AddDefine(MajorMinorDigisionBool, xMinorDivisionSpin, "Minor Divison", 13047, 0, true);

            PropertyElement_Bool axisGridBool = new PropertyElement_Bool();
            axisGridBool.Text = "Enable";
            AddDefine(MajorMinorDigisionBool, axisGridBool, "Axis Grid", 4856, 0, true);
            PropertyElement_Bool tickNumbersBool = new PropertyElement_Bool();
            tickNumbersBool.Text = "Enable";
            AddDefine(MajorMinorDigisionBool, tickNumbersBool, "Tick Numbers", 4857, 0, true);

            PropertyElement numberOfSampleGroup = new PropertyElement();
            AddDefine(xAxisElement, numberOfSampleGroup, "Number of Sample", 0, 0, true);

            PropertyElement_NumericSpin xPointPerChartSpin = new PropertyElement_NumericSpin();
            // Points per chart accepts 4 to 99, total stored points 10 to 65535, and samples
            // averaged per point 1 to 255.
            xPointPerChartSpin.Min = 4;
            xPointPerChartSpin.Max = 99;
            AddDefine(numberOfSampleGroup, xPointPerChartSpin, "Points per Chart", 9052, 0, true);
            //
            PropertyElement_NumericSpin xTotalStoredPointSpin = new PropertyElement_NumericSpin();
            xTotalStoredPointSpin.Min = 10;
            xTotalStoredPointSpin.Max = 65535;
            AddDefine(numberOfSampleGroup, xTotalStoredPointSpin, "Total Stored Points", 13147, 0, true);

            PropertyElement_NumericSpin xSamplesSpin = new PropertyElement_NumericSpin();
            xSamplesSpin.Min = 1;
            xSamplesSpin.Max = 255;
            AddDefine(numberOfSampleGroup, xSamplesSpin, "Samples to average per Point", 9053, 0, true);

            #endregion

            #region Y-Axis

            // Y-Axis.
            PropertyElement yAxisElement = new PropertyElement();
            AddDefine(RootElement, yAxisElement, "Y-Axis", 0, 0, true);

            PropertyElement_Bool yMajorMinorDigisionBool = new PropertyElement_Bool();
            yMajorMinorDigisionBool.Text = "Enable";
            // The Y-axis divisions block mirrors the X-axis block, with its own entry IDs.
            AddDefine(yAxisElement, yMajorMinorDigisionBool, "Divisions", 4860, 0, true);

            PropertyElement_NumericSpin yMajorDivisionSpin = new PropertyElement_NumericSpin();
            yMajorDivisionSpin.Min = 1;
            yMajorDivisionSpin.Max = 20;
            AddDefine(yMajorMinorDigisionBool, yMajorDivisionSpin, "Major Divison", 13053, 0, true);

            PropertyElement_NumericSpin yMinorDivisionSpin = new PropertyElement_NumericSpin();
            yMinorDivisionSpin.Min = 1;
            yMinorDivisionSpin.Max = 20;
            AddDefine(yMajorMinorDigisionBool, yMinorDivisionSpin, "Minor Divison", 13054, 0, true);

            PropertyElement_Bool yAxisGridBool = new PropertyElement_Bool();
            yAxisGridBool.Text = "Enable";
            AddDefine(yMajorMinorDigisionBool, yAxisGridBool, "Axis Grid", 4863, 0, true);
            PropertyElement_Bool yTickNumbersBool = new PropertyElement_Bool();
            yTickNumbersBool.Text = "Enable";
            AddDefine(yMajorMinorDigisionBool, yTickNumbersBool, "Tick Numbers", 4864, 0, true);

            scaleTypeElement = new PropertyElement_IntCombo();
            // Item value 0 means Auto Scale and 1 means Manual Scale. SetScalingEnable treats only
            // a Value of 1 as manual.
            scaleTypeElement.AddItemDefine(0, "Auto Scale", null);
            scaleTypeElement.AddItemDefine(1, "Manual Scale", null);
            // multi edit 타입을 선택하지 못하도록 설정한다
            scaleTypeElement.IsMultiEdit = false;
            // Multi-edit is switched off for the scaling combo, and it is added with false as its
            // last argument.
            AddDefine(yAxisElement, scaleTypeElement, "Scaling", 8967, 0, false);

            scaleMinElement = new PropertyElement_Numeric();
            // Min and Max are children of the scaling combo. SetScalingEnable enables them only
            // when Manual Scale is selected.
            AddDefine(scaleTypeElement, scaleMinElement, "Min", 21256, 0, false);
            scaleMaxElement = new PropertyElement_Numeric();
            AddDefine(scaleTypeElement, scaleMaxElement, "Max", 21257, 0, false);

            // The floating-point combo is kept as a field because SetScalingEnable toggles it
            // according to the PV/SP tag types.
            floatingPointElement = new PropertyElement_IntCombo();
            // multi edit 타입을 선택하지 못하도록 설정한다
            floatingPointElement.IsMultiEdit = false;
            for (int i = 0; i < 6; i++)
            {
                // The loop adds items 0 through 5, with each number used both as the value and as
                // its label text.
                floatingPointElement.AddItemDefine(i, i.ToString(), null);
            }
            AddDefine(scaleTypeElement, floatingPointElement, "Floating Point", 13972, 0, false);

            #endregion

            #region Option

            // Option.
            PropertyElement optionElement = new PropertyElement();
            AddDefine(RootElement, optionElement, "Option", 0, 0, true);

            //// 그래프 백업
            // Save Log Data Type
            PropertyElement_Bool saveLogBool = new PropertyElement_Bool();
            saveLogBool.Text = "Enable";
            AddDefine(optionElement, saveLogBool, "Save Log Data", 5347, 0, true);
            //
            // [ SD1, SD2, USB ]
            //
            PropertyElement_IntCombo Storage = new PropertyElement_IntCombo();
            // Storage values are 0 for SD1, 1 for SD2 and 2 for USB, listed under the Save Log
            // Data checkbox.
            Storage.AddItemDefine(0, "SD1", null);
            Storage.AddItemDefine(1, "SD2", null);
            Storage.AddItemDefine(2, "USB", null);
            AddDefine(saveLogBool, Storage, "Storage", 9446, 0, true);

            //// Start & Stop
            PropertyElement startStopElement = new PropertyElement();
            AddDefine(optionElement, startStopElement, "Start & Stop", 0, 0, true);

            // Start & Stop Mode
            PropertyElement_Bool startStopChkBool = new PropertyElement_Bool();
            startStopChkBool.Text = "Enable";
            AddDefine(startStopElement, startStopChkBool, "Display Start & Stop Button", 5868, 0, true);
            //
            // [Use Start & Stop Tag]
            //
            useStopTagElement = new PropertyElement_Bool();
            // This checkbox is a field because VerifyUseStartStopTag is attached to it, and the
            // start/stop tag element is added as its child.
            useStopTagElement.Text = "Enable";
            AddDefine(startStopElement, useStopTagElement, "Use Start & Stop Tag", 5297, 0, true);

            // Start & Stop Tag
            stopTagElement = new PropertyElement_Tag(TagGroup.DIGITAL | TagGroup.SYSTEM, TagIOType.ALL);
            AddDefine(useStopTagElement, stopTagElement, "Start & Stop Tag", 12415, 0, true);

            ////  Graph Clear
            PropertyElement clearElement = new PropertyElement();
            AddDefine(optionElement, clearElement, "Clear", 0, 0, true);

            PropertyElement_Bool clearChkBool = new PropertyElement_Bool();
            clearChkBool.Text = "Enable";
            AddDefine(clearElement, clearChkBool, "Display Clear Button", 5869, 0, true);

            //
            // [Use Clear Tag]
            //
            useClearTagElement = new PropertyElement_Bool();
            // Likewise, the clear tag element is this checkbox's child and is checked by
            // VerifyClearTag.
            useClearTagElement.Text = "Enable";
            AddDefine(clearElement, useClearTagElement, "Use Clear Tag", 5298, 0, true);
            
            // Clear Tag
            clearTagElement = new PropertyElement_Tag(TagGroup.DIGITAL | TagGroup.SYSTEM, TagIOType.ALL);
            AddDefine(useClearTagElement, clearTagElement, "Clear Tag", 12416, 0, true);
            
            //// Scroll Buttons
            // Display Scroll Buttons
            PropertyElement_Bool scrollBtnChkBool = new PropertyElement_Bool();
            scrollBtnChkBool.Text = "Enable";
            AddDefine(optionElement, scrollBtnChkBool, "Display Scroll Buttons", 5310, 0, true);

            // Scroll Buttons
            PropertyElement_IntCombo ScrollBtnComBox = new PropertyElement_IntCombo();
            // Each scroll-button style item carries a preview image from the project resources.
            ScrollBtnComBox.AddItemDefine(0, "Style 1", Resources.proplist_graphButton_1);
            ScrollBtnComBox.AddItemDefine(1, "Style 2", Resources.proplist_graphButton_2);
            AddDefine(scrollBtnChkBool, ScrollBtnComBox, "Scroll Buttons", 10252, 0, true);

            #endregion



            // The base definitions load after this object's sections. Every handler and verify
            // delegate below is attached only afterwards.
            base.LoadDefine_Object();

            // PV & SP - 이 뒤에.
            pvTagElement.OnElementValueChanged += new EventHandler(pvTagElement_OnElementValueChanged);
            // A change to either the PV or the SP tag reruns SetScalingEnable, because the scale
            // format, limits and floating-point availability depend on both tag types.
            spTagElement.OnElementValueChanged += new EventHandler(spTagElement_OnElementValueChanged);
            //
            scaleMinElement.VerifyExec = new PropertyElement.VerifyDelegate(VerifyScaleMinMax);
            // Min and max share one verifier, which tells them apart by comparing the sender with
            // scaleMinElement.
            scaleMaxElement.VerifyExec = new PropertyElement.VerifyDelegate(VerifyScaleMinMax);
            // Switching between Auto and Manual reruns SetScalingEnable to enable or disable the
            // manual fields.
            scaleTypeElement.OnElementValueChanged += new EventHandler(scaleTypeElement_OnElementValueChanged);

            // Output : 데이터 형식 변경 시 -> rangeGroup_Out.
            outTagElement.OnSaveComplete += new EventHandler(outTagElement_OnSaveComplete);
            // The output verify delegate can reject a tag entry. The save-complete handler
            // re-applies the range association once an entry has been accepted.
            outTagElement.VerifyExec = new PropertyElement.VerifyDelegate(VerifyOutputTagChanged);

            // PropertyElement_Bool useStopTagElement, useClearTagElement:검증
            useStopTagElement.VerifyExec = new PropertyElement.VerifyDelegate(VerifyUseStartStopTag);
            // Each use-tag checkbox validates its own child tag element when it is checked on.
            useClearTagElement.VerifyExec = new PropertyElement.VerifyDelegate(VerifyClearTag);
        }

        /// <summary>
        /// 상속 객체 Props 설정 후 처리 - 모두(중복).
        /// > 상위: _ObjDefine_Base._OnLoadComplete_AllSelectedObjects().
        /// </summary>
        protected override void OnLoadComplete_AllSelectedObjects()
        {
            // The base runs first so the selected objects' values are present before the output
            // association and scaling state are computed.
            base.OnLoadComplete_AllSelectedObjects();

            // Output 태그 설정.
            SetOutputTagAssign();

            // 눈금 범위 형태.
            SetScalingEnable();
        }

        /// <summary>
        /// Trend Graph Clear Tag 검증.
        /// </summary>
        protected bool VerifyClearTag(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            // The cast yields null for other argument types, and the check is then skipped.
            PL_CheckValidateEventArgs pl_checkValidate = args as PL_CheckValidateEventArgs;

            // ㄴ Use Clear Tag 가 체크 on일 경우.
            if (pl_checkValidate != null && pl_checkValidate.Checked)
            {
                // ㄴ 태그이름이 텍스트 박스에 있으나 Tag값이 Null이면 - DB에 존재하지 않을 때 Default Tag_ll 값이 설정되는데, default Tag_ll은 DB에 존재하지 않으므로 검증한다.
                if (clearTagElement.IsContainNotSetTag && !clearTagElement.SetTagFromTagDBDirect())
                {
                    // Reached only when the checkbox is being turned on, the clear tag element
                    // holds text without a resolved tag, and the direct tag-database lookup fails;
                    // the check is then rejected.
                    return false;
                }
            }

            // Turning the checkbox off passes without looking at the clear tag.
            return true;
        }

        /// <summary>
        /// Trend Graph Start/Stop Tag 검증.
        /// </summary>
        protected bool VerifyUseStartStopTag(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            // Same rule as VerifyClearTag, applied to the start/stop tag.
            PL_CheckValidateEventArgs pl_checkValidate = args as PL_CheckValidateEventArgs;

            // ㄴ Use Stop Tag 가 체크 on일 경우.
            if (pl_checkValidate != null && pl_checkValidate.Checked)
            {
                // ㄴ 태그이름이 텍스트 박스에 있으나 Tag값이 Null이면 - DB에 존재하지 않을 때 Default Tag_ll 값이 설정되는데, default Tag_ll은 DB에 존재하지 않으므로 검증한다.
                if (stopTagElement.IsContainNotSetTag && !stopTagElement.SetTagFromTagDBDirect())
                {
                    // Rejected when the start/stop tag has unresolved text and the direct database
                    // lookup fails while the box is being checked.
                    return false;
                }
            }

            return true;
        }

        #region Output 태그

        /// <summary>
        /// Output Visible 설정.
        /// </summary>
        protected void SetOutputVisible()
        {
            if (outTagElement != null)
            {
                // Boolean(NotCompatible): => Visible.
                bool isVisible = !outTagElement.IndeterminateTagDataType;
                // Only the output range root is shown or hidden, depending on whether the output
                // tag's data type is determinate. The output tag row itself stays visible.
                rangeGroup_Out.rangeRootElement.IsElementVisible = isVisible;

                // The range root row is refreshed after its visibility changes.
                rangeGroup_Out.rangeRootElement.UpdateRow(true);
            }
        }
        /// <summary>
        /// Output 태그 입력 시 검증.
        /// </summary>
        protected bool VerifyOutputTagChanged(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            // A null cast result skips the dialog and the entry passes.
            PL_TagValidateEventArgs pl_tagValidate = args as PL_TagValidateEventArgs;

            // The dialog runs only when the output tag is the sender, its current type is
            // indeterminate, and tag-validation arguments are present.
            if (sender == outTagElement && outTagElement.IndeterminateTagDataType && pl_tagValidate != null)
            {
                // The range group's own dialog receives the entered tag ID and owner. A false
                // result rejects the entry.
                if (!rangeGroup_Out.ShowAssociatedPropertiesDialog(pl_tagValidate.TagID, pl_tagValidate.Owner))
                {
                    return false;
                }

                // The flag is set only after the dialog succeeds, and outTagElement_OnSaveComplete
                // consumes it.
                _IsNeedReloadAll = true;
            }

            return true;
        }
        /// <summary>
        /// 태그 설정완료 이벤트.
        /// </summary>
        private void outTagElement_OnSaveComplete(object sender, EventArgs e)
        {
            // 일반 태그 설정.
            SetOutputTagAssign();

            // The flag is cleared before the refresh, so only the save that followed a dialog
            // refreshes the range rows.
            if (_IsNeedReloadAll)
            {
                _IsNeedReloadAll = false;

                // Select/Open을 다시 수행하는 것은 오래걸릴 수 있으니 Tag Boolean -> 일반 일때 Range값 갱신을 직접 수행하는 처리.
                rangeGroup_Out.RootElement.UpdateRow(true);
            }
        }

        /// <summary>
        /// Output 태그 연관 설정.
        /// \brief Range
        /// </summary>
        protected void SetOutputTagAssign()
        {
            // Output 태그 연관.
            rangeGroup_Out.AssociatedTagElement = outTagElement;

            // rangeGroup_Out FormatMode 설정.
            rangeGroup_Out.SetFormatMode();

            // Output Tag 설정.
            SetOutputVisible();
        }

        #endregion

        #region Y-Axis

        // Minimum / Maximum.
        // ㄴ Min / Max.

        /// <summary>
        /// 최소/최대값 구하기.
        /// </summary>
        private void GetScaleMinMax(ref decimal compare_Min, ref decimal compare_Max)
        {
            // Each limit comes from the library for the tag's selected data type and is converted
            // through double into decimal.
            decimal min_pv = (decimal)(double)_manageLIB.TagMinValue(pvTagElement.SelectedTagDataType);
            decimal min_sp = (decimal)(double)_manageLIB.TagMinValue(spTagElement.SelectedTagDataType);
            decimal max_pv = (decimal)(double)_manageLIB.TagMaxValue(pvTagElement.SelectedTagDataType);
            decimal max_sp = (decimal)(double)_manageLIB.TagMaxValue(spTagElement.SelectedTagDataType);

            // 비교 :: 최소값 / 최대값
            compare_Min = (min_pv < min_sp) ? min_pv : min_sp;
            compare_Max = (max_pv > max_sp) ? max_pv : max_sp;
        }

        /// <summary>
        /// scale Min/Max 범위 검증.
        /// </summary>
        protected bool VerifyScaleMinMax(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            // Both casts must succeed; otherwise the method falls through to a pass.
            PropertyElement_Numeric numElement = sender as PropertyElement_Numeric;
            PL_NumericTextValidateEventArgs pl_VarValidate = args as PL_NumericTextValidateEventArgs;

            if (numElement != null && pl_VarValidate != null)
            {
                // Whether the min field or the max field is the sender selects the error message
                // and the direction of the gap check.
                bool isMinClick = (sender == scaleMinElement);

                // Scale Value를 PV or SP 제한영역 안쪽으로 강제 이동.
                decimal compare_min = 0;
                // Both bounds start at 0 and are overwritten by GetScaleMinMax.
                decimal compare_max = 0;
                // ㄴ 최소/최대값 구하기.
                GetScaleMinMax(ref compare_min, ref compare_max);

                // 1. 체크 (1) Scale Value가 해당 조건에 범위를 벗어나는지.
                if (pl_VarValidate.Value < compare_min || pl_VarValidate.Value > compare_max)
                {
                    // The error dialog shows only when isShowErrorDlg is set. The min and max
                    // fields use different message IDs, but the entry fails either way.
                    if (isShowErrorDlg)
                    {
                        short messageID = isMinClick ? (short)220 : (short)221;
                        _manageLIB.ErrorMessageBox_OK_Owner(pl_VarValidate.Owner, messageID);
                    }

                    return false;
                }

                // 2. 체크 (2) Min 값이 Max 값보다 작은지, Max 값이 Min 값보다 큰지.
                bool isMinMaxGap = true;
                // The comparison is strict, so equal values fail. Example: with Max at 100,
                // entering 100 as Min gives 100 < 100, which is false, and the entry is rejected.
                if (isMinClick)
                {
                    isMinMaxGap = pl_VarValidate.Value < scaleMaxElement.Value;
                }
                else
                {
                    // For the max field, the entered value must be strictly greater than the
                    // current Min.
                    isMinMaxGap = pl_VarValidate.Value > scaleMinElement.Value;
                }

                // ㄴ Min/Max 간격이 맞지 않으면 검증 실패.
                if (isMinMaxGap == false)
                {
                    if (isShowErrorDlg)
                    {
                        // Message 222 is shown for a failed min/max gap.
                        _manageLIB.ErrorMessageBox_OK_Owner(pl_VarValidate.Owner, 222);    // 에러 : 'Min(Max) Num이 Max(Min) Num과 같거나 크면 안됩니다.' -> (222) MSG_ID_NOTLESS_MIN_MAX.
                    }

                    return false;
                }
            }

            // Non-numeric senders and other argument types pass without checks.
            return true;
        }

        /// <summary>
        /// 범위를 넘어선 Value 값을 강제 조정.
        /// </summary>
        protected void SetScaleValueIntoRange(PropertyElement_Numeric target, decimal min, decimal max)
        {
            // The two checks are independent. Example: with range −100 to 100, a value of 150
            // fails the first check, passes the second, and becomes 100.
            if (target.Value < min)
            {
                target.Value = min;
                // Each adjusted value is flagged as changed through SetIsChangeValueOn, while a
                // value already in range is left unflagged.
                target.SetIsChangeValueOn();
            }

            if (target.Value > max)
            {
                target.Value = max;
                target.SetIsChangeValueOn();
            }
        }

        /// <summary>
        /// 눈금 범위 형태에 따라서 '수동' 설정 사용유무 - grid에서 각 '수동'설정들이 활성화 관련 설정.
        /// \brief 148851 -  Y-Axis의 Manual Scale 설정 불량 조치.
        /// </summary>
        protected void SetScalingEnable()
        {
            // ㄴ 체크 : 'Manual Scaling'이 'Manual'로 설정되었는지.
            bool isManualScale = (scaleTypeElement.Value == 1);

            // ㄴ 체크 : 'PV'와 'SP' 중 하나라도 Float(PV/SP 둘 중 하나)으로 설정되었는지.
            bool isAnyTagFloat = (pvTagElement.SelectedTagDataType == TagDataType.Float ||
                spTagElement.SelectedTagDataType == TagDataType.Float);

            // 활성화 설정.
            scaleMinElement.IsEnable_Element = isManualScale;
            // Min and Max are enabled only when Value equals 1. Floating point is enabled
            // separately, whenever either the PV or the SP tag is Float, regardless of scaling
            // mode.
            scaleMaxElement.IsEnable_Element = isManualScale;
            floatingPointElement.IsEnable_Element = isAnyTagFloat;

            // Value 범위.
            scaleMinElement.RangeDataType = pvTagElement.SelectedTagDataType;
            // The numeric range type of both fields follows only the PV tag's data type.
            scaleMaxElement.RangeDataType = pvTagElement.SelectedTagDataType;
            // ㄴ Format.
            scaleMinElement.FormatMode = isAnyTagFloat ? PropertyGridCell_NumText.FormatStyle.OnlyFloatPoint :
                PropertyGridCell_NumText.FormatStyle.OnlyDecimal;
            // Float format applies if either tag is Float; otherwise only whole numbers are
            // accepted.
            scaleMaxElement.FormatMode = isAnyTagFloat ? PropertyGridCell_NumText.FormatStyle.OnlyFloatPoint :
                PropertyGridCell_NumText.FormatStyle.OnlyDecimal;

            // Range 저장값 보정.
            decimal compare_min = 0;
            // Both bounds start at 0 before GetScaleMinMax fills them from the PV/SP limits.
            decimal compare_max = 0;
            // ㄴ 최소/최대값 구하기.
            GetScaleMinMax(ref compare_min, ref compare_max);
            // Clamping runs in both scaling modes, so stored Min and Max stay within the combined
            // PV/SP limits even while Auto Scale is selected.
            SetScaleValueIntoRange(scaleMinElement, compare_min, compare_max);
            SetScaleValueIntoRange(scaleMaxElement, compare_min, compare_max);
            
            // Refreshing the scaling row updates it together with its Min, Max and Floating Point
            // children.
            scaleTypeElement.UpdateRow(true);
        }
        
        #endregion

        /// <summary>
        /// 스케일 타입 변경 - 스케일 설정 유무 값 변경 시.
        /// </summary>
        private void scaleTypeElement_OnElementValueChanged(object sender, EventArgs e)
        {
            // All three value-change handlers route to SetScalingEnable and do nothing else.
            SetScalingEnable();
        }
        /// <summary>
        /// SP 태그 변경시(이벤트).
        /// </summary>
        private void spTagElement_OnElementValueChanged(object sender, EventArgs e)
        {
            // An SP type change can alter the Float check and the combined limits that
            // SetScalingEnable uses.
            SetScalingEnable();
        }
        /// <summary>
        /// PV 태그 변경시(이벤트).
        /// </summary>
        private void pvTagElement_OnElementValueChanged(object sender, EventArgs e)
        {
            // A PV change also moves the range type of the scale fields, which follows the PV tag
            // alone.
            SetScalingEnable();
        }
    }
} 
