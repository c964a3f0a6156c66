/*
 * Gives callers flat views of the current project's screens, objects and object properties. Screen
 * lists come from the project's screens plus the editor's system keypads. Object lists describe
 * each top-level object of the displayed screen followed by its group children, addressed by
 * nIndex1 and nIndex2, and EZH_SelObjChange selects by the same pair. The Direct property
 * accessors find the object that owns a property pointer and throw EZH_Exception when there is
 * none; each Direct setter marks the project modified. The language list is rebuilt on every read
 * of ArrayLangInfo and kept in _arrayLangInfo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Editor;
using PPGLIB_CLI;

namespace PPGLIB_Managed
{
    //画面・オブジェクト・プロパティ
    public partial class ManagedLibrary
    {
        /// <summary>
        /// Holds the last list built by GetLanguage; each call replaces it rather than appending to
        /// it.
        /// </summary>
        private List<LANGINFO> _arrayLangInfo = new List<LANGINFO>();

        #region screen

        //画面リストを作成する (withKeypads: キーパッドも含める, withScreens: ユーザー画面を含める)
        public void GetScreenList(ref Dictionary<int, SCREENINFO> screenInfoList, bool withKeypads, bool withScreens)
        {
            // The caller's dictionary is emptied first, so it holds only this call's entries.
            screenInfoList.Clear();
            foreach (Screen screen in EditorApp.Current.Screens)
            {
                SCREENINFO info = new SCREENINFO(screen.Number, screen.Name);
                // A screen that is neither a user screen nor a user keypad is never listed,
                // whatever the flags.
                if ((info.IsUserScreen && withScreens) || (info.IsUserKeypad && withKeypads))
                {
                    screenInfoList.Add(screen.Number, info);
                }
            }
            if (withKeypads)
            {
                // System keypads are added after the screens; Dictionary.Add throws
                // ArgumentException if a keypad number is already in the list.
                foreach (KeyValuePair<int, string> keypad in EditorApp.SystemKeypads)
                {
                    screenInfoList.Add(keypad.Key, new SCREENINFO(keypad.Key, keypad.Value));
                }
            }
        }

        public string EZH_GetScreenNameEx(int screenNumber)
        {
            Screen screen = EditorApp.Current.FindScreen(screenNumber);
            // An unknown number gives an empty string, not null.
            return screen != null ? screen.Name : "";
        }

        /// <summary>
        /// keypad is passed by ref but only read.
        /// </summary>
        public string EZH_GetSystemKeypadScreenName(ref int keypad)
        {
            string name;
            return EditorApp.SystemKeypads.TryGetValue(keypad, out name) ? name : "";
        }

        public void EZH_GetBackgroundScreenName(int screenNumber, ref int backgroundScreenNumber)
        {
            Screen screen = EditorApp.Current.FindScreen(screenNumber);
            // A missing screen reports background 0.
            backgroundScreenNumber = screen != null ? screen.Background : 0;
        }

        public void EZH_ChangeScreen(int screenNumber)
        {
            EditorApp.ChangeScreen(screenNumber);
        }

        #endregion

        #region object

        public List<ObjectInfoCLI> GetSelectedObjectsInfo()
        {
            // Keeps the order of GetCurrentScreenObjectsInfo and matches on ID, testing each entry
            // against the whole selection.
            return GetCurrentScreenObjectsInfo().Where(info => EditorApp.Selection.Any(obj => obj.ID == info.nID)).ToList();
        }

        //現在の画面のオブジェクト (グループのメンバーは nIndex2 が 0 から、それ以外は -1)
        public List<ObjectInfoCLI> GetCurrentScreenObjectsInfo()
        {
            List<ObjectInfoCLI> list = new List<ObjectInfoCLI>();
            Screen screen = EditorApp.Screen;
            if (screen == null)
                return list;
            // For example object A with children X and Y, then object B, gives A(0,-1), X(0,0),
            // Y(0,1), B(1,-1).
            for (int i = 0; i < screen.Objects.Count; i++)
            {
                list.Add(MakeObjectInfo(screen, screen.Objects[i], i, -1));
                for (int j = 0; j < screen.Objects[i].Children.Count; j++)
                {
                    list.Add(MakeObjectInfo(screen, screen.Objects[i].Children[j], i, j));
                }
            }
            return list;
        }

        //現在の画面 (画面のプロパティシート用。ControlName は "Screen")
        public ObjectInfoCLI GetCurrentScreenInfo()
        {
            Screen screen = EditorApp.Screen;
            if (screen == null)
                return null;
            // The screen's own property object is described with both indexes -1.
            ObjectInfoCLI info = MakeObjectInfo(screen, screen.Properties, -1, -1);
            info.IsGroupInner = false;
            return info;
        }

        private static ObjectInfoCLI MakeObjectInfo(Screen screen, ScreenObject obj, int index1, int index2)
        {
            // Type is always 1, and IsGroupInner is true only for group children, whose index2 is
            // 0 or more.
            return new ObjectInfoCLI
            {
                Type = 1,
                ObjProperty = obj.ObjProperty,
                ObjInfo = obj.ObjInfo,
                Left = obj.Rect.Left,
                Top = obj.Rect.Top,
                Width = obj.Rect.Width,
                Height = obj.Rect.Height,
                nID = obj.ID,
                nIndex1 = index1,
                nIndex2 = index2,
                ControlName = obj.ControlName,
                ScreenName = screen.Name,
                ScreenNumber = screen.Number,
                IsGroupInner = index2 >= 0,
            };
        }

        //エディタでオブジェクトを選択する (-1: 画面)
        public void EZH_SelObjChange(int nIndex1, int nIndex2)
        {
            Screen screen = EditorApp.Screen;
            List<ScreenObject> selection = new List<ScreenObject>();
            // A negative or out-of-range nIndex1 leaves the list empty, so Select clears the
            // selection; an out-of-range nIndex2 selects the parent instead.
            if (screen != null && nIndex1 >= 0 && nIndex1 < screen.Objects.Count)
            {
                ScreenObject obj = screen.Objects[nIndex1];
                selection.Add(nIndex2 >= 0 && nIndex2 < obj.Children.Count ? obj.Children[nIndex2] : obj);
            }
            EditorApp.Select(selection);
        }

        //オブジェクト名が使えるか (現在のオブジェクト: SetID)
        public bool CheckObjectNameEx(string name, int nIndex1, int nIndex2)
        {
            // The indexes are not used; the check runs against the nID field.
            return EditorApp.CheckObjectName(nID, name, Win32Window);
        }

        //オブジェクトの種類(EA<ControlName>.dll)が持つプロパティ番号
        public List<ushort> GetAllDispIDFromObject(string path)
        {
            string name = Path.GetFileNameWithoutExtension(path);
            // For example "C:\x\EAButton.dll" gives "Button"; a file name without the "EA" prefix
            // is used whole.
            string controlName = name.StartsWith("EA") ? name.Substring(2) : name;
            // Property keys carry the dispID above bit 32, and the ushort cast keeps its low 16
            // bits. Only kinds with an instance on some screen contribute; otherwise the list is
            // empty. The ids come out distinct and ascending.
            return EditorApp.Current.Screens.SelectMany(s => s.AllObjects()).Where(o => o.ControlName == controlName)
                .SelectMany(o => o.Props.Keys).Select(key => (ushort)(key >> 32)).Distinct().OrderBy(id => id).ToList();
        }

        #endregion

        #region property

        private static ScreenObject PropertyOwner(IntPtr objProperty)
        {
            // An unknown pointer throws, so every Direct getter and setter fails instead of
            // returning a default.
            ScreenObject obj = EditorApp.Current.FindByProperty(objProperty);
            if (obj == null)
                throw new EZH_Exception();
            return obj;
        }

        private static void PropertySet(ScreenObject obj, ushort dispID, int index, IConvertible value)
        {
            obj.SetValue(dispID, index, value);
            // The project is marked modified on every set, even when the value does not change.
            EditorApp.SetModified(0, true, false);
        }

        public bool EZH_Direct_GetPropBool(ushort dispID, byte type, IntPtr objProperty)
        {
            // The type argument is ignored by every Direct accessor, and the non-array forms use
            // index 0.
            return PropertyOwner(objProperty).GetBool(dispID, 0);
        }

        public bool EZH_Direct_GetPropBoolArray(ushort dispID, int index, byte type, IntPtr objProperty)
        {
            return PropertyOwner(objProperty).GetBool(dispID, index);
        }

        public int EZH_Direct_GetPropLong(ushort dispID, byte type, IntPtr objProperty)
        {
            return PropertyOwner(objProperty).GetLong(dispID, 0);
        }

        public int EZH_Direct_GetPropLongArray(ushort dispID, int index, byte type, IntPtr objProperty)
        {
            return PropertyOwner(objProperty).GetLong(dispID, index);
        }

        public double EZH_Direct_GetPropDouble(ushort dispID, byte type, IntPtr objProperty)
        {
            return PropertyOwner(objProperty).GetDouble(dispID, 0);
        }

        public double EZH_Direct_GetPropDoubleArray(ushort dispID, int index, byte type, IntPtr objProperty)
        {
            return PropertyOwner(objProperty).GetDouble(dispID, index);
        }

        public string EZH_Direct_GetPropString(ushort dispID, byte type, IntPtr objProperty)
        {
            return PropertyOwner(objProperty).GetString(dispID, 0);
        }

        public string EZH_Direct_GetPropStringArray(ushort dispID, int index, byte type, IntPtr objProperty)
        {
            return PropertyOwner(objProperty).GetString(dispID, index);
        }

        public void EZH_Direct_SetPropBool(ushort dispID, bool value, byte type, IntPtr objProperty)
        {
            PropertySet(PropertyOwner(objProperty), dispID, 0, value);
        }

        public void EZH_Direct_SetPropBoolArray(ushort dispID, int index, bool value, byte type, IntPtr objProperty)
        {
            PropertySet(PropertyOwner(objProperty), dispID, index, value);
        }

        public void EZH_Direct_SetPropLong(ushort dispID, int value, byte type, IntPtr objProperty)
        {
            PropertySet(PropertyOwner(objProperty), dispID, 0, value);
        }

        public void EZH_Direct_SetPropLongArray(ushort dispID, int index, int value, byte type, IntPtr objProperty)
        {
            PropertySet(PropertyOwner(objProperty), dispID, index, value);
        }

        public void EZH_Direct_SetPropDouble(ushort dispID, double value, byte type, IntPtr objProperty)
        {
            PropertySet(PropertyOwner(objProperty), dispID, 0, value);
        }

        public void EZH_Direct_SetPropDoubleArray(ushort dispID, int index, double value, byte type, IntPtr objProperty)
        {
            PropertySet(PropertyOwner(objProperty), dispID, index, value);
        }

        public void EZH_Direct_SetPropString(ushort dispID, string value, byte type, IntPtr objProperty)
        {
            PropertySet(PropertyOwner(objProperty), dispID, 0, value);
        }

        public void EZH_Direct_SetPropStringArray(ushort dispID, int index, string value, byte type, IntPtr objProperty)
        {
            PropertySet(PropertyOwner(objProperty), dispID, index, value);
        }

        //現在のオブジェクト (SetID) のプロパティ
        public int EZH_GetPropLong(int dispID)
        {
            ScreenObject obj = EditorApp.Current.FindByID(nID);
            // When nID matches no object, the same dispID is read from the project settings.
            return obj != null ? obj.GetLong((ushort)dispID, 0) : EditorApp.Current.Settings.GetLong((ushort)dispID, 0);
        }

        #endregion

        #region language

        //言語情報を更新する
        public void GetLanguage()
        {
            // One LANGINFO is built for each project language, in project order.
            _arrayLangInfo = EditorApp.Current.Languages.Select(language => new LANGINFO(language.Name)).ToList();
        }

        //プロジェクトの言語 (インデックスが言語番号)
        public List<LANGINFO> ArrayLangInfo
        {
            get
            {
                // Each read rebuilds the list, so it always reflects the current project.
                GetLanguage();
                return _arrayLangInfo;
            }
        }

        //言語のフォント
        public FONTINFO GetLanguageFontInfo(int language, int size)
        {
            string name = "", font = "";
            int systemLanguage = 0;
            // Only the font name is kept; the language name and system language are discarded, and
            // the size comes from the caller.
            Get_SetupLanguageData(language, ref name, ref systemLanguage, ref font);
            return new FONTINFO { Name = font, Size = size };
        }

        #endregion
    }
}
