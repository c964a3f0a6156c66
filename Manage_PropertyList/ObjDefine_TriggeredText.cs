/*
 * Defines triggered text as on/off text driven by a bit indicator tag that accepts monitoring or
 * control I/O. The tag is stored under OBJPROPID_IND_TAG, with OBJPROPID_FNKEY_TAG as its search
 * id. After the base definitions run, it raises the inherited on and off text limits to 500.
 */
using System.Windows.Forms;

using PPGLIB_Managed;

using PPGLIB_CLI;

namespace Manage_PropertyList
{
    public class ObjDefine_TriggeredText : ObjDefine_OnOffText
    {
        #region Constructor & Destructor
        public ObjDefine_TriggeredText(ManagedLibrary library, ObjectInfoCLI objInfo)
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
                return "Triggered Text";
            }
        }
        #endregion Control Name

        #region Define
        /// <summary>
        /// 객체의 속성을 정의 합니다.
        /// </summary>
        protected override void LoadDefine_Object()
        {
            // indicator tag
            PropertyElement_Tag indicatorTag = new PropertyElement_Tag((int)TagGroup.TAGGROUP_BIT
                                                                 , (int)TagIOType.TAGIOTYPE_MONITORING | (int)TagIOType.TAGIOTYPE_CONTROL)
            {
                IsPointup_Name = true,
                SearchDispID   = (int)OBJPROPID.OBJPROPID_FNKEY_TAG
            };
            // The same tag settings as Indicator Light, but stored under OBJPROPID_IND_TAG instead
            // of OBJPROPID_MATH_TAG.
            this.AddDefine(generalElement, indicatorTag, "Indicator Tag", (int)OBJPROPID.OBJPROPID_IND_TAG, 0);

            // The length limits are set after this call, so they apply to the inherited on/off
            // text elements as they stand once the base definitions have run.
            base.LoadDefine_Object();

            // Text 길이 "500" 설정
            offTextElement.MaxLength = 500;
            onTextElement.MaxLength = 500;
        }
        #endregion Define
    }
}
