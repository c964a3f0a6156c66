/*
 * Builds the property-grid definition for a PID faceplate bar meter control. It extends the label
 * definition with four sections: PV/SP, Output, Mode & Alarm, and Legends. LoadDefine_Object
 * builds the element tree under RootElement and then loads the base definitions. Only after that
 * does it attach the output tag's verify delegate and save-complete handler. When all selected
 * objects have loaded, OnLoadComplete_AllSelectedObjects ties the digit and range groups to their
 * tags, sets which tag groups PV/SP may pick, and toggles visibility. An output tag change may set
 * _IsNeedReloadAll in VerifyOutputTagChanged, and outTagElement_OnSaveComplete consumes that flag.
 */
using System;
using PPGLIB_CLI;
using PPGLIB_Managed;
using Manage_PropertyList;

namespace Manage_PropertyList
{
    /// <summary>
    /// 오브젝트별 정의 - PIDBarMeter.
    /// </summary>
    public class ObjDefine_PIDBarMeter : ObjDefine_Label
    {
        // member attribute
        // PV - SP등록

        /// <summary>
        /// PV 태그.
        /// </summary>
        protected PropertyElement_Tag pvTagElement;
        /// <summary>
        /// SP 태그.
        /// </summary>
        protected PropertyElement_Tag spTagElement;

        /// <summary>
        /// Point 'x'
        /// \brief PV/SP
        /// </summary>
        protected PropertyElementGroup_TotalFractDigits totalFractGroup_PVSP;
        /// <summary>
        /// Range max/min
        /// \brief PV/SP
        /// </summary>
        protected PropertyElementGroup_Range rangeGroup_PVSP;

        // Output 등록
        /// <summary>
        /// Output.
        /// </summary>
        protected PropertyElement_Tag outTagElement;

        /// <summary>
        /// Point 'x'
        /// \brief Output
        /// </summary>
        protected PropertyElementGroup_TotalFractDigits totalFractGroup_Out;
        /// <summary>
        /// Range max/min
        /// \brief Output
        /// </summary>
        protected PropertyElementGroup_Range rangeGroup_Out;
        /// <summary>
        /// Total & range - Associated complex.
        /// </summary>
        protected PropertyElementGroup_TagAssociatedComplex tagAssociatedComplex_Out;

        /// <summary>
        /// 저장후 다시 Loading을 해야 하는지?
        /// </summary>
        protected bool _IsNeedReloadAll;

