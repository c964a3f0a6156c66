/*
 * Plain data carriers for screen objects. ObjectInfoCLI pairs a managed copy of an object's
 * position and sort indices with pointers to its native record. The other classes hold print,
 * logging and export details. ObjectInfoCLI sorts by nIndex1 and then nIndex2 through IComparable,
 * and a static flag reverses that order for every instance at once. UpdateRect pushes the managed
 * rectangle back into native memory.
 */
using System;

using System.Collections.Generic;
using System.Drawing;


namespace PPGLIB_CLI
{
    public class PrintHelper
    {
        public PrintHelper()
        {
        }
    }
    public class ObjectInfoCLI : IComparable
    {
        public Byte Type;
        public IntPtr ObjProperty;	//single_byte, multi_byte
        public IntPtr ObjInfo;	//c++ objinfo address
        public int Left;
        public int Top;
        public int Width;
        public int Height;
        public UInt32 nID;
        public int nIndex1;
        public int nIndex2;

        public string ControlName;
        public string ScreenName;
        public int ScreenNumber;
        public bool IsGroupInner;

        /// <summary>
        /// Shared by all instances, so flipping it changes every later sort. Set it before sorting
        /// and restore it afterwards if other code expects ascending order.
        /// </summary>
        static public bool SortAssending = true;

        public ObjectInfoCLI()
        {
            ControlName = ScreenName = "";
            ObjProperty = ObjInfo = IntPtr.Zero;
        }

        /// <summary>
        /// Writes Left, Top, Right and Bottom as four Int32 values at byte offsets 8, 12, 16 and 20
        /// of the native record. Right and Bottom are derived: Left 10 with Width 50 stores 60.
        /// ObjInfo must point to valid native memory before this is called.
        /// </summary>
        public unsafe void UpdateRect()
        {
            tagOBJINFO* _info = (tagOBJINFO*)ObjInfo.ToPointer();
            *(Int32*)((Byte*)_info + 8) = Left;
            *(Int32*)((Byte*)_info + 12) = Top;
            *(Int32*)((Byte*)_info + 16) = Width + Left;
            *(Int32*)((Byte*)_info + 20) = Height + Top;
        }

        /// <summary>
        /// Within equal nIndex1, a negative nIndex2 sorts before any non-negative one; otherwise
        /// the two values compare numerically, so (2,-1) comes before (2,5). A null argument, or
        /// one whose exact type is not ObjectInfoCLI (subclasses included), yields 1. Descending
        /// mode negates every result, that 1 included.
        /// </summary>
        public virtual int CompareTo(Object obj)
        {
            int result = 1;
            if (obj != null && obj.GetType() == typeof(ObjectInfoCLI))
            {
                ObjectInfoCLI obj2 = obj as ObjectInfoCLI;

                if (this.nIndex1 == obj2.nIndex1)
                {
                    int index = this.nIndex2;
                    if (index < 0 && obj2.nIndex2 >= 0)
                        return -1;

                    int index2 = obj2.nIndex2;
                    if (index2 < 0 && index >= 0)
                        return 1;

                    result = index.CompareTo(index2);
                }
                else result = this.nIndex1.CompareTo(obj2.nIndex1);
            }
            if (SortAssending == false)
                result = -result;
            return result;
        }

        public override string ToString()
        {
            return this.ControlName.ToString()+ ":"+this.nIndex1.ToString() +", "+this.nIndex2.ToString();
        }
    };

    public class PrintObjectIDStruct
    {
        public UInt32 ParentID;
        public UInt32 ID;
        public string ControlName;
        public Bitmap Image;
        public int ScreenNumber;
        public int Left;
        public int Top;
        public int Width;
        public int Height;
        /// <summary>
        /// Right and Bottom are computed on each read, so they follow any later change to Left,
        /// Top, Width or Height.
        /// </summary>
        public int Right { get { return this.Width + Left; } }
        public int Bottom { get { return this.Height + Top; } }
        public int GroupType;

        public PrintObjectIDStruct()
        {
            this.Image = null;
        }
    }

    public class LoggingGraphStruct
    {
        public string ScreenName;
        public string ObjectName;
        public int ScreenNumber;
        public int SaveTo;

        public LoggingGraphStruct()
        {
        }
    }

    public class LoggingMultiIndicatorStruct
    {
        public string ScreenName;
        public string ObjectName;
        public int ScreenNumber;
        public List<Int32> LogMessageIndices;
        public int SaveTo;

        public LoggingMultiIndicatorStruct()
        {
            LogMessageIndices = new List<Int32>();
        }
    }

    //export
    public class ExportScreen_ObjectInfo
    {
        public string Name;
        public int Left;
        public int Top;

        public ExportScreen_ObjectInfo()
        {
        }
    }
}
