using System.Collections.Generic;
using System.Linq;

namespace Editor
{
    // The language texts of the editor's objects: the properties of each control whose value holds
    // one text per language (tab-separated, language 1 first), by the names the editor's language
    // files give them (Key3 of the language import). The controls and dispIDs are those of the
    // Property List's language-text rows; a dispID with bit 15 is an array (one text per element).
    public static class LanguageTexts
    {
        private static readonly KeyValuePair<string, ushort>[] Label = { Text("LabelText", 0x625A) };
        private static readonly KeyValuePair<string, ushort>[] ObjectText = { Text("Text", 0x628B) };
        private static readonly KeyValuePair<string, ushort>[] OnOffText = { Text("LabelText", 0x625A), Text("OnText", 0x6290), Text("OffText", 0x6295) };
        private static readonly KeyValuePair<string, ushort>[] PIDLegends = { Text("LabelText", 0x625A), Text("AutoText", 0x62EF),
            Text("ManualText", 0x62F0), Text("AlarmText", 0x62F2), Text("OutputText", 0x62F4) };
        private static readonly KeyValuePair<string, ushort>[] ButtonTexts = { Text("LabelText", 0x625A), Text("OnText", 0xE2A3), Text("OffText", 0xE2A8) };

        private static readonly Dictionary<string, KeyValuePair<string, ushort>[]> ByControl = new Dictionary<string, KeyValuePair<string, ushort>[]>
        {
            { "StaticText", ObjectText }, { "ActiveScreenSaver", ObjectText }, { "AdjustContrast", ObjectText },
            { "AlarmHistory", ObjectText }, { "CallRecipe", ObjectText }, { "Recipe", ObjectText }, { "IncDecHour", ObjectText },
            { "IncDecValue", ObjectText }, { "ChangeScreen", ObjectText }, { "SetLanguage", ObjectText }, { "VolumeControl", ObjectText },
            { "AnalogClock", Label }, { "AnalogMeter", Label }, { "BarMeter", Label }, { "BitmapButton", Label }, { "DigitalClock", Label },
            { "DynamicBitmap", Label }, { "DynamicText", Label }, { "LookupText", Label }, { "MultiStateBitmap", Label },
            { "NumericDisplay", Label }, { "NumericEntry", Label }, { "Slider", Label }, { "TextEntry", Label }, { "Thumbwheel", Label },
            { "PushButton", OnOffText }, { "IndicatorButton", OnOffText }, { "IndicatorLight", OnOffText }, { "TriggeredText", OnOffText },
            { "Switch", OnOffText },
            { "RadioButton", ButtonTexts }, { "StepSwitch", ButtonTexts },
            { "PIDBarMeter", PIDLegends },
            { "PIDTrendGraph", PIDLegends.Concat(new[] { Text("PVText", 0x66EE), Text("SPText", 0x66EF) }).ToArray() },
            { "LineTrendGraph", new[] { Text("LabelText", 0x625A), Text("XLabelText", 0x62FB), Text("YLabelText", 0x6302) } },
            { "ScreenSelector", new[] { Text("LabelText", 0x625A), Text("Text", 0x628B) } },
            { "MultiStateIndicator", new[] { Text("LabelText", 0x625A), Text("StateText", 0xE70A) } },
            { "TriStateSwitch", new[] { Text("LabelText", 0x625A), Text("ButtonText", 0xE9FD) } },
            { "ValveIndicator", new[] { Text("LabelText", 0x625A), Text("IndicatorText", 0xEA33) } },
            { "KeyButton", new[] { Text("Text", 0x6A04) } },
            { "ShowPopupWindow", new[] { Text("TitleText", 0x6701) } },
        };

        private static KeyValuePair<string, ushort> Text(string name, ushort dispID)
        {
            return new KeyValuePair<string, ushort>(name, dispID);
        }

        // The language texts of a control: name and dispID.
        public static IEnumerable<KeyValuePair<string, ushort>> Of(string controlName)
        {
            KeyValuePair<string, ushort>[] texts;
            return ByControl.TryGetValue(controlName, out texts) ? texts : Enumerable.Empty<KeyValuePair<string, ushort>>();
        }

        // The elements of an array text that the object has (their indices in order).
        public static List<int> Elements(ScreenObject obj, ushort dispID)
        {
            return obj.Props.Keys.Where(key => (ushort)(key >> 32) == dispID).Select(key => (int)(uint)key).OrderBy(index => index).ToList();
        }
    }
}
