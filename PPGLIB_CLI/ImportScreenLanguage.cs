/*
 * Holds the parsed result of a screen-language import as a three-level tree. ImportLang_Screen
 * maps object names to ImportLang_Object, and each object holds a list of ImportLang_Value rows.
 * Every level carries an ImportLanguage_Error status that starts as NotFound; Found() or the other
 * setters change it once a match or failure is recorded. In a row's string array, element 0 is the
 * property name used for case-insensitive lookup, and elements 1 to 9 are the values that
 * GetWriteValue joins with tabs. Static helpers report whether a control's dispatch ID counts as
 * single-byte or embedded.
 */
using System;
using System.Collections.Generic;

namespace PPGLIB_CLI
{
    public enum ImportLanguage_Error { Found, NotFound, FailSetProperty, FailEncodeEmbedded, OverLength };

    #region Class ImportLang_Value
    public class ImportLang_Value
	{
        public ImportLanguage_Error Error;

		/// <summary>
		/// GetWriteValue reads indexes 1 through 9, so an array passed to the constructor needs at
		/// least ten elements, or that call throws IndexOutOfRangeException.
		/// </summary>
		public String[] values;

        public bool IsArrayTargetEnable; //default: false
        public Int32 ArrayTarget;

        public String ErrorMessage;
		public ImportLang_Value(String[] _values)
		{
            Error = ImportLanguage_Error.NotFound;
			values = _values;

            IsArrayTargetEnable = false;
            ArrayTarget = 0;
		}
        /// <summary>
        /// Allocates ten null slots, so GetWriteValue on a fresh instance returns eight tabs and no
        /// text, because null concatenates as empty.
        /// </summary>
        public ImportLang_Value()
        {
            Error = ImportLanguage_Error.NotFound;
            values = new string[10];

            IsArrayTargetEnable = false;
            ArrayTarget = 0;
        }

        /// <summary>
        /// Joins values[1] through values[9] with one tab between each pair and none after the
        /// last, and skips element 0. For example, {"Text","Hi","","","","","","","",""} gives "Hi"
        /// followed by eight tabs.
        /// </summary>
        public String GetWriteValue()
        {
            int i;
            string _value = "";
            for (i = 1; i <= 9; i++)
            {
                _value += values[i];
                if (i < 9)
                    _value += '\t';
            }
            return _value;
        }
        public void Found() { Error = ImportLanguage_Error.Found; }
        public void FailEncodeEmbedded() { Error = ImportLanguage_Error.FailEncodeEmbedded; }
        public void OverLength() { Error = ImportLanguage_Error.OverLength; }
        public bool IsFound() { return Error == ImportLanguage_Error.Found; }
        public bool IsNotFound() { return Error == ImportLanguage_Error.NotFound; }
        public bool IsFailSetProperty() { return Error == ImportLanguage_Error.FailSetProperty; }
        public bool IsFailEncodeEmbedded() { return Error == ImportLanguage_Error.FailEncodeEmbedded; }
        public bool IsOverLength() { return Error == ImportLanguage_Error.OverLength; }
    };
    #endregion Class ImportLang_Value

    #region Class ImportLang_Object
    public class ImportLang_Object
	{
        public ImportLanguage_Error Error;

		public String Name; //control name
		public List<ImportLang_Value> valueList;

		public ImportLang_Object(String _Name)
		{
			Init(_Name);
		}
        public ImportLang_Object()
        {
            Init("");
        }

		public void Add(ImportLang_Value _valueObj)
		{
            valueList.Add(_valueObj);
		}
		public void Add(String [] _values)
		{
			valueList.Add(new ImportLang_Value(_values));
		}

		/// <summary>
		/// Scans linearly and compares values[0] case-insensitively. Returns the first match, or
		/// null when nothing matches, so any later duplicates are reachable only through FindArray.
		/// </summary>
		public ImportLang_Value Find(String _propertyName)
		{
			//search property
			for(Int32 i = 0; i < valueList.Count; i++)
			{
                if (String.Compare(_propertyName, valueList[i].values[0], true) == 0)
				{
					return valueList[i];
				}
			}
			return null;
		}

