using System;
using System.Runtime.InteropServices;

namespace Editor
{
    // The editor's table of project attributes in unmanaged memory, in the 32-bit layout that the
    // managed library reads with Marshal.ReadInt32 (offsets in PPGLIB_CLI/CLILibrary.cs). The
    // memory lies below 2 GiB (mmap with MAP_32BIT), so its 32-bit addresses work in this 64-bit
    // process. Strings are 32-bit pointers to zero-terminated UTF-16 text.
    public class NativeTable
    {
        [DllImport("libc")]
        private static extern IntPtr mmap(IntPtr address, UIntPtr length, int protection, int flags, int file, IntPtr offset);

        private const int PROT_READ_WRITE = 3;
        private const int MAP_PRIVATE_ANONYMOUS_32BIT = 0x02 | 0x20 | 0x40;
        private const int ARENA_SIZE = 1 << 20;

        private readonly IntPtr _arena;
        private int _used;

        public IntPtr Address { get; private set; }
        public int Project { get; private set; }
        public int Attribute { get; private set; }
        public int Option { get; private set; }
        public int Network { get; private set; }

        public NativeTable(Project project)
        {
            _arena = mmap(IntPtr.Zero, new UIntPtr(ARENA_SIZE), PROT_READ_WRITE, MAP_PRIVATE_ANONYMOUS_32BIT, -1, IntPtr.Zero);
            if (_arena == new IntPtr(-1))
                throw new OutOfMemoryException("mmap below 2 GiB failed");

            Address = new IntPtr(Alloc(44));
            Project = Alloc(160);
            Attribute = Alloc(452);
            Option = Alloc(8);
            Network = Alloc(600);
            Marshal.WriteInt32(Address, 0, Project);
            Marshal.WriteInt32(Address, 4, Attribute);
            Marshal.WriteInt32(Address, 8, Option);
            Marshal.WriteInt32(Address, 40, Network);

            WriteString(Project + 92, project.Folder);
            WriteString(Project + 96, project.Name);
            Marshal.WriteInt16(new IntPtr(Project + 154), 25);
            Marshal.WriteInt16(new IntPtr(Project + 156), 110);

            // The editor always has 8 password groups; those the project doesn't name are "Group n".
            for (int i = 0; i < 8; i++)
            {
                PasswordGroup password = i < project.Passwords.Count ? project.Passwords[i] : new PasswordGroup { Name = "Group " + (i + 1) };
                int entry = Attribute + 92 + i * 16;
                WriteString(entry, password.Name);
                Marshal.WriteByte(new IntPtr(entry + 4), password.Type);
                Marshal.WriteInt32(new IntPtr(entry + 8), (int)password.Value);
                Marshal.WriteInt16(new IntPtr(entry + 12), password.TagID);
            }
            foreach (Language language in project.Languages)
            {
                int entry = Attribute + 252 + language.Index * 20;
                WriteString(entry, language.Name);
                Marshal.WriteByte(new IntPtr(entry + 4), (byte)language.SystemLanguage);
                WriteString(entry + 8, language.Font);
                Marshal.WriteInt16(new IntPtr(entry + 14), (short)language.ErrorTextSize);
                Marshal.WriteInt16(new IntPtr(entry + 16), (short)language.AlarmTextSize);
            }
        }

        // A zeroed block of the arena; its address fits in 31 bits.
        public int Alloc(int size)
        {
            if (_used + size > ARENA_SIZE)
                throw new OutOfMemoryException("editor table is full");
            int address = (int)_arena.ToInt64() + _used;
            for (int i = 0; i < size; i++)
                Marshal.WriteByte(new IntPtr(address + i), 0);
            _used += (size + 7) & ~7;
            return address;
        }

        // Stores the text and writes its 32-bit pointer at the field's address.
        public void WriteString(int field, string text)
        {
            int address = 0;
            if (text != null)
            {
                address = Alloc((text.Length + 1) * 2);
                Marshal.Copy(text.ToCharArray(), 0, new IntPtr(address), text.Length);
            }
            Marshal.WriteInt32(new IntPtr(field), address);
        }
    }
}
