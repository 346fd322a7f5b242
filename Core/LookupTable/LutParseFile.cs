using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace DalveTra.MeCom.LDD.LookupTable
{
    /// <summary>
    /// Reads a lookup table CSV file: one row per table step, one column per table instance
    /// (1, 2, ...), fields separated by ',' or ';', numbers in invariant culture.
    /// </summary>
    public static class LutParseFile
    {
        /// <summary>
        /// Returns one entry per column. Empty lines are skipped; a field that is no number or a
        /// table outside the limits throws with the line number.
        /// </summary>
        public static List<LutEntry> ParseCSV(string path, LutLimits limits)
        {
            var entries = new List<LutEntry>();
            var lineNr = 0;
            foreach (var line in File.ReadLines(path))
            {
                lineNr++;
                if (string.IsNullOrWhiteSpace(line))
                {
                    continue;
                }

                var fields = line.Split(',', ';');
                for (var column = 0; column < fields.Length; column++)
                {
                    if (!float.TryParse(fields[column], NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
                    {
                        throw new InvalidDataException($"Line {lineNr}: '{fields[column]}' is no number");
                    }

                    if (value < limits.MinValue || value > limits.MaxValue)
                    {
                        throw new InvalidDataException($"Line {lineNr}: {value} is outside {limits.MinValue} to {limits.MaxValue}");
                    }

                    if (entries.Count <= column)
                    {
                        entries.Add(new LutEntry());
                    }

                    entries[column].Records.Add(value);
                    if (entries[column].Records.Count > limits.MaxRecordCount)
                    {
                        throw new InvalidDataException($"Line {lineNr}: more than {limits.MaxRecordCount} records");
                    }
                }
            }

            return entries;
        }
    }

    /// <summary>
    /// One table instance: the values of one column.
    /// </summary>
    public class LutEntry
    {
        internal List<float> Records { get; } = new List<float>();

        public List<float> GetLUTRecords()
        {
            return this.Records;
        }
    }

    /// <summary>
    /// The record count and value range a device accepts.
    /// </summary>
    public class LutLimits
    {
        public static readonly LutLimits LUT130x_LIMITS = new LutLimits(16384, 0f, 10f);

        private LutLimits(int maxRecordCount, float minValue, float maxValue)
        {
            this.MaxRecordCount = maxRecordCount;
            this.MinValue = minValue;
            this.MaxValue = maxValue;
        }

        public int MaxRecordCount { get; }

        public float MinValue { get; }

        public float MaxValue { get; }
    }
}
