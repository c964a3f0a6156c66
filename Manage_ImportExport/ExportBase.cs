/*
 * Gives an export one open connection to the project database with a transaction begun on it, and
 * rolls that transaction back on Dispose, so uncommitted work such as temporary tables does not
 * stay in the database. Static helpers build the save file name and path for the CSV or XLS type.
 */
using System;
using System.Data.OleDb;
using System.IO;
using PPGLIB_Managed;

namespace Manage_ImportExport
{
    /// <summary>
    /// エクスポートの基底クラス。
    /// プロジェクトデータベースへの接続とトランザクションを持つ。一時テーブルはトランザクションの中で作り、
    /// 破棄するときにロールバックして消す。
    /// </summary>
    class ExportBase : IDisposable
    {
        public enum ExportFileType
        {
            CSV = 0,
            XLS = 1,
        }

        protected ManagedLibrary _manageLIB;
        protected OleDbConnection dbConnection;

        protected OleDbTransaction dbTransaction { get; private set; }

        /// <summary>
        /// Leaves the connection and transaction null, so Dispose has nothing to release.
        /// </summary>
        public ExportBase()
        {
        }

        public ExportBase(ManagedLibrary library)
        {
            _manageLIB = library;
            dbConnection = new OleDbConnection(library.ConnectionString);
            dbConnection.Open();
            // An instance built this way must be disposed, or the connection stays open.
            dbTransaction = dbConnection.BeginTransaction();
        }

        public void Dispose()
        {
            if (dbTransaction != null)
            {
                dbTransaction.Rollback();
                dbTransaction.Dispose();
                dbTransaction = null;
            }
            if (dbConnection != null)
            {
                dbConnection.Close();
                dbConnection.Dispose();
                dbConnection = null;
            }
        }

        //ファイル名 (拡張子付き)
        public static string GetSaveFileName(string fileName, ExportFileType fileType)
        {
            // Any type other than CSV gets .xls, so "EventManager" with XLS gives
            // "EventManager.xls".
            return fileName + (fileType == ExportFileType.CSV ? ".csv" : ".xls");
        }

        //保存先のパス
        public static string GetSavePath(string savePath, string fileName, ExportFileType fileType)
        {
            return Path.Combine(savePath, GetSaveFileName(fileName, fileType));
        }
    }
}
