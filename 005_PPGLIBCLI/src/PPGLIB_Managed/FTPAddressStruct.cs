using System;
using System.Collections.Generic;
using System.Data.OleDb;

namespace PPGLIB_Managed
{
    /// <summary>
    /// An entry of the FTP address book (FTPAddrBook in the project database); an FTP action of
    /// the Event Manager sends to entries by their number.
    /// </summary>
    public class FTPAddressStruct
    {
        public int AddrID { get; set; }

        //アドレス帳のエントリ (番号順)
        public static List<FTPAddressStruct> LoadFTPAddressList(string connectionString)
        {
            List<FTPAddressStruct> list = new List<FTPAddressStruct>();
            using (OleDbConnection dbConnection = new OleDbConnection(connectionString))
            {
                dbConnection.Open();
                using (OleDbCommand dbCommand = dbConnection.CreateCommand())
                {
                    dbCommand.CommandText = "SELECT [FTPAddrID] FROM [FTPAddrBook] ORDER BY [FTPAddrID];";
                    using (OleDbDataReader dbReader = dbCommand.ExecuteReader())
                    {
                        while (dbReader.Read())
                        {
                            FTPAddressStruct item = new FTPAddressStruct();
                            item.AddrID = Convert.ToInt32(dbReader["FTPAddrID"]);
                            list.Add(item);
                        }
                    }
                }
                dbConnection.Close();
            }
            return list;
        }
    }
}