        /// <summary>
        /// Collects every matching row in list order. Returns an empty list, never null, when
        /// nothing matches.
        /// </summary>
        public List<ImportLang_Value> FindArray(String _propertyName)
        {
            List<ImportLang_Value> _valueList = new List<ImportLang_Value>();

            //search property
            for (Int32 i = 0; i < valueList.Count; i++)
            {
                if (String.Compare(_propertyName, valueList[i].values[0], true) == 0)
                {
                    _valueList.Add(valueList[i]);
                }
            }
            return _valueList;
        }
        public int Count()
        {
            return valueList.Count;
        }
        public void Found() { Error = ImportLanguage_Error.Found; }
        public bool IsFound() { return Error == ImportLanguage_Error.Found; }
        /// <summary>
        /// The control name is compared case-insensitively. dispID is cast to UInt16, so IDs above
        /// 0x7FFF, which are stored as negative Int16 values, still match the hex cases.
        /// PIDTrendGraph accepts the four PIDBarMeter IDs plus two more, and any other control name
        /// returns false.
        /// </summary>
        public static bool IsSingleByteProperty(String controlName, Int16 dispID)
        {
            if (String.Compare(controlName, "PIDBarMeter", true) == 0)
            {
                switch ((UInt16)(dispID))
                {
                    case 0x62ef:
                    case 0x62f0:
                    case 0x62f2:
                    case 0x62f4:
                        return true;
                }
            }
            else if (String.Compare(controlName, "PIDTrendGraph", true) == 0)
            {
                switch ((UInt16)(dispID))
                {
                    case 0x62ef:
                    case 0x62f0:
                    case 0x62f4:
                    case 0x62f2:
                    case 0x66ee:
                    case 0x66ef:
                        return true;
                }
            }

            return false;
        }

		/// <summary>
		/// Only MultiStateIndicator with dispID 0xE70A qualifies. The UInt16 cast lets the negative
		/// Int16 form of that ID match.
		/// </summary>
		public static bool IsEmbeddedProperty(String controlName, Int16 dispID)
		{
            if (String.Compare(controlName, "MultiStateIndicator", true) == 0)
            {
                switch ((UInt16)(dispID))
                {
                    case 0x0000E70A://multi state indicator
                        return true;
                }
            }
            return false;
		}

        private void Init(String _Name)
        {
            Error = ImportLanguage_Error.NotFound;

            Name = _Name;
            valueList = new List<ImportLang_Value>();

        }
    };
    #endregion Class ImportLang_Object

    #region Class ImportLang_Screen
    public class ImportLang_Screen
	{
        public ImportLanguage_Error Error;

		public String Name;//screen name
		/// <summary>
		/// Keyed by object name with the default comparer, so, unlike property lookup, object names
		/// are case-sensitive.
		/// </summary>
		public Dictionary<string, ImportLang_Object> ObjectDict;

		public ImportLang_Screen(String _Name)
		{
			Init(_Name);
		}
        public ImportLang_Screen()
        {
            Init("");
        }

		/// <summary>
		/// Sums the row counts of all objects rather than counting the objects themselves. For
		/// example, two objects with 3 and 4 rows give 7, and an empty dictionary gives 0.
		/// </summary>
		public int Count()
		{
            int nValue = 0;
            Dictionary<string, ImportLang_Object>.ValueCollection.Enumerator enumObjList = this.ObjectDict.Values.GetEnumerator();
            while (enumObjList.MoveNext())
            {
                nValue += enumObjList.Current.Count();
            }
            return nValue;
        }
        public void Found() { Error = ImportLanguage_Error.Found; }
        public bool IsFound() { return Error == ImportLanguage_Error.Found; }
        private void Init(String _Name)
        {
            Error = ImportLanguage_Error.NotFound;

            Name = _Name;
            ObjectDict = new Dictionary<string, ImportLang_Object>();
        }
    };
    #endregion Class ImportLang_Screen
}
