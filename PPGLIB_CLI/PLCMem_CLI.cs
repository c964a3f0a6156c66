/*
 * Describes one PLC memory area: its type name and number, file, slot and address ranges, and a
 * set of Int32 display-method flags preset by the constructor. ToString gives a short label, so
 * type D with access type 2 reads "D|Ac:2".
 */
using System;

namespace PPGLIB_CLI
{
    public class PLCMem_CLI
    {
        public string strMemoryType;
        public byte nMemoryNo;

        /////////////////////////////////////////////////
        //////////////mem sub structure//////////////////
        /////////////////////////////////////////////////

        public byte nAccessType;
        public byte nBase;
        public Int16 nFileNoMin;		//분리 값
        public Int16 nFileNoMax;		//분리 값
        public Int16 nSlotNoMin;		//분리 값
        public Int16 nSlotNoMax;		//분리 값
        public UInt32 nAddrMin;		//정수 값
        public UInt32 nAddrMax;		//정수 값
        public byte nIO;

        /////////////////////////////////////////////////
        //////////////  display method  /////////////////
        /////////////////////////////////////////////////
        public UInt32 nBaseAddr;
        public Int32 bHEX_1DGT;
        public Int32 bDEC_2DGT;
        public Int32 bCOLON;
        public Int32 bDOT;
        public Int32 bEVEN_ADDR;
        public Int32 b8BIT;
        public Int32 bFNUM_DOT;
        public Int32 b32BIT_ONLY;
        public Int32 bBYTE_ADDR;
        public Int32 b1Array;
        public Int32 b2Array;
        public Int32 bNickname;
        public Int32 bReserve;
        public Int32 nOffsetAddr;
        public Int32 nImportBase;

        public UInt32 dwFlag;

        /// <summary>
        /// Every display flag starts at 1, bReserve at 5, nOffsetAddr at 12 and nImportBase at 3.
        /// The range fields, nBaseAddr and dwFlag keep their zero defaults, and strMemoryType stays
        /// null.
        /// </summary>
        public PLCMem_CLI()
        {
            //initialize
            //address base display
            bHEX_1DGT = 1;
            bDEC_2DGT = 1;

            bCOLON = 1;
            bDOT = 1;
            bEVEN_ADDR = 1;

            //data type display
            b8BIT = 1;
            bFNUM_DOT = 1;
            b32BIT_ONLY = 1;
            bBYTE_ADDR = 1;
            b1Array = 1;
            b2Array = 1;
            bNickname = 1;
            bReserve = 5;

            nOffsetAddr = 12;
            nImportBase = 3;
        }

        /// <summary>
        /// A null strMemoryType concatenates as empty, so a fresh instance prints "|Ac:0".
        /// </summary>
        public override string ToString()
        {
            return this.strMemoryType + "|Ac:" + this.nAccessType;
        }
    }
}
