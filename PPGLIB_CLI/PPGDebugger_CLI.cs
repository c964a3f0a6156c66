/*
 * Managed snapshots of native project settings, taken at construction and never written back. Most
 * classes pair a constructor that reads a native struct at fixed offsets with an int overload that
 * casts an address to that struct pointer, plus a parameterless constructor that sets defaults.
 * Single-bit options are unpacked from one flag byte with a mask and shift. String fields come
 * from ATL.NativeString slots through Module1.memMarshalToManagedFromString, and those slots
 * usually sit four bytes apart. Every pointer or address passed in must refer to a live native
 * struct of the matching layout.
 */
using System;

namespace PPGLIB_CLI
{
    public class M_ATTR_Password
    {
        public string Name;
        public byte Type;
        public UInt32 PasswordValue; 
        public Int16 TagID;

        public unsafe M_ATTR_Password(int address) : this((tagATTR_PASSWORD*)address) { }
        /// <summary>
        /// Reads the name string at byte offset 0, the type byte at 4, the 32-bit password value at
        /// 8 and the 16-bit tag ID at 12.
        /// </summary>
        public unsafe M_ATTR_Password(tagATTR_PASSWORD* pAttrPassword)
        {
            Name = Module1.memMarshalToManagedFromString((ATL.NativeString*)pAttrPassword);
            Type = *(Byte*)((Byte*)pAttrPassword + 4);
            PasswordValue = *(UInt32*)((Byte*)pAttrPassword + 8);
            TagID = *(Int16*)((Byte*)pAttrPassword + 12);
        }
        public M_ATTR_Password() 
        {
            Name = "";
            Type = 0;
            PasswordValue = 0;
            TagID = 0;
        }
    }

    public class M_ATTR_PLCPanel
    {
        public Int16 TagID_Panel_CurrentScreen;
        public Int16 TagID_Panel_CommunicationToggle;
        public Int16 TagID_Panel_LowBattery;
        public Int16 TagID_Panel_ScreenBufferOverflow;
        public Int16 TagID_Panel_PopupKeypad;
        public Int16 TagID_Panel_CurrentLanguage;

        //tagATTR_PLCTOPANEL
        public Int16 TagID_PLC_SwitchScreen;
        public Int16 TagID_PLC_Beep;
        public Int16 TagID_PLC_IncrementClock;
        public Int16 TagID_PLC_DecrementClock;
        public Int16 TagID_PLC_ClearAlarmHistory;
        public Int16 TagID_PLC_ClearAlarmCount;
        public Int16 TagID_PLC_StartScreenSaver;
        public Int16 TagID_PLC_SelectLanguage;

