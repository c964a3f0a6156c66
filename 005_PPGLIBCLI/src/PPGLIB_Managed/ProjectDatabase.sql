-- The project database: every table and column that the parts read and write.
-- The editor creates a new project's database from this file (SQLite, through the Jet stand-in).

-- Tag database: devices (0: system tags, 1: internal tags, 2 on: controllers) and tags.
CREATE TABLE Device (DeviceID INTEGER PRIMARY KEY, DeviceName TEXT, Protocol INTEGER);
CREATE TABLE Tag (TagID INTEGER PRIMARY KEY, TagName TEXT, DeviceID INTEGER, DataType INTEGER, DataCount INTEGER,
    MemoryType TEXT, Address TEXT, Bit INTEGER, Flag INTEGER, Retentive INTEGER, ArrayStart INTEGER, ArrayEnd INTEGER);
