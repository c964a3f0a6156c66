/*
 * Provides the static entry point for a map import and the exception type for parse failures.
 * ImportEntivityMap creates and initialises a ManagedLibrary for the given window handle, then
 * runs Manage_ImportEntivityMap inside a using block so its Dispose runs when the import finishes.
 * ImportParseException carries the failure category and optional extra text alongside the message.
 */
using System;

using PPGLIB_CLI;
using PPGLIB_Managed;

namespace Manage_ImportExport
{
    /// <summary>
    /// インポート処理のエントリポイント
    /// </summary>
    public class ImportEntivity
    {
        /// <summary>
        /// Entity MAPインポート処理
        /// </summary>
        public static void ImportEntivityMap(IntPtr hwnd, short deviceID, string importFile)
        {
            var library = new ManagedLibrary();
            library.Init(hwnd, false);

            // The library is initialised above before the importer is built, because the
            // importer's base constructor receives it.
            using (var import = new Manage_ImportEntivityMap(library))
            {
                import.ImportMap(deviceID, importFile);
            }
        }
    }

    /// <summary>
    /// 抽出関係の例外
    /// </summary>
    public class ImportParseException : Exception
    {
        public enum CheckType : int
        {
            Integer = 0,            //!< 整数
            EmbeddedString = 1,     //!< Embedded文字列
            Bit = 2,                //!< bit
            FileName = 3,           //!< ファイル名
            Tag = 4,                //!< タグ
            String = 5,             //!< 文字列
            Math = 6,               //!< 汎用数式
            MathFormula = 7,        //!< 大小判定の数式
        };

        public CheckType ErrorType { get; set; }

        public string MoreInfo { get; set; }

        /// <summary>
        /// moreInfo defaults to empty, so callers that pass only a message and a category get
        /// MoreInfo "".
        /// </summary>
        public ImportParseException(string error, CheckType type, string moreInfo = "")
            : base(error)
        {
            ErrorType = type;
            MoreInfo = moreInfo;
        }
    }
}
