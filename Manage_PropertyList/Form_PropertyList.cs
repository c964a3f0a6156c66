/*
 * Keeps one borderless property-list window for a parent window handle and keeps its object combo
 * box and property grid in step with the selection held by ManagedLibrary. The parent drives it by
 * sending custom WM_USER-based messages, which WndProc turns into rebuilds of the combo list and
 * the grid. The form sends messages back to the parent with SendMessage: property-edit start and
 * end, edit close, forwarded shortcut keys, font updates and its own destruction, and only while a
 * parent handle is set. An optional font and rendering panel is enabled only through the static
 * Use_FontSelect flag and a user ini file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using PPGLIB_Managed;
using System.Text;
using System.Drawing;
using System.Drawing.Text;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    public partial class Form_PropertyList : Form
    {
        #region 定数／静的Member
        /// <summary>
        /// Every message below is this base plus an offset, so UM_PL_SELOBJCHANGE is 0x0400 + 0x551
        /// = 0x951. The values are exchanged with the parent window and must match the ones it
        /// uses.
        /// </summary>
        protected const int MSG_WM_USER = 0x0400;               //PPGからのメッセージの基準値
        /// <summary>
        /// Messages
        /// </summary>
        protected const int UM_PL_SCREENCHANGE = (MSG_WM_USER + 0x550);
        /// <summary>
        /// UM_PL_SELOBJCHANGE and UM_PL_UPDATE are received in WndProc, and UM_PL_UPDATE is also
        /// sent to the parent after a font change.
        /// </summary>
        protected const int UM_PL_SELOBJCHANGE = (MSG_WM_USER + 0x551);
        protected const int UM_PL_UPDATE = (MSG_WM_USER + 0x552);
        /// <summary>
        /// UM_PLN_STARTSETPROPERTY and UM_PLN_ENDSETPROPERTY are only sent, when the grid starts or
        /// finishes setting a property.
        /// </summary>
        protected const int UM_PLN_STARTSETPROPERTY = (MSG_WM_USER + 0x572);
        protected const int UM_PLN_ENDSETPROPERTY = (MSG_WM_USER + 0x573);
        /// <summary>
        /// UM_PLN_DESTROY goes both ways: receiving it closes this form, and FormClosed then sends
        /// it to the parent.
        /// </summary>
        protected const int UM_PLN_DESTROY         = (MSG_WM_USER + 0x574);

        protected const int UM_LANGUAGECHANGE = (MSG_WM_USER + 0x0264);
        protected const int UM_PLN_PRJCLOSE = (MSG_WM_USER + 0x575);

        /// <summary>
        /// Sent from OnEditClose, which the grid calls through EditCloseExec.
        /// </summary>
        protected const int UM_PLN_EDITCLOSE = (MSG_WM_USER + 0x576);           //Editコントロールが閉じたことを知らせる

        /// <summary>
        /// Sent by SendKeyCode with the modifier bitmask in wParam and the key code in lParam.
        /// </summary>
        protected const int UM_PL_KEY_THROW = (MSG_WM_USER + 0x579);        //キーの押されたイベントを通知する

        protected const int WM_GETDLGCODE = 0x87;

        /// <summary>
        /// Created once in the constructor, bound to this form's handle, and set to null when the
        /// form is disposed.
        /// </summary>
        protected ManagedLibrary _manageLIB = null;
        /// <summary>
        /// Holds the name column width, restored in LoadFormSetting and saved by SaveFormSetting.
        /// </summary>
        protected PropertyListSetting _propertyListSetting = new PropertyListSetting();

        /// <summary>
        /// The single instance handed out by GetInstance. It is reset on Disposed, so the next
        /// ShowPropertyList builds a new form.
        /// </summary>
        protected static Form_PropertyList _instance = null;
        #endregion

        #region インスタンス変数
        /// <summary>
        /// Handle of the owning window. While it is IntPtr.Zero, every notification to the parent
        /// is skipped.
        /// </summary>
        protected IntPtr _ParentPointer = IntPtr.Zero;
        protected bool _IsProjectOpened = false;
        /// <summary>
        /// Cleared while code sets the combo selection itself, so SelectedIndexChanged does not
        /// call ObjectSelect and feed the change back into the library.
        /// </summary>
        protected bool _Validate_ObjectListChanged = true;
        #endregion

        #region 内部Lock
        /// <summary>
        /// Keeps grid rebuilds in SetObjectInfoToGridExec from overlapping.
        /// </summary>
        protected object lockKey = new object() { };
        #endregion

        #region コンストラクタ・デストラクタ
        /// <summary>
        /// Protected, so instances come only from GetInstance.
        /// </summary>
        protected Form_PropertyList()
        {
            InitializeComponent();

            if (_manageLIB == null)
            {
                _manageLIB = new ManagedLibrary();
                // Reading this.Handle forces the window handle to be created, so Init gets a real
                // window handle.
                _manageLIB.Init(this.Handle, false);
            }

            uiPropertyGrid.StartSetPropertyExec = this.OnStartSetProperty;
            uiPropertyGrid.EndSetPropertyExec = this.OnEndSetProperty;
            uiPropertyGrid.EditCloseExec = this.OnEditClose;
            this.Disposed += Form_PropertyList_Disposed;
        }

        /// <summary>
        /// Unhooks the grid delegates and drops the library and the singleton, so a later
        /// GetInstance starts from scratch.
        /// </summary>
        void Form_PropertyList_Disposed(object sender, EventArgs e)
        {
            this.Disposed -= Form_PropertyList_Disposed;
            uiPropertyGrid.StartSetPropertyExec = null;
            uiPropertyGrid.EndSetPropertyExec = null;
            uiPropertyGrid.EditCloseExec = null;
            _manageLIB = null;
            _instance = null;
        }
        #endregion

        /// <summary>
        /// Lazy creation: the first call constructs the form, and later calls return the same one
        /// until it is disposed.
        /// </summary>
        private static Form_PropertyList GetInstance()
        {
            if (_instance == null)
            {
                _instance = new Form_PropertyList();
            }
            return _instance;
        }

        public IntPtr ParentPointer
        {
            set { _ParentPointer = value; }
            get { return _ParentPointer; }
        }

        /// <summary>
        /// プロパティリストを表示する
        /// </summary>
        /// <param name="parentPtr">親フォームのポインタ</param>
        /// <returns>プロパティリストのハンドル</returns>
        public static IntPtr ShowPropertyList(IntPtr parentPtr)
        {
            Form_PropertyList frm = GetInstance();
            // Settings are applied before Show, so the grid is read-only and sized before it first
            // appears.
            frm.LoadFormSetting();
            frm.ParentPointer = parentPtr;

            // Control.FromHandle returns null for a handle that is not a WinForms control, and
            // Show(null) then shows the form with no owner.
            IWin32Window iWin = (IWin32Window)Control.FromHandle(parentPtr);
            frm.Show(iWin);

            // The returned handle is where the parent sends the UM_PL_* messages.
            return frm.Handle;
        }

        /// <summary>
        /// Applies the stored settings before showing. Failures while setting the size or the
        /// column width are swallowed so that showing still goes ahead. Setting the size raises
        /// SizeChanged, which lays out the controls again.
        /// </summary>
        protected void LoadFormSetting()
        {
            try
            {
                this.Size = new Size(1, 1);
            }
            catch { }

            try
            {
                uiPropertyGrid.NameCellWidth = _propertyListSetting.NameCellWidth;
            }
            catch
            { }

            uiPropertyGrid.IsReadOnly = true;
        }

        /// <summary>
        /// Called after every grid rebuild, on closing, and whenever the name column width changes.
        /// </summary>
        protected void SaveFormSetting()
        {
            _propertyListSetting.NameCellWidth = uiPropertyGrid.NameCellWidth;
            _propertyListSetting.Save();
        }

        private void Form_PropertyList_Load(object sender, EventArgs e)
        {
            LoadRenderingOption();
        }

        /// <summary>
        /// Stays false while LoadRenderingOption fills the two rendering combos, so their selection
        /// handlers do not write the static cell settings during setup.
        /// </summary>
        protected bool _LoadRenderingOptionComplete = false;
        /// <summary>
        /// Static and false as declared. In that case LoadRenderingOption hides the font panel and
        /// AdjustControlsSize only resizes the grid height.
        /// </summary>
        protected static bool Use_FontSelect = false;

        /// <summary>
        /// Tells the parent this window is gone, whether the close came from the parent's
        /// UM_PLN_DESTROY or from elsewhere.
        /// </summary>
        private void Form_PropertyList_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_ParentPointer != IntPtr.Zero)
            {
                ManagedLibrary.SendMessage(this.ParentPointer, UM_PLN_DESTROY, 0, 0);
            }
        }

        /// <summary>
        /// Custom messages are handled first, and base.WndProc still runs for every message,
        /// including the handled ones.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case UM_PL_SELOBJCHANGE:
                    OnSelObjChange();
                    break;

                case UM_PL_UPDATE:
                    OnPLUpdate();
                    break;

                case UM_LANGUAGECHANGE:
                    OnLanguageChange();
                    break;

                case UM_PL_SCREENCHANGE:
                    OnScreenChange();
                    break;

                case UM_PLN_PRJCLOSE:
                    OnProjectClose();
                    break;

                case UM_PLN_DESTROY:
                    // Close raises FormClosing, which saves the settings, and then FormClosed,
                    // which notifies the parent.
                    this.Close();
                    break;
            }

            base.WndProc(ref m);
        }

        //プロパティ設定の開始を親ウィンドウへ通知する。
        protected void OnStartSetProperty(int wParam, int lParam)
        {
            if (_ParentPointer != IntPtr.Zero)
            {
                ManagedLibrary.SendMessage(this.ParentPointer, UM_PLN_STARTSETPROPERTY, wParam, lParam);
            }
        }

        //プロパティ設定の終了を親ウィンドウへ通知する。
        protected void OnEndSetProperty(int wParam, int lParam)
        {
            if (_ParentPointer != IntPtr.Zero)
            {
                ManagedLibrary.SendMessage(this.ParentPointer, UM_PLN_ENDSETPROPERTY, wParam, lParam);
            }
        }

        /// <summary>
        /// The grid's wParam and lParam are passed to the parent unchanged, as in the start and end
        /// notifications above.
        /// </summary>
        public void OnEditClose(int wParam, int lParam)
        {
            if (_ParentPointer != IntPtr.Zero)
            {
                ManagedLibrary.SendMessage(this.ParentPointer, UM_PLN_EDITCLOSE, wParam, lParam);
            }
        }

        protected void OnLanguageChange()
        {
            SetObjectInfoToGrid();
        }

        /// <summary>
        /// The combo list is rebuilt before the grid, because SetObjectInfoToGridExec looks up the
        /// new selection among the combo items.
        /// </summary>
        protected void OnScreenChange()
        {
            SetCurrentScreenObjectList();
            SetObjectInfoToGrid();
        }

        protected void OnPLUpdate()
        {
            SetObjectInfoToGrid();
        }

        protected void OnSelObjChange()
        {
            SetCurrentScreenObjectList();
            SetObjectInfoToGrid();
        }

        /// <summary>
        /// Empties both views without querying the library.
        /// </summary>
        protected void OnProjectClose()
        {
            comboBox_ObjectList.Items.Clear();                  // オブジェクトを削除
            uiPropertyGrid.Clear();
            _IsProjectOpened = false;
        }

        ///////////////////////////////////////////
        // オブジェクトリストにプロパティ情報をセット
        //
        protected void SetObjectInfoToGrid()
        {
            // EndUpdate is in finally, so redraw is turned back on even if the rebuild throws.
            ManagedLibrary.BeginUpdate(this);            // WM_SETREDRAW FALSE
            try
            {
                SetObjectInfoToGridExec();
            }
            finally
            {
                ManagedLibrary.EndUpdate(this);          // WM_SETREDRAW TRUE
            }
        }

        // オブジェクトリストにプロパティ情報をセットするメイン処理
        //
        protected void SetObjectInfoToGridExec()
        {
            lock (lockKey)
            {
                if (_manageLIB != null)
                {
                    _manageLIB.GetTagInfo();                     //必要な情報を更新する
                    _manageLIB.GetLanguage();
                }

                List<ObjectInfoCLI> selectedObjInfoList = _manageLIB.GetSelectedObjectsInfo();
                // From here to the finally, selection changes are programmatic and must not select
                // objects in the library.
                _Validate_ObjectListChanged = false;
                try
                {
                    // The selection is cleared first, so it stays at -1 when the shown item is not
                    // in the list or several objects are selected.
                    comboBox_ObjectList.SelectedIndex = -1;
                    // With nothing selected, the grid shows the screen's own properties and the
                    // combo moves to the screen entry.
                    if (selectedObjInfoList == null || selectedObjInfoList.Count <= 0)
                    {
                        //画面を表示
                        uiPropertyGrid.Clear();

                        ObjDefine_Screen screen = new ObjDefine_Screen(_manageLIB);
                        screen.OnScreenPropChanged += new EventHandler(define_OnScreenPropChanged);
                        screen.Init();
                        uiPropertyGrid.SetItemsContainer(screen);
                        this.SetObjectListSelection(screen);
                    }
                    else
                    {
                        // The first selected object becomes the main definition, and each further
                        // one is attached to it with a back link. For example, with three
                        // selected, items [1] and [2] join MultiSelectObjects of the definition
                        // built from [0].
                        ObjDefine define = ObjDefine.MakeObjDefine(_manageLIB, selectedObjInfoList[0]);
                        define.Init();
                        if (selectedObjInfoList.Count > 1)
                        {
                            for (int i = 1; i < selectedObjInfoList.Count; i++)
                            {
                                ObjDefine select = ObjDefine.MakeObjDefine(_manageLIB, selectedObjInfoList[i]);
                                select.Init();
                                select.MultiSelectParent = define;
                                define.MultiSelectObjects.Add(select);
                            }
                        }
                        uiPropertyGrid.SetItemsContainer(define);
                        // The combo marks a single object only, so with a multi-selection it stays
                        // empty.
                        if (selectedObjInfoList.Count == 1)
                        {
                            this.SetObjectListSelection(define);
                        }
                    }
                }
                finally
                {
                    _Validate_ObjectListChanged = true;
                }
                // Runs inside the lock after each rebuild, so the current name column width is
                // persisted.
                SaveFormSetting();
            }
        }

        /// <summary>
        /// オブジェクト一覧コンボボックスの選択
        /// </summary>
        /// <param name="define"></param>
        protected void SetObjectListSelection(ObjDefine define)
        {
            //現在の画面オブジェクト一覧から、Defineを取得する。
            //なければ、–1
            for (int i = 0; i < comboBox_ObjectList.Items.Count; i++)
            {
                // Items are compared with IsEqualDef and the first match wins. Without a match the
                // index is left as it was.
                ObjDefine work = comboBox_ObjectList.Items[i] as ObjDefine;
                if (work != null)
                {
                    if (work.IsEqualDef(define))
                    {
                        comboBox_ObjectList.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        void define_OnScreenPropChanged(object sender, EventArgs e)
        {
            if (_ParentPointer != IntPtr.Zero)
            {
            }
        }

        ///////////////////////////////////////////
        // オブジェクトリストを更新
        //
        protected void SetCurrentScreenObjectList()
        {
            // Rebuilds the combo from scratch: the screen entry first at index 0, then the current
            // screen's objects.
            comboBox_ObjectList.Items.Clear();                  // オブジェクトを削除

            //画面を最初に追加しておく。
            ObjDefine_Screen screen = new ObjDefine_Screen(_manageLIB);
            comboBox_ObjectList.Items.Add(screen);

            List<ObjectInfoCLI> objInfoList = _manageLIB.GetCurrentScreenObjectsInfo();
            if (objInfoList.Count > 0)
            {
                // The static ObjectInfoCLI.SortAssending is set to false only for this Sort and
                // restored in finally, so the shared setting is unchanged even if sorting throws.
                bool curVal = ObjectInfoCLI.SortAssending;
                try
                {
                    ObjectInfoCLI.SortAssending = false;
                    objInfoList.Sort();
                }
                finally
                {
                    ObjectInfoCLI.SortAssending = curVal;
                }
            }

            foreach (ObjectInfoCLI objInfo in objInfoList)
            {
                ObjDefine define = ObjDefine.MakeObjDefine(_manageLIB, objInfo);
                comboBox_ObjectList.Items.Add(define);
            }
        }
        #region Event
        private void Form_PropertyList_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.SaveFormSetting();
        }

        private void uiPropertyGrid_NameColumnWidthChanged(object sender, EventArgs e)
        {
            this.SaveFormSetting();
        }

        /// <summary>
        /// Owner-drawn items: an optional tree connector, then an icon keyed by ControlName plus
        /// ".png", then the text. Drawing goes left to right, with curX tracking how far the
        /// drawing has moved.
        /// </summary>
        private void comboBox_ObjectList_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();

            string s = "";
            if (e.Index >= 0)
            {
                s = comboBox_ObjectList.Items[e.Index].ToString();
            }
            else
            {
                s = comboBox_ObjectList.Text;
            }

            if (s.Length >= 0)
            {
                //グループかどうか
                bool isGroup = false;
                float curX = 0;
                if ((0 <= e.Index) && (e.Index < comboBox_ObjectList.Items.Count) && (comboBox_ObjectList.Items[e.Index] is ObjDefine))
                {
                    ObjDefine curDef = (ObjDefine)comboBox_ObjectList.Items[e.Index];
                    if (curDef.IsObjectInner)
                    {
                        // An inner item counts as last when the next item is missing or is not
                        // inner. For items Group, A (inner), B (inner), C, item A gets
                        // Child_Middle and item B gets Child_End.
                        bool isLast = true;
                        if ((0 <= e.Index + 1) && (e.Index + 1 < comboBox_ObjectList.Items.Count) && (comboBox_ObjectList.Items[e.Index + 1] is ObjDefine))
                        {
                            ObjDefine nextDef = (ObjDefine)comboBox_ObjectList.Items[e.Index + 1];
                            if (nextDef.IsObjectInner)
                            {
                                isLast = false;
                            }
                        }

                        string childImageKey = isLast ? "Child_End.png" : "Child_Middle.png";
                        if (imageList_ObjectList.Images.ContainsKey(childImageKey))
                        {
                            // Each image is drawn at the item's top-left plus curX, and curX then
                            // moves by the image width plus 1 pixel.
                            e.Graphics.DrawImage(imageList_ObjectList.Images[childImageKey], e.Bounds.X + curX, e.Bounds.Y);
                            curX += imageList_ObjectList.Images[childImageKey].Width + 1;
                        }
                    }

                    string imageKey = curDef.ControlName + ".png";
                    if (imageList_ObjectList.Images.ContainsKey(imageKey))
                    {
                        e.Graphics.DrawImage(imageList_ObjectList.Images[imageKey], e.Bounds.X + curX, e.Bounds.Y);
                        curX += imageList_ObjectList.Images[imageKey].Width + 1;
                    }

                    // Group and Screen entries are drawn bold.
                    if (String.Compare(curDef.ControlName, "Group") == 0 || String.Compare(curDef.ControlName, "Screen") == 0)
                    {
                        //Groupのとき
                        isGroup = true;
                    }
                }

                string leftString = "";
                string rightString = "";

                // IndexOf > 0 requires the bar after the first character. "Lamp|L1" splits into
                // left "Lamp" and right "L1", while "|L1" is drawn whole as the right part. Only
                // the first two pieces are used.
                if (s.IndexOf('|') > 0)
                {
                    string[] names = s.Split('|');
                    leftString = names[0];
                    rightString = names[1];
                }
                else
                {
                    rightString = s;
                }

                using (SolidBrush myBrush = new SolidBrush(comboBox_ObjectList.ForeColor))
                {
                    //グループのとき
                    //フォントを太字にして表示
                    using (Font drawFont = new Font(comboBox_ObjectList.Font.Name, comboBox_ObjectList.Font.Size, isGroup ? FontStyle.Bold : FontStyle.Regular))
                    {
                        if (leftString.Length > 0)
                        {
                            e.Graphics.DrawString(leftString, drawFont, myBrush, e.Bounds.X + curX, e.Bounds.Y);
                            SizeF size = e.Graphics.MeasureString(leftString, drawFont);
                            // The left part's measured width plus a 20-pixel gap sets where the
                            // right part starts.
                            curX += size.Width + 20;
                        }

                        if (rightString.Length > 0)
                        {
                            e.Graphics.DrawString(rightString, drawFont, myBrush, e.Bounds.X + curX, e.Bounds.Y);
                        }
                    }
                }
            }

            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Only user-made changes, with the flag true, select the object. The form is repainted
        /// either way.
        /// </summary>
        private void comboBox_ObjectList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_Validate_ObjectListChanged)
            {
                if (comboBox_ObjectList.SelectedIndex >= 0)
                {
                    //オブジェクト選択
                    ObjDefine define = comboBox_ObjectList.SelectedItem as ObjDefine;
                    if (define != null)
                    {
                        define.ObjectSelect();          //オブジェクトを選択
                    }
                }
            }
            //再描画
            this.Refresh();
        }

        private void Form_PropertyList_Activated(object sender, EventArgs e)
        {
        }

        private void Form_PropertyList_SizeChanged(object sender, EventArgs e)
        {
            AdjustControlsSize();
            this.Refresh();
        }

        /// <summary>
        /// The grid runs from its top to 2 pixels above the form's bottom: height 455 with Y 23
        /// gives 430. With the font panel shown it shrinks by 26 to 404, and the panel moves to Y
        /// 23 + 404 = 427.
        /// </summary>
        private void AdjustControlsSize()
        {
            uiPropertyGrid.Height = this.Height - uiPropertyGrid.Location.Y - 2;
            if (Use_FontSelect)
            {
                comboBox_ObjectList.Width = this.Width - 12;
                // The rendering-hint combo is stretched to end 4 pixels before the pixel-offset
                // combo.
                comboBox_RenderingHint.Width = comboBox_PixelOffset.Location.X - comboBox_RenderingHint.Location.X - 4;
                if (panel_FontOption.Visible)
                {
                    uiPropertyGrid.Height -= panel_FontOption.Height;
                    panel_FontOption.Location = new System.Drawing.Point(panel_FontOption.Location.X, uiPropertyGrid.Location.Y + uiPropertyGrid.Height);
                }
            }
        }
        /// <summary>
        /// Read from the Debug/FontSetting ini value. Nonzero shows the font panel, and the font
        /// button writes it back unchanged.
        /// </summary>
        private int _isFontSetting = 0;

        protected void LoadRenderingOption()
        {
            if (!Use_FontSelect)
            {
                panel_FontOption.Visible = false;
                return;
            }

            // Lists every enum value and selects the one equal to the current static
            // DataGridViewValueCell setting.
            foreach (TextRenderingHint hint in Enum.GetValues(typeof(TextRenderingHint)))
            {
                comboBox_RenderingHint.Items.Add(hint);
                if (hint == DataGridViewValueCell.RenderingHint)
                {
                    comboBox_RenderingHint.SelectedIndex = comboBox_RenderingHint.Items.Count - 1;
                }
            }
            foreach (System.Drawing.Drawing2D.PixelOffsetMode offsetMode in Enum.GetValues(typeof(System.Drawing.Drawing2D.PixelOffsetMode)))
            {
                comboBox_PixelOffset.Items.Add(offsetMode);
                if (offsetMode == DataGridViewValueCell.PixelOffset)
                {
                    comboBox_PixelOffset.SelectedIndex = comboBox_PixelOffset.Items.Count - 1;
                }
            }
            // Set only after both combos are filled and preselected, so setup does not echo back
            // into the static settings.
            _LoadRenderingOptionComplete = true;

            string path = Path.Combine(ManagedLibrary.GetUserSettingFolderPath(), "EA_Font.ini");
            // With no ini file, the default font stays and the panel stays visible.
            if (File.Exists(path))
            {
                string isFonstSettingString = CLILibrary.Call_GetPrivateProfileString("Debug", "FontSetting", "", path, 1024);
                if (isFonstSettingString.Length > 0)
                {
                    // The stored value must be an integer string. It is converted with
                    // Convert.ToInt32.
                    _isFontSetting = Convert.ToInt32(isFonstSettingString);
                }
                this.panel_FontOption.Visible = !(_isFontSetting == 0);

                string fontName = CLILibrary.Call_GetPrivateProfileString("Font", "FontName", "", path, 1024);
                string fontSize = CLILibrary.Call_GetPrivateProfileString("Font", "FontSize", "", path, 1024);
                // A font is applied only when both name and size are present. No layout adjustment
                // happens here, since Load runs before any SizeChanged.
                if (fontName.Length > 0 && fontSize.Length > 0)
                {
                    double size = Convert.ToDouble(fontSize);
                    Font font = new Font(fontName, (float)size);

                    SetFontExec(font);
                }
            }
        }



        /// <summary>
        /// Lets the user pick a font. The ini is rewritten whole, with both sections, only if it
        /// already exists, and the current FontSetting value is kept. The font is then applied with
        /// a layout adjustment, and the parent is sent UM_PL_UPDATE.
        /// </summary>
        private void button_Font_Click(object sender, EventArgs e)
        {
            using (FontDialog fontDlg = new FontDialog())
            {
                fontDlg.Font = this.Font;
                if (fontDlg.ShowDialog() == DialogResult.OK)
                {
                    var path = Path.Combine(ManagedLibrary.GetUserSettingFolderPath(), "EA_Font.ini");
                    if (File.Exists(path))
                    {
                        using (StreamWriter fontWriter = new StreamWriter(path, false, System.Text.Encoding.GetEncoding("UTF-16")))
                        {
                            fontWriter.WriteLine("[Font]");
                            fontWriter.WriteLine("FontName=" + fontDlg.Font.Name);
                            fontWriter.WriteLine("FontSize=" + fontDlg.Font.Size.ToString());
                            fontWriter.WriteLine("[Debug]");
                            fontWriter.WriteLine("FontSetting=" + _isFontSetting.ToString());
                            fontWriter.Close();
                        }
                    }
                    SetFontExec(fontDlg.Font, true);

                    if (_ParentPointer != IntPtr.Zero)
                    {
                        ManagedLibrary.SendMessage(this.ParentPointer, UM_PL_UPDATE, 0, 0);
                    }
                }
            }
        }

        /// <summary>
        /// With AutoScaleMode.Font, changing Font rescales the form, so the size is captured and
        /// put back afterwards.
        /// </summary>
        protected void SetFontExec(Font font, bool isAdjust = false)
        {
            var size = this.Size;
            this.Font = font;
            this.Size = size;

            if (isAdjust)
            {
                AdjustControlsSize();
            }
            this.Refresh();
        }
        
        /// <summary>
        /// Writes the static DataGridViewValueCell.RenderingHint, then repaints so the grid shows
        /// the change.
        /// </summary>
        private void comboBox_RenderingHint_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_LoadRenderingOptionComplete)
            {
                DataGridViewValueCell.RenderingHint = (TextRenderingHint)comboBox_RenderingHint.SelectedItem;
                this.Refresh();
            }
        }

        /// <summary>
        /// Writes the static DataGridViewValueCell.PixelOffset, then repaints in the same way.
        /// </summary>
        private void comboBox_PixelOffset_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_LoadRenderingOptionComplete)
            {
                DataGridViewValueCell.PixelOffset = (System.Drawing.Drawing2D.PixelOffsetMode)comboBox_PixelOffset.SelectedItem;
                this.Refresh();
            }
        }

        /// <summary>
        /// The modifiers form a bitmask: Ctrl 1, Shift 2, Alt 4. Ctrl+Shift+S sends wParam 3 with
        /// lParam (int)Keys.S, which is 83.
        /// </summary>
        protected void SendKeyCode(Int32 keyCode, bool isCtrl, bool isShift, bool isAlt)
        {
            if (_ParentPointer != IntPtr.Zero)
            {
                int wParam = 0;
                if (isCtrl)
                {
                    wParam++;
                }
                if (isShift)
                {
                    wParam += 2;
                }
                if (isAlt)
                {
                    wParam += 4;
                }

                ManagedLibrary.SendMessage(this.ParentPointer, UM_PL_KEY_THROW, wParam, keyCode);
            }
        }

        /// <summary>
        /// KeyPreview is on, so the form sees keys before the focused control.
        /// </summary>
        private void Form_PropertyList_KeyDown(object sender, KeyEventArgs e)
        {
            //Alt-F4は代替させない
            if (e.KeyCode == Keys.F4 && e.Alt)
            {
                // Marking Alt+F4 handled keeps it from reaching default processing.
                e.Handled = true;
                return;
            }

            bool isThrow = false;
            if (Keys.F1 <= e.KeyCode && e.KeyCode <= Keys.F24)
            {
                //ファンクションキーはメインフレームに渡す
                isThrow = true;
            }
            else if (e.Control && ((Keys.D0 <= e.KeyCode && e.KeyCode <= Keys.Z)))
            {
                //Ctrl + A-Z、Ctrl + 0-9はメインフレームに渡す。
                isThrow = true;
            }
            
            if (isThrow)
            {
                // Only F1–F24 and Ctrl with a digit or letter are forwarded, and nothing marks
                // them handled, so the focused control also receives them.
                SendKeyCode((int)e.KeyCode, e.Control, e.Shift, e.Alt);
            }
        }

        #endregion
    }
}
