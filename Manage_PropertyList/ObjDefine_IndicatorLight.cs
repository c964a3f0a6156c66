/*
 * Defines an indicator light as on/off text with two extra general-group rows, both added before
 * the on/off text definitions. The first is a bit tag that accepts monitoring or control I/O
 * (flags combined with bitwise OR). It is stored under OBJPROPID_MATH_TAG, with
 * OBJPROPID_FNKEY_TAG as its search id. The second is a button-type object style.
 */
using System;
using System.Windows.Forms;

using PPGLIB_Managed;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    public class ObjDefine_IndicatorLight : ObjDefine_OnOffText
    {
        #region Constructor & Destructor
        public ObjDefine_IndicatorLight(ManagedLibrary library, ObjectInfoCLI objInfo)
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
                return "Indicator Light";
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
                SearchDispID = (int)OBJPROPID.OBJPROPID_FNKEY_TAG
            };
            // IsPointup_Name is set on this tag, and the same search id is used in Triggered Text.
            this.AddDefine(generalElement, indicatorTag, "Indicator Tag", (int)OBJPROPID.OBJPROPID_MATH_TAG, 0);

            // object style
            PropertyElement_ObjectStyle object_style = new PropertyElement_ObjectStyle() { ObjectStyleType = PropertyElement_ObjectStyle.ObjectStyleTypeEnum.Button };
            // InitObjectStyle is called before AddDefine, so the row is set up by the time it is
            // added.
            object_style.InitObjectStyle(2);
            this.AddDefine(generalElement, object_style, "Object Style", 9844);

            // The inherited on/off text rows are defined only after the tag and style rows.
            base.LoadDefine_Object();
        }
        #endregion Define
    }
}
