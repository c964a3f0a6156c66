/*
 * Indicator Button variant of ObjDefine_Button: it adds a write-only "Button Tag" and a read-write
 * "Indicator Tag" to the general rows, then defers to the button definition for style, type,
 * delays and sound.
 */
using System.Windows.Forms;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    //*************************************************
    //
    public class ObjDefine_IndicatorButton : ObjDefine_Button
    {
        public ObjDefine_IndicatorButton(PPGLIB_Managed.ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
        }

        // 정의
        public override string ControlName_Formatted
        {
            get
            {
                return "Indicator Button";
            }
        }
        protected override void LoadDefine_Object()
        {
            // Both tags are registered before base.LoadDefine_Object is called, so they are added
            // to generalElement ahead of the inherited button rows.
            PropertyElement_Tag buttonTag = new PropertyElement_Tag(PPGLIB_Managed.TagGroup.User,
                PPGLIB_Managed.TagIOType.Write);
            buttonTag.IsPointup_Name = true;
            buttonTag.SearchDispID = 12391;

            AddDefine(generalElement, buttonTag, "Button Tag", 12391, 0, true);

            PropertyElement_Tag triggerTag = new PropertyElement_Tag(PPGLIB_Managed.TagGroup.User,
                PPGLIB_Managed.TagIOType.ReadWrite);
            triggerTag.IsPointup_Name = true;
            triggerTag.SearchDispID = 12390;

            AddDefine(generalElement, triggerTag, "Indicator Tag", 12390, 0, true);
            base.LoadDefine_Object();
        }
    }
}
