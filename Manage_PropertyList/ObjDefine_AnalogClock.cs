/*
 * Defines the property rows for an analog clock object, reusing the label definition it derives
 * from. LoadDefine_Object adds the clock's own color and second-hand rows under the inherited
 * general element and then calls the base class to load its definitions.
 */
using PPGLIB_Managed;   // ManagedLibrary
using PPGLIB_Managed;

namespace Manage_PropertyList
{
    public class ObjDefine_AnalogClock : ObjDefine_Label
    {
        public ObjDefine_AnalogClock(ManagedLibrary library, PPGLIB_CLI.ObjectInfoCLI objInfo)
            : base(library, objInfo) 
        {
            IsUsePassword = false;
        }

        public override string ControlName_Formatted
        {
            get { return "Analog Clock"; }
        }
        public override void Dispose()
        {
            base.Dispose();
        }

        protected override void LoadDefine_Object()
        {
            PropertyElement_Color backColorElement = new PropertyElement_Color()
            {
                DispID_Effect = 13958
            };
            // Each AddDefine hangs a new element under a parent element, with a display name and a
            // numeric id. The three color rows go directly under generalElement, which comes from
            // the base label definition.
            AddDefine(generalElement, backColorElement,
                "Background Color",
                12489, new XmlFileAttrInfo(), true);
            PropertyElement_Color digitColorElement = new PropertyElement_Color();
            AddDefine(generalElement, digitColorElement,
                "Digits Color",
                12490, new XmlFileAttrInfo(), true);
            PropertyElement_Color handColorElement = new PropertyElement_Color();
            AddDefine(generalElement, handColorElement,
                "Hour/Minute Hand Color",
                12491, new XmlFileAttrInfo(), true);
            PropertyElement_Bool secondHandElement = new PropertyElement_Bool() 
            { Text = "Enable" };
            // The bool row is later used as the parent of the second hand color row, so the color
            // setting nests under the checkbox that turns the second hand on.
            AddDefine(generalElement, secondHandElement,
                "Display Second Hand",
                5770, new XmlFileAttrInfo(), true);
            PropertyElement_Color secondColorElement = new PropertyElement_Color();
            // Parented to secondHandElement rather than generalElement, so this row sits beneath
            // the Display Second Hand checkbox.
            AddDefine(secondHandElement, secondColorElement,
                "Second Hand Color",
                12492, new XmlFileAttrInfo(), true);

            base.LoadDefine_Object();

        } // LoadDefine_Object()

    } // class ObjDefine_AnalogClock
} // namespace Manage_PropertyList
