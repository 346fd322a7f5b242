// Stand-in for the driver's basic commands: reads and writes the values of the simulated driver
// in MeComQuerySet. The driver is a device and is not rebuilt here.
using System.Collections.Generic;

namespace DalveTra.MeCom.Core
{
    public class MeComBasicCmd
    {
        private readonly MeComQuerySet querySet;

        public MeComBasicCmd(MeComQuerySet querySet)
        {
            this.querySet = querySet;
        }

        /// <summary>
        /// A null address means the one connected device.
        /// </summary>
        public float GetFloatValue(byte? address, ushort id, byte inst)
        {
            lock (this.querySet.Sync)
            {
                return this.querySet.Values.GetValueOrDefault((id, inst));
            }
        }

        public void SetFloatValue(byte? address, ushort id, byte inst, float value)
        {
            lock (this.querySet.Sync)
            {
                this.querySet.Values[(id, inst)] = value;
            }
        }

        /// <summary>
        /// Copies the values to the simulated flash.
        /// </summary>
        public void TriggerParameterSaveToFlash()
        {
            lock (this.querySet.Sync)
            {
                foreach (var value in this.querySet.Values)
                {
                    this.querySet.Flash[value.Key] = value.Value;
                }
            }
        }
    }
}
