/*
 * Offers numbered object styles as items of an integer combo row, each with an optional preview
 * bitmap. ObjectStyleType picks the family of images. InitObjectStyle adds one item per style
 * index and takes the image at that index from GetBitmapList when one exists. IsSameDefine treats
 * two style elements as the same define only when their families and item counts match before the
 * base comparison runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using PPGLIB_Managed;
using PPGLIB_CLI;


namespace Manage_PropertyList
{
    public class PropertyElement_ObjectStyle : PropertyElement_IntCombo
    {

        /// <summary>
        /// Only families with a case in GetBitmapList get images; None has no case, so its styles
        /// have none.
        /// </summary>
        public enum ObjectStyleTypeEnum {
            None, Button, RadioButton, IncDec, VolumeControl, TextEntry, ValveIndicator, Frame, Switch, StepSwitch, Slider, NumericEntry, AnalogMeter, BarMeter,
            Thumbwheel, Rectangle, Line, Triangle, ScreenSelector_Main, ScreenSelector_ButtonOrder };
        
        
        /// <summary>
        /// Must be set before InitObjectStyle, which reads it once to choose the images.
        /// </summary>
        public ObjectStyleTypeEnum ObjectStyleType { get; set; }

        /// <summary>
        /// Starts at None, so until it is changed every style item is added without an image.
        /// </summary>
        public PropertyElement_ObjectStyle()
        {
            ObjectStyleType = ObjectStyleTypeEnum.None;
        }

        protected override void CreateGridRow()
        {
            // The base builds the combo row; nothing style-specific is added to it here.
            base.CreateGridRow();
            if (Row != null)
            {
                PropertyGridCell cell = Row.ValueCell;
            }
        }
                
        /// <summary>
        /// 
        /// </summary>
        /// <param name="styleNum"></param>
        public void InitObjectStyle(int styleNum)
        {
            List<Bitmap> imageList = GetBitmapList(ObjectStyleType);

            // Item values run from 0 and labels from 1. A styleNum of 3 with Button gives Style 1
            // and Style 2 the two button images and Style 3 no image. A styleNum of 0 or less adds
            // nothing.
            for (int i = 0; i < styleNum; i++)
            {
                Bitmap styleImage = null;
                // Indexes past the end of the family's list get a null image rather than an
                // exception, so styleNum may exceed the number of images.
                if ( i < imageList.Count)
                    styleImage = imageList[i];
                // Passes the index as the item value, the 1-based label and the image, which may
                // be null.
                AddItemDefine(i, "Style " + (i + 1).ToString(), styleImage);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="objectStyle"></param>
        /// <returns></returns>
        protected List<Bitmap> GetBitmapList(ObjectStyleTypeEnum objectStyle)
        {
            // A fresh list is made on each call and stays empty for a family with no case, so
            // InitObjectStyle always has a list to index.
            List<Bitmap> imageList = new List<Bitmap>();
            switch(objectStyle)
            { 
                case ObjectStyleTypeEnum.Button:
                    imageList.Add(Properties.Resources.proplist_objectstyle_button1);
                    imageList.Add(Properties.Resources.proplist_objectstyle_button2);
                    break;
                case ObjectStyleTypeEnum.RadioButton:
                    // RadioButton has four images; the first two also serve StepSwitch and
                    // ScreenSelector_Main.
                    imageList.Add(Properties.Resources.proplist_objectstyle_radio1);
                    imageList.Add(Properties.Resources.proplist_objectstyle_radio2);
                    imageList.Add(Properties.Resources.proplist_objectstyle_radio3);
                    imageList.Add(Properties.Resources.proplist_objectstyle_radio4);
                    break;
                case ObjectStyleTypeEnum.IncDec:
                    // IncDec, VolumeControl and Frame share the first button image as their first
                    // style and differ only in the second.
                    imageList.Add(Properties.Resources.proplist_objectstyle_button1);
                    imageList.Add(Properties.Resources.proplist_objectstyle_incdec);
                    break;
                case ObjectStyleTypeEnum.VolumeControl:
                    imageList.Add(Properties.Resources.proplist_objectstyle_button1);
                    imageList.Add(Properties.Resources.proplist_objectstyle_volumecontrol);
                    break;
                case ObjectStyleTypeEnum.TextEntry:
                    imageList.Add(Properties.Resources.proplist_objectstyle_TextEntry1);
                    imageList.Add(Properties.Resources.proplist_objectstyle_TextEntry2);
                    break;
                case ObjectStyleTypeEnum.ValveIndicator:
                    imageList.Add(Properties.Resources.proplist_objectstyle_ValveIndicator1);
                    imageList.Add(Properties.Resources.proplist_objectstyle_ValveIndicator2);
                    imageList.Add(Properties.Resources.proplist_objectstyle_ValveIndicator3);
                    imageList.Add(Properties.Resources.proplist_objectstyle_ValveIndicator4);
                    break;
                case ObjectStyleTypeEnum.Frame:
                    imageList.Add(Properties.Resources.proplist_objectstyle_button1);
                    imageList.Add(Properties.Resources.proplist_objectstyle_Frame2);
                    break;
                case ObjectStyleTypeEnum.Switch:
                    imageList.Add(Properties.Resources.proplist_objectstyle_Switch1);
                    imageList.Add(Properties.Resources.proplist_objectstyle_Switch2);
                    imageList.Add(Properties.Resources.proplist_objectstyle_Switch3);
                    imageList.Add(Properties.Resources.proplist_objectstyle_Switch4);
                    imageList.Add(Properties.Resources.proplist_objectstyle_Switch5);
                    imageList.Add(Properties.Resources.proplist_objectstyle_Switch6);
                    imageList.Add(Properties.Resources.proplist_objectstyle_Switch7);
                    break;
                case ObjectStyleTypeEnum.StepSwitch:
                    // The order of entries fixes which picture each style number shows; here style
                    // 0 and style 1 look like the first two radio styles.
                    imageList.Add(Properties.Resources.proplist_objectstyle_radio1);
                    imageList.Add(Properties.Resources.proplist_objectstyle_radio2);
                    imageList.Add(Properties.Resources.proplist_objectstyle_StepSwitch3);
                    break;
                case ObjectStyleTypeEnum.Slider:
                    imageList.Add(Properties.Resources.proplist_ObjectStyle_Slider_1);
                    imageList.Add(Properties.Resources.proplist_ObjectStyle_Slider_2);
                    imageList.Add(Properties.Resources.proplist_ObjectStyle_Slider_3);
                    imageList.Add(Properties.Resources.proplist_ObjectStyle_Slider_4);
                    break;
                case ObjectStyleTypeEnum.NumericEntry:
                    imageList.Add(Properties.Resources.proplist_ObjectStyle_NumericEntry_1);
                    imageList.Add(Properties.Resources.proplist_ObjectStyle_NumericEntry_2);
                    break;
                case ObjectStyleTypeEnum.AnalogMeter:
                    // AnalogMeter and BarMeter have the most images, eight each, so style numbers
                    // 0 through 7 get pictures.
                    imageList.Add(Properties.Resources.proplist_ObjectStyle_AnalogMeter_1);
                    imageList.Add(Properties.Resources.proplist_ObjectStyle_AnalogMeter_2);
                    imageList.Add(Properties.Resources.proplist_ObjectStyle_AnalogMeter_3);
                    imageList.Add(Properties.Resources.proplist_ObjectStyle_AnalogMeter_4);
                    imageList.Add(Properties.Resources.proplist_ObjectStyle_AnalogMeter_5);
                    imageList.Add(Properties.Resources.proplist_ObjectStyle_AnalogMeter_6);
                    imageList.Add(Properties.Resources.proplist_ObjectStyle_AnalogMeter_7);
                    imageList.Add(Properties.Resources.proplist_ObjectStyle_AnalogMeter_8);
                    break;
                case ObjectStyleTypeEnum.BarMeter:
                    imageList.Add(Properties.Resources.proplist_ObjectStyle_BarMeter1);
                    imageList.Add(Properties.Resources.proplist_ObjectStyle_BarMeter2);
                    imageList.Add(Properties.Resources.proplist_ObjectStyle_BarMeter3);
                    imageList.Add(Properties.Resources.proplist_ObjectStyle_BarMeter4);
                    imageList.Add(Properties.Resources.proplist_ObjectStyle_BarMeter5);
                    imageList.Add(Properties.Resources.proplist_ObjectStyle_BarMeter6);
                    imageList.Add(Properties.Resources.proplist_ObjectStyle_BarMeter7);
                    imageList.Add(Properties.Resources.proplist_ObjectStyle_BarMeter8);
                    break;
                case ObjectStyleTypeEnum.Thumbwheel:
                    imageList.Add(Properties.Resources.proplist_ObjectStyle_Thumbwheel1);
                    imageList.Add(Properties.Resources.proplist_ObjectStyle_Thumbwheel2);
                    imageList.Add(Properties.Resources.proplist_ObjectStyle_Thumbwheel3);
                    break;
                case ObjectStyleTypeEnum.Rectangle:
                    // Rectangle, Line and Triangle use shape images rather than the objectstyle
                    // set.
                    imageList.Add(Properties.Resources.proplist_Rectangle_1);
                    imageList.Add(Properties.Resources.proplist_Rectangle_2);
                    imageList.Add(Properties.Resources.proplist_Rectangle_3);
                    imageList.Add(Properties.Resources.proplist_Rectangle_4);
                    imageList.Add(Properties.Resources.proplist_Rectangle_5);
                    break;
                case ObjectStyleTypeEnum.Line:
                    imageList.Add(Properties.Resources.proplist_Line_1);
                    imageList.Add(Properties.Resources.proplist_Line_2);
                    imageList.Add(Properties.Resources.proplist_Line_3);
                    imageList.Add(Properties.Resources.proplist_Line_4);
                    break;
                case ObjectStyleTypeEnum.Triangle:
                    imageList.Add(Properties.Resources.proplist_Triangle_1);
                    imageList.Add(Properties.Resources.proplist_Triangle_2);
                    break;
                case ObjectStyleTypeEnum.ScreenSelector_Main:
                    imageList.Add(Properties.Resources.proplist_objectstyle_radio1);
                    imageList.Add(Properties.Resources.proplist_objectstyle_radio2);
                    // The third ScreenSelector_Main image is the same one Frame uses for its
                    // second style.
                    imageList.Add(Properties.Resources.proplist_objectstyle_Frame2);
                    break;
                case ObjectStyleTypeEnum.ScreenSelector_ButtonOrder:
                    // ScreenSelector_ButtonOrder has its own two images, unlike
                    // ScreenSelector_Main.
                    imageList.Add(Properties.Resources.proplist_ScreenSelector_ButtonOrder_1);
                    imageList.Add(Properties.Resources.proplist_ScreenSelector_ButtonOrder_2);
                    break;
            }

            return imageList;

        }
        public override bool IsSameDefine(PropertyElement target)
        {
            PropertyElement_ObjectStyle target_os = target as PropertyElement_ObjectStyle;
            // A target of any other element type never matches.
            if (target_os == null)
                return false;


            //Property Element Check.
            if (ObjectStyleType != target_os.ObjectStyleType)
                return false;

            //Add Item Define Check
            if (ValueList == null || target_os.ValueList == null)
                return false;
            // Equal item counts are required, so styles initialised with different styleNum values
            // are different defines even when the family matches.
            if (ValueList.Count != target_os.ValueList.Count)
                return false;
            
            // The base comparison runs only after the type, family and count checks have passed.
            return base.IsSameDefine(target);
        }

        protected override void SetDefineStringList(List<string> result, int defineNum)
        {
            base.SetDefineStringList(result, defineNum);
            // Index 2 of the base list is overwritten with this element's type label.
            result[2] = "Object Style";
        }



    }
}
