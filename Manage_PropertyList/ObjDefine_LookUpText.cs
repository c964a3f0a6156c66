/*
 * Defines a lookup text object by adding a numeric tag and a full alignment selector to the
 * general group, then running the label definitions. The tag accepts monitoring or control I/O and
 * is stored under OBJPROPID_MATH_TAG. The alignment, captioned "Align Message", is stored under
 * OBJPROPID_DESC_RECT.
 */
using System.Linq;
using System.Windows.Forms;

using PPGLIB_Managed;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    public class ObjDefine_LookUpText : ObjDefine_Label
    {
        #region Constructor & Destructor
        public ObjDefine_LookUpText(ManagedLibrary library, ObjectInfoCLI objInfo)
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
                return "Lookup Text";
            }
        }
        #endregion Control Name

        #region Define
        /// <summary>
        /// 객체의 속성을 정의 합니다.
        /// </summary>
        protected override void LoadDefine_Object()
        {
            // tag name
            PropertyElement_Tag tagName = new PropertyElement_Tag((int)TagGroup.TAGGROUP_NUMERICAL
                                                                , (int)TagIOType.TAGIOTYPE_MONITORING | (int)TagIOType.TAGIOTYPE_CONTROL);
            // Only numerical tags can be picked here, unlike the string or bit tags of the other
            // text objects.
            this.AddDefine(generalElement, tagName, "Tag Name", (int)OBJPROPID.OBJPROPID_MATH_TAG, 0);

            PropertyElement_Alignment alignElement = new PropertyElement_Alignment() { Mode = UIAlignment_Selector.AlignmentMode.Full };
            this.AddDefine(generalElement, alignElement, "Align Message", (int)OBJPROPID.OBJPROPID_DESC_RECT, 0);

            // Runs after the two rows above have been added.
            base.LoadDefine_Object();
        }
        #endregion Define
    }
}
