/*
 * Reads project settings from the host application's unmanaged tables, sends window messages to
 * its main window, and shows message boxes whose error text is loaded by number. The constructor
 * clears the title, the window handle and tablePointer, then loads the executable and dialog
 * handles from the running program's path. Each attribute getter reads a 32-bit block address from
 * a fixed slot of the table at tablePointer, adds a fixed offset, and hands the address to a
 * wrapper type. Most getters return a default-built object while tablePointer is zero. Dispose, or
 * the finalizer, frees the loaded library handles through ReleaseHandler.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.IO;

namespace PPGLIB_CLI
{
    //プロジェクト情報＆プロパティシートを取得するためにインスタンスを作成するコントロールから使用する
    //プロジェクトへの参照を保持するため必ず破棄する!(GCをあてにしない)
    public partial class CLILibrary : IDisposable
    {
        //Callback特徴付け
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool CheckEmbeddedTextLengthDelegate(string encodeString, int emb_MaxLength); //組み込み言語文字列長チェック判定
        /// <summary>
        /// The bool is returned as one byte. value and errorMsg are passed by reference so that the
        /// callback can replace the text and hand back a message.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool EncodeEmbeddedTextDelegate(ref string value, int language, ref string errorMsg); //埋め込み言語文字列変換
        /// <summary>
        /// Receives a running count so that a caller can move a progress bar during a language
        /// import.
        /// </summary>
        public delegate void ImportLanguage_ReportProgressDelegate(int count); //言語情報インポート プログレスバー

        //エラー番号
        private const short EPTH_ERR_PLCPGM_FIRST_ERROR_EMPTY = 20005;
        /// <summary>
        /// Base added to a relative error number before its text is loaded, so relative number 5
        /// becomes 20904.
        /// </summary>
        private const int EPTH_ERR_PLCPGM_FIRST_ERROR_NORMAL = 20899;

        //言語最大数
        private const int MLT_MAX_LANGUAGE = 9;

        //INIファイル読み込みバッファサイズ
        private const uint INIFILE_MAX_SIZE = 4096;

        //レジストリーキー
        private const string PLCPGM_REGISTRY_KEY = "Software\\GalteTra\\EA-PGM ";

        //ウィンドウメッセージ
        private const uint WM_COMMAND = 0x0111;
        /// <summary>
        /// These are sent to mainHWND. EZ_SETPASSWORD goes as the wParam of WM_COMMAND, and the
        /// others are used as the message numbers themselves with zero parameters.
        /// </summary>
        private const uint EZ_SETPASSWORD = 40422;
        private const uint EZ_PACKET_IMPORT_MSG_COMPLETE = 2384;
        private const uint MT_TAG_DELETE_MSG_EPTH = 2374;
        private const uint MT_TAG_DATATYPE_CHANGE_MSG_EPTH = 2375;
        private const uint EPT_RESET_TAG_REFERENCE_EPT = 2527;
        /// <summary>
        /// Flag for GetAncestor that climbs owner and parent links to the root owner window.
        /// EZH_SetModifiedFlag and EZH_SetModifiedFlagEx send to that window rather than to
        /// mainHWND.
        /// </summary>
        private const uint GA_ROOTOWNER = 3;

        //テーブルポインタ内のオフセット
        private const int TABLE_PROJECT_OFFSET = 0;
        /// <summary>
        /// tablePointer holds 32-bit block addresses. These byte offsets select the project (slot
        /// 0), attribute (slot 1), option (slot 2) and network (slot 10) block pointers.
        /// </summary>
        private const int TABLE_ATTRIBUTE_OFFSET = 4;
        private const int TABLE_OPTION_OFFSET = 8;
        private const int TABLE_NETWORK_OFFSET = 40;

        //プロジェクト情報内のオフセット
        private const int PROJECT_PATH_OFFSET = 92;
        /// <summary>
        /// Byte offsets inside the project block, each pointing at a string read by
        /// ToManagedString.
        /// </summary>
        private const int PROJECT_NAME_OFFSET = 96;

        //プロジェクト属性内のオフセット
        private const int PASSWORD_ATTRIBUTE_MAX = 8;
        private const int PASSWORD_ATTRIBUTE_SIZE = 16;
        /// <summary>
        /// Password entries are 16 bytes each and start 92 bytes into the attribute block. Entry i
        /// lies at attr + 92 + 16*i, so entry 2 is at attr + 124.
        /// </summary>
        private const int PASSWORD_ATTRIBUTE_OFFSET = 92;
        private const int CLOCKSOURCE_ATTRIBUTE_OFFSET = 64;
        private const int PLCPANEL_ATTRIBUTE_OFFSET = 220;
        private const int PLCPANEL_INTERFACE_OFFSET = 232;
        private const int PLCPANEL_OPTION_OFFSET = 248;
        private const int LANGUAGE_ATTRIBUTE_OFFSET = 252;
        /// <summary>
        /// Language entries are 20 bytes each from offset 252, so language 3 starts at attr + 312.
        /// </summary>
        private const int LANGUAGE_ATTRIBUTE_SIZE = 20;

        //ネットワーク情報内のオフセット
        private const int NET_GENERAL_OFFSET = 12;
        private const int NET_CARD_OFFSET = 20;
        /// <summary>
        /// Ethernet card entries are 24 bytes each from offset 20 of the network block, so card 1
        /// is at net + 44.
        /// </summary>
        private const int NET_CARD_SIZE = 24;
        private const int NET_DNS_OFFSET = 92;
        private const int NET_FTP_OFFSET = 128;
        private const int NET_SMTP_OFFSET = 148;
        private const int NET_WEB_OFFSET = 168;
        private const int NET_REMOTE_CONNECT_OFFSET = 588;

        //文字数制限
        private const int CLR_STRING_MAX_SIZE_ALIGNED = 40;
        /// <summary>
        /// Length limits chosen by GetLanguageLength for each property ID.
        /// </summary>
        private const int CLR_STRING_MAX_SIZE_UNALIGNED = 10;
        private const int CLR_BUTTON_ON_LABEL_MAX_SIZE = 16;
        private const int PUSH_BUTTON_ON_LABEL_MAX_SIZE = 200;
        private const int STATIC_TEXT_LENGTH = 500;

        /// <summary>
        /// SetID and GetID store and return this value without using it themselves.
        /// </summary>
        protected uint nID;
        /// <summary>
        /// Target of every SendMessageW call. The modified-flag methods send nothing while it is
        /// zero.
        /// </summary>
        protected IntPtr mainHWND;
        protected IntPtr exefileHandle;
        protected IntPtr dialogDllHandle;
        /// <summary>
        /// Base of every unmanaged read. It is zero after construction.
        /// </summary>
        protected IntPtr tablePointer;
        protected string _MainTitle;
        protected IWin32Window _Win32Window;

        /// <summary>
        /// SendMessage does not return until the target window procedure has handled the message.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr SendMessageW(IntPtr hWnd, uint Msg, UIntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern IntPtr GetAncestor(IntPtr hwnd, uint gaFlags);

        [DllImport("kernel32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool FreeLibrary(IntPtr hModule);

        //
        //プロパティ type 
        //

        //ダミー型
        public string KEY_ERR
        {
            get
            {
                // Same section name that the error boxes pass to EZH_LoadString.
                return "PPG Error";
            }
        }

        //Emptyエラー番号
        public short ERR_EMPTY
        {
            get
            {
                return EPTH_ERR_PLCPGM_FIRST_ERROR_EMPTY;
            }
        }

        //言語最大数[0～9]
        static public int MAX_LANGUAGE
        {
            get
            {
                return MLT_MAX_LANGUAGE;
            }
        }

        //メインウィンドウタイトル作成
        public string MainTitle
        {
            get { return _MainTitle; }
            set
            {
                // Set-once rule: a value is taken only while the title is still empty, so later
                // assignments are ignored. Assigning an empty string keeps it empty, so a later
                // non-empty value still applies.
                if (_MainTitle.Length == 0)
                {
                    _MainTitle = value;
                }
            }
        }

        //
        // Special 関数 
        //
        //コンストラクタ
        public CLILibrary()
        {
            //文字列を初期化しないと、空文字を渡した際にNullReferenceExceptionが発生する
            _MainTitle = "";
            mainHWND = System.IntPtr.Zero;
            tablePointer = IntPtr.Zero;

            // Element 0 is the running program's path. Its directory is where the dialog handles
            // are loaded from.
            string path = System.Environment.GetCommandLineArgs()[0];

            //dll load/readyして実行ファイルとダイアログのハンドルを取得
            LoadHandle_EZAPP_Handler(path);
            LoadHandle_DlgShow(System.IO.Path.GetDirectoryName(path));
            LoadHandle_DlgShow_Owner(System.IO.Path.GetDirectoryName(path));

            // A null owner makes the message boxes appear without an owner window.
            _Win32Window = null;
        }

        //ファイナライザ
        ~CLILibrary()
        {
            // Frees the library handles even when the object was never disposed.
            Dispose(false);
        }

        //破棄
        public void Dispose()
        {
            Dispose(true);
            // Skips the finalizer after an explicit Dispose. ReleaseHandler also zeroes both
            // handles, so a repeated release frees nothing.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The disposing flag is not consulted, because only the unmanaged library handles are
            // released.
            ReleaseHandler();
        }

        //
        // Normal msg 関数
        //

        //メインウィンドウHWNDを取得する
        public IntPtr GetMainHWND()
        {
            return mainHWND;
        }

        ///プロパティ配列か
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsPropertyArray(ushort _dispID)
        {
            // Bit 15 marks an array property: 0x8001 gives true and 0x7FFF gives false.
            var flag = (((_dispID >> (15)) & 1) != 0);
            return flag;
        }

        //ID番号を取得する
        public uint GetID()
        {
            return nID;
        }

        //ID番号を設定する
        public void SetID(uint id)
        {
            nID = id;
        }

        //プロジェクト名を取得する
        public String GetProjectName()
        {
            // Reads the project block address from slot 0 and adds 96. There is no zero check on
            // tablePointer here, so the table must already be set.
            return ToManagedString(new IntPtr(Marshal.ReadInt32(tablePointer, TABLE_PROJECT_OFFSET) + PROJECT_NAME_OFFSET));
        }

        //プロジェクトが格納されているパスを取得する
        public String GetProjectPath()
        {
            return ToManagedString(new IntPtr(Marshal.ReadInt32(tablePointer, TABLE_PROJECT_OFFSET) + PROJECT_PATH_OFFSET));
        }

        //パスワードプロパティ配列を取得する　配列数は8固定
        public List<M_ATTR_Password> GetPasswordAttribute()
        {
            // Stays empty while tablePointer is zero, and otherwise always receives exactly 8
            // entries.
            List<M_ATTR_Password> attributeArray = new List<M_ATTR_Password>();

            if (tablePointer != IntPtr.Zero)
            {
                for (int i = 0; i < PASSWORD_ATTRIBUTE_MAX; i++)
                {
                    // Entry address = 16*i + attribute block + 92. For i = 7 that is attr + 204.
                    M_ATTR_Password attribute = new M_ATTR_Password((i * PASSWORD_ATTRIBUTE_SIZE)
                        + Marshal.ReadInt32(tablePointer, TABLE_ATTRIBUTE_OFFSET) + PASSWORD_ATTRIBUTE_OFFSET);
                    attributeArray.Add(attribute);
                }
            }
            return attributeArray;
        }

        //パネル接続方法を取得する戻り値 M_ATTR_PLCPanel
        public M_ATTR_PLCPanel GetPLCPanelAttribute()
        {
            if (tablePointer != IntPtr.Zero)
            {
                int offset = Marshal.ReadInt32(tablePointer, TABLE_ATTRIBUTE_OFFSET);
                // Passes three addresses inside the attribute block: the panel attribute at +220,
                // the interface at +232 and the option at +248.
                return new M_ATTR_PLCPanel(
                    offset + PLCPANEL_ATTRIBUTE_OFFSET,
                    offset + PLCPANEL_INTERFACE_OFFSET,
                    offset + PLCPANEL_OPTION_OFFSET);
            }
            // With no table, a default-constructed object is returned instead of a null.
            return new M_ATTR_PLCPanel();
        }

        //クロック管理方法を取得する戻り値 M_ATTR_Clock
        public M_ATTR_Clock GetClockSourceAttribute()
        {
            if (tablePointer != IntPtr.Zero)
            {
                int offset = Marshal.ReadInt32(tablePointer, TABLE_ATTRIBUTE_OFFSET);
                return new M_ATTR_Clock(offset + CLOCKSOURCE_ATTRIBUTE_OFFSET);
            }
            return new M_ATTR_Clock();
        }

        //オプション属性を取得する戻り値 M_ATTR_Option
        public M_ATTR_Option GetOptionAttribute()
        {
            if (tablePointer != IntPtr.Zero)
            {
                int offset = Marshal.ReadInt32(tablePointer, TABLE_OPTION_OFFSET);
                // The option wrapper receives the option block address itself, without an added
                // offset.
                return new M_ATTR_Option(offset);
            }
            return new M_ATTR_Option();
        }

        //パネルネットワークアトリビュートを取得する(General情報)
        public M_Net_General GetPanelNetworkAttribute_General()
        {
            if (tablePointer != IntPtr.Zero)
            {
                int offset = Marshal.ReadInt32(tablePointer, TABLE_NETWORK_OFFSET);
                return new M_Net_General(offset + NET_GENERAL_OFFSET);
            }
            return new M_Net_General();
        }

        //パネルネットワークアトリビュートを取得する(Ethernet情報)
        public M_Net_Card GetPanelNetworkAttribute_EthernetCard(int index)
        {
            if (tablePointer != IntPtr.Zero)
            {
                int offset = Marshal.ReadInt32(tablePointer, TABLE_NETWORK_OFFSET);
                // index is not range-checked. Card 2 maps to net + 20 + 48 = net + 68.
                return new M_Net_Card((index * NET_CARD_SIZE) + offset + NET_CARD_OFFSET);
            }
            return new M_Net_Card();
        }

        //パネルネットワークアトリビュートを取得する(DNS情報)
        public M_Net_DNS GetPanelNetworkAttribute_DNS(int index)
        {
            if (tablePointer != IntPtr.Zero)
            {
                int offset = Marshal.ReadInt32(tablePointer, TABLE_NETWORK_OFFSET);
                // The DNS wrapper receives the block base and the index separately and does its
                // own indexing.
                return new M_Net_DNS(offset + NET_DNS_OFFSET, index);
            }
            return new M_Net_DNS();
        }

        //パネルネットワークアトリビュートを取得する(FTP情報)
        public M_Net_FTP GetPanelNetworkAttribute_FTP()
        {
            if (tablePointer != IntPtr.Zero)
            {
                int offset = Marshal.ReadInt32(tablePointer, TABLE_NETWORK_OFFSET);
                return new M_Net_FTP(offset + NET_FTP_OFFSET);
            }
            return new M_Net_FTP();
        }

        //パネルネットワークアトリビュートを取得する(SMTP情報)
        public M_Net_Mail GetPanelNetworkAttribute_Mail()
        {
            if (tablePointer != IntPtr.Zero)
            {
                int offset = Marshal.ReadInt32(tablePointer, TABLE_NETWORK_OFFSET);
                // The mail and web wrappers also receive the project block address as a second
                // argument.
                return new M_Net_Mail(offset + NET_SMTP_OFFSET, Marshal.ReadInt32(tablePointer, TABLE_PROJECT_OFFSET));
            }
            return new M_Net_Mail();
        }

        //パネルネットワークアトリビュートを取得する(Web情報)
        public M_Net_Web GetPanelNetworkAttribute_Web()
        {
            if (tablePointer != IntPtr.Zero)
            {
                int offset = Marshal.ReadInt32(tablePointer, TABLE_NETWORK_OFFSET);
                return new M_Net_Web(offset + NET_WEB_OFFSET, Marshal.ReadInt32(tablePointer, TABLE_PROJECT_OFFSET));
            }
            return new M_Net_Web();
        }

        //パネルネットワークアトリビュートを取得する(Remote情報)
        public M_Net_Remote GetPanelNetworkAttribute_Remote()
        {
            if (tablePointer != IntPtr.Zero)
            {
                int offset = Marshal.ReadInt32(tablePointer, TABLE_NETWORK_OFFSET);
                return new M_Net_Remote(offset + NET_REMOTE_CONNECT_OFFSET);
            }
            return new M_Net_Remote();
        }

        //エラー情報を取得
        public UInt16 GetErrorNumber(UInt16 number)
        {
            // Convert.ToUInt16 throws OverflowException when number + 20899 exceeds 65535, that
            // is, for any number above 44636.
            return Convert.ToUInt16(number + EPTH_ERR_PLCPGM_FIRST_ERROR_NORMAL);
        }

        ///ダイアログで使用するオーナー
        public IWin32Window Win32Window
        {
            get { return _Win32Window; }
            set { _Win32Window = value; }
        }

        /// エラーメッセージの表示
        // OKモードのメッセージボックス表示
        public void ErrorMessageBox_OK_Owner(IWin32Window _owner, short _errorNumber)
        {//番号
            string mes, str, title;
            // A negative short wraps when cast to UInt16. For example, -1 becomes 65535, and the
            // sum then overflows in Convert.ToUInt16.
            UInt16 number = Convert.ToUInt16((UInt16)_errorNumber + EPTH_ERR_PLCPGM_FIRST_ERROR_NORMAL);

            //エラー文字列取得
            str = "PPG Error";
            mes = EZH_LoadString(str, number);

            // The title is empty if MainTitle was never assigned.
            title = _MainTitle;

            //表示
            if (_owner == null)
            {
                MessageBox.Show(mes, title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                MessageBox.Show(_owner, mes, title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Shows the given text as it is, without any error-number lookup.
        /// </summary>
        public void ErrorMessageBox_OK_Owner(IWin32Window _owner
            , string _message)
        {
            string title = _MainTitle;

            if (_owner == null)
            {
                MessageBox.Show(_message, title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                MessageBox.Show(_owner, _message, title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        public void ErrorMessageBox_OK_Owner(IWin32Window _owner
            , string _message, string _title)
        {
            if (_owner == null)
            {
                MessageBox.Show(_message, _title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                MessageBox.Show(_owner, _message, _title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }


        /// <summary>
        /// These overloads take their owner from the Win32Window property, so setting that property
        /// once makes every later box modal to it.
        /// </summary>
        public void ErrorMessageBox_OK(short _errorNumber, double _num1, double _num2)
        {
            //オーナーを取得してメッセージを表示する
            ErrorMessageBox_OK_Owner(Win32Window, _errorNumber, _num1, _num2);
        }

        public void ErrorMessageBox_OK(short _errorNumber, string _str1)
        {
            //オーナーを取得してメッセージを表示する
            ErrorMessageBox_OK_Owner(Win32Window, _errorNumber, _str1);
        }

        public void ErrorMessageBox_OK(short _errorNumber, int _num1)
        {
            //オーナーを取得してメッセージを表示する
            ErrorMessageBox_OK_Owner(Win32Window, _errorNumber, _num1);
        }

        /// <summary>
        /// Same lookup as the number overload of ErrorMessageBox_OK_Owner, with Win32Window as the
        /// owner.
        /// </summary>
        public void ErrorMessageBox_OK(short _errorNumber)
        {
            string mes, str, title;
            UInt16 number = Convert.ToUInt16((UInt16)_errorNumber + EPTH_ERR_PLCPGM_FIRST_ERROR_NORMAL);

            //エラー文字列取得
            str = "PPG Error";
            mes = EZH_LoadString(str, number);

            title = _MainTitle;

            //表示
            if (Win32Window == null)
            {
                MessageBox.Show(mes, title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                MessageBox.Show(Win32Window, mes, title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        public void ErrorMessageBox_OK(string _message)
        {
            string title = _MainTitle;

            //表示
            if (Win32Window == null)
            {
                MessageBox.Show(_message, title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                MessageBox.Show(Win32Window, _message, title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// The caller supplies the title, so _MainTitle is not used here.
        /// </summary>
        public void ErrorMessageBox_OK(string _message, string _title)
        {
            //表示
            if (Win32Window == null)
            {
                MessageBox.Show(_message, _title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                MessageBox.Show(Win32Window, _message, _title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        //空エラーメッセージ表示
        public void ErrorMessageBox_CannotEmpty(string _key, short _errorNumber)
        {
            //オーナーを取得してメッセージを表示する
            ErrorMessageBox_CannotEmpty_Owner(Win32Window, _key, _errorNumber);
        }

        //OK/Cancel メッセージボックス表示
        public DialogResult MessageBox_OKCancel_Owner(IWin32Window _owner
            , string _message, string _title)
        {
            // Returns the user's OK or Cancel choice.
            if (_owner == null)
            {
                return MessageBox.Show(_message, _title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            }
            else
            {
                return MessageBox.Show(_owner, _message, _title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            }
        }

        public DialogResult MessageBox_OKCancel_Owner(IWin32Window _owner
            , string _message)
        {
            DialogResult dr;
            string title = _MainTitle;
            if (_owner == null)
            {
                dr = MessageBox.Show(_message, title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            }
            else
            {
                dr = MessageBox.Show(_owner, _message, title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            }
            return dr;
        }

        public DialogResult MessageBox_OKCancel_Owner(IWin32Window _owner
            , string _section, short _errorNumber)
        {
            DialogResult dr;
            // The number is used as it is with the caller's section. Unlike the error boxes, no
            // 20899 base is added.
            string mes = EZH_LoadString(_section, (UInt16)_errorNumber);
            string title = _MainTitle;

            if (_owner == null)
            {
                dr = MessageBox.Show(mes, title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            }
            else
            {
                dr = MessageBox.Show(_owner, mes, title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            }
            return dr;
        }

        /// <summary>
        /// These OKCancel overloads never pass an owner, even when Win32Window is set.
        /// </summary>
        public DialogResult MessageBox_OKCancel(string _message, string _title)
        {
            return MessageBox.Show(_message, _title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }

        public DialogResult MessageBox_OKCancel(string _message)
        {
            string title = _MainTitle;
            return MessageBox.Show(_message, title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }

        public DialogResult MessageBox_OKCancel(string _section, short _errorNumber)
        {
            string mes = EZH_LoadString(_section, (UInt16)_errorNumber);
            string title = _MainTitle;
            return MessageBox.Show(mes, title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }

        //パスワード設定を呼び出す
        public void Call_ConfigurePassword()
        {
            // Posts the password command through WM_COMMAND with the command ID in wParam, and
            // waits until the main window has handled it.
            SendMessageW(mainHWND, WM_COMMAND,
                                new UIntPtr(EZ_SETPASSWORD), IntPtr.Zero);

            return;
        }

        //言語更新完了を通達する
        public void Send_ImportLanguageComplete()
        {
            // Each Send_ method sends its own message number with zero wParam and lParam. Nothing
            // is sent if mainHWND is zero.
            SendMessageW(mainHWND, EZ_PACKET_IMPORT_MSG_COMPLETE,
                                UIntPtr.Zero, IntPtr.Zero);

            return;
        }

        //テーブルからタグを削除する
        public void Send_TagDB_DeleteTag()
        {
            SendMessageW(mainHWND, MT_TAG_DELETE_MSG_EPTH,
                              UIntPtr.Zero, IntPtr.Zero);

            return;
        }
        //タグのデータ型変更を通達する
        public void Send_TagDB_DataTypeChange()
        {
            SendMessageW(mainHWND, MT_TAG_DATATYPE_CHANGE_MSG_EPTH,
                            UIntPtr.Zero, IntPtr.Zero);
            return;
        }

        //テーブルのタグ参照カウントをリセットする
        public void Send_ResetTagRef()
        {
            SendMessageW(mainHWND, EPT_RESET_TAG_REFERENCE_EPT,
                UIntPtr.Zero, IntPtr.Zero);
            return;
        }

        //パスワードリストを取得する　引数 _resultList = null時は取得できない
        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetPasswordGroupName(ref System.Collections.Generic.List<string> _resultList)
        {
            IntPtr ptr;
            int prjp;
            IntPtr strp;
            int pwdMAX = PASSWORD_ATTRIBUTE_MAX;

            bool res = false;

            //プロジェクト属性を取得
            if (tablePointer == IntPtr.Zero)
                return res;

            // A zero attribute block address also gives false, and the list is left untouched.
            prjp = Marshal.ReadInt32(tablePointer, TABLE_ATTRIBUTE_OFFSET);
            if (prjp == 0)
                return res;

            //グループ名を取得
            ptr = new IntPtr(prjp + PASSWORD_ATTRIBUTE_OFFSET);

            for (int i = 0; i < pwdMAX; i++)
            {
                // The first 32-bit field of each 16-byte entry points to the group name string.
                // A zero pointer adds null to the list, so the list always gains exactly 8 entries
                // and the indexes match the password slots.
                strp = new IntPtr(Marshal.ReadInt32(ptr));
                // Each name is inserted at position i, so names land before any items already in
                // the list. _resultList must not be null. PtrToStringUni reads UTF-16 characters
                // up to a terminating null.
                _resultList.Insert(i, strp == IntPtr.Zero ? null : Marshal.PtrToStringUni(strp));
                ptr = ptr + PASSWORD_ATTRIBUTE_SIZE;
            }

            res = true;

            return res;
        }

        //INIファイルから指定したデータを取得する
        static public String Call_GetPrivateProfileString(String _appName, String _keyName, String _defaultString, String _fileName, UInt32 _defaultBufferSize)
        {
            bool result = true;
            List<String> strings = new List<String>();
            // True only when the overload succeeds and at least one string comes back. Otherwise
            // the method returns an empty string.
            result = (Call_GetPrivateProfileString(_appName, _keyName, _defaultString, _fileName, _defaultBufferSize, ref strings) == result && strings.Count > 0) ? true : false;
            return result ? strings[0] : "";
        }

        //INIファイルからセクション文字列の配列を取得する
        [return: MarshalAs(UnmanagedType.U1)]
        static public bool GetInfFileSectionList(String _fileName, ref System.Collections.Generic.List<string> _resultList)
        {
            String target = "";
            // The section name, key and default are all empty. Only GetInfFileKeyList passes a
            // real section name, and both use a 4096 buffer.
            return Call_GetPrivateProfileString(target, target, target, _fileName, INIFILE_MAX_SIZE, ref _resultList);
        }

        //INIファイルからキー文字列の一覧の文字列配列を取得する
        [return: MarshalAs(UnmanagedType.U1)]
        static public bool GetInfFileKeyList(String _appName, String _fileName, ref System.Collections.Generic.List<string> _resultList)
        {
            String target = "";
            return Call_GetPrivateProfileString(_appName, target, target, _fileName, INIFILE_MAX_SIZE, ref _resultList);
        }

        //レジストリーキー取得
        public String GetAppRegistryKey()
        {
            // The base key ends in a space, so the version follows directly after it, and a
            // trailing backslash is added.
            return PLCPGM_REGISTRY_KEY + GetAppVersionString() + @"\";
        }

        //言語情報セットアップ情報を取得
        public void Get_SetupLanguageData(int index, ref String _Name, ref int _SystemLanguage, ref String _Font)
        {
            IntPtr param;

            // With no table, the method returns and the ref arguments keep their incoming values.
            if (tablePointer == IntPtr.Zero)
                return;

            // Entry layout: name string at +0, system language byte at +4, font string at +8.
            // index is not checked. Index 0 reads attr + 252.
            param = new IntPtr(Marshal.ReadInt32(tablePointer, TABLE_ATTRIBUTE_OFFSET) +
                LANGUAGE_ATTRIBUTE_OFFSET + LANGUAGE_ATTRIBUTE_SIZE * index);

            _Name = ToManagedString(param);
            _SystemLanguage = Marshal.ReadByte(param, 4);
            _Font = ToManagedString(param + 8);
            return;
        }
        //言語情報セットアップ情報を取得2
        public void Get_SetupLanguageData2(int index, ref String _Name, ref int _SystemLanguage, ref String _Font, ref int _ErrorTextSize, ref int _AlarmTextSize)
        {
            IntPtr param;

            if (tablePointer == IntPtr.Zero)
                return;

            param = new IntPtr(Marshal.ReadInt32(tablePointer, TABLE_ATTRIBUTE_OFFSET) +
                LANGUAGE_ATTRIBUTE_OFFSET + LANGUAGE_ATTRIBUTE_SIZE * index);

            _Name = ToManagedString(param);
            _SystemLanguage = Marshal.ReadByte(param, 4);
            _Font = ToManagedString(param + 8);
            // Adds two 16-bit sizes, the error text size at +14 and the alarm text size at +16, to
            // the fields read by Get_SetupLanguageData.
            _ErrorTextSize = Marshal.ReadInt16(param, 14);
            _AlarmTextSize = Marshal.ReadInt16(param, 16);
            return;
        }

        //ObjectIDを指定して取得
        public uint GetObjectID(int screenNumber, int objectIndex)
        {
            uint objectID = 0;
            ushort param = (ushort)objectIndex;
            // objectIndex goes in the high 16 bits and screenNumber in the low 16 bits, each
            // truncated to 16 bits. Screen 3 with index 5 gives 0x00050003.
            objectID = ((uint)param << 16);
            objectID |= (ushort)screenNumber;
            return objectID;
        }
        /// <summary>
        /// コントロール名・プロパティIDから文字数制限を返す
        /// </summary>
        /// <param name="controlName"></param>
        /// <param name="dispID"></param>
        /// <returns></returns>
        int GetLanguageLength(string controlName, short dispID)
        {
            //EditのEncoding時の最大文字数[Byte]
            int maxLength = CLR_STRING_MAX_SIZE_ALIGNED; //40

            //dispIDで判別
            switch ((ushort)dispID)
            {
                // dispID is cast to ushort, so negative shorts match the 0xE... cases. Any
                // unlisted ID keeps the default of 40.
                case 0x625A:
                case 0x62FB:
                case 0x6302:
                case 0x6701:
                case 0xE29E:
                case 0xE2A3:
                case 0xE2A8:
                    maxLength = CLR_STRING_MAX_SIZE_ALIGNED; //40
                    break;

                case 0x62EF:
                case 0x62F0:
                case 0x62F2:
                case 0x62F4:
                case 0x66EE:
                case 0x66EF:
                    maxLength = CLR_STRING_MAX_SIZE_UNALIGNED; //10
                    break;

                // Gives 500 only when the control name equals "StaticText", ignoring case. Any
                // other control gets 40.
                case 0x628B:
                    //StaticTextのみ500
                    maxLength = (string.Compare(controlName, "StaticText", true) == 0) ?
                        STATIC_TEXT_LENGTH : CLR_STRING_MAX_SIZE_ALIGNED;
                    break;

                case 0x6290:
                case 0x6295:
                    //TriggeredTextのみ500
                    maxLength = (string.Compare(controlName, "TriggeredText", true) == 0) ?
                        STATIC_TEXT_LENGTH : CLR_STRING_MAX_SIZE_ALIGNED;
                    break;

                // The 16 and 200 limits apply to these IDs whatever the control name.
                case 0xE69B:
                    maxLength = CLR_BUTTON_ON_LABEL_MAX_SIZE; //16
                    break;

                case 0xE70A:
                    maxLength = PUSH_BUTTON_ON_LABEL_MAX_SIZE; //200
                    break;

                default:
                    break;
            }

            return maxLength;
        }

        /// <summary>
        /// コントロール名・プロパティIDから文字数制限チェックを行う
        /// </summary>
        /// <param name="controlName"></param>
        /// <param name="dispID"></param>
        /// <param name="langValue"></param>
        /// <param name="errorLanguage"></param>
        /// <returns>範囲内なら真</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool CheckObjectLanguageNum(string controlName, short dispID, ref ImportLang_Value langValue, ref int errorLanguage
                                           , CheckEmbeddedTextLengthDelegate deleCheckEmbLength)
        {
            //チェック対象の文字数を取得
            int maxLength = GetLanguageLength(controlName, dispID);

            //組み込み文字のプロパティか判定
            bool boolEmbedded;
            // Embedded properties are measured by the caller's delegate, which therefore must not
            // be null for them. Other properties compare the string Length in UTF-16 characters.
            boolEmbedded = ImportLang_Object.IsEmbeddedProperty(controlName, dispID);

            // Checks languages 1 to 9 and never index 0, so values needs at least 10 elements.
            for (int i = 1; i <= MAX_LANGUAGE; ++i) //9
            {
                if (boolEmbedded == true)
                {//外部から長さ判定を指定できるように
                    if (deleCheckEmbLength(langValue.values[i], maxLength) == false)
                    {
                        // Reports the first language that fails and stops checking at once.
                        errorLanguage = i;
                        return false;
                    }
                }
                else
                {
                    // Each checked entry must be non-null, or Length throws.
                    if (langValue.values[i].Length > maxLength) //文字数エラー処理
                    {
                        errorLanguage = i;
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 文字列がダブルバイト文字を含んでいるか判定する
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        static public bool IsDoubleByteString(string target)
        {
            // The Shift_JIS byte count equals the character count only when every character
            // encodes to one byte. "ABC" gives false, and a single two-byte kanji makes it true.
            if (sjisEnc.GetByteCount(target) == target.Length)
                return false;
            else
                return true;
        }

        //フォントを表示する
        [return: MarshalAs(UnmanagedType.U1)]
        public bool ShowBitmapTextFontDialog(ref System.String _fontName, ref System.Int32 _Size, ref int _Bold, ref int _Italic
            , ref int _Underline, ref int _StrikeOut, ref System.Byte _Charset, ref int _Color)
        {
            // Passes IntPtr.Zero as the final argument of the full overload.
            return ShowBitmapTextFontDialog(ref _fontName, ref _Size, ref _Bold, ref _Italic,
                ref _Underline, ref _StrikeOut, ref _Charset, ref _Color, System.IntPtr.Zero);
        }

        //画面ビットマップを取得する
        public System.Drawing.Bitmap EZH_GetScreenBitmap()
        {
            // Forwards -1 to the overload that takes a number.
            return EZH_GetScreenBitmap(-1);
        }

        //ハンドルを読み込む
        protected void LoadHandler()
        {
            // Repeats the constructor's loading sequence, so handles can be loaded again after
            // ReleaseHandler.
            string path = System.Environment.GetCommandLineArgs()[0];

            //実行ファイルとダイアログのハンドルを取得
            LoadHandle_EZAPP_Handler(path);
            LoadHandle_DlgShow(System.IO.Path.GetDirectoryName(path));
            LoadHandle_DlgShow_Owner(System.IO.Path.GetDirectoryName(path));
        }

        //ハンドルを解放する
        protected void ReleaseHandler()
        {
            //実行中のアプリケーションの参照を破棄する
            if (exefileHandle != IntPtr.Zero)
                FreeLibrary(exefileHandle);
            // Zeroing the handle after the free keeps a second release, from Dispose and then the
            // finalizer, from freeing it again.
            exefileHandle = IntPtr.Zero;

            //ダイアログ用DLLの参照を破棄する
            if (dialogDllHandle != IntPtr.Zero)
                FreeLibrary(dialogDllHandle);
            dialogDllHandle = IntPtr.Zero;
        }

        //変更フラグをセット
        protected void EZH_SetModifiedFlag(int nType, [MarshalAs(UnmanagedType.U1)] bool bModified)
        {
            IntPtr ancestor;
            if (mainHWND != IntPtr.Zero)
            {
                // Sends to the root owner of mainHWND with wParam = nType and lParam = 1 or 0.
                // Nothing is sent if either handle is zero.
                if ((ancestor = GetAncestor(mainHWND, GA_ROOTOWNER)) != IntPtr.Zero)
                {
                    SendMessageW(ancestor, 2526,  //変更フラグMSG番号
                                new UIntPtr((uint)nType), new IntPtr(bModified ? 1 : 0));
                }
            }
            return;
        }

        protected void EZH_SetModifiedFlagEx(int nID, int nType, [MarshalAs(UnmanagedType.U1)] bool bModified)
        {
            IntPtr ancestor;
            if (mainHWND != IntPtr.Zero)
            {
                if ((ancestor = GetAncestor(mainHWND, GA_ROOTOWNER)) != IntPtr.Zero)
                {
                    SendMessageW(ancestor, 2529,  //変更フラグMSG番号ex
                                new UIntPtr(((uint)(ushort)nID << 16) | (ushort)nType), new IntPtr(bModified ? 1 : 0));
                }
            }
            return;
        }
    }
}
