// Stand-in for the driver's serial link: it connects to one simulated driver held in memory.
// The driver is a device and is not rebuilt here.
using System.Collections.Generic;

namespace DalveTra.MeCom.Core
{
    /// <summary>
    /// A connected link to one simulated driver. Parameter values are kept by (id, instance) and
    /// are 0 until written, except the serial number (102, instance 1).
    /// </summary>
    public class MeComQuerySet
    {
        private const float SerialNumber = 12345;

        internal readonly object Sync = new object();

        internal readonly Dictionary<(ushort Id, byte Inst), float> Values = new Dictionary<(ushort Id, byte Inst), float> { [(102, 1)] = SerialNumber };

        internal readonly Dictionary<(ushort Id, byte Inst), float> Flash = new Dictionary<(ushort Id, byte Inst), float>();

        internal readonly Dictionary<(ushort Id, byte Inst), float[]> BigData = new Dictionary<(ushort Id, byte Inst), float[]>();

        public bool IsReady => true;
    }
}
