using System;
using System.Collections.Generic;
using System.Data.OleDb;

namespace PPGLIB_Managed
{
    /// <summary>
    /// An entry of the mail address book (MailAddrBook in the project database); a mail action of
    /// the Event Manager sends to entries by their number.
    /// </summary>
    public class MailAddressStruct
    {
        public int AddrID { get; set; }

        //アドレス帳のエントリ (番号順)
        public static List<MailAddressStruct> LoadMailAddressList(string connectionString)
        {
            List<MailAddressStruct> list = new List<MailAddressStruct>();
            using (OleDbConnection dbConnection = new OleDbConnection(connectionString))
            {
                dbConnection.Open();
                using (OleDbCommand dbCommand = dbConnection.CreateCommand())
                {
                    dbCommand.CommandText = "SELECT [MailAddrID] FROM [MailAddrBook] ORDER BY [MailAddrID];";
                    using (OleDbDataReader dbReader = dbCommand.ExecuteReader())
                    {
                        while (dbReader.Read())
                        {
                            MailAddressStruct item = new MailAddressStruct();
                            item.AddrID = Convert.ToInt32(dbReader["MailAddrID"]);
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
