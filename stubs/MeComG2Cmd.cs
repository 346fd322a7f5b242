// Stand-in for the driver's big data commands: stores a list in the simulated driver in
// MeComQuerySet. The driver is a device and is not rebuilt here.
using System;

namespace DalveTra.MeCom.Core
{
    public class MeComG2Cmd
    {
        public enum MeParType
        {
            LIST_32BIT,
        }

        private const int BlockSize = 64;

        private readonly MeComQuerySet querySet;

        public MeComG2Cmd(MeComQuerySet querySet)
        {
            this.querySet = querySet;
        }

        /// <summary>
        /// Sends the records block by block, reporting the progress in percent after each block.
        /// A null address means the one connected device.
        /// </summary>
        public void SetBigData(byte? address, ushort id, byte inst, MeParType type, float[] records, Action<double> progress)
        {
            var stored = new float[records.Length];
            for (var sent = 0; sent < records.Length; sent += BlockSize)
            {
                var count = Math.Min(BlockSize, records.Length - sent);
                Array.Copy(records, sent, stored, sent, count);
                progress(100.0 * (sent + count) / records.Length);
            }

            lock (this.querySet.Sync)
            {
                this.querySet.BigData[(id, inst)] = stored;
            }
        }
    }
}
