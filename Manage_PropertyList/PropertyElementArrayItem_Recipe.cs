/*
 * Models one recipe entry as a property tree: a destination tag, a source that is either a
 * constant or another tag, value elements for Bool, STR and numeric constants, a data format and a
 * source tag. Most behavior follows the destination tag's data type. SetSourceVisible and
 * LoadDataFormat choose which value element is visible, which formats are offered and which tag
 * group the source tag may use, and SetNumericValueFormatMode sets how the number is edited.
 * Verify, Save and GetSourceString branch on the same type, and the change handlers re-run the
 * layout and raise OnListValueChanged.
 */
using System;

using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using PPGLIB_Managed;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
	public class PropertyElementArrayItem_Recipe : PropertyElementArrayItem
	{
		// Elements
		protected PropertyElement_Tag destinationTagElement = null;
		/// <summary>
		/// A sourceElement value of 0 means a constant and 1 a tag, per the items added in Define.
		/// The value, format and source-tag elements are its children in the tree.
		/// </summary>
		protected PropertyElement_IntCombo sourceElement = null;
		protected PropertyElement_Numeric numericValueElement = null;
		protected PropertyElement_IntCombo boolValueElement = null;
		protected PropertyElement_Text textValueElement = null;
		protected PropertyElement_IntCombo dataFormatElement = null;
		protected PropertyElement_Tag sourceTagElement = null;

		// Constructors / Destructors ---------------------
		public PropertyElementArrayItem_Recipe()
		{
			this.IsSet = false;
		}

		public override void Dispose()
		{
			base.Dispose();
		}

		public override string ToString()
		{
			return this.Index.ToString() + " : " + IsSet + ", " + GetItemNameString()
				+ ", " + GetDataTypeString() + ", " + GetSourceString();
		}
		// Constructors / Destructors ---------------------

		public short DestinationTagID
		{
			get
			{
				// Before Define runs there is no element, so 0 is returned; ClearRecipeValue also
				// sets TagID back to 0.
				if (this.destinationTagElement == null)
					return 0;
				return destinationTagElement.TagID;
			}
		}

		public bool IsSet { get; set; }

		public override string GetItemNameString()
		{
			if (this._manageLIB != null && this.destinationTagElement != null)
			{
				string _tagName = this._manageLIB.GetTagNameFromID(this.destinationTagElement.TagID);
				return _tagName;
			}
			return base.GetItemNameString();
		}

		public string GetDataTypeString()
		{
			if (this._manageLIB != null && this.destinationTagElement != null)
			{
				string _tagName = this._manageLIB.GetTagDataTypeName(
					this._manageLIB.GetTagDataTypeFromID(this.destinationTagElement.TagID));
				return _tagName;
			}
			return "";
		}

		public string GetSourceString()
		{
			if (this._manageLIB != null && this.sourceElement != null && this.sourceTagElement != null)
			{
				// A constant source takes its text from the value element that matches the
				// destination's data type, here looked up from the library by TagID. Bool gives
				// OFF or ON, and STR gives the text. Other types format the number with the style
				// chosen by dataFormatElement: 4 octal, 3 hex, 6 real, anything else none. A tag
				// source returns the source tag's name.
				if (sourceElement.Value == 0)
				{
					// DataType
					TagDataType tagDataType = (TagDataType)this._manageLIB.GetTagDataTypeFromID(this.destinationTagElement.TagID);
					switch (tagDataType)
					{
						case TagDataType.Bool:
							if (this.boolValueElement.Value == 0)
								return "OFF";
							else
								return "ON";
						case TagDataType.STR:
							return this.textValueElement.Value;

						default:
							UINumericTextBox.FormatStyle format = UINumericTextBox.FormatStyle.NONE;
							if (this.dataFormatElement.Value == 4)
								format = UINumericTextBox.FormatStyle.OCT;
							else if (this.dataFormatElement.Value == 3)
								format = UINumericTextBox.FormatStyle.HEX;
							else if (this.dataFormatElement.Value == 6)
								format = UINumericTextBox.FormatStyle.REAL;

							string text = UINumericTextBox.GetFormattedString((double)this.numericValueElement.Value, format);
							return text;
					}
				}

				string source = this._manageLIB.GetTagNameFromID(this.sourceTagElement.TagID);
				return source;
			}
			return "";
		}

		public void ClearRecipeValue()
		{
			// The null check on destinationTagElement stands for every element reset below,
			// because Define creates them all together.
			IsSet = false;

			if (this.destinationTagElement != null)
			{
				this.destinationTagElement.TagID = 0;
				this.sourceElement.Value = 0;
				this.numericValueElement.Value = 0;
				this.boolValueElement.Value = 0;
				this.textValueElement.Text = "";
				this.dataFormatElement.Value = 0;
				this.sourceTagElement.TagID = 0;

			}
		}

		protected override void Define()
		{
			// Every element clears IsCalcDictKey_ContainIndex, so keys use only DispID and name.
			// Selected recipe items with different Index values still match each other; otherwise
			// GetPropertyElements would drop every row when such items are selected together.
			PropertyElement elemDestination = new PropertyElement() { IsCalcDictKey_ContainIndex = false };
			AddDefine(RootElement, elemDestination, "Destination");

			destinationTagElement = new PropertyElement_Tag(TagGroup.Param_InputData, TagIOType.Input) { IsCalcDictKey_ContainIndex = false };
			AddDefine(elemDestination, destinationTagElement, "Tag", 45189, this.Index);
			destinationTagElement.IsSameCheck_DifferentTagDataType = false;
			destinationTagElement.OnLoadComplete += new EventHandler(destinationTagElement_OnLoadComplete);
			destinationTagElement.OnElementValueChanged += new EventHandler(destinationTagElement_OnElementValueChanged);

			this.sourceElement = new PropertyElement_IntCombo() { IsCalcDictKey_ContainIndex = false };
			this.sourceElement.AddItemDefine(0, "Constant Value", null);
			this.sourceElement.AddItemDefine(1, "Tag Data", null);
			AddDefine(RootElement, sourceElement, "Source", 42363, this.Index);
			sourceElement.OnElementValueChanged += new EventHandler(sourceElement_OnElementValueChanged);
			sourceElement.OnLoadComplete += new EventHandler(sourceElement_OnLoadComplete);


			this.numericValueElement = new PropertyElement_Numeric() { IsCalcDictKey_ContainIndex = false };
			// numericValueElement and boolValueElement share a DispID and the name "Value". They
			// still never match each other, because SearchPropertyElement also requires the same
			// type.
			AddDefine(sourceElement, this.numericValueElement, "Value", 54652, this.Index);
			// This runs whenever numericValueElement.VerifyElement is called, including from
			// Verify below with null args.
			this.numericValueElement.VerifyExec = new PropertyElement.VerifyDelegate(this.VerifyNumericValue);
			this.numericValueElement.OnElementValueChanged += new EventHandler(numericValueElement_OnElementValueChanged);

			this.boolValueElement = new PropertyElement_IntCombo() { IsCalcDictKey_ContainIndex = false };
			this.boolValueElement.AddItemDefine(0, "OFF", null);
			this.boolValueElement.AddItemDefine(1, "ON", null);
			AddDefine(sourceElement, boolValueElement, "Value", 54652, this.Index);
			boolValueElement.OnElementValueChanged += new EventHandler(boolValueElement_OnElementValueChanged);

			// MaxLength starts at 128; SetSourceVisible replaces it with the destination tag's
			// DataCount when that is positive.
			this.textValueElement = new PropertyElement_Text(
				40, false) { IsCalcDictKey_ContainIndex = false, MaxLength = 128 };
			AddDefine(sourceElement, textValueElement, "Value", 58750, this.Index);
			textValueElement.OnElementValueChanged += new EventHandler(textValueElement_OnElementValueChanged);

			// No format items are added here; LoadDataFormat fills them from the destination's
			// data type.
			this.dataFormatElement = new PropertyElement_IntCombo() { IsCalcDictKey_ContainIndex = false };
			AddDefine(sourceElement, dataFormatElement, "Data Format", 42365, this.Index);
			dataFormatElement.OnElementValueChanged += new EventHandler(dataFormatElement_OnElementValueChanged);

			this.sourceTagElement = new PropertyElement_Tag(TagGroup.Param_InputData, TagIOType.Output) { IsCalcDictKey_ContainIndex = false };
			AddDefine(sourceElement, sourceTagElement, "Tag", 45205, this.Index);
			sourceTagElement.OnElementValueChanged += new EventHandler(sourceTagElement_OnElementValueChanged);
		}

		void sourceTagElement_OnElementValueChanged(object sender, EventArgs e)
		{
			this.Call_OnListValueChanged();
		}

		void textValueElement_OnElementValueChanged(object sender, EventArgs e)
		{
			this.Call_OnListValueChanged();
		}

		void boolValueElement_OnElementValueChanged(object sender, EventArgs e)
		{
			this.Call_OnListValueChanged();
		}

		void numericValueElement_OnElementValueChanged(object sender, EventArgs e)
		{
			this.Call_OnListValueChanged();
		}

		public override void UpdateGridRows()
		{
			// Visibility and the numeric format are set before the base builds rows, because
			// SetGridRowProperty copies IsElementVisible and the other state into each new row.
			this.SetSourceVisible();
			this.SetNumericValueFormatMode();
			base.UpdateGridRows();
		}

		protected bool VerifyNumericValue(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
		{
			// While a value is being edited, args carries the typed value and the owner window;
			// from Verify it is null, and the stored value is checked instead. Only numeric
			// destination types are range-checked, against RangeDataType, which LoadDataFormat
			// keeps equal to the destination type. A failure shows a library error message if
			// asked to and returns false.
			PL_NumericTextValidateEventArgs _validateArgs = args as PL_NumericTextValidateEventArgs;

			CLILibrary _library = this._manageLIB as CLILibrary;

			IWin32Window ownerWindow = null;
			decimal value = 0.0m;

			if (_validateArgs != null)
			{
				value = _validateArgs.Value;
				ownerWindow = _validateArgs.Owner;
			}
			else
			{
				value = this.numericValueElement.Value;
			}

			// DataType RANGE CHECK
			switch (this.destinationTagElement.SelectedTagDataType)
			{
				case TagDataType.Bool:
					break;
				case TagDataType.STR:	// STRING
					break;
				case TagDataType.NONE_WRITE:	// NONE Select - Not Check
					break;
				default:
					if (PropertyGridCell_NumText.IsRangeNumeric(value, this.numericValueElement.RangeDataType) == false)
					{
						if (isShowErrorDlg == true)
							_library.ErrorMessageBox_OK_Owner(ownerWindow, 255);
						return false;
					}
					break;
			}

			return true;
		}

		void sourceElement_OnLoadComplete(object sender, EventArgs e)
		{
			this.SetSourceVisible();
		}

		void dataFormatElement_OnElementValueChanged(object sender, EventArgs e)
		{
			SetNumericValueFormatMode();
			this.Call_OnListValueChanged();
		}

		public override bool Verify(bool isShowErrorDlg = true)
		{
			// IsErrorShow is reset first so it reflects only this run. If the destination check
			// fails while dialogs are enabled, the source checks are skipped, so at most one
			// dialog appears; a silent check goes on and marks every problem. A constant source
			// verifies only numeric types and flags the value row as an error, and a tag source
			// verifies the source tag.
			this.IsErrorShow = false;
			if (destinationTagElement == null)
				return false;
			bool isVerify = true;

			if (destinationTagElement.VerifyModaless(isShowErrorDlg) == false)
			{
				isVerify = false;
			}

			if (isVerify == true || isShowErrorDlg == false)
			{
				if (this.sourceElement.Value == 0)	// Constant
				{
					switch (destinationTagElement.SelectedTagDataType)
					{
						case TagDataType.Bool:	// BOOL
							// Nothing
							break;
						case TagDataType.STR:	// STRING
							// Nothing
							break;
						default:
							if (numericValueElement.VerifyElement(null, isShowErrorDlg) == false)
							{
								isVerify = false;
								if (numericValueElement.Row != null)
								{
									numericValueElement.Row.IsShowError = true;
									numericValueElement.UpdateRow(false);
								}
							}
							break;
					}
				}
				else
				{
					if (sourceTagElement.VerifyModaless(isShowErrorDlg) == false)
						isVerify = false;
				}
			}

			if (isVerify == false)
				IsErrorShow = true;
			return isVerify;
		}

		/// <summary>
		/// This replaces the base recursive save. Destination, source and format are always
		/// written, then only the value element for the destination's type. With a tag source, the
		/// source tag is written and the type's value element is reset to zero or empty and written
		/// too. For example, a Bool destination with source 1 stores the source tag and a Bool
		/// value of 0.
		/// </summary>
		public override void Save()
		{
			// ARRAY_INDEX_RECIPE_ITEM - Data
			this.destinationTagElement.SaveElementValue(this.ObjDef);
			this.sourceElement.SaveElementValue(this.ObjDef);
			this.dataFormatElement.SaveElementValue(ObjDef);
			// 0:Source constant
			if (this.sourceElement.Value == 0)
			{
				TagDataType dataType = this.destinationTagElement.SelectedTagDataType;
				switch (dataType)
				{
					case TagDataType.Bool:
						this.boolValueElement.SaveElementValue(this.ObjDef);
						break;

					case TagDataType.STR:
						this.textValueElement.SaveElementValue(this.ObjDef);
						break;

					default:
						this.numericValueElement.SaveElementValue(this.ObjDef);
						break;
				}
			}
			else
			{
				this.sourceTagElement.SaveElementValue(this.ObjDef);
				TagDataType dataType = this.destinationTagElement.SelectedTagDataType;
				switch (dataType)
				{
					case TagDataType.Bool:
						this.boolValueElement.Value = 0;
						this.boolValueElement.SaveElementValue(this.ObjDef);
						break;

					case TagDataType.STR:
						this.textValueElement.Value = "";
						this.textValueElement.SaveElementValue(this.ObjDef);
						break;

					default:
						this.numericValueElement.Value = 0;
						this.numericValueElement.SaveElementValue(this.ObjDef);
						break;
				}
			}
		}

		void sourceElement_OnElementValueChanged(object sender, EventArgs e)
		{
			this.SetSourceVisible();
			this.Call_OnListValueChanged();
		}

		void destinationTagElement_OnLoadComplete(object sender, EventArgs e)
		{
			this.SetSourceVisible();
		}

		void destinationTagElement_OnElementValueChanged(object sender, EventArgs e)
		{
			this.SetSourceVisible();
			// Verifying silently updates IsErrorShow and the numeric row's error mark for the new
			// data type without a dialog.
			this.Verify(false);
			this.Call_OnListValueChanged();
		}

		/// <summary>
		/// Clamps the numeric constant to the library's minimum and maximum for the destination
		/// type, refreshing only that row; Bool, STR and NONE_WRITE are not touched. For example,
		/// with a minimum of 0, a value of -5 becomes 0.
		/// </summary>
		protected void SetValueIntoRange()
		{
			switch (this.destinationTagElement.SelectedTagDataType)
			{
				case TagDataType.Bool:
				case TagDataType.STR:	// STRING
				case TagDataType.NONE_WRITE:	// NONE Select
					break;
				default:
					decimal min = (decimal)this._manageLIB.TagMinValue(this.destinationTagElement.SelectedTagDataType);
					decimal max = (decimal)this._manageLIB.TagMaxValue(this.destinationTagElement.SelectedTagDataType);

					if (this.numericValueElement.Value < min)
					{
						this.numericValueElement.Value = min;
						this.numericValueElement.UpdateRow(false);
					}
					if (this.numericValueElement.Value > max)
					{
						this.numericValueElement.Value = max;
						this.numericValueElement.UpdateRow(false);
					}
					break;
			}
		}

		protected void SetSourceVisible()
		{
			if (this.destinationTagElement != null)
			{
				// When the selected items disagree on the destination's data type, every element
				// under Source is hidden. Otherwise the value and format elements are enabled only
				// for a constant source, and the source tag only for a tag source.
				bool flag = (destinationTagElement.IndeterminateTagDataType ? false : true);

				this.sourceElement.IsElementVisible = flag;

				if (flag == true)
				{
					bool flag2 = this.sourceElement.Value == 0;
					this.sourceTagElement.IsElementVisible = true;
					this.numericValueElement.IsEnable_Element = flag2;
					this.dataFormatElement.IsElementVisible = true;
					this.dataFormatElement.IsEnable_Element = flag2;
					this.boolValueElement.IsEnable_Element = flag2;
					this.textValueElement.IsEnable_Element = flag2;
					this.sourceTagElement.IsEnable_Element = !flag2;

					// This local is true when the selected items share one source value; it then
					// serves as the visibility of the format row and of the type's value row.
					bool indeterminate = (this.sourceElement.Indeterminate ? false : true);

					this.dataFormatElement.IsElementVisible = indeterminate;
					TAGINFO iTagInfo = this._manageLIB.GetTagInfoFromID(this.destinationTagElement.TagID, false);

					TagDataType tagType = this.destinationTagElement.SelectedTagDataType;
					switch (tagType)
					{
						case TagDataType.Bool:
							this.numericValueElement.IsElementVisible = false;
							this.boolValueElement.IsElementVisible = indeterminate;
							this.textValueElement.IsElementVisible = false;
							break;
						case TagDataType.STR:
							this.numericValueElement.IsElementVisible = false;
							this.boolValueElement.IsElementVisible = false;
							this.textValueElement.IsElementVisible = indeterminate;
							// For example, DataCount 20 allows 20 characters; a DataCount of 0 or
							// less falls back to 128.
							this.textValueElement.MaxLength = (iTagInfo.DataCount > 0) ? iTagInfo.DataCount : 128;
							break;
						default:
							this.numericValueElement.IsElementVisible = indeterminate;
							this.boolValueElement.IsElementVisible = false;
							this.textValueElement.IsElementVisible = false;
							break;
					}
				}
				else
				{
					this.sourceTagElement.IsElementVisible = false;
					this.dataFormatElement.IsElementVisible = false;
					this.numericValueElement.IsElementVisible = false;
					this.boolValueElement.IsElementVisible = false;
					this.textValueElement.IsElementVisible = false;
				}

				// LoadDataFormat runs on both branches so the format items and RangeDataType
				// follow the destination type. The final UpdateRow(true) refreshes the Source
				// subtree and redraws the grid once.
				this.LoadDataFormat();
				sourceElement.UpdateRow(true);
			}
		}

		protected void LoadDataFormat()
		{
			if (this.destinationTagElement != null)
			{
				TagDataType dataType = this.destinationTagElement.SelectedTagDataType;
				numericValueElement.RangeDataType = dataType;
				// CurrentIndex is read before the items are cleared, so a Word or DoubleWord
				// destination keeps its position: index 1 becomes Octal (4), 2 becomes Hex (3),
				// and anything else Unsigned Decimal (2). Each type also narrows the tag group the
				// source tag may use. The default branch adds no format item and leaves Value as
				// it was.
				int selectedIndex = this.dataFormatElement.CurrentIndex;
				dataFormatElement.ClearItemDefine();
				switch (dataType)
				{
					case TagDataType.Bool:
						this.dataFormatElement.AddItemDefine(0, "Discrete", null);
						this.sourceTagElement.SelectableTagGroup = TagGroup.Param_ProcessData;
						this.dataFormatElement.Value = 0;
						break;
					case TagDataType.STR:   // STRING
						this.dataFormatElement.AddItemDefine(7, "Ascii String", null);
						this.sourceTagElement.SelectableTagGroup = TagGroup.Param_WString;
						this.dataFormatElement.Value = 7;
						break;
					case TagDataType.BCD:
					case TagDataType.DoubleBCD:
						this.dataFormatElement.AddItemDefine(5, "BCD", null);
						this.sourceTagElement.SelectableTagGroup = TagGroup.Param_DintData;
						this.numericValueElement.FormatMode = PropertyGridCell_NumText.FormatStyle.Format_Decimal;
						this.dataFormatElement.Value = 5;
						break;
					case TagDataType.Integer:
					case TagDataType.DoubleInteger:
						this.dataFormatElement.AddItemDefine(1, "Signed Decimal", null);
						this.sourceTagElement.SelectableTagGroup = TagGroup.Param_SignedData;
						this.numericValueElement.FormatMode = PropertyGridCell_NumText.FormatStyle.Format_Decimal;
						this.dataFormatElement.Value = 1;
						break;
					case TagDataType.Word:
					case TagDataType.DoubleWord:
						this.dataFormatElement.AddItemDefine(2, "Unsigned Decimal", null);
						this.dataFormatElement.AddItemDefine(4, "Octal", null);
						this.dataFormatElement.AddItemDefine(3, "Hex", null);
						this.sourceTagElement.SelectableTagGroup = TagGroup.Param_DintData;
						if (selectedIndex == 1)
							this.dataFormatElement.Value = 4;
						else if (selectedIndex == 2)
							this.dataFormatElement.Value = 3;
						else
							this.dataFormatElement.Value = 2;
						break;
					case TagDataType.Real:
						this.dataFormatElement.AddItemDefine(6, "Floating Point", null);
						this.sourceTagElement.SelectableTagGroup = TagGroup.Param_RealData;
						this.numericValueElement.FormatMode = PropertyGridCell_NumText.FormatStyle.Format_Float;
						this.dataFormatElement.Value = 6;
						break;
					default:
						this.sourceTagElement.SelectableTagGroup = TagGroup.Param_InputData;
						this.numericValueElement.FormatMode = PropertyGridCell_NumText.FormatStyle.Format_Decimal;
						break;
				}
				dataFormatElement.UpdateItemDefineToRow();
			}
		}

		protected void SetNumericValueFormatMode()
		{
			// Only Word and DoubleWord depend on the chosen format; every other type gets a fixed
			// mode, float for Real and decimal for the rest. For example, a DoubleWord destination
			// with format 3 is edited in hex. Only this row is refreshed.
			if (this.destinationTagElement != null)
			{
				TagDataType dataType = this.destinationTagElement.SelectedTagDataType;
				switch (dataType)
				{
					case TagDataType.BCD:   // BCD
					case TagDataType.DoubleBCD:
						numericValueElement.FormatMode = PropertyGridCell_NumText.FormatStyle.Format_Decimal;
						break;
					case TagDataType.Integer:   // integer
					case TagDataType.DoubleInteger:
						numericValueElement.FormatMode = PropertyGridCell_NumText.FormatStyle.Format_Decimal;
						break;
					case TagDataType.Word:
					case TagDataType.DoubleWord:
						if (dataFormatElement.Value == 4)
							numericValueElement.FormatMode = PropertyGridCell_NumText.FormatStyle.Format_Octal;
						else if (dataFormatElement.Value == 3)
							numericValueElement.FormatMode = PropertyGridCell_NumText.FormatStyle.Format_Hex;
						else
							numericValueElement.FormatMode = PropertyGridCell_NumText.FormatStyle.Format_Decimal;
						break;
					case TagDataType.Real:   // Real
						numericValueElement.FormatMode = PropertyGridCell_NumText.FormatStyle.Format_Float;
						break;

					default:
						numericValueElement.FormatMode = PropertyGridCell_NumText.FormatStyle.Format_Decimal;
						break;
				}
				numericValueElement.UpdateRow(false);
			}
		}
	}
}
