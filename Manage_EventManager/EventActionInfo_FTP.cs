using System;
using System.Collections.Generic;
using System.Linq;
using PPGLIB_Managed;

namespace Manage_EventManager
{
    /// <summary>
    /// FTP action: sends files to the FTP address-book entries SendAddress ("1,3": entry numbers
    /// separated by ','). SendFileInfo codes the files, one kind per line ('\n'), the items of a
    /// line separated by '\t':
    ///   "1"                          the log of the message database
    ///   "2"                          the log of the Event Manager
    ///   "3" then screen, object ...  the logs of line trend graphs (object name)
    ///   "4" then screen, object ...  the logs of PID faceplate trend graphs
    ///   "6" then alarm, action, screen ...  screen-capture images of screen-capture actions
    ///                                (event number, action number from 1, captured screen, 0: current)
    /// For example "1\n3\t2\tTrend1\t5\tTrend2\n".
    /// </summary>
    public class EventActionInfo_FTP : EventActionInfo
    {
        private const string TEXT_MESSAGELOG = "Log Message of Message Database";
        private const string TEXT_EVENTLOG = "Log Message of EventManager";
        private const string TEXT_LINETREND = "Line Trend Graph Scr#";
        private const string TEXT_PIDTREND = "PID Faceplate Trend Graph Scr#";
        private const string TEXT_SCREENCAPTURE = "Screen Capture Image Alm#";

        public override string ActionString { get { return "FTP"; } }

        public string SendAddress { get; set; }
        public string SendFileInfo { get; set; }

        public EventActionInfo_FTP()
        {
            SendAddress = "";
            SendFileInfo = "";
        }

        /// <summary>
        /// The files as text, one entry per file: "Log Message of Message Database", "Log Message
        /// of EventManager", "Line Trend Graph Scr#2 Trend1", "PID Faceplate Trend Graph Scr#2
        /// PID1", "Screen Capture Image Alm#12 Act#3 &lt;Scr#7&gt;" (the import reads this form).
        /// isCheckExist: leave out the files that are no longer made: a trend graph not on its
        /// screen or not saving its log, a screen-capture action not in captureEventList, a screen
        /// not in screenInfoList. isWithScreenName: add the screen's name, " (Main)".
        /// </summary>
        public List<string> LoadSendFilesList(ManagedLibrary manageLIB, ref Dictionary<int, SCREENINFO> screenInfoList, ref List<EventSendFile_ScreenCapture> captureEventList, bool isCheckExist, bool isWithScreenName)
        {
            return MakeSendFilesList(SendFileInfo, manageLIB, screenInfoList, captureEventList, isCheckExist, isWithScreenName);
        }

        //コード (SendFileInfo の形) をファイルごとの文字列にする (manageLIB, captureEventList が null なら画面だけを見る)
        internal static List<string> MakeSendFilesList(string sendFileInfo, ManagedLibrary manageLIB, Dictionary<int, SCREENINFO> screenInfoList
            , List<EventSendFile_ScreenCapture> captureEventList, bool isCheckExist, bool isWithScreenName)
        {
            List<string> result = new List<string>();
            List<EventSendFile_ObjectFile> lineTrendList = null;
            List<EventSendFile_ObjectFile> pidTrendList = null;
            if (isCheckExist && manageLIB != null)
            {
                lineTrendList = new List<EventSendFile_ObjectFile>();
                pidTrendList = new List<EventSendFile_ObjectFile>();
                EventManage.LoadLogObjectList(manageLIB, screenInfoList, lineTrendList, pidTrendList);
            }

            foreach (string line in (sendFileInfo ?? "").Split('\n'))
            {
                string[] items = line.Split('\t');
                switch (items[0].Trim())
                {
                    case "1":
                        result.Add(TEXT_MESSAGELOG);
                        break;
                    case "2":
                        result.Add(TEXT_EVENTLOG);
                        break;
                    case "3":
                    case "4":
                        bool isLineTrend = items[0].Trim() == "3";
                        for (int i = 1; i + 1 < items.Length; i += 2)
                        {
                            int screenNumber;
                            if (!int.TryParse(items[i], out screenNumber))
                                continue;
                            string objectName = items[i + 1];
                            if (isCheckExist)
                            {
                                if (screenInfoList == null || !screenInfoList.ContainsKey(screenNumber))
                                    continue;
                                List<EventSendFile_ObjectFile> objectList = isLineTrend ? lineTrendList : pidTrendList;
                                if (objectList != null && !objectList.Any(o => o.ScreenNumber == screenNumber && string.Compare(o.ObjectName, objectName, true) == 0))
                                    continue;
                            }
                            result.Add((isLineTrend ? TEXT_LINETREND : TEXT_PIDTREND) + screenNumber.ToString() + " " + objectName
                                + ScreenNameText(screenInfoList, screenNumber, isWithScreenName));
                        }
                        break;
                    case "6":
                        for (int i = 1; i + 2 < items.Length; i += 3)
                        {
                            int alarmID, actionNumber, screenNumber;
                            if (!int.TryParse(items[i], out alarmID) || !int.TryParse(items[i + 1], out actionNumber) || !int.TryParse(items[i + 2], out screenNumber))
                                continue;
                            if (isCheckExist)
                            {
                                if (screenNumber != 0 && (screenInfoList == null || !screenInfoList.ContainsKey(screenNumber)))
                                    continue;
                                if (captureEventList != null && !captureEventList.Any(c => c.AlarmID == alarmID && c.ActionNumber == actionNumber && c.ScreenNumber == screenNumber))
                                    continue;
                            }
                            result.Add(TEXT_SCREENCAPTURE + alarmID.ToString() + " Act#" + actionNumber.ToString() + " <Scr#" + screenNumber.ToString() + ">"
                                + ScreenNameText(screenInfoList, screenNumber, isWithScreenName));
                        }
                        break;
                }
            }
            return result;
        }

        private static string ScreenNameText(Dictionary<int, SCREENINFO> screenInfoList, int screenNumber, bool isWithScreenName)
        {
            if (isWithScreenName && screenInfoList != null && screenInfoList.ContainsKey(screenNumber))
                return " (" + screenInfoList[screenNumber].ScreenName + ")";
            return "";
        }
    }
}
