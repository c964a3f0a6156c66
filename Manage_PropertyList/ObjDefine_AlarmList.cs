/*
 * Builds the property-grid definition for an alarm list object, grouping its settings into list,
 * message, header, column, sort, date/time and operation-button sections. The constructor fills a
 * sort-mode table, and LoadDefine_Object uses it to create the property elements and hook their
 * change events. After all selected objects are loaded, and whenever the default screen or
 * selected-row style changes, the class re-derives which dependent rows are visible or enabled.
 * The sort-item combo is rebuilt from the sort-mode table each time the default screen changes.
 * Item names depend on a static count-mode flag that this rebuild sets.
 */
using System;
using System.Collections.Generic;

namespace Manage_PropertyList
{
    /// <summary>
    /// Property definition for the alarm list control; the fields below are elements whose values
    /// drive the visibility or enablement of other elements, so they are kept beyond
    /// LoadDefine_Object.
    /// </summary>
    public class ObjDefine_AlarmList : ObjDefine
    {
        /// <summary>
        /// Combo choosing the default screen; its value (c_mode_History, c_mode_Count or
        /// c_mode_Log) controls the summary option, the sort rows and the column dialog.
        /// </summary>
        protected PropertyElement_IntCombo defaultAlarmElement;
        protected PropertyElement_IntCombo summaryOptionElement;

        /// <summary>
        /// The style combo and the two colors under it; the colors are enabled or disabled from the
        /// style values by SetSelectedRowColorEnable.
        /// </summary>
        protected PropertyElement_IntCombo selectedRowStyleElement;
        protected PropertyElement_Color selectedRowForeColorElement;
        protected PropertyElement_Color selectedRowBackColorElement;

        /// <summary>
        /// Exactly one of these two rows is shown while the default screen is determinate: the
        /// editable sort combo outside log mode, or the fixed, disabled "Date/Time" row in log
        /// mode.
        /// </summary>
        protected PropertyElement_IntCombo sortItemElement;
        protected PropertyElement sortHistoricalElement;

