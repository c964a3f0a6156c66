using System;
using System.Collections.Generic;
using System.Reflection;

namespace PPGLIB_Managed
{
    // The numbers are this project's own property ids for the editor stand-in (stubs/Editor).
    /// <summary>
    /// Property ids (dispIDs), their value types and the recipe constants. A dispID keeps its value
    /// type in bits 12-14 (one of EZVT_*), the property number in bits 0-11, and bit 15 marks an
    /// array property.
    /// </summary>
    public static class ConstValue
    {
        // Value types (GetDispatchID)
        public const ushort EZVT_BOOL = 0x1000;
        public const ushort EZVT_UI1 = 0x2000;
        public const ushort EZVT_I2 = 0x3000;
        public const ushort EZVT_I4 = 0x4000;
        public const ushort EZVT_R8 = 0x5000;
        public const ushort EZVT_LPCTSTR = 0x6000;

        public const ushort DISPID_OBJECTSTYLE = 0x2674;    // 9844, "Object Style" of the other objects

        // Recipe
        public const ushort DISPID_USE_WRITE_EVENT = 0x19C5;
        public const ushort DISPID_WRITE_EVENT = 0x3096;
        public const ushort DISPID_RECIPETYPE = 0x29C6;
        public const ushort DISPID_RECIPESHEET = 0x69C7;
        public const ushort DISPID_RECORDNUMBER = 0x29C8;
        public const ushort DISPID_RECORDNUMBER_S = 0x39C9;
        public const ushort DISPID_RECORDNUMBER_T = 0x3097;

        // Call Recipe
        public const ushort DISPID_RECIPESHEET_SETTING = 0x69CA;
        public const ushort DISPID_RECIPE_DISPTYPE = 0x29CB;
        public const ushort DISPID_RECIPE_ENABLE_TITLE = 0x19CC;
        public const ushort DISPID_RECIPE_ENABLE_NAME = 0x19CD;
        public const ushort DISPID_RECIPE_ENABLE_INOUT = 0x19CE;
        public const ushort DISPID_RECIPE_ENABLE_PLC = 0x19CF;
        public const ushort DISPID_RECIPESHEET_ROWS = 0x29D0;
        public const ushort DISPID_RECIPESHEET_COLS = 0x29D1;
        public const ushort DISPID_RECIPESHEET_COLOR1 = 0x3109;
        public const ushort DISPID_RECIPESHEET_COLOR2 = 0x310A;
        public const ushort DISPID_RECIPESHEET_FONTSIZE = 0x3141;

        // Values stored under DISPID_RECIPE_DISPTYPE
        public const int RECIPESHEET_TYPE_DISPLAY = 0;
        public const int RECIPESHEET_TYPE_DISP_LOAD = 1;
        public const int RECIPESHEET_TYPE_DISP_LOAD_RW = 2;

        public const TagGroup TAGGROUP_FLAG = TagGroup.DIGITAL;
        public const TagGroup TAGGROUP_INT = TagGroup.ANALOG;
        public const TagIOType TAGIOTYPE_INOUT = TagIOType.IN_OUT;

        // Names of the named dispIDs (DISPID_* here, OBJPROPID, PPGLIB_DispID, GlobalDef); where
        // several names share an id, the first one found names it.
        private static readonly Dictionary<ushort, string> dispIDNames = new Dictionary<ushort, string>();
        private static readonly Dictionary<string, ushort> dispIDsByName = new Dictionary<string, ushort>();

        static ConstValue()
        {
            foreach (Type holder in new Type[] { typeof(ConstValue), typeof(OBJPROPID), typeof(PPGLIB_DispID), typeof(GlobalDef) })
            {
                foreach (FieldInfo field in holder.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    if (!field.IsLiteral || (holder == typeof(ConstValue) && !field.Name.StartsWith("DISPID_")))
                        continue;
                    ushort dispID = Convert.ToUInt16(field.GetRawConstantValue());
                    if (!dispIDNames.ContainsKey(dispID))
                        dispIDNames.Add(dispID, field.Name);
                    dispIDsByName[field.Name] = dispID;
                }
            }
        }

        /// <summary>
        /// The value type of a dispID: one of EZVT_*, or 0.
        /// </summary>
        public static ushort GetDispatchID(ushort dispID)
        {
            return (ushort)(dispID & 0x7000);
        }

        /// <summary>
        /// The constant's name of a dispID, or "" for an id that has no name here.
        /// </summary>
        public static string GetDispIDName(ushort dispID)
        {
            string name;
            return dispIDNames.TryGetValue(dispID, out name) ? name : "";
        }

        /// <summary>
        /// The dispID of a name that GetDispIDName gives, or 0 for an unknown name.
        /// </summary>
        public static ushort SearchDispIDFromName(string name)
        {
            ushort dispID;
            return (name != null && dispIDsByName.TryGetValue(name, out dispID)) ? dispID : (ushort)0;
        }
    }
}
