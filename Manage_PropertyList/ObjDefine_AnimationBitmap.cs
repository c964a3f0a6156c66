/*
 * Builds the property-grid definition for an animation bitmap object, which switches between a
 * single bitmap editor and a list of multi-state bitmaps. LoadDefine_Object creates the elements,
 * copies the children of a single bitmap array item into a "Bitmap" group, runs the base
 * definition and then hooks the checkbox events. multiStateList is rebuilt from the object's
 * stored item count whenever values load, the checkbox changes or the edit dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using PPGLIB_Managed;

namespace Manage_PropertyList
{
	public class ObjDefine_AnimationBitmap : ObjDefine_Animation
	{
		// PropertyElements
		protected PropertyElement_Bool useMultiStateElement;
		protected PropertyElement_Tag tagElement;
		protected PropertyElement_Button multiStateButtonElement;
		protected PropertyElement bitmapGroupElement;

		// Bitmap ArrayItems
		protected PropertyElementArrayItem_AnimationBitmap singleBitmapArrayItem;
		protected List<PropertyElementArrayItem_AnimationBitmap> multiStateList = new List<PropertyElementArrayItem_AnimationBitmap>();

		public ObjDefine_AnimationBitmap(ManagedLibrary library, PPGLIB_CLI.ObjectInfoCLI objInfo)
			: base(library, objInfo)
		{
			IsUsePassword = false;
			IsUseAdvanced = false;
			IsUseDisplayFrame = false;
		}

		public override string ControlName_Formatted
		{
			get { return "Animation Bitmap"; }
		}

		protected override void LoadDefine_Object()
		{
			LoadDefine_Angle();
			PropertyElement element;

			// Use Multi-state Checkbox
			useMultiStateElement = new PropertyElement_Bool()
			{
				Text = "Enable"
			};
			element = AddDefine(generalElement, useMultiStateElement, "Use Multi-state Bitmap", 5210, 0, false);

			// Tag
			tagElement = new PropertyElement_Tag(TagGroup.Animation, TagIOType.Read)
			{

			};
			element = AddDefine(generalElement, tagElement, "Tag Name", 12414, 0, false);


			// Edit Images Button
			multiStateButtonElement = new PropertyElement_WideButton()
			{
				Text = "Edit Images",
				IsPointup_Name = true,
				Icon = Properties.Resources.Edit
			};
			element = AddDefine(generalElement, multiStateButtonElement, "Edit Images", 0, 0, false);
			multiStateButtonElement.OnButtonClicked += new EventHandler(multiStateButtonElement_OnButtonClicked);

			// Bitmap Group
			bitmapGroupElement = new PropertyElement();
			element = AddDefine(generalElement, bitmapGroupElement, "Bitmap", 0, 0, true);

			// Single Bitmap ArrayItem
			singleBitmapArrayItem = new PropertyElementArrayItem_AnimationBitmap();
			// Init must run before the loop, because the copied children come from this item's
			// RootElement.
			singleBitmapArrayItem.Init(this._manageLIB);
			// Copy children
			foreach (PropertyElement child in singleBitmapArrayItem.RootElement.Children)
			{
				// Use Multi-state skip
				if (child.DispID == 49873)
					continue;

				// Each child is re-parented to the Bitmap group and given this object's library,
				// so the single bitmap's fields appear inline under that group.
				child.Parent = bitmapGroupElement;
				this.SetElementLibrary(child);
				bitmapGroupElement.AddChild(child);
			}


			// LoadDefine_Animation add to PropertyList
			base.LoadDefine_Object();

			// Event Init
			useMultiStateElement.OnElementValueChanged += new EventHandler(useMultiStateElement_OnElementValueChanged);
			// The checkbox change is checked by VerifyMultiStateCheck, which may assign a tag when
			// multi-state is being enabled.
			useMultiStateElement.VerifyExec = VerifyMultiStateCheck;
		}

		private void multiStateButtonElement_OnButtonClicked(object sender, EventArgs e)
		{
			// The dialog gets an array copy of the list; the list itself is rebuilt after the
			// dialog closes.
			this.ShowMultiStateEditDialog(multiStateList.ToArray(), this.Grid);
		}

		public override void LoadValue_FromElements()
		{
			LoadMultiStateArrayItems();

			base.LoadValue_FromElements();

			// Visible정리는 Load 후에
			SetMultiStateElementsVisible();
		}

		void useMultiStateElement_OnElementValueChanged(object sender, EventArgs e)
		{
			SetMultiStateElementsVisible();

			if (!useMultiStateElement.Checked)
			{
				// This writes to the same property that LoadMultiStateArrayItems reads as the item
				// count, so the reload below picks up the new value.
				this.SetProperty_Long((ushort)13020, 1, 0, true);
			}

			LoadMultiStateArrayItems();
		}

		protected void SetMultiStateElementsVisible()
		{
			bool isEnableMultiState = useMultiStateElement.Checked;

			// The tag and button show only when multi-state is checked, and the bitmap group shows
			// only when it is unchecked, so exactly one editing path is visible.
			tagElement.SetElementVisible(isEnableMultiState, false, true);
			multiStateButtonElement.SetElementVisible(isEnableMultiState, false, true);
			bitmapGroupElement.SetElementVisible(!isEnableMultiState, true, true);
		}

		/// <summary>
		/// Returns false only when the box is being checked, a library exists, the tag is not set,
		/// and setting it directly from the tag database fails; every other case passes.
		/// </summary>
		protected bool VerifyMultiStateCheck(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
		{
			PL_CheckValidateEventArgs checkArgs = args as PL_CheckValidateEventArgs;

			if (
				checkArgs != null &&
				checkArgs.Checked &&
				this._manageLIB != null &&
				this.tagElement.IsContainNotSetTag
				)
			{
				if (tagElement.SetTagFromTagDBDirect())
					return true;
				else
					return false;
			}

			return true;
		}


		protected void LoadMultiStateArrayItems()
		{
			singleBitmapArrayItem.LoadValues();

			multiStateList.Clear();

			// A count of zero or less leaves the list empty; a count of 3 builds items with Index
			// 0, 1 and 2.
			int itemCount = this.GetProperty_Long((ushort)13020, 0);
			for (int i = 0; i < itemCount; i++)
			{
				PropertyElementArrayItem_AnimationBitmap item = new PropertyElementArrayItem_AnimationBitmap()
				{
					ObjDef = this,
					Index = i,
				};

				item.Init(this._manageLIB);
				item.LoadValues();

				multiStateList.Add(item);
			}
		}

		/// <summary>
		/// Returns true only when the dialog is confirmed, but the list is reloaded either way, so
		/// it always matches the stored values afterwards.
		/// </summary>
		protected bool ShowMultiStateEditDialog(PropertyElementArrayItem_AnimationBitmap[] valueArray, IWin32Window owner = null)
		{
			bool isOK = false;

			using (UIAnimationBitmapEdit uiDlg = new UIAnimationBitmapEdit())
			{
				uiDlg.ObjDef = this;
				uiDlg._manageLIB = this._manageLIB;
				uiDlg.MainGrid = this.Grid;

				uiDlg.SetItemList(valueArray);
				// With no owner given, the grid owns the dialog.
				if (owner == null)
					owner = this.Grid;

				if (uiDlg.ShowArrayItemEditDialog(owner))
				{
					isOK = true;
				}

				LoadMultiStateArrayItems();
			}

			return isOK;
		}
	}
}