        public override string ControlName_Formatted
        {
            get { return "Alarm List"; }
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Numeric values of these members are what the sort combo stores, so the gap at 4 must
        /// stay as it is.
        /// </summary>
        private enum eSortMode : int
        {
            eSortDefault = 0,
            eSortAlarmNo = 1,
            eSortMessage = 2,
            eSortConfirmReq = 3,
            eSortConfirmTime = 5,
            eSortClearedTime = 6,
        }

        /// <summary>
        /// One sort choice with a normal label and an optional alternative label used while the
        /// count screen is the default.
        /// </summary>
        private class SortModeStruct
        {
            public eSortMode SortMode;

            /// <summary>
            /// Uses _Name_Count only when the shared count flag is set and a count label was given;
            /// e.g. eSortDefault reads "Alarm No" in count mode, while eSortConfirmReq, which has
            /// no count label, always reads "Confirm Status Text".
            /// </summary>
            public string Name
            {
                get
                {
                    if (IsCountMode && _Name_Count.Length > 0)
                    {
                        return _Name_Count;
                    }
                    else
                    {
                        return _Name;
                    }
                }
            }
            public string _Name = "";
            public string _Name_Count = "";

            public SortModeStruct(eSortMode mode, string name, string name_count = "")
            {
                SortMode = mode;
                _Name = name;
                _Name_Count = name_count;
            }

            public override string ToString()
            {
                return Name;
            }

            /// <summary>
            /// Static, so one value is shared by every SortModeStruct of every alarm list
            /// definition; OnDefaultAlarmScreenChanged sets it just before reading names.
            /// </summary>
            public static bool IsCountMode;
        }
        /// <summary>
        /// Sort choices keyed by mode, filled once in the constructor; both the initial combo and
        /// each rebuild read names from here.
        /// </summary>
        private Dictionary<eSortMode, SortModeStruct> sortModeDict = new Dictionary<eSortMode, SortModeStruct>();

        /// <summary>
        /// Values stored by the default-screen combo; they are compared directly with
        /// defaultAlarmElement.Value.
        /// </summary>
        private const int
            c_mode_History = 0,
            c_mode_Count = 1,
            c_mode_Status = 2,
            c_mode_Log = 3;

        /// <summary>
        /// Key indexes passed alongside 38822 when each operation-button checkbox is defined, tying
        /// every checkbox to one button.
        /// </summary>
        private enum eKeyButtonIndex : int
        {
            eKeyIndex_MODE_SUMMARY = 0,
            eKeyIndex_MODE_COUNT = 1,
            eKeyIndex_MODE_LOG = 2,

            eKeyIndex_PAGE_UPDOWN = 3,
            eKeyIndex_LINE_UPDOWN = 4,

            eKeyIndex_DTLS = 5,
            eKeyIndex_CONFIRM = 6,
            eKeyIndex_CONFIRMALL = 7,
            eKeyIndex_CLEAR = 8,
            eKeyIndex_CLEARALL = 9,
        }

        /// <summary>
        /// Disables password use for this control and registers the six sort modes, with count-mode
        /// labels for the first three.
        /// </summary>
        public ObjDefine_AlarmList(PPGLIB_Managed.ManagedLibrary library, PPGLIB_CLI.ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
            IsUsePassword = false;
            //--Sort Mode Dict-
            AddSortModeDict(eSortMode.eSortDefault, "Activated Date/Time", "Alarm No");
            AddSortModeDict(eSortMode.eSortAlarmNo, "Alarm No", "Alarm Count");
            AddSortModeDict(eSortMode.eSortMessage, "Message", "Message");
            AddSortModeDict(eSortMode.eSortConfirmReq, "Confirm Status Text");
            AddSortModeDict(eSortMode.eSortConfirmTime, "Confirmed Date/Time");
            AddSortModeDict(eSortMode.eSortClearedTime, "Deactivated Date/Time");
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated mode, so each mode can be registered only once.
        /// </summary>
        private void AddSortModeDict(eSortMode mode, string name, string name_count = "")
        {
            sortModeDict.Add(mode, new SortModeStruct(mode, name, name_count));
        }

        /// <summary>
        /// Runs after the base has loaded values for all selected objects, so both dependent-state
        /// updates see the loaded values rather than defaults.
        /// </summary>
        protected override void OnLoadComplete_AllSelectedObjects()
        {
            base.OnLoadComplete_AllSelectedObjects();
            OnDefaultAlarmScreenChanged();
            SetSelectedRowColorEnable();
        }

        /// <summary>
        /// Creates every element of the property tree and attaches each to its parent group; the
        /// base call comes last, after the full tree exists.
        /// </summary>
        protected override void LoadDefine_Object()
        {
            defaultAlarmElement = new PropertyElement_IntCombo();
            defaultAlarmElement.AddItemDefine(c_mode_History, "Alarm Summary");
            defaultAlarmElement.AddItemDefine(c_mode_Count, "Alarm Count");
            defaultAlarmElement.AddItemDefine(c_mode_Log, "Historical Alarm View");
            // The change handler is attached after AddDefine, so visibility of the summary and
            // sort rows follows every later edit of this combo.
            AddDefine(generalElement, defaultAlarmElement, "Display Default Alarm Screen", 9895);
            defaultAlarmElement.OnElementValueChanged += new EventHandler(defaultAlarmElement_OnElementValueChanged);

            summaryOptionElement = new PropertyElement_IntCombo();
            summaryOptionElement.AddItemDefine((int)PPGLIB_Managed.SUMMARYOPTION.SUMMARYOPTION_ALL, "Show All Alarms");
            summaryOptionElement.AddItemDefine((int)PPGLIB_Managed.SUMMARYOPTION.SUMMARYOPTION_ACTIVEONLY, "Show Active Alarms Only");
            summaryOptionElement.AddItemDefine((int)PPGLIB_Managed.SUMMARYOPTION.SUMMARYOPTION_CLEAREDONLY, "Show Deactivated Alarms Only");
            summaryOptionElement.AddItemDefine((int)PPGLIB_Managed.SUMMARYOPTION.SUMMARYOPTION_CONFIRMEDONLY, "Show Confirmed Alarms Only");
            summaryOptionElement.AddItemDefine((int)PPGLIB_Managed.SUMMARYOPTION.SUMMARYOPTION_NOTVONFIRMEDONLY, "Show Unconfirmed Alarms Only");
            AddDefine(generalElement, summaryOptionElement, "Summary Option", 10189);

            PropertyElement listForamtGroup = new PropertyElement();
            AddDefine(RootElement, listForamtGroup, "List Format");

            PropertyElement_Color listBackColor = new PropertyElement_Color();
            AddDefine(listForamtGroup, listBackColor, "List Back Color", 12551);

            PropertyElement_Bool grindLineShow = new PropertyElement_Bool() { Text = "Enable" };
            AddDefine(listForamtGroup, grindLineShow, "Grid Line", 6060);

            PropertyElement_Color grindLineColor = new PropertyElement_Color();
            AddDefine(listForamtGroup, grindLineColor, "Grid Line Color", 12552);

            PropertyElement_Bool touchOperation = new PropertyElement_Bool() { Text = "Enable" };
            AddDefine(listForamtGroup, touchOperation, "Enable List Touch Operation", 6089);

            // Selected row style; the two color elements are defined as its children, so they sit
            // under it in the tree.
            selectedRowStyleElement = new PropertyElement_IntCombo();
            selectedRowStyleElement.AddItemDefine((int)PPGLIB_Managed.ALARMLIST_SELECTEDROWSTYLE.LIST_SELECTEDROWSTYLE_RECT, "Rectangle");
            selectedRowStyleElement.AddItemDefine((int)PPGLIB_Managed.ALARMLIST_SELECTEDROWSTYLE.LIST_SELECTEDROWSTYLE_UNDERLINE, "Underline");
            selectedRowStyleElement.AddItemDefine((int)PPGLIB_Managed.ALARMLIST_SELECTEDROWSTYLE.LIST_SELECTEDROWSTYLE_FILL, "Fill");
            selectedRowStyleElement.AddItemDefine((int)PPGLIB_Managed.ALARMLIST_SELECTEDROWSTYLE.LIST_SELECTEDROWSTYLE_NONE, "None");
            AddDefine(listForamtGroup, selectedRowStyleElement, "Selected Row Style", 10171);
            selectedRowStyleElement.OnElementValueChanged += new EventHandler(selectedRowStyleElement_OnElementValueChanged);

            selectedRowForeColorElement = new PropertyElement_Color();
            AddDefine(selectedRowStyleElement, selectedRowForeColorElement, "Text Color", 12541);

            selectedRowBackColorElement = new PropertyElement_Color();
            AddDefine(selectedRowStyleElement, selectedRowBackColorElement, "Back Color", 12542);

            // Pairs text and back color in one color pattern; the same pairing is applied to every
            // fore/back pair below.
            PropertyElement_Color.SetPatternPair(selectedRowForeColorElement, selectedRowBackColorElement, PPGLIB_Managed.ColorPatternType.COLORPATTERNTYPE_FRAME_TO_BITMAP);

            PropertyElement messageFormatForamtGroup = new PropertyElement();
            AddDefine(RootElement, messageFormatForamtGroup, "Alarm Message Format");

            //Active
            PropertyElement_Color activeTextColor = new PropertyElement_Color();
            AddDefine(messageFormatForamtGroup, activeTextColor, "Active Text Color", 12543);

            PropertyElement_Color activeBackColor = new PropertyElement_Color();
            AddDefine(messageFormatForamtGroup, activeBackColor, "Active Back Color", 12544);

            PropertyElement_Bool activeTextBlink = new PropertyElement_Bool() { Text = "Blink" };
            AddDefine(messageFormatForamtGroup, activeTextBlink, "Active Text Blink", 6057);

            //Confirmed
            PropertyElement_Color confirmTextColor = new PropertyElement_Color();
            AddDefine(messageFormatForamtGroup, confirmTextColor, "Active Confirmed Text Color", 12545);

            PropertyElement_Color confirmBackColor = new PropertyElement_Color();
            AddDefine(messageFormatForamtGroup, confirmBackColor, "Active Confirmed Back Color", 12546);

            PropertyElement_Bool confirmTextBlink = new PropertyElement_Bool() { Text = "Blink" };
            AddDefine(messageFormatForamtGroup, confirmTextBlink, "Active Confirmed Text Blink", 6058);

            //Clear
            PropertyElement_Color clearTextColor = new PropertyElement_Color();
            AddDefine(messageFormatForamtGroup, clearTextColor, "Deactivated Text Color", 12547);

            PropertyElement_Color clearBackColor = new PropertyElement_Color();
            AddDefine(messageFormatForamtGroup, clearBackColor, "Deactivated Back Color", 12548);

            PropertyElement_Bool clearTextBlink = new PropertyElement_Bool() { Text = "Blink" };
            AddDefine(messageFormatForamtGroup, clearTextBlink, "Deactivated Text Blink", 6059);

            //Count
            PropertyElement_Color countTextColor = new PropertyElement_Color();
            AddDefine(messageFormatForamtGroup, countTextColor, "Alarm Count Text Color", +12584);

            PropertyElement_Color countBackColor = new PropertyElement_Color();
            AddDefine(messageFormatForamtGroup, countBackColor, "Alarm Count Back Color", +12585);

            PropertyElement_Color.SetPatternPair(activeTextColor, activeBackColor, PPGLIB_Managed.ColorPatternType.COLORPATTERNTYPE_FRAME_TO_BITMAP);
            PropertyElement_Color.SetPatternPair(confirmTextColor, confirmBackColor, PPGLIB_Managed.ColorPatternType.COLORPATTERNTYPE_FRAME_TO_BITMAP);
            PropertyElement_Color.SetPatternPair(clearTextColor, clearBackColor, PPGLIB_Managed.ColorPatternType.COLORPATTERNTYPE_FRAME_TO_BITMAP);
            PropertyElement_Color.SetPatternPair(countTextColor, countBackColor, PPGLIB_Managed.ColorPatternType.COLORPATTERNTYPE_FRAME_TO_BITMAP);

            PropertyElement_FontSize declareTextSize = new PropertyElement_FontSize();
            AddDefine(messageFormatForamtGroup, declareTextSize, "Text Size", 12595);

            // Character count is limited to the range 1 through 128.
            PropertyElement_NumericSpin declareCharacter = new PropertyElement_NumericSpin() { Min = 1, Max = 128 };
            AddDefine(messageFormatForamtGroup, declareCharacter, "Characters", 14261);

            PropertyElement_Bool invSelected = new PropertyElement_Bool() { Text = "Enable" };
            AddDefine(messageFormatForamtGroup, invSelected, "Auto-Expand Message Cell", 6052);

            PropertyElement headerFormatForamtGroup = new PropertyElement();
            AddDefine(RootElement, headerFormatForamtGroup, "Header Format");

            PropertyElement_Bool headerOperationTitle = new PropertyElement_Bool() { Text = "Enable" };
            AddDefine(headerFormatForamtGroup, headerOperationTitle, "Display Title", 6062);

            PropertyElement_Bool headerOperationHeader = new PropertyElement_Bool() { Text = "Enable" };
            AddDefine(headerFormatForamtGroup, headerOperationHeader, "Display Header", 6063);

            PropertyElement_Color headerTextColor = new PropertyElement_Color();
            AddDefine(headerFormatForamtGroup, headerTextColor, "Header Text Color", 12549);

            PropertyElement_Color headerBackColor = new PropertyElement_Color();
            AddDefine(headerFormatForamtGroup, headerBackColor, "Header Back Color", 12550);

            PropertyElement_Color.SetPatternPair(headerTextColor, headerBackColor, PPGLIB_Managed.ColorPatternType.COLORPATTERNTYPE_FRAME_TO_BITMAP);

            PropertyElement_FontSize headerTextSize = new PropertyElement_FontSize();
            AddDefine(headerFormatForamtGroup, headerTextSize, "Text Size", 12589);

            PropertyElement columnSelectionGroup = new PropertyElement();
            // Column selection rows are defined with extra arguments 0, 0, false, unlike the other
            // groups, and edit through a dialog instead of an inline value.
            AddDefine(RootElement, columnSelectionGroup, "Column Selection", 0, 0, false);

            PropertyElement_WideButton columnSelectionElement = new PropertyElement_WideButton()
            { Text = "Edit Column Selection & Order", Icon = Manage_PropertyList.Properties.Resources.Edit };

            AddDefine(columnSelectionGroup, columnSelectionElement, "Column Selection & Order", 0, 0, false);
            // Clicking opens the column dialog; see columnSelectionElement_OnButtonClicked.
            columnSelectionElement.OnButtonClicked += new EventHandler(columnSelectionElement_OnButtonClicked);

            // Sort Option is a checkbox whose children are the sort item, the fixed historical
            // item, the order and header-touch sorting.
            PropertyElement_Bool sortOptionElement = new PropertyElement_Bool() { Text = "Enable" };
            AddDefine(RootElement, sortOptionElement, "Sort Option", 6072);

            sortItemElement = new PropertyElement_IntCombo();
            // Initial items come from the table values; OnDefaultAlarmScreenChanged later clears
            // and re-adds them in a fixed order for the current screen.
            foreach (var obj in sortModeDict.Values)
            {
                sortItemElement.AddItemDefine((int)obj.SortMode, obj.Name);
            }
           
            AddDefine(sortOptionElement, sortItemElement, "Default Sort Item", 10188);

            // Disabled placeholder shown as the default sort item in log mode, where no sort
            // choice is offered.
            sortHistoricalElement = new PropertyElement() { Text = "Date/Time" };
            sortHistoricalElement.IsEnable_Element = false;
            AddDefine(sortOptionElement, sortHistoricalElement, "Default Sort Item");

            PropertyElement_IntCombo sortOrderElement = new PropertyElement_IntCombo();
            sortOrderElement.AddItemDefine((int)PPGLIB_Managed.SORTORDER.SORTORDER_ASCENDING, "Ascending");
            sortOrderElement.AddItemDefine((int)PPGLIB_Managed.SORTORDER.SORTORDER_DESCENDING, "Descending");
            AddDefine(sortOptionElement, sortOrderElement, "Sort Order", 10186);

            PropertyElement_Bool sortClickHeaderElement = new PropertyElement_Bool() { Text = "Enable" };
            AddDefine(sortOptionElement, sortClickHeaderElement, "Sort by Touching Column Header", 6096);

            PropertyElement dateTimeGroup = new PropertyElement();
            AddDefine(RootElement, dateTimeGroup, "Date & Time Option");

            // Each date/time group must be initialised with the library and then Define()d before
            // being attached; the three groups differ only in name and display IDs.
            PropertyElementGroup_DateTimeOption activatedTime = new PropertyElementGroup_DateTimeOption()
            {
                GroupName = "Activated",
                DispID_UseDate = 6077,
                DispID_Date = 10175,
                DispID_UseTime = 6078,
                DispID_Time = 10176,
            };
            activatedTime.InitElementGroup(_manageLIB);
            activatedTime.Define();
            AddDefineGroup(dateTimeGroup, activatedTime);

            PropertyElementGroup_DateTimeOption confirmedTime = new PropertyElementGroup_DateTimeOption()
            {
                GroupName = "Confirmed",
                DispID_UseDate = 6081,
                DispID_Date = 10179,
                DispID_UseTime = 6082,
                DispID_Time = 10180,
            };
            confirmedTime.InitElementGroup(_manageLIB);
            confirmedTime.Define();
            AddDefineGroup(dateTimeGroup, confirmedTime);

            PropertyElementGroup_DateTimeOption clearedTime = new PropertyElementGroup_DateTimeOption()
            {
                GroupName = "Deactivated",
                DispID_UseDate = 6085,
                DispID_Date = 10183,
                DispID_UseTime = 6086,
                DispID_Time = 10184,
            };
            clearedTime.InitElementGroup(_manageLIB);
            clearedTime.Define();
            AddDefineGroup(dateTimeGroup, clearedTime);

            // Operation Buttons is itself a checkbox; each child checkbox enables one key,
            // identified by its eKeyButtonIndex.
            PropertyElement_Bool operationFormatGroup = new PropertyElement_Bool();
            AddDefine(RootElement, operationFormatGroup, "Operation Buttons", 6053);

            PropertyElement_FontSize opearationTextSize = new PropertyElement_FontSize();
            AddDefine(operationFormatGroup, opearationTextSize, "Text Size", 12599);

            PropertyElement_Bool usePageUpDownBtn = new PropertyElement_Bool() { Text = "Enable" };
            AddDefine(operationFormatGroup, usePageUpDownBtn, "Page Up/Down", 38822, (int)eKeyButtonIndex.eKeyIndex_PAGE_UPDOWN);

            PropertyElement_Bool useLineUpDownBtn = new PropertyElement_Bool() { Text = "Enable" };
            AddDefine(operationFormatGroup, useLineUpDownBtn, "Line Up/Down", 38822, (int)eKeyButtonIndex.eKeyIndex_LINE_UPDOWN);

            PropertyElement_Bool useClaerAllBtn = new PropertyElement_Bool() { Text = "Enable" };
            AddDefine(operationFormatGroup, useClaerAllBtn, "Clear All", 38822, (int)eKeyButtonIndex.eKeyIndex_CLEARALL);

            PropertyElement_Bool useDtlsBtn = new PropertyElement_Bool() { Text = "Enable" };
            AddDefine(operationFormatGroup, useDtlsBtn, "Details", 38822, (int)eKeyButtonIndex.eKeyIndex_DTLS);

            PropertyElement_Bool useConfirmBtn = new PropertyElement_Bool() { Text = "Enable" };
            AddDefine(operationFormatGroup, useConfirmBtn, "Confirm", 38822, (int)eKeyButtonIndex.eKeyIndex_CONFIRM);

            PropertyElement_Bool useConfirmAllBtn = new PropertyElement_Bool() { Text = "Enable" };
            AddDefine(operationFormatGroup, useConfirmAllBtn, "Confirm All", 38822, (int)eKeyButtonIndex.eKeyIndex_CONFIRMALL);

            PropertyElement_Bool useResetCountBtn = new PropertyElement_Bool() { Text = "Enable" };
            AddDefine(operationFormatGroup, useResetCountBtn, "Reset Count", 38822, (int)eKeyButtonIndex.eKeyIndex_CLEAR);

            base.LoadDefine_Object();
        }

        /// <summary>
        /// Opens the column selection dialog, telling it whether the count screen is the default so
        /// it can offer the matching columns.
        /// </summary>
        void columnSelectionElement_OnButtonClicked(object sender, EventArgs e)
        {
            // Returns silently if the sender isn't a PropertyElement_Button or the default-screen
            // combo hasn't been defined.
            PropertyElement_Button btnElement = sender as PropertyElement_Button;
            if (defaultAlarmElement != null && btnElement != null)
            {
                using (Form_AlarmList_ColumnSelection cfg = new Form_AlarmList_ColumnSelection())
                {
                    if (cfg.ShowColumnSelectionDialog(_manageLIB, (defaultAlarmElement.Value == c_mode_Count), this, Grid) == System.Windows.Forms.DialogResult.OK)
                    {
                        // Only an OK result marks the button row as changed and redraws it;
                        // cancelling leaves the row untouched.
                        btnElement.SetIsChangeValueOn();
                        btnElement.UpdateRow();
                    }
                }
            }
        }

        void selectedRowStyleElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetSelectedRowColorEnable();
        }

        /// <summary>
        /// Enables the selected-row colors from the style values of all selected objects: text
        /// color only if every value is Fill, back color unless any value is None.
        /// </summary>
        protected void SetSelectedRowColorEnable()
        {
            if (selectedRowStyleElement != null && selectedRowForeColorElement != null && selectedRowBackColorElement != null)
            {
                // One value per selected object, so mixed selections are handled value by value;
                // an empty list leaves both colors enabled.
                List<int> valueList = selectedRowStyleElement.GetValueAll();
                bool isForeFill = true;
                bool isBackFill = true;

                // Example: values {Fill, Rectangle} give text disabled, back enabled; {Fill, None}
                // disable both and the loop stops early, since neither flag can turn true again.
                foreach (int value in valueList)
                {
                    if (value != (int)PPGLIB_Managed.ALARMLIST_SELECTEDROWSTYLE.LIST_SELECTEDROWSTYLE_FILL)
                    {
                        isForeFill = false;
                    }
                    if (value == (int)PPGLIB_Managed.ALARMLIST_SELECTEDROWSTYLE.LIST_SELECTEDROWSTYLE_NONE)
                    {
                        isBackFill = false;
                    }
                    if (!isForeFill && !isBackFill)
                    {
                        break;
                    }
                }

                selectedRowForeColorElement.SetEnableElement(isForeFill, false, true);
                selectedRowBackColorElement.SetEnableElement(isBackFill, false, true);
            }
        }

        /// <summary>
        /// Forwards combo edits to OnDefaultAlarmScreenChanged.
        /// </summary>
        void defaultAlarmElement_OnElementValueChanged(object sender, EventArgs e)
        {
            OnDefaultAlarmScreenChanged();
        }
        /// <summary>
        /// Re-derives the summary and sort rows from the default-screen value, rebuilds the sort
        /// list for that screen and keeps the previous sort value when it is still offered. Assumes
        /// LoadDefine_Object has created all three dependent elements.
        /// </summary>
        protected void OnDefaultAlarmScreenChanged()
        {
            if (defaultAlarmElement != null)
            {
                // Indeterminate means the selected objects disagree on the default screen, so all
                // dependent rows are hidden instead of showing settings for one of them.
                if (defaultAlarmElement.Indeterminate)
                {
                    summaryOptionElement.IsElementVisible = false;
                    sortItemElement.IsElementVisible = false;
                    sortHistoricalElement.IsElementVisible = false;
                }
                else
                {
                    summaryOptionElement.IsElementVisible = true;
                    // The summary filter is shown on every determinate screen but is editable only
                    // for the summary (history) screen.
                    summaryOptionElement.IsEnable_Element = (defaultAlarmElement.Value == c_mode_History);
                    sortItemElement.IsElementVisible = (defaultAlarmElement.Value != c_mode_Log);
                    sortHistoricalElement.IsElementVisible = (defaultAlarmElement.Value == c_mode_Log);

                    // Saved before clearing, because clearing the items may drop the current
                    // value.
                    int orgVal = sortItemElement.Value;
                    sortItemElement.ClearItemDefine();

                    bool isCountMode = (defaultAlarmElement.Value == c_mode_Count);
                    // Must be set before the AddItemDefine calls below, because Name reads it to
                    // pick count labels.
                    SortModeStruct.IsCountMode = isCountMode;

                    // Count mode offers three items labelled "Alarm No", "Alarm Count" and
                    // "Message"; the other screens offer all six with the activated-time item
                    // placed fourth.
                    if (isCountMode)
                    {
                        sortItemElement.AddItemDefine((int)sortModeDict[eSortMode.eSortDefault].SortMode, sortModeDict[eSortMode.eSortDefault].Name);
                        sortItemElement.AddItemDefine((int)sortModeDict[eSortMode.eSortAlarmNo].SortMode, sortModeDict[eSortMode.eSortAlarmNo].Name);
                        sortItemElement.AddItemDefine((int)sortModeDict[eSortMode.eSortMessage].SortMode, sortModeDict[eSortMode.eSortMessage].Name);
                    }
                    else
                    {
                        sortItemElement.AddItemDefine((int)sortModeDict[eSortMode.eSortAlarmNo].SortMode, sortModeDict[eSortMode.eSortAlarmNo].Name);
                        sortItemElement.AddItemDefine((int)sortModeDict[eSortMode.eSortMessage].SortMode, sortModeDict[eSortMode.eSortMessage].Name);
                        sortItemElement.AddItemDefine((int)sortModeDict[eSortMode.eSortConfirmReq].SortMode, sortModeDict[eSortMode.eSortConfirmReq].Name);

                        sortItemElement.AddItemDefine((int)sortModeDict[eSortMode.eSortDefault].SortMode, sortModeDict[eSortMode.eSortDefault].Name);

                        sortItemElement.AddItemDefine((int)sortModeDict[eSortMode.eSortConfirmTime].SortMode, sortModeDict[eSortMode.eSortConfirmTime].Name);
                        sortItemElement.AddItemDefine((int)sortModeDict[eSortMode.eSortClearedTime].SortMode, sortModeDict[eSortMode.eSortClearedTime].Name);
                    }

                    // Pushes the rebuilt item list into the grid row so the combo shows the new
                    // choices.
                    sortItemElement.UpdateItemDefineToRow();

                    // Example: switching from summary with eSortConfirmTime (5) to count mode,
                    // where only 0, 1 and 2 are defined, takes the fallback branch.
                    if (sortItemElement.ValueList.Contains(orgVal))
                    {
                        sortItemElement.Value = orgVal;
                    }
                    else
                    {
                        // The fallback value is written back and flagged as changed, so the
                        // replaced sort item is saved instead of kept as a stale value.
                        sortItemElement.Value = sortItemElement.ValueList[0];
                        sortItemElement.SaveElementValue();
                        sortItemElement.SetIsChangeValueOn();
                    }
                }

                // Redrawn in both branches so hiding on an indeterminate selection also takes
                // effect.
                summaryOptionElement.UpdateRow();
                sortItemElement.UpdateRow();
                sortHistoricalElement.UpdateRow();
            }
        }
    }
}
