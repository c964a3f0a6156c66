using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Text.RegularExpressions;

namespace PPGLIB_Managed
{
    /// <summary>
    /// An entry of the project's mail address book (table MailAddrBook), numbered AddrID_Min to
    /// AddrID_Max; the mail actions of the events name entries by this number. Name and
    /// MailAddress are either text or an ASCII tag (NameTagID / MailAddressTagID, 0 for text, with
    /// its byte swap); Language is 0 to 8.
    /// </summary>
    public class MailAddressStruct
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
        public int Language { get; set; }
        public int NameTagID { get; set; }
        public bool NameTagByteSwap { get; set; }
        public int MailAddressTagID { get; set; }
        public bool MailAddressByteSwap { get; set; }

        protected string _Name { get; set; }
        protected string _MailAddress { get; set; }

        public virtual string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public virtual string MailAddress
        {
            get { return _MailAddress; }
            set { _MailAddress = value; }
        }

        public MailAddressStruct()
        {
            _Name = "";
            _MailAddress = "";
        }

        /// <summary>
        /// A mail address: a local part and a domain of dot-separated labels, joined by one '@',
        /// without spaces (for example "operator@plant.example").
        /// </summary>
        static public bool CheckMailAddress(string target)
        {
            return target != null && Regex.IsMatch(target, @"^[^@\s]+@[^@\s.]+(\.[^@\s.]+)+$");
        }

        /// <summary>
        /// The mail address book in number order.
        /// </summary>
        static public List<MailAddressStruct> LoadMailAddressList(string connectionString)
        {
            List<MailAddressStruct> list = new List<MailAddressStruct>();
            using (OleDbConnection dbConnection = new OleDbConnection(connectionString))
            {
                dbConnection.Open();
                using (OleDbCommand dbCommand = dbConnection.CreateCommand())
                {
                    dbCommand.CommandText = "SELECT [MailAddrID],[Name],[MailAddress],[Language],[NameTagID],[MailAddressTagID],[NameTagByteSwap],[MailAddressTagByteSwap] FROM MailAddrBook ORDER BY [MailAddrID];";
                    using (OleDbDataReader reader = dbCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            MailAddressStruct item = new MailAddressStruct();
                            item.AddrID = Convert.ToInt32(reader[0]);
                            item.Name = reader[1].ToString();
                            item.MailAddress = reader[2].ToString();
                            item.Language = Convert.ToInt32(reader[3]);
                            item.NameTagID = Convert.ToInt32(reader[4]);
                            item.MailAddressTagID = Convert.ToInt32(reader[5]);
                            item.NameTagByteSwap = Convert.ToInt32(reader[6]) != 0;
                            item.MailAddressByteSwap = Convert.ToInt32(reader[7]) != 0;
                            list.Add(item);
                        }
                    }
                }
            }
            return list;
        }
    }
}
