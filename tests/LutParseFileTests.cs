/*
 * Tests the lookup table CSV reader with files at a temporary path that Dispose removes after each
 * test. They cover the split into table instances, the line number in each error, and missing and
 * empty files.
 */
using DalveTra.MeCom.LDD.LookupTable;
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace DalveTra.Core.Tests
{
    public class LutParseFileTests : IDisposable
    {
        private readonly string path = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(this.path);
        }

        [Fact]
        public void EachColumnIsOneTableInstance()
        {
            // Both separators and a blank line are used; each column becomes one instance.
            File.WriteAllText(this.path, "0.5,1\n\n1.5;2\n");

            var entries = LutParseFile.ParseCSV(this.path, LutLimits.LUT130x_LIMITS);

            Assert.Equal(2, entries.Count);
            Assert.Equal(new[] { 0.5f, 1.5f }, entries[0].GetLUTRecords());
            Assert.Equal(new[] { 1f, 2f }, entries[1].GetLUTRecords());
        }

        [Theory]
        [InlineData("1,2\n1,10.5\n", "Line 2")]
        [InlineData("1,2\n\n1,x\n", "Line 3")]
        [InlineData(null, "Line 16385")]
        public void BadTableThrowsNamingTheLine(string content, string line)
        {
            File.WriteAllText(this.path, content ?? string.Concat(Enumerable.Repeat("1\n", LutLimits.LUT130x_LIMITS.MaxRecordCount + 1)));

            var exception = Assert.ThrowsAny<Exception>(() => LutParseFile.ParseCSV(this.path, LutLimits.LUT130x_LIMITS));

            Assert.Contains(line + ":", exception.Message);
        }

        [Fact]
        public void MissingFileThrowsAndEmptyFileGivesNoTable()
        {
            Assert.Throws<FileNotFoundException>(() => LutParseFile.ParseCSV(this.path + ".missing", LutLimits.LUT130x_LIMITS));

            File.WriteAllText(this.path, "\n\n");
            Assert.Empty(LutParseFile.ParseCSV(this.path, LutLimits.LUT130x_LIMITS));
        }
    }
}
