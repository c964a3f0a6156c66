-- The project database: every table and column that the parts read and write.
-- The editor creates a new project's database from this file (SQLite, through the Jet stand-in).

-- Tag database: devices (0: system tags, 1: internal tags, 2 on: controllers) and tags.
CREATE TABLE Device (DeviceID INTEGER PRIMARY KEY, DeviceName TEXT, Protocol INTEGER);
CREATE TABLE Tag (TagID INTEGER PRIMARY KEY, TagName TEXT, DeviceID INTEGER, DataType INTEGER, DataCount INTEGER,
    MemoryType TEXT, Address TEXT, Bit INTEGER, Flag INTEGER, Retentive INTEGER, ArrayStart INTEGER, ArrayEnd INTEGER);

-- Event Manager (Manage_EventManager.EventManage): the events (AlarmID 1 to 999; EventType, the kind
-- of condition: 0 tag, 1 date/time, 2 screen, 3 tag combination, -1 none), their condition and their
-- actions in order (ActionNo from 1; ActionID = AlarmID * 100 + ActionNo; ActionType: 0 alarm, 1 tag,
-- 2 tag copy, 3 sound, 4 screen capture, 5 mail, 6 FTP, 7 backlight, 8 screen change, 9 message box,
-- 10 math), each action's settings in the table of its kind by ActionID. Texts per language in columns
-- 1 to 9 (embedded tags as <@tagID>); bools 0/1; tags by tag ID. AlarmConditionTag holds the tag
-- condition (ConditionNo 0) and the tag conditions of a tag combination (ConditionNo 1 to 4).
CREATE TABLE AlarmEvent (AlarmID INTEGER PRIMARY KEY, EventName TEXT, EventType INTEGER);
CREATE TABLE AlarmConditionTag (AlarmID INTEGER, ConditionNo INTEGER, TagID INTEGER, AlarmState INTEGER, ExprString TEXT,
    LimitMin REAL, LimitMax REAL, PRIMARY KEY (AlarmID, ConditionNo));
CREATE TABLE AlarmConditionTime (AlarmID INTEGER PRIMARY KEY, Week INTEGER, StartTime TEXT, EndTime TEXT, AllDayEvent INTEGER,
    EveryHour INTEGER, EveryMin INTEGER);
CREATE TABLE AlarmConditionScreen (AlarmID INTEGER PRIMARY KEY, ScreenNumber INTEGER, WhenScreenIs INTEGER);
CREATE TABLE AlarmConditionTagCombination (AlarmID INTEGER PRIMARY KEY, CombinationType INTEGER);
CREATE TABLE AlarmAction (ActionID INTEGER PRIMARY KEY, AlarmID INTEGER, ActionNo INTEGER, ActionType INTEGER, ActionEnable INTEGER);
CREATE TABLE AlarmActionAlarm (ActionID INTEGER PRIMARY KEY,
    Text1 TEXT, Text2 TEXT, Text3 TEXT, Text4 TEXT, Text5 TEXT, Text6 TEXT, Text7 TEXT, Text8 TEXT, Text9 TEXT,
    Log INTEGER, Confirmation INTEGER, AlarmSave INTEGER, AlarmDisplay INTEGER, AlarmTextColor INTEGER, AlarmBackColor INTEGER,
    AlarmTextBlink INTEGER, AlarmBackBlink INTEGER);
CREATE TABLE AlarmActionTag (ActionID INTEGER PRIMARY KEY, TagID INTEGER, WriteState INTEGER, WriteValue TEXT, DataType INTEGER,
    ByteSwap INTEGER);
CREATE TABLE AlarmActionTagCopy (ActionID INTEGER PRIMARY KEY, SrcTagID INTEGER, DstTagID INTEGER, SrcByteSwap INTEGER,
    DstByteSwap INTEGER);
CREATE TABLE AlarmActionSound (ActionID INTEGER PRIMARY KEY, SoundFile TEXT, SoundRepeat INTEGER);
CREATE TABLE AlarmActionScreenCapture (ActionID INTEGER PRIMARY KEY, ScreenNumber INTEGER, SaveFileName TEXT, IsDateTime INTEGER);
CREATE TABLE AlarmActionMail (ActionID INTEGER PRIMARY KEY, SendAddress TEXT,
    Title1 TEXT, Title2 TEXT, Title3 TEXT, Title4 TEXT, Title5 TEXT, Title6 TEXT, Title7 TEXT, Title8 TEXT, Title9 TEXT,
    Message1 TEXT, Message2 TEXT, Message3 TEXT, Message4 TEXT, Message5 TEXT, Message6 TEXT, Message7 TEXT, Message8 TEXT, Message9 TEXT,
    AttachedFileInfo TEXT);
CREATE TABLE AlarmActionFTP (ActionID INTEGER PRIMARY KEY, SendAddress TEXT, SendFileInfo TEXT);
CREATE TABLE AlarmActionBacklight (ActionID INTEGER PRIMARY KEY, Backlight INTEGER);
CREATE TABLE AlarmActionScreenChange (ActionID INTEGER PRIMARY KEY, ScreenChange INTEGER);
CREATE TABLE AlarmActionMsgBox (ActionID INTEGER PRIMARY KEY, Icon INTEGER,
    Title1 TEXT, Title2 TEXT, Title3 TEXT, Title4 TEXT, Title5 TEXT, Title6 TEXT, Title7 TEXT, Title8 TEXT, Title9 TEXT,
    Text1 TEXT, Text2 TEXT, Text3 TEXT, Text4 TEXT, Text5 TEXT, Text6 TEXT, Text7 TEXT, Text8 TEXT, Text9 TEXT);
CREATE TABLE AlarmActionMath (ActionID INTEGER PRIMARY KEY, TagID INTEGER, Formula TEXT, FormulaDisplay TEXT, IsHexMode INTEGER,
    ErrorFlagTagID INTEGER, ErrorCodeTagID INTEGER);

-- User messages (MsgID from 1; texts per language in String1 to String9) and the address books of
-- the mail and FTP actions (a mail entry's name or address may be an ASCII tag instead: NameTagID,
-- MailAddressTagID, 0 for text, with its byte swap).
CREATE TABLE Message (MsgID INTEGER PRIMARY KEY, TextForeColor INTEGER, TextForeBlink INTEGER, TextBackColor INTEGER,
    TextBackBlink INTEGER, TextFontID INTEGER, TextSize INTEGER, Log INTEGER, LogWriteTo INTEGER, Sound INTEGER, SoundFile TEXT,
    SoundRepeat INTEGER, String1 TEXT, String2 TEXT, String3 TEXT, String4 TEXT, String5 TEXT, String6 TEXT, String7 TEXT,
    String8 TEXT, String9 TEXT);
CREATE TABLE MailAddrBook (MailAddrID INTEGER PRIMARY KEY, Name TEXT, MailAddress TEXT, Language INTEGER,
    NameTagID INTEGER DEFAULT 0, MailAddressTagID INTEGER DEFAULT 0, NameTagByteSwap INTEGER DEFAULT 0, MailAddressTagByteSwap INTEGER DEFAULT 0);
CREATE TABLE FTPAddrBook (FTPAddrID INTEGER PRIMARY KEY, ServerName TEXT, ServerAddress TEXT, Path TEXT, PASV INTEGER,
    Anonymous INTEGER, ID TEXT, Password TEXT);
