using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Data.Sqlite;

namespace Editor
{
    public class Device
    {
        public short DeviceID;
        public string DeviceName;
        public int Protocol;
    }

    public class Tag
    {
        public short TagID;
        public string TagName;
        public short DeviceID;
        public int DataType;
        public int DataCount;
        public string MemoryType;
        public string Address;
        public int Bit;
        public int Flag;
        public int Retentive;
        public int ArrayStart;
        public int ArrayEnd;
    }

    // The editor's tag database: the devices and tags of the project database (tables Device and
    // Tag). A new project database is made from the schema (ProjectDatabase.sql) and seeded with
    // the <Device> and <Tag> elements of project.xml.
    public class TagDatabase
    {
        private readonly string _path;

        public List<Device> Devices = new List<Device>();
        public List<Tag> Tags = new List<Tag>();

        private TagDatabase(string path)
        {
            _path = path;
        }

        public static SqliteConnection Connect(string path)
        {
            SQLitePCL.Batteries.Init();
            SqliteConnection connection = new SqliteConnection("Data Source=" + path);
            connection.Open();
            return connection;
        }

        public static TagDatabase Open(string path, XElement seed)
        {
            if (!File.Exists(path))
                Create(path, seed);
            TagDatabase database = new TagDatabase(path);
            database.Reload();
            return database;
        }

        private static void Create(string path, XElement seed)
        {
            string schema;
            using (StreamReader reader = new StreamReader(typeof(TagDatabase).Assembly.GetManifestResourceStream("ProjectDatabase.sql")))
                schema = reader.ReadToEnd();
            using (SqliteConnection connection = Connect(path))
            using (SqliteTransaction transaction = connection.BeginTransaction())
            {
                using (SqliteCommand command = connection.CreateCommand())
                {
                    // WAL lets the parts' readers and the editor's writer work on the file at once.
                    command.CommandText = "PRAGMA journal_mode=WAL;" + schema;
                    command.ExecuteNonQuery();
                }
                foreach (XElement e in seed.Elements("Device"))
                    Execute(connection, "INSERT INTO Device (DeviceID, DeviceName, Protocol) VALUES ($1, $2, $3)",
                        (int)e.Attribute("id"), (string)e.Attribute("name"), (int)e.Attribute("protocol"));
                foreach (XElement e in seed.Elements("Tag"))
                    WriteTag(connection, new Tag
                    {
                        TagID = (short)(int)e.Attribute("id"),
                        TagName = (string)e.Attribute("name"),
                        DeviceID = (short)(int)e.Attribute("device"),
                        DataType = (int)e.Attribute("type"),
                        DataCount = (int?)e.Attribute("count") ?? 1,
                        MemoryType = (string)e.Attribute("memory") ?? "",
                        Address = (string)e.Attribute("address") ?? "",
                        Bit = (int?)e.Attribute("bit") ?? 0xFF,
                        Flag = (int?)e.Attribute("flag") ?? 0xFF,
                        Retentive = (int?)e.Attribute("retentive") ?? 0,
                    });
                transaction.Commit();
            }
        }

        private static void Execute(SqliteConnection connection, string sql, params object[] values)
        {
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("$" + (i + 1), values[i] ?? (object)DBNull.Value);
                command.ExecuteNonQuery();
            }
        }

        private static void WriteTag(SqliteConnection connection, Tag tag)
        {
            Execute(connection, "INSERT OR REPLACE INTO Tag (TagID, TagName, DeviceID, DataType, DataCount, MemoryType, Address, Bit, Flag, Retentive, ArrayStart, ArrayEnd)"
                + " VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12)",
                tag.TagID, tag.TagName, tag.DeviceID, tag.DataType, tag.DataCount, tag.MemoryType, tag.Address,
                tag.Bit, tag.Flag, tag.Retentive, tag.ArrayStart, tag.ArrayEnd);
        }

        public void Reload()
        {
            Devices.Clear();
            Tags.Clear();
            using (SqliteConnection connection = Connect(_path))
            {
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT DeviceID, DeviceName, Protocol FROM Device ORDER BY DeviceID";
                    using (SqliteDataReader reader = command.ExecuteReader())
                        while (reader.Read())
                            Devices.Add(new Device { DeviceID = (short)reader.GetInt32(0), DeviceName = reader.GetString(1), Protocol = reader.GetInt32(2) });
                }
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT TagID, TagName, DeviceID, DataType, DataCount, MemoryType, Address, Bit, Flag, Retentive, ArrayStart, ArrayEnd FROM Tag ORDER BY TagID";
                    using (SqliteDataReader reader = command.ExecuteReader())
                        while (reader.Read())
                            Tags.Add(new Tag
                            {
                                TagID = (short)reader.GetInt32(0),
                                TagName = reader.GetString(1),
                                DeviceID = (short)reader.GetInt32(2),
                                DataType = reader.GetInt32(3),
                                DataCount = reader.GetInt32(4),
                                MemoryType = reader.IsDBNull(5) ? "" : reader.GetString(5),
                                Address = reader.IsDBNull(6) ? "" : reader.GetString(6),
                                Bit = reader.IsDBNull(7) ? 0 : reader.GetInt32(7),
                                Flag = reader.IsDBNull(8) ? 0 : reader.GetInt32(8),
                                Retentive = reader.IsDBNull(9) ? 0 : reader.GetInt32(9),
                                ArrayStart = reader.IsDBNull(10) ? 0 : reader.GetInt32(10),
                                ArrayEnd = reader.IsDBNull(11) ? 0 : reader.GetInt32(11),
                            });
                }
            }
        }

        public Tag Find(short tagID)
        {
            return Tags.FirstOrDefault(t => t.TagID == tagID);
        }

        public Tag Find(string tagName)
        {
            return Tags.FirstOrDefault(t => string.Compare(t.TagName, tagName, true) == 0);
        }

        public Device FindDevice(short deviceID)
        {
            return Devices.FirstOrDefault(d => d.DeviceID == deviceID);
        }

        // Adds the tags or overwrites those with the same ID, and removes the deleted IDs.
        public void Write(IEnumerable<Tag> tags, IEnumerable<short> deleted)
        {
            using (SqliteConnection connection = Connect(_path))
            using (SqliteTransaction transaction = connection.BeginTransaction())
            {
                foreach (Tag tag in tags)
                    WriteTag(connection, tag);
                foreach (short tagID in deleted)
                    Execute(connection, "DELETE FROM Tag WHERE TagID = $1", tagID);
                transaction.Commit();
            }
            Reload();
        }

        public void AddDevice(Device device)
        {
            using (SqliteConnection connection = Connect(_path))
                Execute(connection, "INSERT INTO Device (DeviceID, DeviceName, Protocol) VALUES ($1, $2, $3)", device.DeviceID, device.DeviceName, device.Protocol);
            Reload();
        }
    }
}
