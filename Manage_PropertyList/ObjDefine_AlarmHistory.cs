/*
 * Builds the property definitions for an object that calls up an alarm screen, extending the
 * text-object definitions. LoadDefine_Object adds its own entries to the general element and then
 * hands over to the base class, so its entries are registered first.
 */
using System;

using PPGLIB_Managed;

namespace Manage_PropertyList
{
    public class ObjDefine_AlarmHistory : ObjDefine_ObjectText
    {
        #region [ Member Variable ]
        #endregion

        #region [ Property ]
        public override string ControlName_Formatted
        {
            // The display name is a fixed string and does not depend on the object's info.
            get { return "Call Alarm Screen"; }
        }
        #endregion

        #region [ Method ]
        public ObjDefine_AlarmHistory(ManagedLibrary library, PPGLIB_CLI.ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        override protected void LoadDefine_Object()
        {
            PropertyElement_IntCombo combo;

            combo = new PropertyElement_IntCombo();
            // The integers 0 and 1 are the stored values; the strings are only the labels shown in
            // the combo.
            combo.AddItemDefine(0, "Alarm Summary", null);
            combo.AddItemDefine(1, "Alarm Count", null);
            AddDefine(generalElement, combo, "Display Default Alarm Screen", 9895, 0, true);

            PropertyElement_ObjectStyle styleElem = new PropertyElement_ObjectStyle();
            styleElem.ObjectStyleType = PropertyElement_ObjectStyle.ObjectStyleTypeEnum.Button;
            styleElem.InitObjectStyle(2);
            AddDefine(generalElement, styleElem, "Object Style", 9844, 0, true);

            // Called after both AddDefine calls, so these two entries come before whatever the
            // base class defines.
            base.LoadDefine_Object();
        }

        #endregion

    }
}
