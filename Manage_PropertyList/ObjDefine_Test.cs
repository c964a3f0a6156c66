/*
 * Builds a diagnostic property list for any object. It loads the DLL named after the object's
 * control, lists every DispID it uses, and folds some IDs into flags for the standard sections.
 * Every other ID becomes an editable row whose element type is chosen from the ID's value type and
 * ordinal range. A name-filter text row, inserted before the filter row, narrows
 * GetPropertyElements by name. Its text is kept in a static field, so it carries over to later
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using PPGLIB_Managed;
using PPGLIB_CLI;


#pragma warning disable 612
#pragma warning disable 1591

namespace Manage_PropertyList
{
	public class ObjDefine_Test : ObjDefine
	{
		// Fields ---------------------------
		//
		protected PropertyElement_Text textFilterElement;
		/// <summary>
		/// Static, so the filter text outlives each ObjDefine_Test and is restored when the next
		/// one finishes loading.
		/// </summary>
		protected static string _TextFilterValue = "";

		// Constructor/Destructor -----------
		//
		public ObjDefine_Test(ManagedLibrary library, ObjectInfoCLI objInfo) : base(library, objInfo)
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
			// テスト用の独自プロパティ
			int filterIndex = RootElement.Children.IndexOf(filterElement);
			textFilterElement = new PropertyElement_Text(255,false);
			textFilterElement.Name = "Name Filter";
			// Index, Parent and library are set by hand, and the row is inserted at
			// filterElement's position instead of going through AddDefine.
			textFilterElement.Index = filterIndex;
			textFilterElement.IsMultiEdit = true;
			textFilterElement.Parent = RootElement;
			textFilterElement.IsDirectEdit = false;
			textFilterElement.SetLibrary(_manageLIB);
			RootElement.InsertChild(textFilterElement, filterIndex);

			textFilterElement.OnLoadComplete += new EventHandler(textFilterElement_OnLoadComplete);
			textFilterElement.OnElementValueChanged += new EventHandler(textFilterElement_OnElementValueChanged);

			// DLLのimport
			string dllfile = "EA" + _ObjInfo.ControlName +  ".dll";
			string path = System.IO.Path.Combine(Application.StartupPath, dllfile);

			// dll内で使用されてるDispIDとプロパティをすべて列挙
			List<ushort> loadDispIDs = _manageLIB.GetAllDispIDFromObject(path);

			// 各プロパティをメンバに追加する
			List<ushort> remainDispIDs = new List<ushort>();    // あまりのDispID
			// Each flag starts false and is set only if a matching DispID appears.
			// base.LoadDefine_Object runs after the loop, so it sees the final flag values.
			IsUseDescription = false;
			IsUseDisplayFrame = false;
			IsUsePassword = false;
			IsUseVisibility = false;
			foreach(ushort dispNo in loadDispIDs)
			{
				switch(dispNo)
				{
				// These IDs are skipped entirely. The IDs in the later case groups only switch on
				// a flag and get no row of their own.
				case 4606:
				case 4607:
				case 25078:
					continue;
				case 25079:
					IsUseDescription = true;
					continue;
				case 8699:
					IsUseDisplayFrame = true;
					continue;
				case 5097:
				case 9194:
				case 9195:
				case 12413:
				case 21484:
					IsUseVisibility = true;
					continue;
				case 5147:
				case 5148:
				case 9245:
				case 26501:
					IsUsePassword = true;
					continue;
				default:
					break;
				}
				// Any ID that no case matched is shown in the enumerated group.
				remainDispIDs.Add(dispNo);
            }

            // 標準のDispID分のプロパティを追加する
            base.LoadDefine_Object();

			// 概要
			{
				PropertyElement setElm = new PropertyElement();
				AddDefine(RootElement, setElm, "Enumrated DispID's from Object", 0, 0, true);

				// 名称を分析してグループ化と型を設定(仮)
				foreach(ushort dispID in remainDispIDs)
				{
					ushort type = ConstValue.GetDispatchID(dispID);
					// The low 12 bits give the ordinal; for example, 0x1065 & 0xfff gives 101.
					ushort ordNo = (ushort)(dispID & 0xfff);
					string dispName = ConstValue.GetDispIDName(dispID);
					string dispFullName = dispName;
					// "EFFECT"が使用されていればII形のプロパティ"COLOR"と同じIDなので結合させる
					if ( dispName.IndexOf("EFFECT") >= 0 )
					{
						bool isFind = false;
						string anotherName = dispName.Replace("EFFECT", "COLOR");
						ushort anotherDispID = ConstValue.SearchDispIDFromName(anotherName);
						if ( anotherDispID > 0 )
						{
							foreach (PropertyElement e in setElm.Children)
							{
								PropertyElement e2 = e;
								if ( e.HasChildren )
									e2 = e.Children[0];
								if ( e2.DispID == anotherDispID && e2 is PropertyElement_Color )
								{
									PropertyElement_Color elmcol = (PropertyElement_Color)e2; 
									elmcol.DispID_Effect = dispID;
									isFind = true;
									break;
								}
							}
							if ( isFind )
							{
								continue;
							}
						}
					}

					// Builds a label such as "NAME, 5 | EZVT_I4 | EZPROP_ARRAY". With an empty
					// name the label starts at the ordinal.
					if ( dispFullName.Length > 0 )
						dispFullName += ", ";
					dispFullName += ordNo.ToString();

					switch(type)
					{
					case ConstValue.EZVT_BOOL:
						dispFullName += " | EZVT_BOOL";
						break;
					case ConstValue.EZVT_I2:
						dispFullName += " | EZVT_I2";
						break;
					case ConstValue.EZVT_I4:
						dispFullName += " | EZVT_I4";
						break;
					case ConstValue.EZVT_R8:
						dispFullName += " | EZVT_R8";
						break;
					case ConstValue.EZVT_UI1:
						dispFullName += " | EZVT_UI1";
						break;
					case ConstValue.EZVT_LPCTSTR:
						dispFullName += " | EZVT_LPCTSTR";
						break;
					}

					if ( _manageLIB.IsPropertyArray(dispID) )
						dispFullName += " | EZPROP_ARRAY";

					
					PropertyElement parent = null;
					// Array properties get an index spinner (0 to 65535) whose one child is the
					// value row; indexElement_OnElementValueChanged reloads that child at the
					// chosen index.
					if (_manageLIB.IsPropertyArray(dispID))
					{
						PropertyElement_NumericSpin spin = new PropertyElement_NumericSpin();
						spin.Min = 0;
						spin.Max = 65535;
						AddDefine(setElm, spin, "Index of " + dispFullName, 0, 0, true);
						spin.OnElementValueChanged += new EventHandler(indexElement_OnElementValueChanged);
						parent = spin;
					}
					else parent = setElm;

					switch(type)
					{
					case ConstValue.EZVT_BOOL:
						{
							PropertyElement_Bool elm = new PropertyElement_Bool();
							elm.Text = "ON";
							AddDefine(parent, elm, dispFullName, dispID, 0, false);
						}
						break;
					case ConstValue.EZVT_I2:
						{
							// 番号から特殊な型だと判断できる部分のみ
							if ( 101 <= ordNo && ordNo <= 199 )
							{
								PropertyElement_Tag elm = new PropertyElement_Tag();
								AddDefine(parent, elm, dispFullName, dispID, 0, false);
							}
							else if ( 201 <= ordNo && ordNo <= 299 )
							{
								PropertyElement_Color elm = new PropertyElement_Color();
								AddDefine(parent, elm, dispFullName, dispID, 0, false);
							}
							else if ( 301 <= ordNo && ordNo <= 399 )
							{
								PropertyElement_FontInfo elm = new PropertyElement_FontInfo();
								AddDefine(parent, elm, dispFullName, dispID, 0, false);
							}
							else
							{
								PropertyElement_NumericSpin elm = new PropertyElement_NumericSpin();
								elm.Min = -32767;
								elm.Max = 32768;
								AddDefine(parent, elm, dispFullName, dispID, 0, false);
							}
						}
						break;
					case ConstValue.EZVT_I4:
						{
							PropertyElement_NumericSpin elm = new PropertyElement_NumericSpin();
							elm.Min = int.MinValue;
							elm.Max = int.MaxValue;
							AddDefine(parent, elm, dispFullName, dispID, 0, false);
						}
						break;
					case ConstValue.EZVT_R8:
						{
							PropertyElement_Numeric elm = new PropertyElement_Numeric();
							elm.FormatMode = PropertyGridCell_NumText.FormatStyle.Format_Float;
							AddDefine(parent, elm, dispFullName, dispID, 0, false);
						}
						break;
					case ConstValue.EZVT_UI1:
						{
						    PropertyElement_NumericSpin spin = new PropertyElement_NumericSpin();
						    spin.Min = 0;
							spin.Max = 255;
							AddDefine(parent, spin, dispFullName, dispID, 0, false);
						}
						break;
					case ConstValue.EZVT_LPCTSTR:
						{
							// 番号から特殊な型だと判断できる部分のみ
							if ( 401 <= ordNo && ordNo <= 499 )
							{
								AddDefine(parent, new PropertyElement_Bitmap(), dispFullName, dispID, 0, false);
							}
							else
							{
								string val = GetProperty_String(dispID, 0);
							    if ( val.IndexOf('\t') >= 0 )
									AddDefine(parent, new PropertyElement_LanguageText(), dispFullName, dispID, 0, false);
								else
									AddDefine(parent, new PropertyElement_Text(), dispFullName, dispID, 0, false);
							}
						}
						break;
					}
				}
			}
		}
		
		void textFilterElement_OnLoadComplete(object sender, EventArgs e)
		{
#pragma warning disable 0618
			// Restores the filter text that the previous instance stored.
			textFilterElement.Value = _TextFilterValue;
#pragma warning restore 0618
		}
		void textFilterElement_OnElementValueChanged(object sender, EventArgs e)
		{
			// The pull-down of the filter row is closed before the grid reloads, and the reload
			// reapplies GetPropertyElements with the new text.
			_TextFilterValue = textFilterElement.Value;
			if (Grid != null)
			{
				if (filterElement != null && filterElement.ValueCell != null )
					filterElement.ValueCell.ClosePullDown();
				Grid.ReloadGrid(false);
			}
		}
		void indexElement_OnElementValueChanged(object sender, EventArgs e)
		{
			PropertyElement_NumericSpin spin = sender as PropertyElement_NumericSpin;
			if (spin != null && spin.HasChildren)
			{
				PropertyElement elm = spin.Children[0];
				// Points the value row at the chosen index, reloads its value and redraws it.
				elm.Index = (int)spin.Value;
				elm.LoadElementValue();
				elm.UpdateRow(false);
			}
		}

		public override List <PropertyElement> GetPropertyElements()
		{
			List <PropertyElement> elements = base.GetPropertyElements();
#pragma warning disable 0618
			// An empty filter keeps every element. Otherwise the loop walks from the end and drops
			// each element whose Name lacks the text, ignoring case under the current culture. It
			// stops at the last PropertyElement_Filter, so that element and all before it are
			// kept.
			if (textFilterElement != null && textFilterElement.Value.Length > 0)
				for (int i = elements.Count - 1; i >= 0; i--)
				{
					if (elements[i] is PropertyElement_Filter)
						break;
					if (elements[i].Name.IndexOf(textFilterElement.Value,
						StringComparison.CurrentCultureIgnoreCase) < 0)
						elements.RemoveAt(i);
				}
#pragma warning restore 0618
			return elements;
		}
	}
}
