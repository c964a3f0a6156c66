using System;
using System.Windows.Forms;
using PPGLIB_Managed;

namespace Manage_EventManager
{
    /// <summary>
    /// Base of the panels that edit one kind of event action (UIEventAction_ScreenCapture, ...).
    /// The Event Manager dialog shows the panel of the chosen kind and drives it: LoadProperty
    /// (an action, or the defaults of a new one), VerifyProperty before it saves, SaveProperty
    /// for the edited action, SetErrorControlFocus to point at a wrong value. IsLoadProperty is
    /// set once the panel has been loaded; IsModify records a change the user makes after that
    /// (changes a panel reports while it loads are not counted).
    /// </summary>
    public class UIEventAction : UserControl
    {
        protected ManagedLibrary _manageLIB = null;

        private bool _isModify = false;

        public UIEventAction()
        {
        }

        //LoadProperty で値を設定した
        public bool IsLoadProperty { get; set; }

        //LoadProperty の後で値が変更された
        public bool IsModify
        {
            get { return _isModify; }
            set
            {
                if (IsLoadProperty || !value)
                    _isModify = value;
            }
        }

        //アクションの値をコントロールに設定する
        public virtual void LoadProperty(ManagedLibrary library, EventActionInfo actionInfo)
        {
            this._manageLIB = library;
            IsLoadProperty = true;
        }

        //新しいアクションの初期値をコントロールに設定する
        public virtual void LoadProperty(ManagedLibrary library)
        {
            this._manageLIB = library;
            IsLoadProperty = true;
        }

        //値チェック (false: エラーを表示した)
        public virtual bool VerifyProperty()
        {
            return true;
        }

        //コントロールの値のアクション
        public virtual EventActionInfo SaveProperty()
        {
            return null;
        }

        //エラーの時、パネルを前に出す
        public virtual void SetErrorControlFocus()
        {
            this.BringToFront();
        }
    }
}
