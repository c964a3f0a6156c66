using System;
using System.Collections.Generic;
using System.Data.OleDb;

namespace PPGLIB_Managed
{
    /// <summary>
    /// An entry of the project's FTP address book (table FTPAddrBook), numbered AddrID_Min to
    /// AddrID_Max; the FTP actions of the events name entries by this number. Password is kept as
    /// stored (Base64).
    /// </summary>
    public class FTPAddressStruct
    {
        //アドレス番号の範囲
        static public int AddrID_Min
        {
            get { return 1; }
        }

        static public int AddrID_Max
        {
            get { return 100; }
        }

        public int AddrID { get; set; }
        public string ServerAddress { get; set; }
        public bool Pasv { get; set; }
        public bool Anonymous { get; set; }

        protected string _ServerName { get; set; }
        protected string _Path { get; set; }
        protected string _ID { get; set; }
        protected string _Password { get; set; }

        public virtual string ServerName
        {
            get { return _ServerName; }
            set { _ServerName = value; }
        }

        public virtual string Path
        {
            get { return _Path; }
            set { _Path = value; }
        }

        public virtual string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public virtual string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }

        public FTPAddressStruct()
        {
            ServerAddress = "";
            // Backing fields are set directly so the constructor calls no overridden virtual
            // property.
            _ServerName = "";
            _Path = "";
            _ID = "";
            _Password = "";
        }

        /// <summary>
        /// The FTP address book in number order.
        /// </summary>
        static public List<FTPAddressStruct> LoadFTPAddressList(string connectionString)
        {
            List<FTPAddressStruct> list = new List<FTPAddressStruct>();
            using (OleDbConnection dbConnection = new OleDbConnection(connectionString))
            {
                dbConnection.Open();
                using (OleDbCommand dbCommand = dbConnection.CreateCommand())
                {
                    // ORDER BY gives the list its number order; rows are added as read.
                    dbCommand.CommandText = "SELECT [FTPAddrID],[ServerName],[ServerAddress],[Path],[PASV],[Anonymous],[ID],[Password] FROM FTPAddrBook ORDER BY [FTPAddrID];";
                    using (OleDbDataReader reader = dbCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            FTPAddressStruct item = new FTPAddressStruct();
                            // A NULL number throws here and stops the whole load, because
                            // Convert.ToInt32 cannot convert DBNull.
                            item.AddrID = Convert.ToInt32(reader[0]);
                            // DBNull.ToString() is empty, so NULL text columns load as "" rather
                            // than null.
                            item.ServerName = reader[1].ToString();
                            item.ServerAddress = reader[2].ToString();
                            item.Path = reader[3].ToString();
                            // Any nonzero value counts as on, including -1 from a Yes/No column.
                            item.Pasv = Convert.ToInt32(reader[4]) != 0;
                            item.Anonymous = Convert.ToInt32(reader[5]) != 0;
                            item.ID = reader[6].ToString();
                            // The stored Base64 text is kept as it is and is not decoded here.
                            item.Password = reader[7].ToString();
                            list.Add(item);
                        }
                    }
                }
            }
            return list;
        }
    }
}
