/*
 * Defines a static text object as an Advanced switch plus a prebuilt object-text group attached to
 * the root, followed by the base definitions. The Advanced value controls three sets of rows: the
 * object text's blink rows, the Description row and the Visibility row. SetControlVisible_Advanced
 * re-applies all three once all selected objects have loaded, and again on every Advanced change.
 * The text group is given this definition through SetObjectTextVisibleExec, and
 * SetObjectTextVisible_OnObject shows its blink rows only in Advanced mode.
 */
using System;
using System.Windows.Forms;

using PPGLIB_Managed;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    public class ObjDefine_StaticText : ObjDefine
    {
        #region Member
        protected PropertyElement_Bool advancedElement;

        /// <summary>
        /// Object text group with a 500-character text limit. It is null until LoadDefine_Object
        /// runs.
        /// </summary>
        protected PropertyElementGroup_ObjectText objectTextGroup;
        #endregion Member

        #region Constructor & Destructor
        public ObjDefine_StaticText(ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
            // 보안 설정 특성 : 비밀번호 설정 item 을 사용하지 않음
            this.IsUsePassword = false;
        }

        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion Constructor & Destructor

        #region Control Name
        /// <summary>
        /// Formatted 컨트롤이름을 반환합니다.
        /// </summary>
        public override string ControlName_Formatted
        {
            get
            {
                return "Static Text";
            }
        }
        #endregion Control Name

        #region Define
        protected override void LoadDefine_Object()
        {
            advancedElement = new PropertyElement_Bool() { Text = "Advanced", IsMultiEdit_SingleTypeOnly = true };
            // Stored under OBJPROPID_ADVANCED_MODE in the misc group, as in Bitmap Text.
            this.AddDefine(miscElement, advancedElement, "Advanced", (int)OBJPROPID.OBJPROPID_ADVANCED_MODE, 0);

            objectTextGroup = new PropertyElementGroup_ObjectText();
            // The limit is set before InitElementGroup and Define so it is in place when the group
            // builds its rows.
            objectTextGroup.Text_MaxLength = 500;
            objectTextGroup.InitElementGroup(this._manageLIB);
            objectTextGroup.Define();
            // The group gets the library and defines its own rows before it is attached to the
            // root.
            this.AddDefineGroup(this.RootElement, objectTextGroup);

            base.LoadDefine_Object();

            // Hooked only after the base definitions have been built.
            advancedElement.OnElementValueChanged += new EventHandler(advancedElement_OnElementValueChanged);
        }

        /// <summary>
        /// Load Complete 시
        /// </summary>
        protected override void OnLoadComplete_AllSelectedObjects()
        {
            // Base
            base.OnLoadComplete_AllSelectedObjects();

            // Runs after the base load, so Advanced reflects the loaded objects.
            SetControlVisible_Advanced();
        }

        private void advancedElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetControlVisible_Advanced();
        }

        /// <summary>
        /// Blink rows, Description and Visibility all follow the Advanced flag, and they are
        /// applied in this order.
        /// </summary>
        protected void SetControlVisible_Advanced()
        {
            SetObjectTextVisible();

            SetDescriptionVisible();

            SetVisibilityVisible();
        }

        protected override void SetObjectTextVisible()
        {
            // Null before LoadDefine_Object has run; in that case there is nothing to show.
            if (objectTextGroup != null)
            {
                this.objectTextGroup.SetObjectTextVisibleExec(this);
            }
        }

        /// <summary>
        /// 대상 객체의 ObjectText 를 보여줍니다.
        /// </summary>
        /// <param name="target"></param>
        public override void SetObjectTextVisible_OnObject(PropertyElementGroup_ObjectText target)
        {
            // Null Referece Exception
            if (advancedElement != null)
            {
                // Blink rows are shown only when Advanced is on. If advancedElement is still null,
                // the target is left unchanged.
                bool advanced = advancedElement.GetValue(this);

                target.SetBlinkVisible(advanced);
            }
        }
        #endregion Define

        #region Define - Show State
        /// <summary>
        /// Description의 Visible 여부를 얻어 옵니다.
        /// </summary>
        /// <returns></returns>
        protected override bool IsDescriptionVisible()
        {
            if (advancedElement != null)
            {
                return advancedElement.GetValue(this);
            }

            return base.IsDescriptionVisible();
        }

        /// <summary>
        /// Visibility의 Visible 여부를 얻어 옵니다.
        /// </summary>
        /// <returns></returns>
        protected override bool IsVisibilityVisible()
        {
            // There is no null fallback here, so LoadDefine_Object must already have created
            // advancedElement.
            bool advanced = advancedElement.GetValue(this);

            return advanced;
        }
        #endregion Define - Show State
    }
}