        /// <summary>
        /// 생성자.
        /// </summary>
        /// <param name="library">라이브러리.</param>
        /// <param name="objInfo">오브젝트 정보.</param>
        public ObjDefine_PIDBarMeter(ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
            // The base constructor runs first, then password use is switched off for this control
            // before any definitions are loaded.
            IsUsePassword = false;
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        public override void Dispose()
        {
            // Only forwards to the base; the elements and groups held here are not released
            // separately.
            base.Dispose();
        }

        // properties

        /// <summary>
        /// 컨트롤(그룹) 명 읽어옴.
        /// </summary>
        public override string ControlName_Formatted { get { return "PID Faceplate Bar Meter"; } }

        // method

        // 정의 메서드들

        /// <summary>
        /// 객체에 대한 정의.
        /// </summary>
        protected override void LoadDefine_Object()
        {
            // PV & SP.
            PropertyElement pvSPAreaElement = new PropertyElement();
            // The PV/SP section and each element inside it are flagged single-type-only for
            // multi-edit, while the Output, Mode & Alarm and Legends sections are not.
            pvSPAreaElement.IsMultiEdit_SingleTypeOnly = true;
            // Section headers are added with 0 in both numeric arguments, whereas every leaf
            // element below passes its own nonzero value.
            AddDefine(RootElement, pvSPAreaElement, "Process Variable & Set Point", 0, 0, true);

            // PV Tag
            pvTagElement = new PropertyElement_Tag(TagGroup.ANALOG | TagGroup.SYSTEM, TagIOType.ALL);
            // Both tags start by accepting analog or system tags of any IO type;
            // SetPVSPSelectableTagGroup later replaces this filter with one derived from the PV
            // tag's data type.
            pvTagElement.IsPointup_Name = true;
            pvTagElement.IsMultiEdit_SingleTypeOnly = true;
            AddDefine(pvSPAreaElement, pvTagElement, "PV Tag", 12398, 0, true);
            // SP Tag
            spTagElement = new PropertyElement_Tag(TagGroup.ANALOG | TagGroup.SYSTEM, TagIOType.ALL);
            spTagElement.IsPointup_Name = true;
            spTagElement.IsMultiEdit_SingleTypeOnly = true;
            AddDefine(pvSPAreaElement, spTagElement, "SP Tag", 12399, 0, true);

            // The color elements stay local because nothing after definition reads them; the calls
            // below link each fore color to its back color.
            PropertyElement_Color PVForeColorElement = new PropertyElement_Color();
            PVForeColorElement.IsMultiEdit_SingleTypeOnly = true;
            AddDefine(pvSPAreaElement, PVForeColorElement, "PV Fore Color", 12498, 0, true);
            PropertyElement_Color PVBackColorElement = new PropertyElement_Color();
            PVBackColorElement.IsMultiEdit_SingleTypeOnly = true;
            AddDefine(pvSPAreaElement, PVBackColorElement, "PV Back Color", 12499, 0, true);
            PropertyElement_Color SPForeColorElement = new PropertyElement_Color();
            SPForeColorElement.IsMultiEdit_SingleTypeOnly = true;
            AddDefine(pvSPAreaElement, SPForeColorElement, "SP Fore Color", 12500, 0, true);
            PropertyElement_Color SPBackColorElement = new PropertyElement_Color();
            SPBackColorElement.IsMultiEdit_SingleTypeOnly = true;
            AddDefine(pvSPAreaElement, SPBackColorElement, "SP Back Color", 12501, 0, true);
            // 색상 패턴 매칭.
            PropertyElement_Color.SetPatternPair(PVForeColorElement, PVBackColorElement, ColorPatternType.FORE_CONTRARY_BACK);
            // The PV and SP colors are each paired with FORE_CONTRARY_BACK, the same pattern used
            // for the output colors, unlike the legend colors further down.
            PropertyElement_Color.SetPatternPair(SPForeColorElement, SPBackColorElement, ColorPatternType.FORE_CONTRARY_BACK);

            // 분할 수 Division
            PropertyElement_NumericSpin divisionElement = new PropertyElement_NumericSpin();
            // The division count spinner only accepts values from 1 to 20.
            divisionElement.Min = 1;
            divisionElement.Max = 20;
            divisionElement.IsMultiEdit_SingleTypeOnly = true;
            AddDefine(pvSPAreaElement, divisionElement, "No. of Divisions", 9975, 0, true);

            // Point 'x'
            totalFractGroup_PVSP = new PropertyElementGroup_TotalFractDigits();
            // Only the total-digit and fraction-digit entries get IDs; the group root and data
            // type IDs are left at 0.
            totalFractGroup_PVSP.DispID_GroupRoot = 0;
            totalFractGroup_PVSP.DispID_TotalDigits = 9860;
            totalFractGroup_PVSP.DispID_FractDigits = 9861;
            totalFractGroup_PVSP.DispID_DataType = 0;
            totalFractGroup_PVSP.GroupRootName = "Digits";
            // 초기화.
            totalFractGroup_PVSP.InitElementGroup(_manageLIB);

            // Each group follows the same order: set its properties, InitElementGroup with the
            // library, Define to build its elements, then AddDefineGroup to attach it under the
            // section.
            totalFractGroup_PVSP.Define();
            AddDefineGroup(pvSPAreaElement, totalFractGroup_PVSP);

            // Range max/min
            rangeGroup_PVSP = new PropertyElementGroup_Range();
            // Only the min and max entries of the PV/SP range get IDs. Its tag association and
            // format mode are set later in OnLoadComplete_AllSelectedObjects, not here.
            rangeGroup_PVSP.DispID_Root = 0;
            rangeGroup_PVSP.DispID_Min = 21332;
            rangeGroup_PVSP.DispID_Max = 21333;
            // 초기화.
            rangeGroup_PVSP.InitElementGroup(_manageLIB);

            rangeGroup_PVSP.Define();
            AddDefineGroup(pvSPAreaElement, rangeGroup_PVSP);



            // Output.
            PropertyElement outputElement = new PropertyElement();
            // The Output section header is attached directly to RootElement, as the PV/SP section
            // is.
            AddDefine(RootElement, outputElement, "Output", 0, 0, true);

            // Output tag
            outTagElement = new PropertyElement_Tag(TagGroup.ANALOG | TagGroup.SYSTEM, TagIOType.ALL);
            outTagElement.IsPointup_Name = true;
            // outTagElement is kept as a field because the output verify and save-complete
            // handlers, and the visibility logic, all read it.
            AddDefine(outputElement, outTagElement, "Output Tag", 12400, 0, true);

            PropertyElement_Color outputForeColorElement = new PropertyElement_Color();
            AddDefine(outputElement, outputForeColorElement, "Output Fore Color", 12497, 0, true);
            PropertyElement_Color outputBackColorElement = new PropertyElement_Color();
            AddDefine(outputElement, outputBackColorElement, "Output Back Color", 12496, 0, true);
            // 색상 패턴 매칭.
            PropertyElement_Color.SetPatternPair(outputForeColorElement, outputBackColorElement, ColorPatternType.FORE_CONTRARY_BACK);

            // Point 'x'
            totalFractGroup_Out = new PropertyElementGroup_TotalFractDigits();
            totalFractGroup_Out.DispID_GroupRoot = 0;
            // The output digits use their own entry IDs but share the "Digits" root name with the
            // PV/SP group.
            totalFractGroup_Out.DispID_TotalDigits = 13974;
            totalFractGroup_Out.DispID_FractDigits = 13975;
            totalFractGroup_Out.DispID_DataType = 0;
            totalFractGroup_Out.GroupRootName = "Digits";
            // 초기화.
            totalFractGroup_Out.InitElementGroup(_manageLIB);

            totalFractGroup_Out.Define();
            AddDefineGroup(outputElement, totalFractGroup_Out);

            // Range max/min
            rangeGroup_Out = new PropertyElementGroup_Range();
            rangeGroup_Out.DispID_Root = 0;
            rangeGroup_Out.DispID_Min = 21335;
            rangeGroup_Out.DispID_Max = 21336;
            // 초기화.
            rangeGroup_Out.InitElementGroup(_manageLIB);

            rangeGroup_Out.Define();
            AddDefineGroup(outputElement, rangeGroup_Out);

            // 통합 출력 처리.
            tagAssociatedComplex_Out = new PropertyElementGroup_TagAssociatedComplex();
            // The complex bundles the output digits and range groups so that one tag association,
            // one dialog and one row refresh reach both. It is initialized only after both groups
            // are added, and it is not itself passed to AddDefineGroup.
            tagAssociatedComplex_Out.AddGroup(totalFractGroup_Out);
            tagAssociatedComplex_Out.AddGroup(rangeGroup_Out);
            // 초기화.
            tagAssociatedComplex_Out.InitElementGroup(_manageLIB);



            // Mode & Alarm.
            PropertyElement modeAlarmElement = new PropertyElement();
            // Mode and alarm are digital-or-system bit tags. They are kept as locals because no
            // handler refers to them.
            AddDefine(RootElement, modeAlarmElement, "Mode & Alarm Tag", 0, 0, true);

            // Mode.
            PropertyElement_Tag modeElement = new PropertyElement_Tag(TagGroup.DIGITAL | TagGroup.SYSTEM, TagIOType.ALL);
            modeElement.IsPointup_Name = true;
            AddDefine(modeAlarmElement, modeElement, "Mode Bit Tag", 12401, 0, true);
            // Alarm.
            PropertyElement_Tag alarmElement = new PropertyElement_Tag(TagGroup.DIGITAL | TagGroup.SYSTEM, TagIOType.ALL);
            alarmElement.IsPointup_Name = true;
            AddDefine(modeAlarmElement, alarmElement, "Alarm Bit Tag", 12402, 0, true);



            // Legends.
            PropertyElement legendsElement = new PropertyElement();
            AddDefine(RootElement, legendsElement, "Legends", 0, 0, true);

            // Legend - Auto(Off).
            // Legend - Auto(On).
            PropertyElement_LanguageText autotTextOneElement = new PropertyElement_LanguageText(10, false);
            // Each legend is a single language-text element created with (10, false), even though
            // the note above it names both an Off and an On state.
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
            // The Auto and Manual legends share one fore/back color pair, and Alarm has its own
            // pair below.
            AddDefine(legendsElement, legendsTextAutoManualForeColorElement, "Auto & Manual Text Color", 12514, 0, true);
            PropertyElement_Color legendsTextAutoManualBackColorElement = new PropertyElement_Color();
            AddDefine(legendsElement, legendsTextAutoManualBackColorElement, "Auto & Manual Back Color", 12515, 0, true);

            // Legend text foreground/backgroud color (Alarm)
            PropertyElement_Color legendsTextAlarmForeColorElement = new PropertyElement_Color();
            AddDefine(legendsElement, legendsTextAlarmForeColorElement, "Alarm Text Color", 12516, 0, true);
            PropertyElement_Color legendsTextAlarmBackColorElement = new PropertyElement_Color();
            AddDefine(legendsElement, legendsTextAlarmBackColorElement, "Alarm Back Color", 12517, 0, true);

            // 글자 패턴 매칭.
            PropertyElement_Color.SetPatternPair(legendsTextAutoManualForeColorElement, legendsTextAutoManualBackColorElement, ColorPatternType.FORE_DEFAULT_BACK);
            // Legend colors are paired with FORE_DEFAULT_BACK, not the contrary pattern used for
            // the PV/SP and output colors.
            PropertyElement_Color.SetPatternPair(legendsTextAlarmForeColorElement, legendsTextAlarmBackColorElement, ColorPatternType.FORE_DEFAULT_BACK);

            // The base definitions load after this object's sections. The output tag handlers are
            // attached only afterwards.
            base.LoadDefine_Object();

            // Output : 데이터 형식 변경 시 -> totalFractGroup, rangeGroup_Out.
            outTagElement.OnSaveComplete += new EventHandler(outTagElement_OnSaveComplete);
            // The verify delegate can reject an output tag entry. The save-complete handler
            // re-applies the output association once an entry has been accepted.
            outTagElement.VerifyExec = new PropertyElement.VerifyDelegate(VerifyOutputTagChanged);
        }

        /// <summary>
        /// 상속 객체 Props 설정 후 처리 - 모두(중복).
        /// > 상위: _ObjDefine_Base._OnLoadComplete_AllSelectedObjects().
        /// </summary>
        protected override void OnLoadComplete_AllSelectedObjects()
        {
            // The base runs first, so the selected objects' values are in place before tag types
            // are read for association and visibility.
            base.OnLoadComplete_AllSelectedObjects();

            // Output 태그 설정 / totalFractGroup_PVSP, rangeGroup_PVSP - 별도.
            SetOutputTagAssign();

            #region PV & SP

            // PV/SP 태그 연관.
            totalFractGroup_PVSP.AssociatedTagElement = pvTagElement;
            // Only the PV tag drives the PV/SP digits and range groups; the SP tag is not
            // associated with them.
            rangeGroup_PVSP.AssociatedTagElement = pvTagElement;
            // rangeGroup_PVSP FormatMode 설정.
            rangeGroup_PVSP.SetFormatMode();

            // PV/SP 태그 설정.
            SetPVSPSelectableTagGroup();

            #endregion
        }

        #region PV & SP 태그

        /// <summary>
        /// PV/SP Visible 설정.
        /// </summary>
        protected void SetPVSPVisible()
        {
            // The null check covers a call made before LoadDefine_Object has created the elements.
            // The SP tag and PV/SP groups used below are created in the same method as
            // pvTagElement.
            if (pvTagElement != null)
            {
                // IndeterminateTagDataType. => Visible.
                bool isVisible = !pvTagElement.IndeterminateTagDataType;
                // When the PV tag's data type is indeterminate, the PV tag row, the SP tag row,
                // and the PV/SP digit and range roots are all hidden. When it is determinate, they
                // are all shown.
                pvTagElement.IsElementVisible = isVisible;
                spTagElement.IsElementVisible = isVisible;
                totalFractGroup_PVSP.GroupRootElement.IsElementVisible = isVisible;
                rangeGroup_PVSP.rangeRootElement.IsElementVisible = isVisible;

                // Only the two group roots are refreshed here; the tag rows are refreshed in
                // SetPVSPSelectableTagGroup before this method is called.
                totalFractGroup_PVSP.GroupRootElement.UpdateRow(true);
                rangeGroup_PVSP.rangeRootElement.UpdateRow(true);
            }
        }

        #endregion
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
                // Only the output digit and range roots are hidden, so the output tag row stays
                // visible and a different tag can still be entered.
                totalFractGroup_Out.GroupRootElement.IsElementVisible = isVisible;
                rangeGroup_Out.rangeRootElement.IsElementVisible = isVisible;

                totalFractGroup_Out.GroupRootElement.UpdateRow(true);
                rangeGroup_Out.rangeRootElement.UpdateRow(true);
            }
        }
        /// <summary>
        /// Output 태그 입력 시 검증.
        /// </summary>
        protected bool VerifyOutputTagChanged(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            // The cast yields null when other argument types arrive, and that skips the dialog
            // path entirely.
            PL_TagValidateEventArgs pl_tagValidate = args as PL_TagValidateEventArgs;

            // The dialog path runs only when the output tag is the sender, its current data type
            // is indeterminate, and tag-validation arguments were supplied. Any other combination
            // passes.
            if (sender == outTagElement && outTagElement.IndeterminateTagDataType && pl_tagValidate != null)
            {
                // The complex's dialog receives the entered tag's ID and owner. A false result
                // rejects the tag entry.
                if (!tagAssociatedComplex_Out.ShowAssociatedPropertiesDialog(pl_tagValidate.TagID, pl_tagValidate.Owner))
                {
                    return false;
                }

                // The flag is set only after the dialog succeeds. outTagElement_OnSaveComplete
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

            // The flag is cleared before the refresh, so a later save that showed no dialog does
            // not refresh the grouped rows again.
            if (_IsNeedReloadAll)
            {
                _IsNeedReloadAll = false;

                // Select/Open을 다시 수행하는 것은 오래걸릴 수 있으니 Tag Boolean -> 일반 일때 Range값 갱신을 직접 수행하는 처리.
                tagAssociatedComplex_Out.UpdateRows_InGroupList();
            }
        }

        /// <summary>
        /// Output 태그 연관 설정.
        /// \brief Point / Range
        /// </summary>
        protected void SetOutputTagAssign()
        {
            // Output 태그 연관.
            tagAssociatedComplex_Out.AssociatedTagElement = outTagElement;

            // rangeGroup_Out FormatMode 설정.
            rangeGroup_Out.SetFormatMode();

            // Output Tag 설정.
            SetOutputVisible();
        }

        #endregion

        #region PV & SP & Output 태그 공용

        /// <summary>
        /// PV/SP Selectable Tag Group 설정.
        /// </summary>
        protected void SetPVSPSelectableTagGroup()
        {
            // PV/SP Selectable Tag Group.
            pvTagElement.SelectableTagGroup = GetPVSPSelectableTagGroup(pvTagElement.SelectedTagDataType);
            // Both the PV and the SP filter are computed from the PV tag's selected data type.
            spTagElement.SelectableTagGroup = GetPVSPSelectableTagGroup(pvTagElement.SelectedTagDataType);

            // PV/SP 행 갱신.
            pvTagElement.UpdateRow(false);
            // The tag rows are refreshed with false before SetPVSPVisible updates the PV/SP group
            // roots.
            spTagElement.UpdateRow(false);

            // PV/SP 태그 설정.
            SetPVSPVisible();
        }

        /// <summary>
        /// PV/SP Selectable Tag Group 구하기.
        /// </summary>
        /// <param name="dataType">태그 데이터형.</param>
        protected PPGLIB_Managed.TagGroup GetPVSPSelectableTagGroup(PPGLIB_Managed.TagDataType dataType)
        {
            // ALL, Number and Unknown all map to ANALOG, so a PV with no fixed type still allows
            // analog picks. Every other data type is passed on to
            // TagManage.GetTagGroupFromTagDataType.
            switch (dataType)
            {
                    //알수 없는 경우 ( ALL )
                case TagDataType.ALL:
                case TagDataType.Number:
                case TagDataType.Unknown:
                    return TagGroup.ANALOG;
                default:
                    //지정한 tagdatatype의 TagGroup을 가져옵니다. (SystemTag, Analog Tag,... )
                    return TagManage.GetTagGroupFromTagDataType(dataType);
            }
        }

        #endregion
    }
}
