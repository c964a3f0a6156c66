/*
 * Defines the property-grid rows for two button-style recipe objects. ObjDefine_Recipe offers a
 * recipe-type combo: "Single Source" shows a button that opens a dialog over a 99-item recipe
 * list, and "Multiple Source" shows a recipe sheet plus a record number taken either from a static
 * value or from a tag. Verify delegates open the matching editor or tag picker when a choice would
 * leave nothing set, and value-change handlers switch the dependent rows' visibility or
 * enablement. ObjDefine_CallRecipe defines recipe-sheet display settings and enables three
 * edit-related checkboxes only for the editable display type. In both classes,
 * OnLoadComplete_AllSelectedObjects uses fields that only LoadDefine_Object creates.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

using PPGLIB_Managed;
using PPGLIB_CLI;

#pragma warning disable 612
#pragma warning disable 1591

namespace Manage_PropertyList
{
	// ---------------------------------------------------
	// Recipe用PropertyList
	//
	// ---------------------------------------------------
	public class ObjDefine_Recipe : ObjDefine_ObjectText
	{		
		// constant values ------------------
		// RecipeType
		protected const int recipeType_Single = 0;
		/// <summary>
		/// Item values of recipeTypeElement; VerifyRecipeType and SetRecipeTabVisible compare the
		/// combo's Value against them.
		/// </summary>
		protected const int recipeType_Multi = 1;
		// RecordNumberType
		protected const int recordNumber_Static = 0;
		/// <summary>
		/// Item values of recordNumberElement; Static enables recordStaticElement and Tag enables
		/// recordTagElement.
		/// </summary>
		protected const int recordNumber_Tag = 1;
		
		// Fields ---------------------------
		protected PropertyElementGroup_NotificationAndHandshake notifyAndHandshakeGroup;
		
		protected PropertyElement_IntCombo recipeTypeElement;
		
		protected PropertyElement_Button singleRecipeButtonElement;
		/// <summary>
		/// Holds 99 recipe items indexed 0 to 98; LoadSingleRecipeList replaces it and fills it
		/// from the object's stored values.
		/// </summary>
		protected List<PropertyElementArrayItem_Recipe> singleRecipeList;

		protected PropertyElement_MultiRecipeSheet multiRecipeSheetElement;
		protected PropertyElement_IntCombo recordNumberElement;
		protected PropertyElement_NumericSpin recordStaticElement;
		protected PropertyElement_Tag recordTagElement;
		
		protected PropertyElement_Bool useWriteEventElement;
		protected PropertyElement_Tag writeEventTagElement;

		
		// Constructor/Destructor -----------
		//
		public ObjDefine_Recipe(ManagedLibrary library, ObjectInfoCLI objInfo) : base(library, objInfo)
		{
		}

		public override void Dispose()
		{
			base.Dispose();
		}


		// Methods --------------------------
		//

		override protected void LoadDefine_Object()
		{
			PropertyElement_ObjectStyle elm_style = new PropertyElement_ObjectStyle();
			elm_style.ObjectStyleType = PropertyElement_ObjectStyle.ObjectStyleTypeEnum.Button;
			elm_style.InitObjectStyle(2);
			// The style row is placed under generalElement with the standard object-style DispID.
			AddDefine(generalElement, elm_style, "Object Style", ConstValue.DISPID_OBJECTSTYLE, 0, true);

			useWriteEventElement = new PropertyElement_Bool();
			useWriteEventElement.Text = "Enable";
			AddDefine(generalElement, useWriteEventElement, "Use Write Event Tag", ConstValue.DISPID_USE_WRITE_EVENT, 0, true);
			// The tag picker is restricted to the flag tag group with in/out access, and is added
			// as a child of the enable checkbox so it nests under it.
			writeEventTagElement = new PropertyElement_Tag(ConstValue.TAGGROUP_FLAG, ConstValue.TAGIOTYPE_INOUT);
			AddDefine(useWriteEventElement, writeEventTagElement,		          "Write Event Tag",	ConstValue.DISPID_WRITE_EVENT, 0, true);
			
			recipeTypeElement = new PropertyElement_IntCombo();
			recipeTypeElement.IsMultiEdit = false;
			recipeTypeElement.AddItemDefine(recipeType_Single, "Single Source");
			recipeTypeElement.AddItemDefine(recipeType_Multi,  "Multiple Source");
			AddDefine(RootElement, recipeTypeElement, "Recipe", ConstValue.DISPID_RECIPETYPE, 0, true);
			// The verify delegate runs before a new recipe type is accepted; returning false keeps
			// the old value.
			recipeTypeElement.VerifyExec = new PropertyElement.VerifyDelegate(VerifyRecipeType);
			recipeTypeElement.OnElementValueChanged += new EventHandler(recipeTypeElement_OnElementValueChanged);

			// The field is declared as PropertyElement_Button but built as
			// PropertyElement_WideButton, which is why the casts below succeed.
			singleRecipeButtonElement = new PropertyElement_WideButton();
			singleRecipeButtonElement.Text = "Edit Recipe";
			((PropertyElement_WideButton)singleRecipeButtonElement).IsPointup_Name = true;
			((PropertyElement_WideButton)singleRecipeButtonElement).Icon = Manage_PropertyList.Properties.Resources.Edit;
			// The button row has DispID 0; the recipes it edits are held in singleRecipeList.
			AddDefine(recipeTypeElement, singleRecipeButtonElement	                                 , "Single Recipe"  , 0, 0, false);
			singleRecipeButtonElement.OnButtonClicked    += new EventHandler(singleRecipeButtonElement_OnButtonClicked);
			// Needs _manageLIB and this object already set, because each recipe item loads its
			// values through them.
			LoadSingleRecipeList();
			
			multiRecipeSheetElement = new PropertyElement_MultiRecipeSheet();
			multiRecipeSheetElement.IsPointup_Name = true;
			AddDefine(recipeTypeElement, multiRecipeSheetElement, "Recipe Sheet"     , ConstValue.DISPID_RECIPESHEET     , 0, true);

			recordNumberElement = new PropertyElement_IntCombo();
			recordNumberElement.AddItemDefine(recordNumber_Static, "Static");
			recordNumberElement.AddItemDefine(recordNumber_Tag   , "Tag");
			AddDefine(recipeTypeElement, recordNumberElement		   , "Record Number", ConstValue.DISPID_RECORDNUMBER    , 0, true);
			recordNumberElement.VerifyExec = new PropertyElement.VerifyDelegate(VerifyRecordNumber);
			recordNumberElement.OnElementValueChanged += new EventHandler(recordNumberElement_OnElementValueChanged);
			
			recordStaticElement = new PropertyElement_NumericSpin();
			// A static record number is limited to the range 1 to 1000.
			recordStaticElement.Min = 1;
			recordStaticElement.Max = 1000;
			// Both record-number sources are children of the Static/Tag combo, so
			// SetRecordNumberEnable can toggle them.
			AddDefine(recordNumberElement, recordStaticElement        , "Static", ConstValue.DISPID_RECORDNUMBER_S, 0, true);
			
			recordTagElement = new PropertyElement_Tag(ConstValue.TAGGROUP_INT, ConstValue.TAGIOTYPE_INOUT);
			AddDefine(recordNumberElement, recordTagElement			  , "Tag"   , ConstValue.DISPID_RECORDNUMBER_T, 0, true);
			
			// 標準のDispID分のプロパティを追加する
			base.LoadDefine_Object();

			// Notification/Handshake
			notifyAndHandshakeGroup = new PropertyElementGroup_NotificationAndHandshake();
			// The group gets the library before Define(true) builds its rows, and it is then
			// attached under RootElement.
			notifyAndHandshakeGroup.InitElementGroup(_manageLIB);
			notifyAndHandshakeGroup.Define(true);
			AddDefineGroup(RootElement, notifyAndHandshakeGroup);

			// Validate Definition
			useWriteEventElement.VerifyExec += new PropertyElement.VerifyDelegate(VerifyUseWriteEvent);
		}

		protected override void OnLoadComplete_AllSelectedObjects()
		{
			// Runs after the values of every selected object are loaded, so the visibility and
			// enable state reflect the stored values.
			base.OnLoadComplete_AllSelectedObjects();

			// Recipe & Record Numberタブの表示制御
			SetRecipeTabVisible();
			// Record Numberの有効無効制御
			SetRecordNumberEnable();
		}
		

		/// <summary>
		/// Rejects ticking "Use Write Event Tag" unless a tag is set; when none is set, the tag
		/// database picker opens and its failure blocks the change. Unticking is always accepted.
		/// The method returns false when the args are not check-validate args.
		/// </summary>
		protected bool VerifyUseWriteEvent(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
		{
			PL_CheckValidateEventArgs e = args as PL_CheckValidateEventArgs;
			if ( writeEventTagElement != null && e != null )
			{
				if ( e.Checked && writeEventTagElement.IsContainNotSetTag )
				{
					if ( ! writeEventTagElement.SetTagFromTagDBDirect() )
						return false;
				}
				return true;
			}
			return false;
		}


		/// <summary>
		/// Switching to Single with no recipe whose DestinationTagID is non-zero opens the recipe
		/// editor; for example, if all 99 items have ID 0, the count is 0 and the dialog must
		/// succeed or the switch is refused. Every other value follows the multi path.
		/// </summary>
		protected bool VerifyRecipeType(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
		{
			if ( _manageLIB != null )
			{
				PL_ComboValidateEventArgs e = args as PL_ComboValidateEventArgs;
				if ( singleRecipeList != null && 
					 multiRecipeSheetElement != null &&
					 e != null )
				{
					if ( (int)e.Value == recipeType_Single )
					{
						var recipeQuery =
							from recipe in singleRecipeList
							where recipe.DestinationTagID != 0
							select recipe;
						int num = recipeQuery.Count();
						if ( num <= 0 )
						{
							// 編集画面を表示
							if ( ! ShowSingleRecipeEdit() )
								return false;
						}
					}
					else
					{
						// A sheet value of length zero means no sheet has been chosen, so the
						// sheet dialog opens and cancelling it refuses the switch.
						if ( multiRecipeSheetElement.Value.Length <= 0 )
						{
							if ( ! multiRecipeSheetElement.ShowRecipeSheetDialog() )
								return false;
						}
					}
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// Builds a fresh list of 99 items, one per index. Each item is loaded through the library,
		/// and IsSet marks the items that already have a destination tag.
		/// </summary>
		protected void LoadSingleRecipeList()
		{
			singleRecipeList = new List<PropertyElementArrayItem_Recipe>();
			for(int i = 0; i < 99; i++)
			{
				PropertyElementArrayItem_Recipe recipe = new PropertyElementArrayItem_Recipe();
				recipe.ObjDef = this;
				recipe.Index = i;
				recipe.Init(_manageLIB);
				recipe.LoadValues();
				if ( recipe.DestinationTagID != 0 )
					recipe.IsSet = true;
				singleRecipeList.Add(recipe);
			}
		}
		protected void singleRecipeButtonElement_OnButtonClicked(object sender, EventArgs e)
		{
			// 編集画面を表示
			ShowSingleRecipeEdit();
		}
		
		/// <summary>
		/// Returns true only if the dialog reports success, and false when the list is missing. The
		/// dialog works on an array copy of the items. Afterwards the list is reloaded from the
		/// object in both cases, so it always shows what is stored.
		/// </summary>
		protected bool ShowSingleRecipeEdit()
		{
			bool retval = false;
			if ( singleRecipeList != null )
			{
				// 編集画面を表示
				using(UISingleRecipeEditForm itemEditDialog = new UISingleRecipeEditForm())
				{
					itemEditDialog._manageLIB = _manageLIB;
					itemEditDialog.MainGrid = Grid;
					itemEditDialog.SetItemList(singleRecipeList.ToArray());
					if ( itemEditDialog.ShowArrayItemEditDialog(Grid) )
					{
						retval = true;
					}
					singleRecipeList.Clear();
					LoadSingleRecipeList();
				}
			}
			return retval;
		}

		private void recipeTypeElement_OnElementValueChanged(object sender, EventArgs e)
		{
			SetRecipeTabVisible();
		}
		
		/// <summary>
		/// An Indeterminate combo makes both isSingle and isMulti false, which hides every
		/// dependent row. UpdateRow then redraws the combo's row with the new child visibility.
		/// </summary>
		protected void SetRecipeTabVisible()
		{
			if ( recipeTypeElement != null )
			{
				// SingleかMultiか
				bool isSingle = (recipeTypeElement.Value == recipeType_Single && !recipeTypeElement.Indeterminate);
				bool isMulti  = (recipeTypeElement.Value == recipeType_Multi  && !recipeTypeElement.Indeterminate);
				// Single
				singleRecipeButtonElement.IsElementVisible = isSingle;
				// Multi
				multiRecipeSheetElement.IsElementVisible = isMulti;
				recordNumberElement.IsElementVisible = isMulti;
				recordStaticElement.IsElementVisible = isMulti;
				recordTagElement.IsElementVisible = isMulti;

				recipeTypeElement.UpdateRow();
			}
		}

		private void recordNumberElement_OnElementValueChanged(object sender, EventArgs e)
		{
			SetRecordNumberEnable();
		}
		
		/// <summary>
		/// Only acts on events from recordNumberElement. Choosing Tag while no tag is set opens the
		/// tag database picker. On success the enable state is updated at once; on failure the
		/// choice is refused. Static, or an already set tag, is always accepted.
		/// </summary>
		protected bool VerifyRecordNumber(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
		{
			if ( _manageLIB != null )
			{
				PL_ComboValidateEventArgs e = args as PL_ComboValidateEventArgs;
				if ( recordNumberElement != null && recordNumberElement == sender && e != null )
				{
					// TAGを使用に変更したときはタグが設定されていないと指摘する
					if ( (int)e.Value == recordNumber_Tag && recordTagElement.IsContainNotSetTag )
					{
						if ( recordTagElement.SetTagFromTagDBDirect() )
						{
							SetRecordNumberEnable();
							return true;
						}
						else
						{
							return false;
						}
					}
					else
					{
						return true;
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Exactly one of the two sources is enabled. Unlike SetRecipeTabVisible, this method does
		/// not check Indeterminate, so only Value decides which one.
		/// </summary>
		protected void SetRecordNumberEnable()
		{
			if ( recordNumberElement != null )
			{
				// Static or Tag
				bool isStatic = (recordNumberElement.Value == recordNumber_Static);
				recordStaticElement.IsEnable_Element = isStatic;
				recordTagElement.IsEnable_Element = ! isStatic;
				
				recordNumberElement.UpdateRow();
			}
		}
	}

	
	
	// ---------------------------------------------------
	// Call Recipe用PropertyList
	//
	// ---------------------------------------------------
	public class ObjDefine_CallRecipe : ObjDefine_ObjectText
	{		
		// Fields ---------------------------
		//
		protected PropertyElement_IntCombo displayTypeElement;
		/// <summary>
		/// These three checkboxes are enabled only when the display type allows editing; see
		/// SetDisplayTypeEnable.
		/// </summary>
		protected PropertyElement_Bool nameColumnElement;
		protected PropertyElement_Bool insertRowElement;
		protected PropertyElement_Bool readPLCElement;
        
		
		// Constructor/Destructor -----------
		//
		public ObjDefine_CallRecipe(ManagedLibrary library, ObjectInfoCLI objInfo) : base(library, objInfo)
		{
		}

		public override void Dispose()
		{
			base.Dispose();
		}


		// Methods --------------------------
		//
		override public string ControlName_Formatted
		{
			// The fixed display name is "Call Recipe", whatever name the object carries.
			get { return "Call Recipe"; }
		}

		override protected void LoadDefine_Object()
		{
			PropertyElement_MultiRecipeSheet elm_rcps = new PropertyElement_MultiRecipeSheet();
			elm_rcps.IsPointup_Name = true;
			// The sheet this object opens is stored under the recipe-sheet setting DispID.
			AddDefine(generalElement, elm_rcps, "Select Recipe Sheet", ConstValue.DISPID_RECIPESHEET_SETTING, 0, true);

			PropertyElement_ObjectStyle elm_style = new PropertyElement_ObjectStyle();
			elm_style.ObjectStyleType = PropertyElement_ObjectStyle.ObjectStyleTypeEnum.Button;
			elm_style.InitObjectStyle(2);
			AddDefine(generalElement, elm_style, "Object Style", ConstValue.DISPID_OBJECTSTYLE, 0, true);

			displayTypeElement = new PropertyElement_IntCombo();
			displayTypeElement.AddItemDefine(ConstValue.RECIPESHEET_TYPE_DISPLAY,      "Display Only");
			displayTypeElement.AddItemDefine(ConstValue.RECIPESHEET_TYPE_DISP_LOAD,    "Display & Download");
			displayTypeElement.AddItemDefine(ConstValue.RECIPESHEET_TYPE_DISP_LOAD_RW, "Display, Download & Edit");
			// The three combo items map to the RECIPESHEET_TYPE constants that
			// SetDisplayTypeEnable checks.
			AddDefine(generalElement, displayTypeElement, "Type", ConstValue.DISPID_RECIPE_DISPTYPE, 0, true);
			
			PropertyElement_Bool elm_flg = new PropertyElement_Bool();
			elm_flg.Text = "Enable";
			AddDefine(generalElement, elm_flg, "Show Title Bar", ConstValue.DISPID_RECIPE_ENABLE_TITLE, 0, true);
			nameColumnElement = new PropertyElement_Bool();
			nameColumnElement.Text = "Enable";
			AddDefine(generalElement, nameColumnElement, "Name Column Editable", ConstValue.DISPID_RECIPE_ENABLE_NAME, 0, true);
			insertRowElement = new PropertyElement_Bool();
			insertRowElement.Text = "Enable";
			AddDefine(generalElement, insertRowElement, "Show Insert/Delete Row Buttons", ConstValue.DISPID_RECIPE_ENABLE_INOUT, 0, true);
			readPLCElement = new PropertyElement_Bool();
			readPLCElement.Text = "Enable";
			AddDefine(generalElement, readPLCElement, "Show Read PLC Button", ConstValue.DISPID_RECIPE_ENABLE_PLC, 0, true);

			PropertyElement grp_esone = new PropertyElement();
			AddDefine(RootElement, grp_esone, "Recipe Sheet", 0, 0, true);
			PropertyElement_NumericSpin elm_rc = new PropertyElement_NumericSpin();
			elm_rc.Min = 1;
			elm_rc.Max = 20;
			// The sheet's row and column counts are each limited to the range 1 to 20.
			AddDefine(grp_esone, elm_rc, "Row Count", ConstValue.DISPID_RECIPESHEET_ROWS, 0, true);
			PropertyElement_NumericSpin elm_cc = new PropertyElement_NumericSpin();
			elm_cc.Min = 1;
			elm_cc.Max = 20;
			AddDefine(grp_esone, elm_cc, "Col Count", ConstValue.DISPID_RECIPESHEET_COLS, 0, true);
			PropertyElement_Color elm_fore = new PropertyElement_Color();
			AddDefine(grp_esone, elm_fore, "Back Color1", ConstValue.DISPID_RECIPESHEET_COLOR1, 0, true);
			PropertyElement_Color elm_back = new PropertyElement_Color();
			AddDefine(grp_esone, elm_back, "Back Color2", ConstValue.DISPID_RECIPESHEET_COLOR2, 0, true);
			PropertyElement_FontSize fs = new PropertyElement_FontSize();
			AddDefine(grp_esone, fs, "Font Size", ConstValue.DISPID_RECIPESHEET_FONTSIZE, 0, true);

			PropertyElement_FontInfo fi = new PropertyElement_FontInfo();
			AddDefine(grp_esone, fi, "Font", ConstValue.DISPID_RECIPESHEET_FONTSIZE, 0, true);
			// Pairs the font row with the font-size row so the two are handled together.
			PropertyElement_FontInfo.SetFontSettingPair(fi, fs);

			
			// 標準のDispID分のプロパティを追加する
			base.LoadDefine_Object();

			// The handler is attached after base.LoadDefine_Object, so it is added only once the
			// whole definition is built.
			displayTypeElement.OnElementValueChanged += new EventHandler(displayTypeElement_OnElementValueChanged);
		}
		protected override void OnLoadComplete_AllSelectedObjects()
		{
			base.OnLoadComplete_AllSelectedObjects();

			// 入出力等のチェックボックス
			SetDisplayTypeEnable();
		}
		
		private void displayTypeElement_OnElementValueChanged(object sender, EventArgs e)
		{
			SetDisplayTypeEnable();
		}
		
		/// <summary>
		/// Only the "Display, Download &amp; Edit" type with a determinate value enables the three
		/// checkboxes. For example, "Display &amp; Download" gives isEnable false and disables all
		/// three.
		/// </summary>
		protected void SetDisplayTypeEnable()
		{
			// ダウンロード可能
			bool isEnable = (displayTypeElement.Value == ConstValue.RECIPESHEET_TYPE_DISP_LOAD_RW && !displayTypeElement.Indeterminate);
			nameColumnElement.IsEnable_Element = isEnable;
			insertRowElement.IsEnable_Element = isEnable;
			readPLCElement.IsEnable_Element = isEnable;
			
			// The checkboxes are children of generalElement, so that row is redrawn.
			generalElement.UpdateRow();
		}
	}

}
