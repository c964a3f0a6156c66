using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Editor
{
    public class Protocol
    {
        public int ID;
        public string Name;
        public short NodeMin;
        public short NodeMax;
        public bool Ethernet;
        public List<Memory> Memories = new List<Memory>();
    }

    // A memory area of a controller: its address prefix, access (R or RW), number base and range.
    // A named memory's addresses are names in the controller (tag or element names), not numbers.
    public class Memory
    {
        public string Type;
        public bool ReadOnly;
        public int Base;
        public uint Min;
        public uint Max;
        public bool Named;
    }

    // The controller protocols that the editor knows (protocols.xml).
    public static class Protocols
    {
        private static List<Protocol> _all;

        public static List<Protocol> All
        {
            get
            {
                if (_all == null)
                {
                    XElement root = XDocument.Load(typeof(Protocols).Assembly.GetManifestResourceStream("protocols.xml")).Root;
                    _all = root.Elements("Protocol").Select(p => new Protocol
                    {
                        ID = (int)p.Attribute("id"),
                        Name = (string)p.Attribute("name"),
                        NodeMin = (short)((int?)p.Attribute("nodeMin") ?? 0),
                        NodeMax = (short)((int?)p.Attribute("nodeMax") ?? 0),
                        Ethernet = (int?)p.Attribute("ethernet") == 1,
                        Memories = p.Elements("Memory").Select(MakeMemory).ToList(),
                    }).ToList();
                }
                return _all;
            }
        }

        // The range is written in the memory's number base; a named memory has none.
        private static Memory MakeMemory(XElement m)
        {
            int numberBase = (int?)m.Attribute("base") ?? 10;
            return new Memory
            {
                Type = (string)m.Attribute("type"),
                ReadOnly = (string)m.Attribute("access") == "R",
                Base = numberBase,
                Min = m.Attribute("min") != null ? System.Convert.ToUInt32((string)m.Attribute("min"), numberBase) : 0,
                Max = m.Attribute("max") != null ? System.Convert.ToUInt32((string)m.Attribute("max"), numberBase) : 0,
                Named = (int?)m.Attribute("named") == 1,
            };
        }

        public static Protocol Find(int id)
        {
            return All.FirstOrDefault(p => p.ID == id);
        }
    }
}