        //tagATTR_PLCERROR
        public Int16 TagID_Error_State;
        public Int16 TagID_Error_Code;
        public unsafe M_ATTR_PLCPanel(int panelToPLC, int plcToPanel, int plcError)
            : this((tagATTR_PANELTOPLC*)panelToPLC, (tagATTR_PLCTOPANEL*)plcToPanel, (tagATTR_PLCERROR*)plcError) { }
        /// <summary>
        /// These offsets are Int16 indices, not byte offsets. Index 3 of the panel-to-PLC block is
        /// skipped and ScreenBufferOverflow is set to 0 instead. The error block holds the code at
        /// index 0 and the state at index 1, the reverse of the field order.
        /// </summary>
        public unsafe M_ATTR_PLCPanel(tagATTR_PANELTOPLC* pPanelToPLC, tagATTR_PLCTOPANEL* pPLCToPanel, tagATTR_PLCERROR* pPLCError)
        {
            TagID_Panel_CurrentScreen = *((Int16*)pPanelToPLC + 0);
            TagID_Panel_CommunicationToggle = *((Int16*)pPanelToPLC + 1);
            TagID_Panel_LowBattery = *((Int16*)pPanelToPLC + 2);
            TagID_Panel_ScreenBufferOverflow = 0;
            TagID_Panel_PopupKeypad = *((Int16*)pPanelToPLC + 4);
            TagID_Panel_CurrentLanguage = *((Int16*)pPanelToPLC + 5);

            TagID_PLC_SwitchScreen = *((Int16*)pPLCToPanel + 0);
            TagID_PLC_Beep = *((Int16*)pPLCToPanel + 1);
            TagID_PLC_IncrementClock = *((Int16*)pPLCToPanel + 2);
            TagID_PLC_DecrementClock = *((Int16*)pPLCToPanel + 3);
            TagID_PLC_ClearAlarmHistory = *((Int16*)pPLCToPanel + 4);
            TagID_PLC_ClearAlarmCount = *((Int16*)pPLCToPanel + 5);
            TagID_PLC_StartScreenSaver = *((Int16*)pPLCToPanel + 6);
            TagID_PLC_SelectLanguage = *((Int16*)pPLCToPanel + 7);

            TagID_Error_State = *((Int16*)pPLCError + 1);
            TagID_Error_Code = *((Int16*)pPLCError + 0);
        }
        public M_ATTR_PLCPanel()
        {
            TagID_Panel_CurrentScreen = 0;
            TagID_Panel_CommunicationToggle = 0;
            TagID_Panel_LowBattery = 0;
            TagID_Panel_ScreenBufferOverflow = 0;
            TagID_Panel_PopupKeypad = 0;
            TagID_Panel_CurrentLanguage = 0;

            TagID_PLC_SwitchScreen = 0;
            TagID_PLC_Beep = 0;
            TagID_PLC_IncrementClock = 0;
            TagID_PLC_DecrementClock = 0;
            TagID_PLC_ClearAlarmHistory = 0;
            TagID_PLC_ClearAlarmCount = 0;
            TagID_PLC_StartScreenSaver = 0;
            TagID_PLC_SelectLanguage = 0;

            TagID_Error_State = 0;
            TagID_Error_Code = 0;
        }
    }

    public class M_ATTR_Clock
    {
	    public byte nClockSource;
	    public byte nTimeZone;
	    public Int16 nAdjustTime;
	    public byte bSyncTimeServer;
	    public byte bSyncPlcTag;
	    public string strServerName;
	    public byte nScheduleTimeServer;
        public byte nSchedulePlcTag;
        public Int16 nYearTagID;
	    public Int16 nMonthTagID;
	    public Int16 nDayTagID;
	    public Int16 nDayofweekTagID;
	    public Int16 nHourTagID;
        public Int16 nMinuteTagID;
        public Int16 nSecondTagID;

        public unsafe M_ATTR_Clock(int address) : this((tagATTR_CLOCK*)address) { }
        /// <summary>
        /// Mixes byte and Int16 indexing. Int16 index 1 is byte offset 2 for nAdjustTime, and the
        /// tag IDs at Int16 indices 7 to 13 lie at byte offsets 14 to 26. Byte 4 packs two flags,
        /// bit 0 for the time server and bit 1 for the PLC tag: 0x03 sets both to 1, and 0x02 gives
        /// 0 and 1. The server name string is at byte 8, and the two schedules are at bytes 12 and
        /// 13.
        /// </summary>
        public unsafe M_ATTR_Clock(tagATTR_CLOCK* pClock)
        {
            nClockSource = *((byte*)pClock + 0);
            nTimeZone = *((byte*)pClock + 1);
            nAdjustTime = *((Int16*)pClock + 1);
            Byte bSync = *((byte*)pClock + 4);
            bSyncTimeServer = (byte)(bSync & 0x00000001);
            bSyncPlcTag = (byte)((bSync & 0x00000002) >> 1);
            strServerName = Module1.memMarshalToManagedFromString((ATL.NativeString*)((Byte*)pClock + 8));
            nScheduleTimeServer = *((byte*)pClock + 12);
            nSchedulePlcTag = *((byte*)pClock + 13);
            nYearTagID = *((Int16*)pClock + 7);
            nMonthTagID = *((Int16*)pClock + 8);
            nDayTagID = *((Int16*)pClock + 9);
            nDayofweekTagID = *((Int16*)pClock + 10);
            nHourTagID = *((Int16*)pClock + 11);
            nMinuteTagID = *((Int16*)pClock + 12);
            nSecondTagID = *((Int16*)pClock + 13);
        }
        /// <summary>
        /// Both sync flags default to 1, while the clock source, schedules and every tag ID default
        /// to 0.
        /// </summary>
        public M_ATTR_Clock() 
        {
	        nClockSource = 0;
	        nTimeZone = 0;
	        nAdjustTime = 0;
	        bSyncTimeServer = 1;
	        bSyncPlcTag = 1;
	        strServerName = "";
	        nScheduleTimeServer = 0;
            nSchedulePlcTag = 0;
            nYearTagID = 0;
            nMonthTagID = 0;
            nDayTagID = 0;
            nDayofweekTagID = 0;
            nHourTagID = 0;
            nMinuteTagID = 0;
            nSecondTagID = 0;
        }
    }
    
