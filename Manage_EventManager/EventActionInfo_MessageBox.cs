using System;

namespace Manage_EventManager
{
    /// <summary>
    /// Message-box action: shows a message box with Title and Text (both per language; Text with
    /// embedded tags in the stored form). Icon: 0 information, 1 question, 2 exclamation, 3 error.
    /// </summary>
    public class EventActionInfo_MessageBox : EventActionInfo
    {
        public override string ActionString { get { return "Message Box"; } }

        public int Icon { get; set; }
        //言語ごとの文字列 (各言語の後に '\t')
        public string Title { get; set; }
        public string Text { get; set; }

        public EventActionInfo_MessageBox()
        {
            Title = EmptyLanguageText;
            Text = EmptyLanguageText;
        }
    }
}
