/*
 * Wraps one drawing object, or a primary object plus extra multi-selected objects, as a tree of
 * property-grid elements, and reads and writes the object's properties through ManagedLibrary by
 * numeric dispatch ID. MakeObjDefine picks a subclass from the object's control name. Init must
 * run after construction, and after any IsUse flag is set, because LoadDefine reads those flags
 * while it builds the element tree. LoadValues fills the elements for the primary and every
 * multi-selected object before running the shared load-complete checks, and UpdateGridRows turns
 * the filtered tree into grid rows. Setters write to the primary object and, unless told
 * otherwise, repeat the write on each object in MultiSelectObjects, so one grid edit reaches every
 * selected object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;

using PPGLIB_CLI;
using PPGLIB_Managed;

namespace Manage_PropertyList
{
    /// <summary>
    /// Base property definition for one object. It supplies the common Name, Lock, Filter,
    /// Position, Misc, General, Password and Visibility sections, and subclasses can extend it
    /// through the virtual LoadDefine_Object hook and the virtual Is... checks that decide whether
    /// sections are enabled or visible.
    /// </summary>
    public class ObjDefine : PropertyGridItemsContainer
    {
        /// <summary>
        /// Chooses the subclass by comparing objInfo.ControlName with string.Compare, which is
        /// case-sensitive and culture-aware and returns 0 on a match, so objInfo must not be null
        /// here. Some names map to differently named classes, for example AlarmMessage2 to
        /// ObjDefine_AlarmList, ImageText to ObjDefine_BitmapText, ChangeScreen to
        /// ObjDefine_ScreenChangePushButton and DataChart to ObjDefine_Test. The constructor builds
        /// no elements, so the returned object still needs Init.
        /// </summary>
        static public ObjDefine MakeObjDefine(ManagedLibrary _manageLIB, ObjectInfoCLI objInfo)
        {
            if (string.Compare(objInfo.ControlName, "Line") == 0)
            {
                return new ObjDefine_Line(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "Rectangle") == 0)
            {
                return new ObjDefine_Rectangle(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "Circle") == 0)
            {
                return new ObjDefine_Circle(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "Triangle") == 0)
            {
                return new ObjDefine_Triangle(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "Frame") == 0)
            {
                return new ObjDefine_Frame(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "PushButton") == 0)
            {
                return new ObjDefine_PushButton(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "IndicatorButton") == 0)
            {
                return new ObjDefine_IndicatorButton(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "Switch") == 0)
            {
                return new ObjDefine_Switch(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "StepSwitch") == 0)
            {
                return new ObjDefine_StepSwitch(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "RadioButton") == 0)
            {
                return new ObjDefine_RadioButton(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "TriStateSwitch") == 0)
            {
                return new ObjDefine_TriStateSwitch(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "KeyButton") == 0)
            {
                return new ObjDefine_KeyButton(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "IndicatorLight") == 0)
            {
                return new ObjDefine_IndicatorLight(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "ValveIndicator") == 0)
            {
                return new ObjDefine_ValveIndicator(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "NumericDisplay") == 0)
            {
                return new ObjDefine_NumericDisplay(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "MultiStateIndicator") == 0)
            {
                return new ObjDefine_MultiStateIndicator(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "NumericEntry") == 0)
            {
                return new ObjDefine_NumericEntry(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "IncDecValue") == 0)
            {
                return new ObjDefine_IncDecValue(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "Thumbwheel") == 0)
            {
                return new ObjDefine_Thumbwheel(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "Slider") == 0)
            {
                return new ObjDefine_Slider(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "LineTrendGraph") == 0)
            {
                return new ObjDefine_LineTrendGraph(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "AnalogMeter") == 0)
            {
                return new ObjDefine_AnalogMeter(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "BarMeter") == 0)
            {
                return new ObjDefine_BarMeter(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "PIDBarMeter") == 0)
            {
                return new ObjDefine_PIDBarMeter(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "PIDTrendGraph") == 0)
            {
                return new ObjDefine_PIDTrendGraph(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "StaticBitmap") == 0)
            {
                return new ObjDefine_StaticBitmap(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "DynamicBitmap") == 0)
            {
                return new ObjDefine_DynamicBitmap(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "BitmapButton") == 0)
            {
                return new ObjDefine_BitmapButton(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "MultiStateBitmap") == 0)
            {
                return new ObjDefine_MultiStateBitmap(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "AnimationBitmap") == 0)
            {
                return new ObjDefine_AnimationBitmap(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "Recipe") == 0)
            {
                return new ObjDefine_Recipe(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "CallRecipe") == 0)
            {
                return new ObjDefine_CallRecipe(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "AlarmHistory") == 0)
            {
                return new ObjDefine_AlarmHistory(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "AlarmMessage2") == 0)
            {
                return new ObjDefine_AlarmList(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "StaticText") == 0)
            {
                return new ObjDefine_StaticText(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "TriggeredText") == 0)
            {
                return new ObjDefine_TriggeredText(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "LookupText") == 0)
            {
                return new ObjDefine_LookUpText(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "DynamicText") == 0)
            {
                return new ObjDefine_DynamicText(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "ImageText") == 0)
            {
                return new ObjDefine_BitmapText(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "TextEntry") == 0)
            {
                return new ObjDefine_TextEntry(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "AnalogClock") == 0)
            {
                return new ObjDefine_AnalogClock(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "DigitalClock") == 0)
            {
                return new ObjDefine_DigitalClock(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "ChangeScreen") == 0)
            {
                return new ObjDefine_ScreenChangePushButton(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "ScreenSelector") == 0)
            {
                return new ObjDefine_ScreenSelector(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "ShowPopupWindow") == 0)
            {
                return new ObjDefine_PopupWindowFrame(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "IncDecHour") == 0)
            {
                return new ObjDefine_IncDecHour(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "ActiveScreenSaver") == 0)
            {
                return new ObjDefine_ActiveScreenSaver(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "AdjustContrast") == 0)
            {
                return new ObjDefine_AdjustDisplay(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "SetLanguage") == 0)
            {
                return new ObjDefine_SetLanguage(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "VolumeControl") == 0)
            {
                return new ObjDefine_VolumeControl(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "Group") == 0)
            {
                return new ObjDefine_Group(_manageLIB, objInfo);
            }
            else if (string.Compare(objInfo.ControlName, "DataChart") == 0)
            {
                return new ObjDefine_Test(_manageLIB, objInfo);
            }


            // An unmatched control name gets a plain ObjDefine with password, display frame,
            // visibility and description all off. The object initializer runs before any Init
            // call, so LoadDefine then skips those four sections.
            return new ObjDefine(_manageLIB, objInfo) 
            { 
                IsUsePassword = false, 
                IsUseDisplayFrame = false, IsUseVisibility = false, IsUseDescription = false
            };
        }

        public ObjDefine MultiSelectParent { get; set; }
        /// <summary>
        /// Other objects edited together with this one, which acts as the primary. The constructor
        /// sets an empty list, and the setters, SetRect and the load steps repeat their work on
        /// each entry.
        /// </summary>
        public List<ObjDefine> MultiSelectObjects { get; protected set; }

        /// <summary>
        /// True only when at least one extra object is selected. A single selected object gives
        /// false, even though GetObjDefineList still returns that one object.
        /// </summary>
        public bool IsMultiObjectSelected
        {
            get
            {
                if ((MultiSelectObjects != null) && (MultiSelectObjects.Count > 0))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// The four IsUse flags decide which common sections LoadDefine creates, so they must be
        /// final before Init. Changing one later adds or removes no elements, though
        /// IsUseDescription and IsUsePassword are still read by the load-complete checks.
        /// </summary>
        public bool IsUseDisplayFrame
        {
            get { return _IsUseDisplayFrame; }
            protected set { _IsUseDisplayFrame = value; } 
        }
        public bool IsUseDescription
        {
            get { return _IsUseDescription; }
            protected set { _IsUseDescription = value; } 
        }
        public bool IsUseVisibility
        {
            get { return _IsUseVisibility; }
            protected set { _IsUseVisibility = value; }
        }
        public bool IsUsePassword
        {
            get { return _IsUsePassword; }
            protected set { _IsUsePassword = value; }
        }

        /// <summary>
        /// Hands the grid to every multi-selected object and every registered element group before
        /// the base handling, so all of them work against the same grid.
        /// </summary>
        public override void OnGridSet()
        {
            if (IsMultiObjectSelected == true)
            {
                foreach (ObjDefine obj in MultiSelectObjects)
                {
                    obj.Grid = Grid;
                }
            }
            if (elementGroupList.Count > 0)
            {
                foreach (PropertyElementGroup group in elementGroupList)
                {
                    group.Grid = Grid;
                }
            }
            
            base.OnGridSet();
        }
        /// <summary>
        /// Example: an object named Lamp1 whose formatted control name is IndicatorLight gives
        /// "Lamp1|IndicatorLight".
        /// </summary>
        public override string ToString()
        {
            return Name + "|" + ControlName_Formatted;
        }
        /// <summary>
        /// Subclasses can override this to show a different type label in ToString; by default it
        /// is the raw control name.
        /// </summary>
        public virtual string ControlName_Formatted
        {
            get { return ControlName; }
        }

        public string ControlName { get; protected set; }
        /// <summary>
        /// Returns -1 when no object info is attached, so two info-less definitions still match on
        /// screen number in IsEqualDef.
        /// </summary>
        public int ScreenNumber
        {
            get 
            {
                if (_ObjInfo == null) return -1;
                return _ObjInfo.ScreenNumber; 
            }
        }

        /// <summary>
        /// Each coordinate getter returns 0 without object info, and each setter does nothing then.
        /// A successful write calls UpdateRect so the info's rectangle follows the changed field.
        /// </summary>
        public int Left
        {
            get
            {
                if (_ObjInfo == null) return 0;
                return _ObjInfo.Left;
            }
            set
            {
                if (_ObjInfo != null)
                {
                    _ObjInfo.Left = value;
                    _ObjInfo.UpdateRect();
                }
            }
        }
        public int Top
        {
            get
            {
                if (_ObjInfo == null) return 0;
                return _ObjInfo.Top;
            }
            set
            {
                if (_ObjInfo != null)
                {
                    _ObjInfo.Top = value;
                    _ObjInfo.UpdateRect();
                }
            }
        }
        public int Width
        {
            get
            {
                if (_ObjInfo == null) return 0;
                return _ObjInfo.Width;
            }
            set
            {
                if (_ObjInfo != null)
                {
                    _ObjInfo.Width = value;
                    _ObjInfo.UpdateRect();
                }
            }
        }
        public int Height
        {
            get
            {
                if (_ObjInfo == null) return 0;
                return _ObjInfo.Height;
            }
            set
            {
                if (_ObjInfo != null)
                {
                    _ObjInfo.Height = value;
                    _ObjInfo.UpdateRect();
                }
            }
        }

        /// <summary>
        /// Applies one coordinate to this object, then recursively to each multi-selected object
        /// with the same value. All selected objects therefore get, for example, the same Left
        /// value rather than keeping their relative offsets. An unlisted ParamType changes nothing
        /// on any object.
        /// </summary>
        public void SetRect(int value, PropertyElement_ObjectRect.ParamTypeEnum paramType)
        {
            switch (paramType)
            {
                case PropertyElement_ObjectRect.ParamTypeEnum.Left: Left = value; break;
                case PropertyElement_ObjectRect.ParamTypeEnum.Top: Top = value; break;
                case PropertyElement_ObjectRect.ParamTypeEnum.Width: Width = value; break;
                case PropertyElement_ObjectRect.ParamTypeEnum.Height: Height = value; break;
            }
            if (IsMultiObjectSelected == true)
            {
                foreach (ObjDefine obj in MultiSelectObjects)
                {
                    obj.SetRect(value, paramType);
                }
            }
        }

        /// <summary>
        /// Tells the library which object is selected by its two indexes. Without object info it
        /// passes -1, -1, and without a library it does nothing.
        /// </summary>
        public void ObjectSelect()
        {
            if (_manageLIB != null)
            {
                if (_ObjInfo != null)
                {
                    _manageLIB.EZH_SelObjChange(_ObjInfo.nIndex1, _ObjInfo.nIndex2);
                }
                else
                {
                    _manageLIB.EZH_SelObjChange(-1, -1);
                }
            }
        }
        /// <summary>
        /// Reads property 8696 through GetProperty_Long, so the result is 0 when no library or
        /// object info is attached.
        /// </summary>
        public override int GetEALanguage()
        {
            return GetProperty_Long(8696);
        }

        /// <summary>
        /// Copied from objInfo.IsGroupInner in the constructor; false when no info was given.
        /// </summary>
        public bool IsObjectInner { get; set; }

        /// <summary>
        /// Backing fields for the IsUse flags, true by default; the factory's fallback branch
        /// clears all four before Init.
        /// </summary>
        protected bool _IsUseDisplayFrame = true;
        protected bool _IsUseDescription = true;
        protected bool _IsUseVisibility = true;
        protected bool _IsUsePassword = true;

        /// <summary>
        /// Element groups added through AddDefineGroup. LoadDefine clears it at its start, and
        /// OnGridSet gives each group the grid.
        /// </summary>
        protected List<PropertyElementGroup> elementGroupList = new List<PropertyElementGroup>();

        /// <summary>
        /// Callbacks run once after the primary and all multi-selected objects have loaded their
        /// values. AddDefineGroup registers each group's handler here.
        /// </summary>
        public delegate void LoadComplete_AllSelectedObjectsDelagate();
        protected List<LoadComplete_AllSelectedObjectsDelagate> DelegateList_LoadAllObjects
            = new List<LoadComplete_AllSelectedObjectsDelagate>();

        /// <summary>
        /// Callbacks run right after one object's own element tree has loaded, so during LoadValues
        /// they run once per selected object.
        /// </summary>
        public delegate void LoadComplete_OwnDelagate();
        protected List<LoadComplete_OwnDelagate> DelegateList_LoadOwn
            = new List<LoadComplete_OwnDelagate>();

        /// <summary>
        /// Non-null from construction; LoadDefine replaces it with the attached Password element
        /// when IsUsePassword is set.
        /// </summary>
        protected PropertyElement_Bool passwordElement = new PropertyElement_Bool();

        // Constructor
        public ObjDefine(ManagedLibrary library, ObjectInfoCLI objInfo)
        {
            // A null objInfo is accepted: ControlName becomes empty, IsObjectInner false, and
            // every property accessor then returns its default value.
            _manageLIB = library;
            _ObjInfo = objInfo;
            if (objInfo != null)
            {
                ControlName = objInfo.ControlName;
                IsObjectInner = objInfo.IsGroupInner;
            }
            else
            {
                ControlName = "";
                IsObjectInner = false;
            }
            

            // Links the root element back to this definition and to the library; elements added
            // later get the same links through AddDefine or SetElementLibrary.
            RootElement.ObjDef = this;
            RootElement.SetLibrary(_manageLIB);
            // MultiSelectObjects and GridRows start as empty lists, never null, so loops over them
            // work before anything is selected or drawn.
            MultiSelectObjects = new List<ObjDefine>();
            GridRows = new List<PropertyGridRow>();
            MultiSelectParent = null;
        }
        /// <summary>
        /// Unhooks the lock handler, disposes every grid row and drops the library and object info.
        /// Afterwards every property getter returns its default and every setter does nothing,
        /// because both references are null.
        /// </summary>
        public override void Dispose()
        {
            _Disposed = true;
            if (lockElement != null)
            {
                // A new delegate for the same method on the same instance is equal to the one
                // added in LoadDefine, so this removes that subscription.
                lockElement.OnElementValueChanged -= new EventHandler(lockElement_OnValueChanged);
            }
            for (int rowIndex = 0; rowIndex < GridRows.Count; rowIndex++)
            {
                GridRows[rowIndex].Dispose();
                GridRows[rowIndex] = null;
            }
            GridRows.Clear();

            _manageLIB = null;
            _ObjInfo = null;
        }

        bool _Disposed;
        protected ObjectInfoCLI _ObjInfo;

        // Load/Apply
        public void Init()
        {
            // Builds the element tree; call it after construction and after the IsUse flags are
            // final.
            LoadDefine();
        }
        /// <summary>
        /// Loads this object's elements first, then each multi-selected object's, and only then
        /// runs the combined checks once, because those checks read every selected object.
        /// </summary>
        public override void LoadValues()
        {
            LoadValue_FromElements();

            if (IsMultiObjectSelected == true)
            {
                foreach (ObjDefine obj in MultiSelectObjects)
                {
                    obj.LoadValue_FromElements();
                }
            }
            OnLoadComplete_AllSelectedObjects();
        }
        /// <summary>
        /// Loads this object's whole element tree and then runs its own callbacks. The primary's
        /// LoadValues calls it directly on each multi-selected object.
        /// </summary>
        public virtual void LoadValue_FromElements()
        {
            RootElement.LoadValue_WithChildren();
            OnLoadComplete_Own();
        }

        /// <summary>
        /// Each combined check requires a condition on all selected objects, so one object that
        /// refuses a section disables or hides it for the whole selection. Group callbacks then run
        /// in the order AddDefineGroup registered them.
        /// </summary>
        protected virtual void OnLoadComplete_AllSelectedObjects()
        {
            SetPasswordEnable();
            SetVisibilityVisible();
            SetDescriptionVisible();

            foreach (LoadComplete_AllSelectedObjectsDelagate del in DelegateList_LoadAllObjects)
            {
                del();
            }
        }
        /// <summary>
        /// Runs the per-object callbacks in registration order; the list is empty unless
        /// AddDefineGroup added entries.
        /// </summary>
        protected virtual void OnLoadComplete_Own()
        {
            foreach (LoadComplete_OwnDelagate del in DelegateList_LoadOwn)
            {
                del();
            }
        }

        /// <summary>
        /// Empty in this class, so calling it has no effect unless a subclass overrides it.
        /// </summary>
        protected virtual void SetObjectTextVisible()
        {
            
        }
        /// <summary>
        /// Also empty here; the target text group is left unchanged unless a subclass overrides it.
        /// </summary>
        public virtual void SetObjectTextVisible_OnObject(PropertyElementGroup_ObjectText target)
        {
 
        }

        /// <summary>
        /// Shows the description row only if this object and every multi-selected object allow it,
        /// stopping at the first refusal. Example: with three selected objects where the second
        /// returns false, res stays false and the third is not asked. Nothing happens when no
        /// description element was built.
        /// </summary>
        protected void SetDescriptionVisible()
        {
            if (descriptionElement != null)
            {
                bool res = IsDescriptionVisible();
                if ((res == true) && (IsMultiObjectSelected == true))
                {
                    foreach (ObjDefine objDef in MultiSelectObjects)
                    {
                        res = objDef.IsDescriptionVisible();
                        if (res == false) break;
                    }
                }
                descriptionElement.SetElementVisible(res, false, true);
            }
        }
        /// <summary>
        /// Defaults to the IsUseDescription flag.
        /// </summary>
        protected virtual bool IsDescriptionVisible()
        {
            return IsUseDescription;
        }
        /// <summary>
        /// Same all-objects rule as SetDescriptionVisible, applied to the visibility group when one
        /// was built.
        /// </summary>
        protected void SetVisibilityVisible()
        {
            if (visibleGroup != null)
            {
                bool res = IsVisibilityVisible();
                if ((res == true) && (IsMultiObjectSelected == true))
                {
                    foreach (ObjDefine objDef in MultiSelectObjects)
                    {
                        res = objDef.IsVisibilityVisible();
                        if (res == false) break;
                    }
                }
                visibleGroup.SetVisible(res);
            }
        }
        /// <summary>
        /// True by default, so in this class only an override can hide the visibility group.
        /// </summary>
        protected virtual bool IsVisibilityVisible()
        {
            return true;
        }

        /// <summary>
        /// Rebuilds the row list from the filtered element list; elements whose InitRow leaves Row
        /// null are not added. Relationships are set in a second pass, only after every listed
        /// element has tried to build its row. The lock state is applied last so it covers the new
        /// rows.
        /// </summary>
        public override void UpdateGridRows()
        {
            GridRows.Clear();
            List<PropertyElement> elementList = GetPropertyElements();
            foreach (PropertyElement element in elementList)
            {
                element.InitRow();
                if (element.Row != null)
                {
                    element.Row.InitExpand();
                    GridRows.Add(element.Row);
                }
            }

            foreach (PropertyElement element in elementList)
            {
                element.SetRowRelationship();
            }

            UpdateLockEnable();
        }


        /// <summary>
        /// Two definitions match when their object IDs agree (compared only if both have object
        /// info), both or neither have info, and screen number, control name and name are all
        /// equal. Example: the same nID but names "A" and "B" gives false. Two info-less
        /// definitions compare screen number -1 on both sides, their control names and their names.
        /// </summary>
        public bool IsEqualDef(ObjDefine target)
        {
            if ((_ObjInfo != null) && (target._ObjInfo != null))
            {
                if (_ObjInfo.nID != target._ObjInfo.nID)
                {
                    return false;
                }
            }
            else if ((_ObjInfo == null) != (target._ObjInfo == null))
            {
                return false;
            }
            return (ScreenNumber == target.ScreenNumber) && (string.Compare(ControlName, target.ControlName) == 0) && (string.Compare(Name, target.Name) == 0);
        }

        /// <summary>
        /// True when any multi-selected object has a different runtime type from this one; a
        /// subclass and its base count as different types. With no extra selection it is false.
        /// </summary>
        public bool IsSelectedMultiTypeObj
        {
            get
            {
                if (IsMultiObjectSelected == true)
                {
                    System.Type baseType = this.GetType();
                    foreach (ObjDefine obj in MultiSelectObjects)
                    {
                        System.Type type = obj.GetType();
                        if (type != baseType) return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Set in LoadDefine; while it is null, Name reads the object's property directly instead.
        /// </summary>
        protected PropertyElement_Text NameElement { get; set; }
        public string Name
        {
            get
            {
                return GetName();
            }
        }
        /// <summary>
        /// Reads the text held by NameElement once it exists, otherwise string property 25078 at
        /// index 0, the same ID the Name row is defined with.
        /// </summary>
        protected virtual string GetName()
        {
            if (NameElement != null)
            {
                return NameElement.Text;
            }
            else
            {
                return GetProperty_String(25078, 0);
            }
        }
        /// <summary>
        /// Without a filter element every element counts as passing All. GetPropertyElements copies
        /// the grid's filter type into the element before EnumPropertyElements reads this.
        /// </summary>
        protected PropertyElement_Filter.FilterTypeEnum FilterType
        {
            get 
            {
                if (filterElement == null) return PropertyElement_Filter.FilterTypeEnum.All;
                return filterElement.FilterType; 
            }
        }

        /// <summary>
        /// Adds the read-only mode element first under the root, with an empty name, ID 0, index 0
        /// and multiEdit true.
        /// </summary>
        protected void LoadDefine_ReadOnlyMode()
        {
            AddDefine(RootElement, new PropertyElement_ReadOnlyMode(),
                "", 0, 0, true);
        }

        
        /// <summary>
        /// Elements kept so the handlers and load steps can reach them. Each stays null until
        /// LoadDefine creates it, and descriptionElement and visibleGroup stay null when their
        /// IsUse flag is false.
        /// </summary>
        protected PropertyElement_Filter filterElement;
        protected PropertyElement_Bool lockElement;
        protected PropertyElement miscElement;
        protected PropertyElement generalElement;
        protected PropertyElementGroup_Visible visibleGroup;
        protected PropertyElement_ObjectRect leftElement;
        protected PropertyElement_ObjectRect topElement;
        protected PropertyElement_ObjectRect widthElement;
        protected PropertyElement_ObjectRect heightElement;
        protected PropertyElement_Text descriptionElement;

        /// <summary>
        /// Builds the common sections in a fixed order, which becomes their order under the root:
        /// read-only mode, Name, Lock, Filter, Position, Misc, General, whatever LoadDefine_Object
        /// adds, then Password and Visibility.
        /// </summary>
        protected virtual void LoadDefine()
        {
            elementGroupList.Clear();

            LoadDefine_ReadOnlyMode();

            // The name element is excluded from filtering, not directly editable and checked by
            // VerifyName. It is defined with multiEdit false.
            NameElement = new PropertyElement_Text(40, false)
            { 
                IsFilterTarget = false 
            };

            NameElement.VerifyExec = VerifyName;
            NameElement.IsDirectEdit = false;
            AddDefine(RootElement, NameElement, "Name", 25078, 0, false);

            // Lock is excluded from filtering and flagged as the lock element. Its change handler
            // reapplies UpdateLockEnable, and VerifyLock stores the change parameters on its value
            // cell.
            lockElement = new PropertyElement_Bool()
            {
                IsPointUp_ValueChanged = false,
                IsFilterTarget = false,
                IsLockElement = true
            };
            lockElement.Text = "Lock";
            AddDefine(RootElement, lockElement, "Lock", 4606);
            lockElement.OnElementValueChanged += new EventHandler(lockElement_OnValueChanged);
            lockElement.VerifyExec = VerifyLock;

            // A change to the filter element triggers filterElement_OnElementValueChanged, which
            // reloads the grid.
            filterElement = new PropertyElement_Filter();
            AddDefine(RootElement, filterElement);
            filterElement.OnElementValueChanged += new EventHandler(filterElement_OnElementValueChanged);

            // Position groups the four rectangle elements: Left and Top are checked by
            // VerifyLocation, Width and Height by VerifySize.
            PropertyElement positionGroup = new PropertyElement();
            AddDefine(RootElement, positionGroup, "Position");
            leftElement = new PropertyElement_ObjectRect(PropertyElement_ObjectRect.ParamTypeEnum.Left);
            topElement = new PropertyElement_ObjectRect(PropertyElement_ObjectRect.ParamTypeEnum.Top);
            widthElement = new PropertyElement_ObjectRect(PropertyElement_ObjectRect.ParamTypeEnum.Width);
            heightElement = new PropertyElement_ObjectRect(PropertyElement_ObjectRect.ParamTypeEnum.Height);
            leftElement.VerifyExec = VerifyLocation;
            topElement.VerifyExec = VerifyLocation;
            widthElement.VerifyExec = VerifySize;
            heightElement.VerifyExec = VerifySize;
            AddDefine(positionGroup, leftElement, "Left");
            AddDefine(positionGroup, topElement, "Top");
            AddDefine(positionGroup, widthElement, "Width");
            AddDefine(positionGroup, heightElement, "Height");

            miscElement = new PropertyElement();
            AddDefine(RootElement, miscElement, "Misc");

            // Description and Frame Type exist only when their flags are set; Misc is hidden at
            // the end when nothing at all was added under it.
            if (IsUseDescription)
            {
                descriptionElement = new PropertyElement_Text(400, true);
                AddDefine(miscElement, descriptionElement, "Description", 25079);
            }

            if (IsUseDisplayFrame)
            {
                AddDefine(miscElement, new PropertyElement_DisplayFrameEx(), "Frame Type", 8699);
            }

            generalElement = new PropertyElement();
            AddDefine(RootElement, generalElement, "General");
            // Type-specific hook; it runs after General is created, so generalElement is already
            // available to an override.
            LoadDefine_Object();

            // Password adds an Enable checkbox with eight child elements, one for each password
            // group index from 0 to 7. GetPasswordGroupName must supply at least eight names,
            // otherwise passwordGroups[idx] throws ArgumentOutOfRangeException.
            if (IsUsePassword)
            {
                passwordElement = new PropertyElement_Bool();
                passwordElement.Text = "Enable";
                AddDefine(RootElement, passwordElement, "Password", 5147);

                List<string> passwordGroups = new List<string>(8);
                _manageLIB.GetPasswordGroupName(ref passwordGroups);
                for (int idx = 0; idx < 8; idx++)
                {
                    PropertyElement_Password newElement = new PropertyElement_Password();
                    newElement.PasswordIndex = idx;
                    AddDefine(passwordElement, newElement, passwordGroups[idx], 9245);
                }
            }

            // The visibility group gets its four dispatch IDs before Define; AddDefineGroup then
            // re-parents its top-level children under the root.
            if (IsUseVisibility)
            {
                visibleGroup = new PropertyElementGroup_Visible()
                {
                    DispID_Group = 5097,
                    DispID_Tag = 12413,
                    DispID_Value = 21484,
                    DispID_Condition = 9195,
                };
                visibleGroup.InitElementGroup(_manageLIB);
                visibleGroup.Define();
                AddDefineGroup(RootElement, visibleGroup);
            }

            // General and Misc stay in the tree but are marked invisible when nothing was added
            // under them.
            if (generalElement.HasChildren == false)
            {
                generalElement.IsElementVisible = false;
            }
            if (miscElement.HasChildren == false)
            {
                miscElement.IsElementVisible = false;
            }
        }

        /// <summary>
        /// Returns the primary first, then the multi-selected objects in order, so the list always
        /// holds at least this object.
        /// </summary>
        public List<ObjDefine> GetObjDefineList()
        {
            List<ObjDefine> result = new List<ObjDefine>();
            result.Add(this);
            foreach (ObjDefine objDef in MultiSelectObjects)
            {
                result.Add(objDef);
            }
            return result;
        }

        /// <summary>
        /// Enables the Password element only when every selected object's IsEnablePassword returns
        /// true, stopping at the first false.
        /// </summary>
        protected void SetPasswordEnable()
        {
            if (IsUsePassword && passwordElement != null)
            {
                bool res = true;
                List<ObjDefine> objDefs = GetObjDefineList();
                foreach (ObjDefine obj in objDefs)
                {
                    if (obj.IsEnablePassword() == false)
                    {
                        res = false;
                        break;
                    }
                }
                passwordElement.SetEnableElement(res, true, true);
            }
        }
        /// <summary>
        /// True by default, so in this class the password section is never disabled by this check.
        /// </summary>
        protected virtual bool IsEnablePassword()
        {
            return true;
        }

        /// <summary>
        /// Runs when the lock checkbox is validated. With check arguments it stores 3 and the new
        /// checked state (1 for checked, 0 otherwise) in the value cell's change parameters. It
        /// returns true for any input, so the lock change is never rejected.
        /// </summary>
        protected bool VerifyLock(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            PL_CheckValidateEventArgs checkArgs = args as PL_CheckValidateEventArgs;
            if (checkArgs != null)
            {
                if ((lockElement != null) && (lockElement.ValueCell != null))
                {
                    lockElement.ValueCell.ValueChange_WParam = 3;
                    lockElement.ValueCell.ValueChange_LParam = (checkArgs.Checked == true) ? 1 : 0;
                }
            }
            return true;
        }

        /// <summary>
        /// Does nothing when no grid is attached; otherwise it closes the filter pulldown before
        /// reloading the grid.
        /// </summary>
        protected void filterElement_OnElementValueChanged(object sender, EventArgs e)
        {
            if (Grid != null)
            {
                // UI제한이 있어서 강제로 PullDown을 닫음 
                if ((filterElement != null) && (filterElement.ValueCell != null))
                {
                    filterElement.ValueCell.ClosePullDown();
                }
                Grid.ReloadGrid(false);
            }
        }

        protected void lockElement_OnValueChanged(object sender, EventArgs e)
        {
            UpdateLockEnable();
        }
        /// <summary>
        /// Editing is enabled only when the lock is neither checked nor indeterminate. Only direct
        /// children of the root are changed, and the screen name, lock, filter and read-only mode
        /// elements are skipped so they stay usable while the rest is locked. Nothing happens when
        /// there is no lock element or the root has no children.
        /// </summary>
        protected void UpdateLockEnable()
        {
            if ((lockElement != null) && (RootElement.HasChildren == true))
            {
                bool bEnable = ((lockElement.Checked == false) && (lockElement.Indeterminate == false));
                foreach (PropertyElement element in RootElement.Children)
                {
                    if ((element is PropertyElement_ScreenName) == true) continue;
                    if (element == lockElement) continue;
                    if (element == filterElement) continue;
                    if (element is PropertyElement_ReadOnlyMode) continue;
                    if (element is PropertyElement_Filter) continue;

                    element.IsEnable_Lock = bEnable;
                }
                Grid.Refresh();
            }
        }

        /// <summary>
        /// Empty in this class, so a plain ObjDefine adds no type-specific elements.
        /// </summary>
        protected virtual void LoadDefine_Object()
        {

        }

        /// <summary>
        /// Calls the base AddDefine and then links the new element back to this definition,
        /// returning that same element.
        /// </summary>
        protected override PropertyElement AddDefine(PropertyElement parentElement, PropertyElement addElement, string name = "", ushort dispID = 0, int index = 0, bool multiEdit = true, bool show = true)
        {
            base.AddDefine(parentElement, addElement, name, dispID, index, multiEdit, show);
            addElement.ObjDef = this;
            return addElement;
        }
        /// <summary>
        /// Records the group and registers both of its load callbacks, then re-parents each
        /// top-level child of the group's root under parentElement and gives the whole subtree this
        /// definition and library.
        /// </summary>
        protected void AddDefineGroup(PropertyElement parentElement, PropertyElementGroup group)
        {
            elementGroupList.Add(group);

            DelegateList_LoadAllObjects.Add(group.OnLoadComplete_AllSelectedObjects);
            DelegateList_LoadOwn.Add(group.OnLoadComplete_Own);

            foreach (PropertyElement element in group.RootElement.Children)
            {
                element.Parent = parentElement;
                SetElementLibrary(element);
                parentElement.AddChild(element);
            }
        }
        /// <summary>
        /// Recursive, so every descendant, not only the direct child, gets the ObjDef link and the
        /// library.
        /// </summary>
        protected void SetElementLibrary(PropertyElement element)
        {
            element.ObjDef = this;
            element.SetLibrary(_manageLIB);
            if (element.HasChildren == true)
            {
                foreach (PropertyElement childElement in element.Children)
                {
                    SetElementLibrary(childElement);
                }
            }
        }

        // Grid
        public virtual List<PropertyElement> GetPropertyElements()
        {
            List<PropertyElement> result = new List<PropertyElement>();
            // Copies the grid's current filter choice into the filter element first, so FilterType
            // during the walk below reflects the grid.
            if (filterElement != null)
            {
                if (Grid != null)
                {
                    filterElement.FilterType = Grid.FilterType;
                }
            }
            EnumPropertyElements(RootElement, result);
            return result;
        }
        /// <summary>
        /// Finds this definition's counterpart of an element that may belong to another definition;
        /// the multi-select checks and the element-based setters use it to map a primary element
        /// onto each other object.
        /// </summary>
        public PropertyElement SearchPropertyElement(PropertyElement target)
        {
            return RootElement.SearchPropertyElement(target);
        }

        /// <summary>
        /// Empty, so the diagnostic calls in EnumPropertyElements have no effect.
        /// </summary>
        protected void OutputEnumDebugString(PropertyElement target, string msg)
        {

        }
        /// <summary>
        /// Depth-first walk that adds an element only if it passes the multi-select checks and the
        /// filter, with its descendants placed directly after it. With several objects selected, an
        /// element is dropped if it is not multi-editable, is single-type-only while types are
        /// mixed, is missing in any other object, or fails ValidateMultiEditable against it. A
        /// parent whose children are all dropped is removed again.
        /// </summary>
        protected void EnumPropertyElements(PropertyElement targetElement, List<PropertyElement> result)
        {
            bool doAppend;

            foreach (PropertyElement element in targetElement.Children)
            {
                // Row 가 양방향 참조가 있으니 해제를 하도록 한다.
                element.ReleaseRow();

                // 최상위 Element (Definition.RootElement)는 Row 를 그릴 필요가 없으니 등록하지 않음.
                if (element.Parent == null) continue;

                doAppend = true;
                // Indeterminate Property Check
                if (IsMultiObjectSelected == true)
                {
                    if (element.IsMultiEdit == false)
                    {
                        doAppend = false;
                        OutputEnumDebugString(element, "Fault(IsMultiEdit)");
                    }
                    else if ((element.IsMultiEdit_SingleTypeOnly) && (IsSelectedMultiTypeObj == true))
                    {
                        doAppend = false;
                        OutputEnumDebugString(element, "Fault(SingleTypeOnly)");
                    }
                    else
                    {
                        // Every other object is checked without an early exit, so a single failure
                        // is enough to keep doAppend false.
                        foreach (ObjDefine obj in MultiSelectObjects)
                        {
                            PropertyElement other = obj.SearchPropertyElement(element);
                            if (other == null)
                            {
                                doAppend = false;
                                OutputEnumDebugString(element, "Fault(NotFound)");
                            }
                            else if ((other.IsMultiEdit_SingleTypeOnly) && (IsSelectedMultiTypeObj == true))
                            {
                                doAppend = false;
                                OutputEnumDebugString(element, "Fault(IsMultiEdit)");
                            }
                            else
                            {
                                if (element.ValidateMultiEditable(other) == false)
                                {
                                    doAppend = false;
                                    OutputEnumDebugString(element, "Fault(ValidateError)");
                                }
                            }
                        }
                    }
                }
                if (doAppend == true)
                {
                    // Elements marked as non-filter targets, such as Name and Lock, always pass
                    // this filter step.
                    if (element.IsFilterTarget == true)
                    {
                        if (element.IsFilter(FilterType) == false)
                        {
                            doAppend = false;
                            OutputEnumDebugString(element, "Fault(Filter)");
                        }
                    }
                }
                if (doAppend == true)
                {
                    result.Add(element);

                    OutputEnumDebugString(element, "Success");

                    if (element.HasChildren == true)
                    {
                        // Example: if Position's four children are all filtered out, the count
                        // stays the same after the recursive call and Position itself, the last
                        // entry, is removed.
                        int nBeforeCount = result.Count;
                        EnumPropertyElements(element, result);
                        if (result.Count == nBeforeCount)
                        {
                            result.RemoveAt(result.Count - 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one long property at an index, wrapped in the grid's StartSetProperty and
        /// EndSetProperty pair when a grid exists. The default isMultiApply gives every
        /// multi-selected object the same value.
        /// </summary>
        public void ColorAndEffectPreview(ushort dispID, int index, int value)
        {
            if (Grid != null)
            {
                Grid.StartSetProperty(0, 1);
            }
            SetProperty_Long(dispID, value, index);
            if (Grid != null)
            {
                Grid.EndSetProperty(0, 0);
            }
        }
        /// <summary>
        /// Same bracketing as ColorAndEffectPreview, here for a double written to property 20981 on
        /// every selected object.
        /// </summary>
        protected void WriteObjectValue(double value)
        {
            if (Grid != null)
            {
                Grid.StartSetProperty(0, 1);
            }
            SetProperty_Double(20981, value);
            if (Grid != null)
            {
                Grid.EndSetProperty(0, 0);
            }
        }

        /// <summary>
        /// Copies the DefineString of each object-property element to the Windows clipboard, one
        /// per line in depth-first order.
        /// </summary>
        public void OutputDefineString()
        {
            StringBuilder builder = new StringBuilder();
            OutputDefineString(RootElement, ref builder);
            System.Windows.Forms.Clipboard.SetText(builder.ToString());
        }

        /// <summary>
        /// Descends only through elements whose IsObjectProperty is set, so the children of any
        /// other element are not written even if they are object properties themselves.
        /// </summary>
        protected void OutputDefineString(PropertyElement target, ref StringBuilder builder)
        {
            if (target.HasChildren == true)
            {
                foreach (PropertyElement element in target.Children)
                {
                    if (element.IsObjectProperty == true)
                    {
                        builder.Append(element.DefineString);
                        builder.Append("\n");
                        OutputDefineString(element, ref builder);
                    }
                }
            }
        }

 
        /// <summary>
        /// False by default; IsEnable_WriteOnOffValue needs every selected object to return true.
        /// </summary>
        protected virtual bool IsEnable_WriteOnOff
        {
            get { return false; }
        }

        protected bool IsEnable_WriteOnOffValue()
        {
            List<ObjDefine> objDefineList = GetObjDefineList();
            foreach (ObjDefine objDef in objDefineList)
            {
                if (objDef.IsEnable_WriteOnOff == false) return false;
            }
            return true;
        }
    
        /// <summary>
        /// Chooses double or long access from the dispatch ID: when GetDispatchID returns 0x5000
        /// the double getter is used, otherwise the long one, and the result is converted to
        /// decimal. A double that is NaN, infinite or beyond the decimal range makes that explicit
        /// cast throw OverflowException.
        /// </summary>
        public decimal GetProperty_Numeric(ushort dispID, int index = 0)
        {
            decimal result = 0;
            if (ConstValue.GetDispatchID(dispID) == 0x5000)
            {
                result = (decimal)GetProperty_Double(dispID, index);
            }
            else
            {
                result = (decimal)GetProperty_Long(dispID, index);
            }
            return result;
        }
        /// <summary>
        /// Converts the decimal to the chosen type. Convert.ToInt32 rounds to the nearest integer
        /// with ties to even, so 2.5 writes 2 and 3.5 writes 4, and values outside the int range
        /// throw OverflowException.
        /// </summary>
        public void SetProperty_Numeric(ushort dispID, decimal value, int index = 0, bool isMultiApply = true)
        {
            if (ConstValue.GetDispatchID(dispID) == 0x5000)
            {
                SetProperty_Double(dispID, Convert.ToDouble(value), index, isMultiApply);
            }
            else
            {
                SetProperty_Long(dispID, Convert.ToInt32(value), index, isMultiApply);
            }
        }
        /// <summary>
        /// Applies one value to every selected object by finding each object's matching element and
        /// using that element's own DispID. isMultiApply is false so each object is written exactly
        /// once, and objects without a matching element are skipped.
        /// </summary>
        public void SetProperty_Numeric(PropertyElement target, decimal value, int index = 0)
        {
            List<ObjDefine> objDefineList = GetObjDefineList();
            foreach (ObjDefine objDef in objDefineList)
            {
                PropertyElement targetEx = objDef.SearchPropertyElement(target);
                if (targetEx != null)
                {
                    objDef.SetProperty_Numeric(targetEx.DispID, value, index, false);
                }
            }
        } 

        /// <summary>
        /// Reads an array item at index when the library marks the ID as an array property,
        /// otherwise the scalar value, in which case index has no effect. Returns false when
        /// library or object info is missing, as after Dispose, and passes an EZH_Exception on to
        /// the caller.
        /// </summary>
        public virtual bool GetProperty_Bool(ushort dispID, int index = 0)
        {
            if ((_manageLIB != null) && (_ObjInfo != null))
            {
                try
                {
                    if (_manageLIB.IsPropertyArray(dispID) == true)
                    {
                        return _manageLIB.EZH_Direct_GetPropBoolArray(dispID, index, _ObjInfo.Type, _ObjInfo.ObjProperty);
                    }
                    else
                    {
                        return _manageLIB.EZH_Direct_GetPropBool(dispID, _ObjInfo.Type, _ObjInfo.ObjProperty);
                    }
                }
                catch (EZH_Exception ex)
                {
                    throw ex;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Writes this object first; only if that write succeeds is it repeated on each
        /// multi-selected object. Those calls use the default isMultiApply, so each of them also
        /// applies to its own MultiSelectObjects. Nothing happens without library or object info.
        /// </summary>
        public virtual void SetProperty_Bool(ushort dispID, bool value, int index = 0, bool isMultiApply = true)
        {
            if ((_manageLIB != null) && (_ObjInfo != null))
            {
                try
                {
                    if (_manageLIB.IsPropertyArray(dispID) == true)
                    {
                        _manageLIB.EZH_Direct_SetPropBoolArray(dispID, index, value, _ObjInfo.Type, _ObjInfo.ObjProperty);
                    }
                    else
                    {
                        _manageLIB.EZH_Direct_SetPropBool(dispID, value, _ObjInfo.Type, _ObjInfo.ObjProperty);
                    }
                }
                catch (EZH_Exception ex)
                {
                    throw ex;
                }

                if (MultiSelectObjects != null)
                {
                    if (isMultiApply == true)
                    {
                        foreach (ObjDefine objDef in MultiSelectObjects)
                        {
                            objDef.SetProperty_Bool(dispID, value, index);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Element-based variant: each selected object is written once through its own matching
        /// element's DispID, and objects without a match are skipped.
        /// </summary>
        public void SetProperty_Bool(PropertyElement target, bool value, int index = 0)
        {
            List<ObjDefine> objDefineList = GetObjDefineList();
            foreach (ObjDefine objDef in objDefineList)
            {
                PropertyElement targetEx = objDef.SearchPropertyElement(target);
                if (targetEx != null)
                {
                    objDef.SetProperty_Bool(targetEx.DispID, value, index, false);
                }
            }
        }

        /// <summary>
        /// Same array-or-scalar choice and exception handling as GetProperty_Bool; returns 0
        /// without library or object info.
        /// </summary>
        public virtual int GetProperty_Long(ushort dispID, int index = 0)
        {
            if ((_manageLIB != null) && (_ObjInfo != null))
            {
                int result = 0;
                try
                {
                    if (_manageLIB.IsPropertyArray(dispID) == true)
                    {
                        result = _manageLIB.EZH_Direct_GetPropLongArray(dispID, index, _ObjInfo.Type, _ObjInfo.ObjProperty);
                    }
                    else
                    {
                        result = _manageLIB.EZH_Direct_GetPropLong(dispID, _ObjInfo.Type, _ObjInfo.ObjProperty);
                    }
                }
                catch (EZH_Exception ex)
                {
                    throw ex;
                }
                return result;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Same write order and multi-select propagation as SetProperty_Bool, for long values.
        /// </summary>
        public virtual void SetProperty_Long(ushort dispID, int value, int index = 0, bool isMultiApply = true)
        {
            if ((_manageLIB != null) && (_ObjInfo != null))
            {
                try
                {
                    if (_manageLIB.IsPropertyArray(dispID) == true)
                    {
                        _manageLIB.EZH_Direct_SetPropLongArray(dispID, index, value, _ObjInfo.Type, _ObjInfo.ObjProperty);
                    }
                    else
                    {
                        _manageLIB.EZH_Direct_SetPropLong(dispID, value, _ObjInfo.Type, _ObjInfo.ObjProperty);
                    }
                }
                catch (EZH_Exception ex)
                {
                    throw ex;
                }

                if (MultiSelectObjects != null)
                {
                    if (isMultiApply == true)
                    {
                        foreach (ObjDefine objDef in MultiSelectObjects)
                        {
                            objDef.SetProperty_Long(dispID, value, index);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Element-based variant with isMultiApply false, as in SetProperty_Bool(PropertyElement,
        /// ...).
        /// </summary>
        public void SetProperty_Long(PropertyElement target, int value, int index = 0)
        {
            List<ObjDefine> objDefineList = GetObjDefineList();
            foreach (ObjDefine objDef in objDefineList)
            {
                PropertyElement targetEx = objDef.SearchPropertyElement(target);
                if (targetEx != null)
                {
                    objDef.SetProperty_Long(targetEx.DispID, value, index, false);
                }
            }
        }

        /// <summary>
        /// Same array-or-scalar choice as the other getters; returns 0.0 without library or object
        /// info.
        /// </summary>
        public virtual double GetProperty_Double(ushort dispID, int index = 0)
        {
            if ((_manageLIB != null) && (_ObjInfo != null))
            {
                try
                {
                    if (_manageLIB.IsPropertyArray(dispID) == true)
                    {
                        return _manageLIB.EZH_Direct_GetPropDoubleArray(dispID, index, _ObjInfo.Type, _ObjInfo.ObjProperty);
                    }
                    else
                    {
                        return _manageLIB.EZH_Direct_GetPropDouble(dispID, _ObjInfo.Type, _ObjInfo.ObjProperty);
                    }
                }
                catch (EZH_Exception ex)
                {
                    throw ex;
                }
            }
            else
            {
                return 0.0;
            }
        }
        /// <summary>
        /// Same write order and multi-select propagation as SetProperty_Bool, for double values.
        /// </summary>
        public virtual void SetProperty_Double(ushort dispID, double value, int index = 0, bool isMultiApply = true)
        {
            if ((_manageLIB != null) && (_ObjInfo != null))
            {
                try
                {
                    if (_manageLIB.IsPropertyArray(dispID) == true)
                    {
                        _manageLIB.EZH_Direct_SetPropDoubleArray(dispID, index, value, _ObjInfo.Type, _ObjInfo.ObjProperty);
                    }
                    else
                    {
                        _manageLIB.EZH_Direct_SetPropDouble(dispID, value, _ObjInfo.Type, _ObjInfo.ObjProperty);
                    }
                }
                catch (EZH_Exception ex)
                {
                    throw ex;
                }

                if (MultiSelectObjects != null)
                {
                    if (isMultiApply == true)
                    {
                        foreach (ObjDefine objDef in MultiSelectObjects)
                        {
                            objDef.SetProperty_Double(dispID, value, index);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same array-or-scalar choice as the other getters; returns an empty string without
        /// library or object info.
        /// </summary>
        public virtual string GetProperty_String(ushort dispID, int index = 0)
        {
            if ((_manageLIB != null) && (_ObjInfo != null))
            {
                try
                {
                    if (_manageLIB.IsPropertyArray(dispID) == true)
                    {
                        string res = _manageLIB.EZH_Direct_GetPropStringArray(dispID, index, _ObjInfo.Type, _ObjInfo.ObjProperty);
                        return res;
                    }
                    else
                    {
                        return _manageLIB.EZH_Direct_GetPropString(dispID, _ObjInfo.Type, _ObjInfo.ObjProperty);
                    }
                }
                catch (EZH_Exception ex)
                {
                    throw ex;
                }
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Same write order and multi-select propagation as SetProperty_Bool, for string values.
        /// </summary>
        public virtual void SetProperty_String(ushort dispID, string value, int index = 0, bool isMultiApply = true)
        {
            if ((_manageLIB != null) && (_ObjInfo != null))
            {
                try
                {
                    if (_manageLIB.IsPropertyArray(dispID) == true)
                    {
                        _manageLIB.EZH_Direct_SetPropStringArray(dispID, index, value, _ObjInfo.Type, _ObjInfo.ObjProperty);
                    }
                    else
                    {
                        _manageLIB.EZH_Direct_SetPropString(dispID, value, _ObjInfo.Type, _ObjInfo.ObjProperty);
                    }

                }
                catch (EZH_Exception ex)
                {
                    throw ex;
                }
                if (MultiSelectObjects != null)
                {
                    if (isMultiApply == true)
                    {
                        foreach (ObjDefine objDef in MultiSelectObjects)
                        {
                            objDef.SetProperty_String(dispID, value, index);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Element-based variant with isMultiApply false, so each matching object gets the string
        /// once.
        /// </summary>
        public void SetProperty_String(PropertyElement target, string value, int index = 0)
        {
            List<ObjDefine> objDefineList = GetObjDefineList();
            foreach (ObjDefine objDef in objDefineList)
            {
                PropertyElement targetEx = objDef.SearchPropertyElement(target);
                if (targetEx != null)
                {
                    objDef.SetProperty_String(targetEx.DispID, value, index, false);
                }
            }
        }

        /// <summary>
        /// Builds a multi-line message: a header naming the function, then tab-indented Object,
        /// DispID (name and number) and Index lines, and a Value line only when value is non-empty.
        /// Example: ("GetProperty_Long", id, 2) gives the header followed by three detail lines,
        /// the last being "\tIndex = 2".
        /// </summary>
        protected string MakeExceptionString(string functionName, ushort dispID, int index, string value = "")
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(functionName + "() : Exception Occured.\n");
            builder.Append("\tObject = " + ControlName + ", " + Name + "\n");
            builder.Append("\tDispID = " + ConstValue.GetDispIDName(dispID) + "(" + dispID.ToString() + ")\n");
            builder.Append("\tIndex = " + index.ToString()+ "\n");
            if (value.Length > 0)
            {
                builder.Append("\tValue = " + value.ToString() + "\n");
            }
            return builder.ToString();
        }

        /// <summary>
        /// Returns an empty string when no object info is attached.
        /// </summary>
        public string GetScreenName()
        {
            if (_ObjInfo == null) return "";
            return _ObjInfo.ScreenName;
        }
        
        /// <summary>
        /// Turns one password-group bit of a long property on or off. Index 2 gives flag 4, so
        /// turning it on over a stored 1 writes 5. Turning it off ANDs with the byte complement of
        /// the flag, 251 for index 2, so a stored 5 becomes 1. Only indexes 0 to 7 fit the byte
        /// flag, and every multi-selected object repeats the change on its own stored value.
        /// </summary>
        public virtual void SetProperty_Password(ushort dispID, bool value, int passwordIndex)
        {
            if ((_manageLIB != null) && (_ObjInfo != null))
            {

                byte flag = (byte)(1 << passwordIndex);
                int prop = GetProperty_Long(dispID, 0);
                if (value == true)
                {
                    prop = prop | flag;
                }
                else
                {
                    flag = (byte)~flag;
                    prop = prop & flag;
                }
                _manageLIB.EZH_Direct_SetPropLong(dispID, prop, _ObjInfo.Type, _ObjInfo.ObjProperty);

                if (MultiSelectObjects != null)
                {
                    foreach (ObjDefine objDef in MultiSelectObjects)
                    {
                        objDef.SetProperty_Password(dispID, value, passwordIndex);
                    }
                }
            }
        }


        /// <summary>
        /// Replaces one language slot in a tab-separated text property. The stored string is split
        /// on tabs with 9 passed to DivineString, the entry at EALanguage is replaced, and the
        /// entries are rejoined with tabs and no trailing tab. Example: stored entries A, B, C with
        /// EALanguage 1 and value X are written back as A, X, C separated by tabs. Each
        /// multi-selected object repeats this on its own stored text.
        /// </summary>
        public void SetProperty_LanguageText(ushort dispID, string value, int index = 0)
        {
            if ((_manageLIB != null) && (_ObjInfo != null))
            {
                string oldStr = GetProperty_String(dispID, index);

                List<string> languageList = new List<string>();
                ManagedLibrary.DivineString(oldStr, ref languageList, 9, '\t');
                languageList[EALanguage] = value;

                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < languageList.Count; i++)
                {
                    builder.Append(languageList[i]);
                    if (i < languageList.Count - 1)
                    {
                        builder.Append("\t");
                    }
                }
                oldStr = builder.ToString();

                if (_manageLIB.IsPropertyArray(dispID) == true)
                {
                    _manageLIB.EZH_Direct_SetPropStringArray(dispID, index, oldStr, _ObjInfo.Type, _ObjInfo.ObjProperty);
                }
                else
                {
                    _manageLIB.EZH_Direct_SetPropString(dispID, oldStr, _ObjInfo.Type, _ObjInfo.ObjProperty);
                }

                if (MultiSelectObjects != null)
                {
                    foreach (ObjDefine objDef in MultiSelectObjects)
                    {
                        objDef.SetProperty_LanguageText(dispID, value, index);
                    }
                }
            }
        }
    
        /// <summary>
        /// Checks the trimmed new name with the library while the library's ID is temporarily set
        /// to this object's nID; the finally block restores the previous ID even if the check
        /// throws. Returns false without a library or when the sender or arguments are not of the
        /// text types.
        /// </summary>
        protected bool VerifyName(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            if (_manageLIB != null)
            {
                PropertyElement_Text txtElement = sender as PropertyElement_Text;
                if (txtElement != null)
                {
                    PL_TextValidateEventArgs txtArgs = args as PL_TextValidateEventArgs;
                    if (txtArgs != null)
                    {
                        uint preID = _manageLIB.GetID();
                        try
                        {
                            _manageLIB.SetID(_ObjInfo.nID);
                            return _manageLIB.CheckObjectNameEx(txtArgs.TextBoxText.Trim(), _ObjInfo.nIndex1, _ObjInfo.nIndex2);
                        }
                        finally
                        {
                            _manageLIB.SetID(preID);
                        }
                    }
                }
            }
            return false;
        }
        
        /// <summary>
        /// Accepts sizes from 1 to 9999 inclusive. Example: 0 or 10000 is rejected with an error
        /// box naming Width, or Height for any element that is not Width. Returns false without a
        /// library or for other sender or argument types.
        /// </summary>
        protected bool VerifySize(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            if (_manageLIB != null)
            {
                PropertyElement_ObjectRect sizeElement = sender as PropertyElement_ObjectRect;
                PL_NumericTextValidateEventArgs numArgs = args as PL_NumericTextValidateEventArgs;
                if ((sizeElement != null) && (numArgs != null))
                {
                    bool res = (1 <= numArgs.Value) && (numArgs.Value <= 9999);
                    if (res == false)
                    {
                        string sizeName = (sizeElement.ParamType == PropertyElement_ObjectRect.ParamTypeEnum.Width) ? "Width" : "Height";
                        _manageLIB.ErrorMessageBox_OK_Owner(numArgs.Owner,
                            "Please input a valid " + sizeName + " Value.");
                    }
                    return res;
                }
            }

            return false;
        }
        /// <summary>
        /// Accepts positions from -2048 to 2048 inclusive. Example: -2049 is rejected with an error
        /// box naming Left, or Top for any element that is not Left. Returns false without a
        /// library or for other sender or argument types.
        /// </summary>
        protected bool VerifyLocation(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            if (_manageLIB != null)
            {
                PropertyElement_ObjectRect locElement = sender as PropertyElement_ObjectRect;
                PL_NumericTextValidateEventArgs numArgs = args as PL_NumericTextValidateEventArgs;
                if ((locElement != null) && (numArgs != null))
                {
                    bool res = (-2048 <= numArgs.Value) && (numArgs.Value <= 2048);
                    if (res == false)
                    {
                        string locName = (locElement.ParamType == PropertyElement_ObjectRect.ParamTypeEnum.Left) ? "Left" : "Top";
                        _manageLIB.ErrorMessageBox_OK_Owner(numArgs.Owner, 
                            "Please input a valid " + locName + " Value.");
                    }
                    return res;
                }
            }

            return false;
        }
    }
}
