/*
 * Reads a two-spectrum mzML file through the class export and checks every field of both scan
 * dictionaries; ReadAll also serves the other reading tests.
 */
using System;
using System.Collections.Generic;
using WcfRawDataReaderClient;
using Xunit;
using static MzMLDataReader.Tests.MzMlFiles;

namespace MzMLDataReader.Tests
{
    public sealed class ReadScansTests : IDisposable
    {
        private readonly MzMlFiles files = new MzMlFiles();

        public void Dispose() => files.Dispose();

        /// <summary>
        /// Takes the two calls as delegates so that both interface methods and static exports fit.
        /// It reads until readNextScan returns null and disposes the reader even when a call
        /// throws.
        /// </summary>
        internal static List<IDictionary<string, object>> ReadAll(Func<string, byte[], IDisposable> createReader,
            Func<IDisposable, IDictionary<string, object>> readNextScan, string fileName)
        {
            var scans = new List<IDictionary<string, object>>();
            using (var reader = createReader(fileName, new byte[0]))
            {
                for (var scan = readNextScan(reader); scan != null; scan = readNextScan(reader))
                {
                    scans.Add(scan);
                }
            }
            return scans;
        }

        [Fact]
        public void ClassExportReadsEachScanOfAnMzMlFile()
        {
            var reader = (IGenericDataReader)Plugin.Export("MsDataImportCreateJobMethod", Plugin.LcmsReader);
            var fileName = files.Write(Document("\n",
                Spectrum(0, "ms1", 1.5, Arrays(new[] { 100.5, 200.25 }, new[] { 10.0, 20.0 })),
                Spectrum(1, "ms2", 1.75, Arrays(new[] { 50.5, 60.5, 70.5 }, new[] { 1.0, 2.0, 3.0 }), precursorMz: 445.12)));

            var scans = ReadAll(reader.CreateReader, reader.ReadNextScan, fileName);

            Assert.Equal(2, scans.Count);
            // Values written as doubles come back as float arrays.
            Assert.Equal(new[] { 100.5f, 200.25f }, scans[0]["masses"]);
            Assert.Equal(new[] { 10f, 20f }, scans[0]["intensities"]);
            // 1.5 minutes in the file comes back as 90 seconds, and 1.75 as 105.
            Assert.Equal(TimeSpan.FromSeconds(90), scans[0]["retentionTime"]);
            // The scan number follows the spectrum id: scan=1 for index 0.
            Assert.Equal(1, scans[0]["scanNumber"]);
            Assert.Equal("Centroided", scans[0]["indicatedScanType"]);
            Assert.Equal("Positive", scans[0]["ionizationPolarity"]);
            // An MS1 scan has no precursor key at all, rather than a null value.
            Assert.False(scans[0].ContainsKey("precursor"));

            Assert.Equal(new[] { 50.5f, 60.5f, 70.5f }, scans[1]["masses"]);
            Assert.Equal(new[] { 1f, 2f, 3f }, scans[1]["intensities"]);
            Assert.Equal(TimeSpan.FromSeconds(105), scans[1]["retentionTime"]);
            Assert.Equal(2, scans[1]["scanNumber"]);
            Assert.Equal("Profiled", scans[1]["indicatedScanType"]);
            Assert.Equal("Negative", scans[1]["ionizationPolarity"]);
            Assert.Equal(445.12, scans[1]["precursor"]);
        }
    }
}
