/*
 * Defines the property list for a group object, which leaves out the description, display frame,
 * password and visibility rows and otherwise loads the base definition unchanged.
 */
using PPGLIB_CLI;
using PPGLIB_Managed;

namespace Manage_PropertyList
{
    public class ObjDefine_Group : ObjDefine
    {
        public ObjDefine_Group(ManagedLibrary library, ObjectInfoCLI objInfo)
            :base(library, objInfo)
        {
            IsUseDescription = false;
            IsUseDisplayFrame = false;
            IsUsePassword = false;
            IsUseVisibility = false;
        }

        protected override void LoadDefine_Object()
        {
            base.LoadDefine_Object();
        }
    }
}
