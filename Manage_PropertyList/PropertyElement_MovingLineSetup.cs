/*
 * Stores a moving-line path as text on the object and edits it in a dialog opened by the inherited
 * button. LoadElementValue reads the path string under a fixed property ID and caches the object's
 * bounds. A click parses the string into points and forces the first point to the object's center.
 * It then shows MovingLineSetupDlg over the screen bitmap and, on OK, turns the points back into
 * text and saves it. The start point is placed from the bounds cached at load, so LoadElementValue
 * must run before a click.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;


using MovingLine;



namespace Manage_PropertyList
{
    public class PropertyElement_MovingLineSetup : PropertyElement_Button
    {
        /// <summary>
        /// Fixed property ID for the path text; GetValue and SaveElementValue use it in place of
        /// DispID.
        /// </summary>
        private const ushort ID_LINEMOVING_MOVEDATA = 26033;

        public string Value { get; set; }

        /// <summary>
        /// Optional; when it is set and unchecked, the dialog opens in hours-based mode, and
        /// otherwise it does not.
        /// </summary>
        public PropertyElement_BoolCombo PointAnimeTypeElement { get; set; }
        public int ObjectLeft { get; set; }
        public int ObjectTop { get; set; }
        public int ObjectWidth { get; set; }
        public int ObjectHeight { get; set; }
        
        public PropertyElement_MovingLineSetup()
        {
            Value = "";
            PointAnimeTypeElement = null;
            // The element subscribes to its own inherited button event, so a grid click reaches
            // the dialog handler below.
            OnButtonClicked += new EventHandler(PropertyElement_MovingLineSetup_OnButtonClicked);
        }
        public override void Dispose()
        {
            base.Dispose();
        }

        public override void LoadElementValue()
        {
            Value = GetValue();

            // Without an object the bounds keep their earlier values, which are 0 on a new
            // element.
            if (ObjDef != null)
            {
                ObjectLeft = ObjDef.Left;
                ObjectTop = ObjDef.Top;
                ObjectWidth = ObjDef.Width;
                ObjectHeight = ObjDef.Height;
            }
            base.LoadElementValue();
        }

        public string GetValue()
        {
            return GetValue(ObjDef);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string GetValue(ObjDefine obj)
        {
            if (obj != null)
                return obj.GetProperty_String(ID_LINEMOVING_MOVEDATA, Index);
            return "";
        }

        public override void SaveElementValue()
        {
            if (ObjDef != null)
                ObjDef.SetProperty_String(ID_LINEMOVING_MOVEDATA, Value, Index);

            NotifyElementValueChanged();
            UpdateRow();

            base.SaveElementValue();
        }

        protected override void CreateGridRow()
        {
            base.CreateGridRow();
        }

        public override bool IsEqualValue(ObjDefine objA, ObjDefine objB)
        {
            // string.Compare is culture-sensitive, and a null object on either side reads as an
            // empty string.
            return string.Compare(GetValue(objA), GetValue(objB)) == 0;
        }
        public override bool IsEqualValue(PropertyElement element)
        {
            PropertyElement_MovingLineSetup target = element as PropertyElement_MovingLineSetup;
            if (target == null)
                return false;
            if (string.Compare(Value, target.Value) == 0)
                return true;

            return false;
        }


        private void PropertyElement_MovingLineSetup_OnButtonClicked(object sender, EventArgs e)
        {
            if (_manageLIB != null)
            {
                List<Point> movingPoint = LoadMovingPoint();

                using (Bitmap schemeBitmap = _manageLIB.EZH_GetScreenBitmap())
                {
                    if (movingPoint != null && schemeBitmap != null)
                    {

                        using (MovingLineSetupDlg setupDlg = new MovingLineSetupDlg())
                        {
                            bool isHoursBased = PointAnimeTypeElement != null ? !PointAnimeTypeElement.Checked : false;
                            setupDlg.ShowMovingLineSetup(ref movingPoint, schemeBitmap, isHoursBased);

                            // Points are saved only on OK with at least one point; a cancelled
                            // dialog leaves Value unchanged.
                            if (setupDlg.DialogResult == DialogResult.OK && movingPoint.Count >= 1)
                            {
                                SaveMovingPoint(ref movingPoint);
                                SaveElementValue();
                            }
                        }
                    }
                }
            }


        }


        private List<Point> LoadMovingPoint()
        {
            List<Point> movingPoint = new List<Point>();
            
            //Load Points.
            string stringMovingPoint = Value;
            // Each tab-separated entry is split on ':'. Entries without a colon are skipped, while
            // a non-numeric part makes Convert.ToInt32 throw FormatException.
            if (stringMovingPoint.Length > 0)
            {
                string[] pointValues = stringMovingPoint.Split('\t');
                if (pointValues.Count() > 0)
                {
                    for (int i = 0; i < pointValues.Count(); ++i)
                    {
                        string[] xy_values = pointValues[i].Split(':');
                        if (xy_values.Count() >= 2)
                        movingPoint.Add(new Point(Convert.ToInt32(xy_values[0]), Convert.ToInt32(xy_values[1])));
                    }
                }
            }
            

            // 시작 포인트는 오브젝트 중심으로
            int svLeft = 0;
            int svTop = 0;
            int svWidth = 0;
            int svHeight = 0;
            svLeft = ObjectLeft;
            svTop = ObjectTop;
            svWidth = ObjectWidth;
            svHeight = ObjectHeight;



            // Center by integer division: Left 100, Top 40, Width 51, Height 20 gives (100 + 25,
            // 40 + 10) = (125, 50).
            Point startPoint = new Point(svLeft + svWidth / 2, svTop + svHeight / 2);

            // An empty string yields just the center point; otherwise the stored first point is
            // replaced, so the path starts at the object's current center.
            if (movingPoint.Count == 0)
                movingPoint.Add(startPoint);
            else
            {
                movingPoint[0] = startPoint; 
            }
            return movingPoint;

        }
        /// <summary>
        /// Save Point
        ///  1:1\t2:2\t3:3
        /// </summary>
        /// <param name="movingPoint"></param>
        private void SaveMovingPoint(ref List<Point> movingPoint)
        {
            if (movingPoint != null)
            {
                StringBuilder stringPoint = new StringBuilder();
                int totalCount = movingPoint.Count();

                // Writes X:Y per point with a tab only between entries, so (125, 50) and (200, 80)
                // become 125:50, a tab, then 200:80, with no trailing tab.
                for (int i = 0; i < totalCount; ++i)
                {
                    stringPoint.Append(movingPoint[i].X.ToString() + ":" + movingPoint[i].Y.ToString());
                    if (i < totalCount - 1)
                        stringPoint.Append("\t");

                }

                // Only Value changes here; the caller's SaveElementValue writes it to the object.
                Value = stringPoint.ToString();


            }
        }
    }
}