    public class M_ATTR_Option
    {
        public byte bBackup;				
        public byte bAutoSave;				
        public byte nAutoSaveInterval;		
        public string strBackupPath;			
        public unsafe M_ATTR_Option(int address) : this((tagOPTION*)address) { }
        /// <summary>
        /// Bit 0 of the first byte gives bBackup and bit 1 gives bAutoSave, so 0x02 yields bBackup
        /// 0 and bAutoSave 1. The interval is byte 1, and the backup path string is at byte 4.
        /// </summary>
        public unsafe M_ATTR_Option(tagOPTION* pOption)
        {
            byte bOp = *(byte*)pOption;
            bBackup = (byte)(bOp&0x00000001);
            bAutoSave = (byte)((bOp & 0x00000002)>>1);
            nAutoSaveInterval = *((byte*)pOption + 1);
            strBackupPath = Module1.memMarshalToManagedFromString((ATL.NativeString*)((byte*)pOption + 4));
        }
        public M_ATTR_Option() 
        {
            bBackup = 1;
            bAutoSave = 1;
            nAutoSaveInterval = 0;
            strBackupPath = "";
        }
    }

    public class M_Net_General
    {

        public byte bUse;				
        public string strPanelName;			
        public unsafe M_Net_General(int address) : this((tagNET_GENERAL*)address) { }
        /// <summary>
        /// Keeps only bit 0 of the first byte; the panel name string is at byte offset 4.
        /// </summary>
        public unsafe M_Net_General(tagNET_GENERAL* pGeneral)
        {
            bUse = (byte)((*(byte*)pGeneral) & 0x00000001);
            strPanelName = Module1.memMarshalToManagedFromString((ATL.NativeString*)((byte*)pGeneral + 4));
        }
        public M_Net_General()
        {
            bUse = 1;
            strPanelName = "";
        }
    }
 
    public class M_Net_Card
    {
	    public string strCard;				
	    public string strMACAddress;			
	    public byte bUse;					
	    public byte bUseDHCP;				
	    public string strIPAddress;			
	    public string strSubnetMask;			
	    public string strDefaultGateway;	
        public unsafe M_Net_Card(int address) : this((tagNET_CARD*)address) { }
        /// <summary>
        /// Reads five strings at byte offsets 0, 4, 12, 16 and 20, with a flag byte at 8 between
        /// them: bit 0 gives bUse and bit 1 gives bUseDHCP.
        /// </summary>
        public unsafe M_Net_Card(tagNET_CARD* pCard)
        {
	        strCard = Module1.memMarshalToManagedFromString((ATL.NativeString*)((Byte*)pCard + 0));
	        strMACAddress = Module1.memMarshalToManagedFromString((ATL.NativeString*)((Byte*)pCard + 4));
            byte bNC = *((byte*)pCard + 8);
	        bUse = (byte)(bNC&0x00000001);
            bUseDHCP = (byte)((bNC&0x00000002)>>1);
	        strIPAddress = Module1.memMarshalToManagedFromString((ATL.NativeString*)((Byte*)pCard + 12));
	        strSubnetMask = Module1.memMarshalToManagedFromString((ATL.NativeString*)((Byte*)pCard + 16));
	        strDefaultGateway = Module1.memMarshalToManagedFromString((ATL.NativeString*)( (Byte*)pCard + 20));
        }
        public M_Net_Card()
        {
            strCard = "";
	        strMACAddress = "";
	        bUse = 1;
	        bUseDHCP = 1;
	        strIPAddress = "";
	        strSubnetMask = "";
            strDefaultGateway = "";
        }

    }

