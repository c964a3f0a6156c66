/*
 * Defines a valve indicator from several rows: open and close bit tags, a valve object style, a
 * transparency switch, and a shared text setting group with position, font size and font. It adds
 * three more text groups, one each for the open, close and in-travel states. These three groups
 * reuse the same property ids and differ only in the index passed to AddDefine: 0, 1 and 2. The
 * single font row created in the setting group is linked to each state's text row, so that group
 * must be defined first. Selecting any row of a state group writes 1, 2 or 3 through
 * WriteObjectValue, unless the selection mixes object types.
 */
using System;
using System.Windows.Forms;

using PPGLIB_Managed;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    public class ObjDefine_ValveIndicator : ObjDefine_Label
    {
        #region Member
        /// <summary>
        /// Font size row of the text setting group, paired with fontInfoElement.
        /// </summary>
        protected PropertyElement_FontSize fontSizeElement;
        /// <summary>
        /// The one font row shared by all three state text rows through SetFontLanguageTextBox. It
        /// must be assigned before those groups are built.
        /// </summary>
        protected PropertyElement_FontInfo fontInfoElement;
        #endregion Member

        #region Constructor & Destructor
        public ObjDefine_ValveIndicator(ManagedLibrary library, ObjectInfoCLI objInfo)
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
                return "Valve Indicator";
            }
        }
        #endregion Control Name

        #region Define
        /// <summary>
        /// 객체의 속성을 정의 합니다.
        /// </summary>
        protected override void LoadDefine_Object()
        {
            // transparent
            PropertyElement_Bool transparentElement = new PropertyElement_Bool() { Text = "Enable" };
            // Uses its own transparency id, OBJPROPID_VALVE_TRANSPARENT, rather than the bitmap
            // text one.
            this.AddDefine(miscElement, transparentElement, "Transparent", (int)OBJPROPID.OBJPROPID_VALVE_TRANSPARENT, 0);

            // open tag
            PropertyElement_Tag openTag = new PropertyElement_Tag((int)TagGroup.TAGGROUP_BIT
                                                                , (int)TagIOType.TAGIOTYPE_MONITORING) { IsPointup_Name = true };
            // Both valve tags are monitoring-only bit tags. Open goes to OBJPROPID_INDICATOR_TAG0
            // and close to OBJPROPID_INDICATOR_TAG1.
            this.AddDefine(generalElement, openTag, "Open Tag", (int)OBJPROPID.OBJPROPID_INDICATOR_TAG0, 0);
            
            // close tag
            PropertyElement_Tag closeTag = new PropertyElement_Tag((int)TagGroup.TAGGROUP_BIT
                                                                 , (int)TagIOType.TAGIOTYPE_MONITORING) { IsPointup_Name = true };
            this.AddDefine(generalElement, closeTag, "Close Tag", (int)OBJPROPID.OBJPROPID_INDICATOR_TAG1, 0);

            // object style
            PropertyElement_ObjectStyle object_style = new PropertyElement_ObjectStyle() { ObjectStyleType = PropertyElement_ObjectStyle.ObjectStyleTypeEnum.ValveIndicator };
            // Initialized before AddDefine, like the other object style rows.
            object_style.InitObjectStyle(4);
            this.AddDefine(generalElement, object_style, "Object Style", 9844);

            PropertyElement indicatorTextSettingGroup = new PropertyElement();
            this.AddDefine(this.RootElement, indicatorTextSettingGroup, "Indicator Text Setting", 0, 0);
            {
                // position
                PropertyElement_IntCombo positionElement = new PropertyElement_IntCombo();
                // Values 0 to 4 map to Top, Bottom, Left, Right and On Object and are stored under
                // OBJPROPID_DESC_RECT. For example, choosing Left stores 2.
                positionElement.AddItemDefine(0, "Top", null);
                positionElement.AddItemDefine(1, "Bottom", null);
                positionElement.AddItemDefine(2, "Left", null);
                positionElement.AddItemDefine(3, "Right", null);
                positionElement.AddItemDefine(4, "On Object", null);
                this.AddDefine(indicatorTextSettingGroup, positionElement, "Position", (int)OBJPROPID.OBJPROPID_DESC_RECT, 0);

                // font size
                fontSizeElement = new PropertyElement_FontSize();
                this.AddDefine(indicatorTextSettingGroup, fontSizeElement, "Font Size", (int)OBJPROPID.OBJPROPID_FONTSIZE, 0);

                // font
                fontInfoElement = new PropertyElement_FontInfo();
                // Font and Font Size share OBJPROPID_FONTSIZE. SetFontSettingPair joins them.
                this.AddDefine(indicatorTextSettingGroup, fontInfoElement, "Font", (int)OBJPROPID.OBJPROPID_FONTSIZE, 0);

                // font & font size pair
                PropertyElement_FontInfo.SetFontSettingPair(fontInfoElement, fontSizeElement);                
            }

            PropertyElement openTextGroupElement = new PropertyElement();
            this.AddDefine(this.RootElement, openTextGroupElement, "Open Text", 0, 0);
            {
                // text message
                PropertyElement_LanguageText textElement = new PropertyElement_LanguageText(40, true);
                // Index 0 selects the open state's slot of each indicator id. The close and
                // in-travel groups pass 1 and 2 with the same ids.
                this.AddDefine(openTextGroupElement, textElement, "Text", (int)OBJPROPID.OBJPROPID_INDICATOR_TEXT0, 0);

                // text color
                PropertyElement_Color textColorElement = new PropertyElement_Color();
                this.AddDefine(openTextGroupElement, textColorElement, "Text Color", (int)OBJPROPID.OBJPROPID_INDICATOR_TEXTCOLOR0, 0);

                // back color
                PropertyElement_Color backColorElement = new PropertyElement_Color();
                // Each state's back color keeps its effect under
                // OBJPROPID_INDICATOR_TEXTINTERIORCOLOR0, at that state's index.
                backColorElement.DispID_Effect = (int)OBJPROPID.OBJPROPID_INDICATOR_TEXTINTERIORCOLOR0;
                this.AddDefine(openTextGroupElement, backColorElement, "Back Color", (int)OBJPROPID.OBJPROPID_INDICATOR_TEXTBACCOLOR0, 0);

                // set text color & back color pair
                PropertyElement_Color.SetPatternPair(textColorElement, backColorElement, ColorPatternType.NONE);

                // text blink
                PropertyElement_Bool textBlinkElement = new PropertyElement_Bool() { Text = "Blink" };
                this.AddDefine(openTextGroupElement, textBlinkElement, "Text Blink", (int)OBJPROPID.OBJPROPID_INDICATOR_DISPTEXTBLINK0, 0);

                // backcolor blink
                PropertyElement_Bool backBlink = new PropertyElement_Bool() { Text = "Blink" };
                this.AddDefine(openTextGroupElement, backBlink, "Back Blink", (int)OBJPROPID.OBJPROPID_INDICATOR_DISPBACKBLINK0, 0);

                // font & font language text box pair
                PropertyElement_FontInfo.SetFontLanguageTextBox(fontInfoElement, textElement);

                // The handler goes on the group row and on each direct child, so selecting the
                // header or any row inside it triggers the write. Children is read after every
                // AddDefine above, so all of those rows are hooked, but a row added later would
                // not be.
                openTextGroupElement.OnRowSelected += new EventHandler(openTextGroupElement_OnRowSelected);
                foreach (PropertyElement child in openTextGroupElement.Children)
                {
                    child.OnRowSelected += new EventHandler(openTextGroupElement_OnRowSelected);
                }
            }

            PropertyElement closeTextGroupElement = new PropertyElement();
            this.AddDefine(this.RootElement, closeTextGroupElement, "Close Text", 0, 0);
            {
                // text message
                PropertyElement_LanguageText textElement = new PropertyElement_LanguageText(40, true);
                // The same ids as the open group, at index 1.
                this.AddDefine(closeTextGroupElement, textElement, "Text", (int)OBJPROPID.OBJPROPID_INDICATOR_TEXT0, 1);

                // text color
                PropertyElement_Color textColorElement = new PropertyElement_Color();
                this.AddDefine(closeTextGroupElement, textColorElement, "Text Color", (int)OBJPROPID.OBJPROPID_INDICATOR_TEXTCOLOR0, 1);

                // back color
                PropertyElement_Color backColorElement = new PropertyElement_Color();
                backColorElement.DispID_Effect = (int)OBJPROPID.OBJPROPID_INDICATOR_TEXTINTERIORCOLOR0;
                this.AddDefine(closeTextGroupElement, backColorElement, "Back Color", (int)OBJPROPID.OBJPROPID_INDICATOR_TEXTBACCOLOR0, 1);

                // set text color & back color pair
                PropertyElement_Color.SetPatternPair(textColorElement, backColorElement, ColorPatternType.NONE);

                // text blink
                PropertyElement_Bool textBlinkElement = new PropertyElement_Bool() { Text = "Blink" };
                this.AddDefine(closeTextGroupElement, textBlinkElement, "Text Blink", (int)OBJPROPID.OBJPROPID_INDICATOR_DISPTEXTBLINK0, 1);

                // backcolor blink
                PropertyElement_Bool backBlink = new PropertyElement_Bool() { Text = "Blink" };
                this.AddDefine(closeTextGroupElement, backBlink, "Back Blink", (int)OBJPROPID.OBJPROPID_INDICATOR_DISPBACKBLINK0, 1);

                // font & font language text box pair
                PropertyElement_FontInfo.SetFontLanguageTextBox(fontInfoElement, textElement);

                // Same hookup as the open group. Here any selection writes 2.
                closeTextGroupElement.OnRowSelected += new EventHandler(closeTextGroupElement_OnRowSelected);
                foreach (PropertyElement child in closeTextGroupElement.Children)
                {
                    child.OnRowSelected += new EventHandler(closeTextGroupElement_OnRowSelected);
                }
            }

            PropertyElement inTravelTextGroupElement = new PropertyElement();
            this.AddDefine(this.RootElement, inTravelTextGroupElement, "In Travel Text", 0, 0);
            {
                // text message
                PropertyElement_LanguageText textElement = new PropertyElement_LanguageText(40, true);
                // The same ids again, at index 2.
                this.AddDefine(inTravelTextGroupElement, textElement, "Text", (int)OBJPROPID.OBJPROPID_INDICATOR_TEXT0, 2);

                // text color
                PropertyElement_Color textColorElement = new PropertyElement_Color();
                this.AddDefine(inTravelTextGroupElement, textColorElement, "Text Color", (int)OBJPROPID.OBJPROPID_INDICATOR_TEXTCOLOR0, 2);

                // back color
                PropertyElement_Color backColorElement = new PropertyElement_Color();
                backColorElement.DispID_Effect = (int)OBJPROPID.OBJPROPID_INDICATOR_TEXTINTERIORCOLOR0;
                this.AddDefine(inTravelTextGroupElement, backColorElement, "Back Color", (int)OBJPROPID.OBJPROPID_INDICATOR_TEXTBACCOLOR0, 2);

                // set text color & back color pair
                PropertyElement_Color.SetPatternPair(textColorElement, backColorElement, ColorPatternType.NONE);

                // text blink
                PropertyElement_Bool textBlinkElement = new PropertyElement_Bool() { Text = "Blink" };
                this.AddDefine(inTravelTextGroupElement, textBlinkElement, "Text Blink", (int)OBJPROPID.OBJPROPID_INDICATOR_DISPTEXTBLINK0, 2);

                // backcolor blink
                PropertyElement_Bool backBlink = new PropertyElement_Bool() { Text = "Blink" };
                this.AddDefine(inTravelTextGroupElement, backBlink, "Back Blink", (int)OBJPROPID.OBJPROPID_INDICATOR_DISPBACKBLINK0, 2);

                // font & font language text box pair
                PropertyElement_FontInfo.SetFontLanguageTextBox(fontInfoElement, textElement);

                // Same hookup for the in-travel group, which writes 3.
                inTravelTextGroupElement.OnRowSelected += new EventHandler(inTravelTextGroupElement_OnRowSelected);
                foreach (PropertyElement child in inTravelTextGroupElement.Children)
                {
                    child.OnRowSelected += new EventHandler(inTravelTextGroupElement_OnRowSelected);
                }
            }


            // The base label definitions run last, after all three state groups.
            base.LoadDefine_Object();
        }

        /// <summary>
        /// The value written is the group's index plus one: the open group (index 0) writes 1.
        /// Nothing is written while IsSelectedMultiTypeObj is true.
        /// </summary>
        private void openTextGroupElement_OnRowSelected(object sender, EventArgs e)
        {
            if (!this.IsSelectedMultiTypeObj)
            {
                this.WriteObjectValue(1);
            }
        }

        private void closeTextGroupElement_OnRowSelected(object sender, EventArgs e)
        {
            if (!this.IsSelectedMultiTypeObj)
            {
                // The close group (index 1) writes 2.
                this.WriteObjectValue(2);
            }
        }

        private void inTravelTextGroupElement_OnRowSelected(object sender, EventArgs e)
        {
            if (!this.IsSelectedMultiTypeObj)
            {
                // The in-travel group (index 2) writes 3.
                this.WriteObjectValue(3);
            }
        }
        #endregion Define
    }
}
