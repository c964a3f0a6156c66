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
    public class Memory
    {
        public string Type;
        public bool ReadOnly;
        public int Base;
        public uint Min;
        public uint Max;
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
                        Memories = p.Elements("Memory").Select(m => new Memory
                        {
                            Type = (string)m.Attribute("type"),
                            ReadOnly = (string)m.Attribute("access") == "R",
                            Base = (int?)m.Attribute("base") ?? 10,
                            Min = (uint)m.Attribute("min"),
                            Max = (uint)m.Attribute("max"),
                        }).ToList(),
                    }).ToList();
                }
                return _all;
            }
        }

        public static Protocol Find(int id)
        {
            return All.FirstOrDefault(p => p.ID == id);
        }
    }
}
