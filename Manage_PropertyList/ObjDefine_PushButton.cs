/*
 * Pushbutton variant of ObjDefine_Button that adds one write-only "Button Tag" row to the general
 * group before the inherited button rows.
 */
using System.Windows.Forms;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    //*************************************************
    //
    public class ObjDefine_PushButton : ObjDefine_Button
    {
        public ObjDefine_PushButton(PPGLIB_Managed.ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
        }

        // 정의
        public override string ControlName_Formatted
        {
            get
            {
                return "Pushbutton";
            }
        }
        protected override void LoadDefine_Object()
        {
            // Registered before base.LoadDefine_Object, so it is added to generalElement ahead of
            // the style and type rows of the button.
            PropertyElement_Tag buttonTag = new PropertyElement_Tag(PPGLIB_Managed.TagGroup.User,
                PPGLIB_Managed.TagIOType.Write);
            buttonTag.IsPointup_Name = true;

            buttonTag.SearchDispID = 12391;
            AddDefine(generalElement, buttonTag, "Button Tag", 12389, 0, true);

            base.LoadDefine_Object();
        }

    }
}
