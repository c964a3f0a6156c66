using System;
using System.Collections.Generic;
using PPGLIB_Managed;

namespace Manage_EventManager
{
    /// <summary>
    /// Mail action: sends a mail with Title and Message (both per language; Message with embedded
    /// tags in the stored form) to the mail address-book entries SendAddress ("1,3": entry numbers
    /// separated by ','). AttachedFileInfo is the attached file in the coded form of
    /// EventActionInfo_FTP.SendFileInfo (a mail attaches one file at most).
    /// </summary>
    public class EventActionInfo_Mail : EventActionInfo
    {
        public override string ActionString { get { return "Mail"; } }

        public string SendAddress { get; set; }
        //言語ごとの文字列 (各言語の後に '\t')
        public string Title { get; set; }
        public string Message { get; set; }
        public string AttachedFileInfo { get; set; }

        public EventActionInfo_Mail()
        {
            SendAddress = "";
            Title = EmptyLanguageText;
            Message = EmptyLanguageText;
            AttachedFileInfo = "";
        }

        /// <summary>
        /// The attached file as text (as EventActionInfo_FTP.LoadSendFilesList writes each file);
        /// "" when there is none. isCheckExist: leave out a file whose screen is not in
        /// screenInfoList; isWithScreenName: add the screen's name.
        /// </summary>
        public string LoadSendFileText(ref Dictionary<int, SCREENINFO> screenInfoList, bool isCheckExist, bool isWithScreenName)
        {
            List<string> list = EventActionInfo_FTP.MakeSendFilesList(AttachedFileInfo, null, screenInfoList, null, isCheckExist, isWithScreenName);
            return string.Join("\n", list.ToArray());
        }
    }
}
