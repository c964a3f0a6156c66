/*
 * Holds a tree of PropertyElement definitions under a root element and turns it into rows for a
 * property grid. PropertyElementArrayItem builds the tree in Define once Init supplies the
 * library. LoadValues then reads every element against the item's ObjDef, UpdateGridRows flattens
 * the non-root elements into GridRows and links child rows to parent rows, and Save writes the
 * values back. When MultiSelectItems holds other items, only elements that match in all of them
 * get rows. A shown value is blank where the items differ, and each edit is copied to the matching
 * elements of the other items.
 */
using System;
using System.Collections.Generic;

using System.Drawing.Design;

using PPGLIB_Managed;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
	public abstract class PropertyGridItemsContainer : IDisposable
	{
		// Constructors ----------------------------------
		public PropertyGridItemsContainer()
		{
			// The root never gets a row (InitRow returns early for it) and GetPropertyElements
			// never adds it, so it only serves as the parent of the top-level elements.
			RootElement = new PropertyElement();
			RootElement.IsRoot = true;

			GridRows = new List<PropertyGridRow>();

			IsLoadWhenSetGrid = true;
			IsErrorShow = false;
		}

		// Properties ------------------------------------
		protected UIPropertyGrid _Grid = null;
		public UIPropertyGrid Grid
		{
			get { return this._Grid; }
			// Every assignment, including the null set in the PropertyElementArrayItem
			// constructor, calls the virtual OnGridSet hook.
			set {
				this._Grid = value;
				OnGridSet();
			}
		}

		public PropertyElement RootElement { get; set; }

		public List<PropertyGridRow> GridRows { get; set; }

		public int EALanguage
		{
			get { return GetEALanguage(); }
		}

		public bool IsLoadWhenSetGrid { get; set; }
		public bool IsErrorShow { get; set; }
		// Properties ------------------------------------

		// Functions ------------------------------------
		public virtual void OnGridSet()
		{
		}
		public virtual int GetEALanguage()
		{
			return 0;
		}
		public virtual bool Verify(bool isShowErrorDlg = true)
		{
			return true;
		}

		// Functions ------------------------------------

		protected virtual PropertyElement AddDefine(PropertyElement parentElement, PropertyElement addElement, string name = "", ushort dispID = 0, int index = 0, bool multiEdit = true, bool show = true)
		{
			// Parent is set here because AddChild below does not set it. An empty name keeps the
			// element's current Name, and show = true leaves the current visibility as it is
			// rather than forcing it on.
			addElement.Parent = parentElement;
			if (!show)
				addElement.IsElementVisible = false;
			if (name.Length > 0)
				addElement.Name = name;
			addElement.DispID = dispID;
			addElement.Index = index;
			addElement.IsMultiEdit = multiEdit;
			// The library is taken from _manageLIB at this moment, so it must be assigned before
			// Define runs, as Init does.
			addElement.SetLibrary(_manageLIB);

			parentElement.AddChild(addElement);
			return addElement;
		}
		protected PropertyElement AddDefine(PropertyElement parentElement, PropertyElement addElement, string name, ushort dispID, XmlFileAttrInfo attrInfo, bool multiEdit)
		{
			// Forwards to the main overload with index 0 and the element left visible.
			return AddDefine(parentElement, addElement, name, dispID, 0, multiEdit);
		}
		protected ManagedLibrary _manageLIB = null;
		// Functions ------------------------------------

		#region IDisposable Members

		public abstract void Dispose();

		#endregion


		public abstract void UpdateGridRows();
		public abstract void LoadValues();
	}

	public class PropertyElementArrayItem : PropertyGridItemsContainer
	{
		public ObjDefine ObjDef { get; set; }
		public int Index { get; set; }

		/// <summary>
		/// Other items edited together with this one. While the list is non-empty, this item's rows
		/// filter, compare and copy values across all of them.
		/// </summary>
		public List<PropertyElementArrayItem> MultiSelectItems = new List<PropertyElementArrayItem>();


		// Constructors / Desstructors ----------------------
		public PropertyElementArrayItem()
		{
			this.Grid = null;
			this.ObjDef = null;
			this.RootElement.ObjDef = null;
			this.Index = 0;
			IsLoadWhenSetGrid = false;
		}
		public override void Dispose()
		{
		}
		// Constructors / Desstructors ----------------------

		public virtual string GetItemNameString()
		{
			return "";
		}

		public void Init(ManagedLibrary library)
		{
			// The order matters: storing the library before Define lets every AddDefine call hand
			// it to its new element.
			_manageLIB = library;
			this.RootElement.SetLibrary(_manageLIB);
			Define();
		}

		protected virtual void Define()
		{
		}

		public void ClearMultiSelect()
		{
			this.MultiSelectItems.Clear();
		}

		public override void LoadValues()
		{
			LoadValueFromElement(this.RootElement);
		}

		protected void LoadValueFromElement(PropertyElement element)
		{
			// Each element is loaded against this item's ObjDef rather than its own. The finally
			// block restores the element's ObjDef even when LoadElementValue throws.
			ObjDefine _savedObjDef = element.ObjDef;
			try
			{
				element.ObjDef = this.ObjDef;
				element.LoadElementValue();
			}
			finally
			{
				element.ObjDef = _savedObjDef;
			}

			if (element.HasChildren)
			{
				foreach (var child in element.Children)
				{
					this.LoadValueFromElement(child);
				}
			}
		}

		public override void UpdateGridRows()
		{
			// Rows are created in one pass and linked in a second, so that SetRowRelationship
			// finds each parent's Row already initialized.
			this.GridRows.Clear();
			List<PropertyElement> _targetElements = new List<PropertyElement>();
			GetPropertyElements(this.RootElement, _targetElements);
			foreach (var element in _targetElements)
			{
				element.InitRow();
				this.GridRows.Add(element.Row);
			}

			// Parent - Child Row
			foreach (var element in _targetElements)
			{
				element.SetRowRelationship();
			}

			// MultiSelected
			foreach (var item in MultiSelectItems)
			{
				// Each selected item rebuilds its own GridRows, applying its own MultiSelectItems
				// filter.
				item.UpdateGridRows();
			}
		}

		public PropertyElement SearchPropertyElement(PropertyElement target)
		{
			return this.RootElement.SearchPropertyElement(target);
		}

		protected void GetPropertyElements(PropertyElement element, List<PropertyElement> result)
		{
			// Depth-first with each parent before its children, so rows come out in tree order.
			// With other items selected, an element is kept only if it is multi-editable and every
			// other item has an element of the same type and key that ValidateMultiEditable
			// accepts. For example, if one of two selected items has no matching "Tag" element,
			// that row is dropped. The children of a rejected element are still visited and may be
			// added on their own.
			if (element.IsRoot == false)
			{
				bool _add = true;
				if (this.MultiSelectItems.Count > 0)
				{
					if (element.IsMultiEdit == false)
					{
						_add = false;
					}
					if (_add == true)
					{
						foreach (PropertyElementArrayItem item in this.MultiSelectItems)
						{
							var find = item.SearchPropertyElement(element);
							if (find == null)
							{
								_add = false;
							}
							else
							{
								if (element.ValidateMultiEditable(find) == false)
									_add = false;
							}
						}
					}
				}

				if (_add == true)
				{
					result.Add(element);
				}
			}
			if (element.HasChildren)
			{
				foreach (var child in element.Children)
				{
					this.GetPropertyElements(child, result);
				}
			}
		}

		#region Save Section

		public virtual void Save()
		{
			// Only the root's children are saved, recursively; SaveElementValue is never called on
			// the root itself.
			if (this.RootElement != null)
			{
				if(this.RootElement.HasChildren)
				{
					foreach (var child in this.RootElement.Children)
					{
						this.SaveElement(child);
					}
				}
			}
		}
		protected virtual void SaveElement(PropertyElement element)
		{
			element.SaveElementValue();
			if (element.HasChildren)
			{
				foreach (var child in element.Children)
				{
					this.SaveElement(child);
				}
			}
		}
		#endregion

		public string GetValueTextFromArrayItem(PropertyElement element)
		{
			// With no other selection this is the element's own text. Otherwise the text is kept
			// only if every matching element has the same string. For example, "5", "5" and "7"
			// give "", and an item with no matching element also gives "".
			if (this.MultiSelectItems.Count > 0)
			{
				List<string> _valuesMultiSelect = new List<string>();
				foreach (PropertyElementArrayItem _item in this.MultiSelectItems)
				{
					PropertyElement _find = _item.SearchPropertyElement(element);
					if (_find == null)
						return "";

					string _text = _find.GetValueTextFromNullObj();
					_valuesMultiSelect.Add(_text);
				}
				return PropertyElement.GetDuplicatedValueString(element.GetValueTextFromNullObj(), _valuesMultiSelect);
			}

			return element.GetValueTextFromNullObj();
		}

		protected override PropertyElement AddDefine(PropertyElement parentElement, PropertyElement addElement, string name = "",
			ushort dispID = 0, int index = 0, bool multiEdit = true, bool show = true)
		{
			// Beyond the base setup, this wires the element to this item: value changes are copied
			// to the selected items, and the row text and Indeterminate are computed across the
			// selection.
			base.AddDefine(parentElement, addElement, name, dispID, index, multiEdit, show);

			addElement.OnElementValueChanged += new EventHandler(addElement_OnElementValueChanged);
			addElement.GetValueTextFromDelegate = new PropertyElement.GetValueTextDelegate(this.GetValueTextFromArrayItem);
			addElement.IsEqualFromDelegate = new PropertyElement.IsEqualDelegate(this.IsEqualValueOnMultiSelectItems);
			return addElement;
		}

		void addElement_OnElementValueChanged(object sender, EventArgs e)
		{
			PropertyElement _pelement = sender as PropertyElement;
			if (_pelement != null)
				SetValueToMultiSelectItems(_pelement);
		}

		public void SetValueToMultiSelectItems(PropertyElement element)
		{
			if (MultiSelectItems.Count > 0)
			{
				foreach (PropertyElementArrayItem _item in MultiSelectItems)
				{
					// The value is copied with isSave false, and items without a match are
					// skipped. Only this element's row is refreshed, without its children or a
					// grid redraw, and only when other items are selected.
					PropertyElement _find = _item.SearchPropertyElement(element);
					if (_find != null)
					{
						_find.SetValueFromElement(element, false);
					}
				}

				element.UpdateRow(false);
			}
		}

		public bool IsEqualValueOnMultiSelectItems(PropertyElement element)
		{
			// Returns true when nothing else is selected. It returns false at the first item that
			// has no match or a different value text; Indeterminate negates this result.
			if (MultiSelectItems.Count > 0)
			{
				foreach (PropertyElementArrayItem _item in MultiSelectItems)
				{
					PropertyElement _find = _item.SearchPropertyElement(element);
					if (_find == null)
						return false;
					if (element.IsEqualValue(_find) == false)
						return false;
				}
			}

			return true;
		}

		public void SetIndexToAllElements()
		{
			SetIndexToElement(this.RootElement);
		}

		protected void SetIndexToElement(PropertyElement element)
		{
			// Every element, the root included, receives this item's Index, which changes
			// GetDictionaryKey for elements whose key includes Index.
			element.Index = this.Index;

			if (element.HasChildren)
			{
				foreach (var child in element.Children)
				{
					this.SetIndexToElement(child);
				}
			}
		}

		public event EventHandler OnListValueChanged;
		public void Call_OnListValueChanged()
		{
			// The event is raised with null EventArgs.
			if(OnListValueChanged != null)
				OnListValueChanged(this, null);
		}
	}
}