    public class M_Net_DNS
    {

        public byte bUseDNS;				
        public string strPreferredDNS;
        public string strAlternateDNS;
        public unsafe M_Net_DNS(int address, int index) : this((tagNET_DNS*)address, index) { }
        /// <summary>
        /// Treats pDNS as an array of 12-byte entries and reads the entry at index, so index 2
        /// starts 24 bytes in. index must fall inside the native array. Within an entry, bit 0 of
        /// byte 0 is the use flag, and the two server strings sit at bytes 4 and 8.
        /// </summary>
        public unsafe M_Net_DNS(tagNET_DNS* pDNS, int index)
        {
            tagNET_DNS* pTarget = (tagNET_DNS*)((byte*)pDNS + (index * 12));
            bUseDNS = (byte)((*(byte *)pTarget) & 0x00000001);
            strPreferredDNS = Module1.memMarshalToManagedFromString((ATL.NativeString*)((byte*)pTarget + 4));
            strAlternateDNS = Module1.memMarshalToManagedFromString((ATL.NativeString*)((byte*)pTarget + 8));
        }
        public M_Net_DNS()
        {
            bUseDNS = 1;
            strPreferredDNS = "";
            strAlternateDNS = "";
        }
    }
    
    
    public class M_Net_FTP 
    {
	    public byte bUse;					
	    public byte bAnonymous;			
	    public Int32 nPortNo;		
	    public byte nUserRestriction;
	    public string strAccount;			
	    public string strPassword;
        public unsafe M_Net_FTP(int address) : this((tagNET_FTP*)address) { }
        /// <summary>
        /// Bits 0 and 1 of byte 0 give bUse and bAnonymous. The port is a 32-bit int at byte 4, the
        /// restriction byte is at 8, and the account and password strings are at 12 and 16.
        /// </summary>
        public unsafe M_Net_FTP(tagNET_FTP * pFTP)
        {
            Byte bFTP = *(byte*)pFTP;
	        bUse = (byte)(bFTP&0x00000001);
            bAnonymous = (byte)((bFTP&0x00000002)>>1);
	        nPortNo = *(Int32*)((Byte*)pFTP + 4);
	        nUserRestriction = *(byte*)((Byte*)pFTP + 8);
	        strAccount = Module1.memMarshalToManagedFromString((ATL.NativeString*)((Byte*)pFTP + 12));
	        strPassword = Module1.memMarshalToManagedFromString((ATL.NativeString*)((Byte*)pFTP + 16));
        }
        /// <summary>
        /// Port 21 is the standard FTP control port.
        /// </summary>
        public M_Net_FTP()
        {
	        bUse = 1;
	        bAnonymous = 1;
	        nPortNo = 21;
	        nUserRestriction = 1;
	        strAccount = "";
            strPassword = "";
        }

    }
    
    public class M_Net_Mail
    {
    	public string strMailServer;
	    public string strMailAddress;
	    public byte bLogonInfo;									
	    public byte bSmtpAuth;									
	    public byte bSmtpSSL;									
	    public byte bPop3SSL;									
	    public string strAccount;				
	    public string strPassword;
        public UInt16 nNET_SMTP_PortNo;
        public UInt16 nNET_POP3_PortNo;

