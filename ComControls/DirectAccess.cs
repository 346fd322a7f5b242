using DalveTra.CoSoG2.ComControls.BasicPar;
using DalveTra.MeCom.Core;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace DalveTra.CoSoG2.ComControls
{
    /// <summary>
    /// Reads and writes single parameter values of the connected device by ID and instance.
    /// </summary>
    public static class DirectAccess
    {
        /// <summary>
        /// The option texts of parameters that take an option; the device value is the position
        /// in the list.
        /// </summary>
        internal static readonly Dictionary<ushort, string[]> Options = new Dictionary<ushort, string[]>
        {
            [2100] = new[] { "OFF", "ON" },
            [2101] = new[] { "Set Current", "Analog Voltage Input", "Light Power Control", "Lookup Table", "Signal Generator" },
            [3000] = new[] { "Set Power", "Analog Voltage Input" },
            [3300] = new[] { "Custom", "Sine", "Square", "Triangle" },
            [6100] = new[] { "No Function", "Signal Control", "LDD OK", "HW Enable (edge)", "HW Enable", "Fan PWM", "Fan Tacho", "Toggle HW Enable",
                             "LDD Run", "Pump", "Dev Addr +1", "Dev Addr +2", "Dev Addr +4", "Fan Stop", "Fix 0", "Pulse Input" },
            [6110] = new[] { "Disabled", "External 1", "External 2" },
            [6230] = new[] { "25 kHz", "1 kHz" },
            [10002] = new[] { "Disabled", "Enabled" },
        };

        private static MeComQuerySet querySet;

        private static MeComBasicCmd basicCmd;

        /// <summary>
        /// The Number controls created so far.
        /// </summary>
        public static List<Number> NumbersNoTextUpdateAlways { get; } = new List<Number>();

        public static void Initialize(MeComQuerySet querySet)
        {
            DirectAccess.querySet = querySet;
            basicCmd = new MeComBasicCmd(querySet);
        }

        /// <summary>
        /// NaN when the link is not ready or the read fails.
        /// </summary>
        public static float GetValue(ushort id, byte inst)
        {
            if (querySet == null || !querySet.IsReady)
            {
                return float.NaN;
            }

            try
            {
                return basicCmd.GetFloatValue(null, id, inst);
            }
            catch (Exception)
            {
                return float.NaN;
            }
        }

        public static void SetValue(ushort id, byte inst, float value)
        {
            basicCmd.SetFloatValue(null, id, inst, value);
        }

        /// <summary>
        /// Writes an option text as its position in the option list, and any other text as an
        /// invariant-culture number. False means nothing was written.
        /// </summary>
        public static bool SetImportValue(ushort id, byte inst, string text)
        {
            float value;
            if (Options.TryGetValue(id, out var options))
            {
                value = Array.IndexOf(options, text);
                if (value < 0)
                {
                    return false;
                }
            }
            else if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return false;
            }

            SetValue(id, inst, value);
            return true;
        }
    }
}
