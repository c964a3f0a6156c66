/*
 * Object definitions whose property list ends with the Object Text group: LoadDefine_Object runs
 * the base definitions and then LoadDefine_Text, which creates the
 * PropertyElementGroup_ObjectText, gives it the library, defines it and attaches it under
 * RootElement. After all selected objects have loaded, the group's visibility is applied through
 * SetObjectTextVisibleExec with this definition passed in. The four subclasses change nothing but
 * the display name returned by ControlName_Formatted.
 */
using System;

using PPGLIB_Managed;

namespace Manage_PropertyList
{
    /// <summary>
    /// 文字部分 (Object Text) を持つオブジェクトの定義。
    /// 派生クラスの項目の後に LoadDefine_Text で文字関係の項目を追加する。
    /// </summary>
    public class ObjDefine_ObjectText : ObjDefine
    {
        /// <summary>
        /// Null until LoadDefine_Text runs; SetObjectTextVisible checks for that.
        /// </summary>
        protected PropertyElementGroup_ObjectText objectTextGroup;

        public ObjDefine_ObjectText(ManagedLibrary library, PPGLIB_CLI.ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
        }

        /// <summary>
        /// Only the base disposal runs; the text group is not released here.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }

        protected override void LoadDefine_Object()
        {
            base.LoadDefine_Object();

            LoadDefine_Text();
        }

        /// <summary>
        /// 文字関係の項目を定義します。
        /// </summary>
        protected void LoadDefine_Text()
        {
            objectTextGroup = new PropertyElementGroup_ObjectText();
            // The library is handed over before Define, and the group is attached only after it
            // has defined its elements.
            objectTextGroup.InitElementGroup(this._manageLIB);
            objectTextGroup.Define();
            this.AddDefineGroup(this.RootElement, objectTextGroup);
        }

        protected override void OnLoadComplete_AllSelectedObjects()
        {
            // Base completion runs first, so the visibility is applied on top of the loaded
            // values.
            base.OnLoadComplete_AllSelectedObjects();

            SetObjectTextVisible();
        }

        protected override void SetObjectTextVisible()
        {
            // The null check covers a call made before LoadDefine_Text has created the group.
            if (objectTextGroup != null)
            {
                objectTextGroup.SetObjectTextVisibleExec(this);
            }
        }
    }

    /// <summary>
    /// Inc/Dec Hour (時刻の増減ボタン)
    /// </summary>
    public class ObjDefine_IncDecHour : ObjDefine_ObjectText
    {
        public ObjDefine_IncDecHour(ManagedLibrary library, PPGLIB_CLI.ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
        }

        public override string ControlName_Formatted
        {
            // A fixed name, the same for every object of this type.
            get { return "Inc/Dec Hour"; }
        }
    }

    /// <summary>
    /// Active Screen Saver (スクリーンセーバー起動ボタン)
    /// </summary>
    public class ObjDefine_ActiveScreenSaver : ObjDefine_ObjectText
    {
        public ObjDefine_ActiveScreenSaver(ManagedLibrary library, PPGLIB_CLI.ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
        }

        public override string ControlName_Formatted
        {
            get { return "Active Screen Saver"; }
        }
    }

    /// <summary>
    /// Adjust Display (画面調整ボタン、コントロール名 AdjustContrast)
    /// </summary>
    public class ObjDefine_AdjustDisplay : ObjDefine_ObjectText
    {
        public ObjDefine_AdjustDisplay(ManagedLibrary library, PPGLIB_CLI.ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
        }

        public override string ControlName_Formatted
        {
            get { return "Adjust Display"; }
        }
    }

    /// <summary>
    /// Set Language (言語切替ボタン)
    /// </summary>
    public class ObjDefine_SetLanguage : ObjDefine_ObjectText
    {
        public ObjDefine_SetLanguage(ManagedLibrary library, PPGLIB_CLI.ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
        }

        public override string ControlName_Formatted
        {
            get { return "Set Language"; }
        }
    }
}