        public unsafe M_Net_Mail(int mail, int project) : this((tagNET_MAIL*)mail, (tagPRJ*)project) { }
        /// <summary>
        /// Four flags come from byte 8, one per bit: logon info, SMTP auth, SMTP SSL and POP3 SSL,
        /// in bit order 0 to 3. For 0x0A, bSmtpAuth and bPop3SSL are 1 and the other two are 0. The
        /// ports are read as 16-bit values from byte offsets 154 and 156 of the project record
        /// rather than the mail block, so both pointers must be valid.
        /// </summary>
        public unsafe M_Net_Mail(tagNET_MAIL * pMail, tagPRJ * pPrj)
        {
	        strMailServer = Module1.memMarshalToManagedFromString((ATL.NativeString*)((Byte*)pMail + 0));
	        strMailAddress = Module1.memMarshalToManagedFromString((ATL.NativeString*)((Byte*)pMail + 4));
            byte bMail = *(byte*)((Byte*)pMail + 8);
	        bLogonInfo = (byte)(bMail&0x00000001);
	        bSmtpAuth = (byte)((bMail&0x00000002)>>1);
	        bSmtpSSL = (byte)((bMail&0x00000004)>>2);
	        bPop3SSL = (byte)((bMail&0x00000008)>>3);
	        strAccount = Module1.memMarshalToManagedFromString((ATL.NativeString*)((Byte*)pMail + 12));
	        strPassword = Module1.memMarshalToManagedFromString((ATL.NativeString*)((Byte*)pMail + 16));

	        nNET_SMTP_PortNo = *(UInt16*)((Byte*)pPrj + 154);
	        nNET_POP3_PortNo = *(UInt16*)((Byte*)pPrj + 156);
        }
        /// <summary>
        /// 25 and 110 are the standard SMTP and POP3 ports.
        /// </summary>
        public M_Net_Mail()
        {
	        strMailServer = "";
	        strMailAddress = "";
	        bLogonInfo = 1; 	
	        bSmtpAuth = 1; 	
	        bSmtpSSL = 1; 		
	        bPop3SSL = 1; 		
	        strAccount = "";
	        strPassword = "";
	        nNET_SMTP_PortNo = 25;
	        nNET_POP3_PortNo = 110;
        }
    }
 
    public class M_Net_Web_Logon 
    {
	    public byte bUse;
	    public string strAccountName;
        public string strPassword;
        /// <summary>
        /// Has only a pointer constructor. Bit 0 of byte 0 gives bUse, and the account and password
        /// strings sit at byte offsets 4 and 8.
        /// </summary>
        public unsafe M_Net_Web_Logon(tagNET_WEB_LOGON* pLogon)
        {
            bUse = (byte)((*(Byte*)pLogon) & 0x00000001);
            strAccountName = Module1.memMarshalToManagedFromString((ATL.NativeString*)((Byte*)pLogon + 4));
            strPassword = Module1.memMarshalToManagedFromString((ATL.NativeString*)((Byte*)pLogon + 8));
        }
        public M_Net_Web_Logon()
        {
	        bUse = 1;
            strAccountName = "";
            strPassword = "";
        }
    }

    public class M_Net_Web
    {
        public byte bUse;
        /// <summary>
        /// Dereferences web directly as a byte address and keeps only bit 0.
        /// </summary>
        public unsafe M_Net_Web(int web, int project)
        {
            bUse = (byte)((*(byte*)web) & 0x00000001);
        }
        public M_Net_Web()
        {
            bUse = 1;
        }
    }

    public class M_Net_Remote
    {
        public byte bUse;
        /// <summary>
        /// Dereferences remote directly as a byte address and keeps only bit 0.
        /// </summary>
        public unsafe M_Net_Remote(int remote)
        {
            bUse = (byte)((*(byte*)remote) & 0x00000001);
        }
        public M_Net_Remote()
        {
            bUse = 1;
        }
    }
}
