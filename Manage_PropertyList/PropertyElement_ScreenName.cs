/*
 * A property row that shows the owning object's screen name, excluded from filtering and not
 * flagged as an object property.
 */
namespace Manage_PropertyList
{
    public class PropertyElement_ScreenName : PropertyElement
    {
        public PropertyElement_ScreenName()
        {
            Name = "Screen Name";

            IsFilterTarget = false;
            IsObjectProperty = false;
        }

        public override void LoadElementValue()
        {
            Text = ObjDef.GetScreenName();
            base.LoadElementValue();
        }
    }
}
