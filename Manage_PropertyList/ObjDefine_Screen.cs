/*
 * Property definition for the current screen, built from the library's current screen info: a
 * read-only mode entry, the screen name, and a General group holding the screen number as text.
 * Value changes of the top-level elements are forwarded as OnScreenPropChanged so the owner can
 * react to screen edits.
 */
using System;

using PPGLIB_Managed;

namespace Manage_PropertyList
{
    /// <summary>
    /// オブジェクトを選択していないときの、現在の画面のプロパティ定義。
    /// </summary>
    public class ObjDefine_Screen : ObjDefine
    {
        /// <summary>
        /// 画面のプロパティが変更されたときに発生します。
        /// </summary>
        public event EventHandler OnScreenPropChanged;

        public ObjDefine_Screen(ManagedLibrary library)
            : base(library, library.GetCurrentScreenInfo())
        {
        }

        public override string ControlName_Formatted
        {
            get { return "Screen"; }
        }

        protected override string GetName()
        {
            return GetScreenName();
        }

        /// <summary>
        /// 編集モード、画面名、画面番号
        /// </summary>
        protected override void LoadDefine()
        {
            // Cleared first so a repeated LoadDefine does not stack groups.
            elementGroupList.Clear();

            LoadDefine_ReadOnlyMode();

            AddDefine(RootElement, new PropertyElement_ScreenName(), "", 0, 0, false);

            generalElement = new PropertyElement();
            AddDefine(RootElement, generalElement, "General");

            // With no object info the number shows as 0.
            PropertyElement screenNumberElement = new PropertyElement() { Text = (_ObjInfo != null ? _ObjInfo.ScreenNumber : 0).ToString() };
            AddDefine(generalElement, screenNumberElement, "Screen Number", 0, 0, false);

            // Only direct children of RootElement are hooked; elements nested under General, such
            // as Screen Number, are not subscribed here.
            foreach (PropertyElement element in RootElement.Children)
            {
                element.OnElementValueChanged += new EventHandler(element_OnElementValueChanged);
            }
        }

        private void element_OnElementValueChanged(object sender, EventArgs e)
        {
            if (OnScreenPropChanged != null)
            {
                OnScreenPropChanged(this, e);
            }
        }
    }
}
