/*
 * Holds one PLC protocol's ID, name, node range and two Int32 flags, along with its memory areas;
 * a new instance starts with both flags at 1 and an empty PLCMemList.
 */
using System;
using System.Collections.Generic;

namespace PPGLIB_CLI
{
    public class PLCProtocol_CLI
    {
        public Int16 nProtocolID;
        public string strName;
        public Int16 nNodeMin;	//node no
        public Int16 nNodeMax;	//node no
        public Int32 bEthernet;
        public Int32 bFromTemplate;	//default : true
        public List<PLCMem_CLI> PLCMemList;

        public PLCProtocol_CLI() 
        {
            bEthernet = 1;
            bFromTemplate = 1;
            PLCMemList = new List<PLCMem_CLI>();
        }
    }
}
