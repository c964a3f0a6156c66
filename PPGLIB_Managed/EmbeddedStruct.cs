using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Editor;

namespace PPGLIB_Managed
{
    /// <summary>
    /// A tag embedded in a text (alarm, message, mail and object texts show the tag's value there).
    /// Stored texts hold each embedded tag as "&lt;@tagID&gt;"; the import and export files write it
    /// as "&lt;#TagName&gt;", and a display shows it as "####".
    /// </summary>
    public class EmbeddedStruct
    {
        private const string DISPLAY_TEXT = "####";
        private static readonly Regex StoredItem = new Regex(@"<@(-?\d+)>");
        private static readonly Regex FileItem = new Regex(@"<#([^<>]*)>");

        public short TagID;

        //1つの文字列に埋め込めるタグの数
        static public int MAX_EMBEDDED
        {
            get { return 8; }
        }

        //アラーム文字列に埋め込めるタグの数 (プロジェクトの設定)
        static public int GetMaxEmbedded_Alarm(ManagedLibrary manageLIB)
        {
            return EditorApp.Current.AlarmMaxEmbedded > 0 ? EditorApp.Current.AlarmMaxEmbedded : MAX_EMBEDDED;
        }

        //言語別の文字列 (タブ区切り) から language の文字列を表示用にする
        static public string DecodeEmbeddedText(string languageText, int language)
        {
            List<string> texts = new List<string>();
            ManagedLibrary.DivineString(languageText, ref texts, ManagedLibrary.MAX_LANGUAGE, '\t');
            List<EmbeddedStruct> embeddedList = new List<EmbeddedStruct>();
            return (0 <= language && language < texts.Count) ? DecodeEmbeddedText(texts[language], ref embeddedList) : "";
        }

        //表示用の文字列と、埋め込まれたタグ
        static public string DecodeEmbeddedText(string encodeString, ref List<EmbeddedStruct> embeddedList)
        {
            List<EmbeddedStruct> list = embeddedList;
            string result = StoredItem.Replace(encodeString, match =>
            {
                list.Add(new EmbeddedStruct { TagID = short.Parse(match.Groups[1].Value) });
                return DISPLAY_TEXT;
            });
            return result;
        }

        //ファイルに書く形 (タグ名)
        static public string DecodeEmbeddedText_ForExport(string text, ManagedLibrary library)
        {
            return StoredItem.Replace(text, match => "<#" + library.GetTagNameFromID(short.Parse(match.Groups[1].Value)) + ">");
        }

        //ファイルの形 (タグ名) を格納する形 (タグ番号) にする。知らないタグ、多すぎるタグは例外 (メッセージに error)
        static public string EncodeEmbeddedText_ForImport(string text, ManagedLibrary manageLIB, string error, int maxEmbedded)
        {
            int count = 0;
            string result = FileItem.Replace(text, match =>
            {
                short tagID = manageLIB.GetTagIDFromName(match.Groups[1].Value);
                if (tagID <= 0)
                    throw new Exception(error + ": the tag \"" + match.Groups[1].Value + "\" is not in the tag database.");
                if (++count > maxEmbedded)
                    throw new Exception(error + ": more than " + maxEmbedded + " embedded tags.");
                return "<@" + tagID + ">";
            });
            return result;
        }
    }
}
