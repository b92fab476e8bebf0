/*
 * Pins the reader's rules for mzML input through the class export's CreateReader and ReadNextScan.
 * The rules cover what may lie between spectra, binary precision and zlib, retention time units,
 * which spectrum levels are kept, indexed files and the exact error for each faulty file. Two
 * further tests cover the remaining members and repeat a read through the static delegate exports.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using WcfRawDataReaderClient;
using Xunit;
using static MzMLDataReader.Tests.MzMlFiles;
using Scan = System.Collections.Generic.IDictionary<string, object>;

namespace MzMLDataReader.Tests
{
    public sealed class ReadingRulesTests : IDisposable
    {
        /// <summary>
        /// Two values each, so the arrays have equal length unless a test swaps one out.
        /// </summary>
        private static readonly double[] Masses = { 100.5, 200.25 }, Intensities = { 10, 20 };
        private readonly MzMlFiles files = new MzMlFiles();
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own temp folder.
        /// </summary>
        private readonly IGenericDataReader reader = (IGenericDataReader)Plugin.Export("MsDataImportCreateJobMethod", Plugin.LcmsReader);

        public void Dispose() => files.Dispose();

        private Scan[] Read(string xml) => ReadScansTests.ReadAll(reader.CreateReader, reader.ReadNextScan, files.Write(xml)).ToArray();

        [Theory]
        [InlineData("\n")]
        [InlineData("")]
        public void EverySpectrumIsReadWhateverLiesBetweenThem(string separator)
        {
            var spectra = Enumerable.Range(0, 3).Select(i => Spectrum(i, "ms1", i, Arrays(Masses, Intensities))).ToArray();

            var scans = Read(Document(separator, spectra));

            // Scan numbers 1 to 3 come from the ids whether spectra sit on separate lines or back
            // to back.
            Assert.Equal(new object[] { 1, 2, 3 }, scans.Select(s => s["scanNumber"]));
        }

        [Theory]
        [InlineData(Float64, false)]
        [InlineData(Float32, true)]
        public void EncodedArraysDecodeToTheirValues(string precision, bool zlib)
        {
            // Covers plain 64-bit and zlib-compressed 32-bit arrays; both decode to the same
            // floats.
            var arrays = Array("MS:1000514", Masses, precision, zlib) + Array("MS:1000515", Intensities, precision, zlib);

            var scan = Read(Document("\n", Spectrum(0, "ms1", 1, arrays))).Single();

            Assert.Equal(new[] { 100.5f, 200.25f }, scan["masses"]);
            Assert.Equal(new[] { 10f, 20f }, scan["intensities"]);
        }

        [Theory]
        [InlineData("UO:0000031", 120)]
        [InlineData("UO:0000010", 2)]
        public void RetentionTimeIsReadInItsUnit(string unit, double seconds)
        {
            // The value 2 reads as 120 seconds when in minutes and as 2 seconds with UO:0000010.
            var scan = Read(Document("\n", Spectrum(0, "ms1", 2, Arrays(Masses, Intensities), unit))).Single();

            Assert.Equal(TimeSpan.FromSeconds(seconds), scan["retentionTime"]);
        }

        /// <summary>
        /// The first file holds an ms3 spectrum between two ms1 ones and reads as scans 1 and 3.
        /// The second wraps the document in an indexedmzML root and still reads.
        /// </summary>
        public static TheoryData<string, int[]> ReadableFiles => new TheoryData<string, int[]>
        {
            { Document("\n", Spectrum(0, "ms1", 1, Arrays(Masses, Intensities)), Spectrum(1, "ms3", 2, Arrays(Masses, Intensities)), Spectrum(2, "ms1", 3, Arrays(Masses, Intensities))), new[] { 1, 3 } },
            { Document("\n", Spectrum(0, "ms1", 1, Arrays(Masses, Intensities))).Replace("<mzML ", @"<indexedmzML xmlns=""http://psi.hupo.org/ms/mzml""><mzML ").Replace("</mzML>", "</mzML><indexListOffset>0</indexListOffset></indexedmzML>"), new[] { 1 } },
        };

        [Theory]
        [MemberData(nameof(ReadableFiles))]
        public void OnlyMsAndMsmsSpectraAreReadAlsoFromAnIndexedFile(string xml, int[] scanNumbers)
        {
            Assert.Equal(scanNumbers, Read(xml).Select(s => (int)s["scanNumber"]));
        }

        /// <summary>
        /// Each faulty file is paired with the exact message expected; the null entry makes the
        /// test use a path inside a folder that does not exist.
        /// </summary>
        public static TheoryData<string, string> FaultyFiles => new TheoryData<string, string>
        {
            { Document("\n", Spectrum(0, "ms1", 1, Arrays(Masses, Intensities))).Replace("mzML", "mzXML"), "The selected file is not a valid mzML file." },
            { Document("\n", Spectrum(0, "ms1", 1, Arrays(Masses, Intensities))).Replace("</spectrumList>", ""), "File is not valid xml" },
            { null, "File does not exist" },
            { Document("\n", Spectrum(0, "ms1", 1, Arrays(Masses, Intensities), "UO:0000032")), "Contains invalid retention time units" },
            { Document("\n", Spectrum(0, "ms1", 1, Arrays(Masses, new double[] { 10 }))), "m/z and intentsity arrays have different lenghts." },
            { Document("\n", Spectrum(0, "ms1", 1, Arrays(Masses, Intensities).Replace(Float32, "MS:1000519"))), "Invalid precision value found" },
        };

        [Theory]
        [MemberData(nameof(FaultyFiles))]
        public void AFaultyFileGivesItsError(string xml, string message)
        {
            var fileName = xml == null ? Path.Combine(files.Folder, "missing", "sample.mzML") : files.Write(xml);

            // Each fault surfaces as an InvalidOperationException, whether CreateReader or a later
            // ReadNextScan throws it.
            var error = Assert.Throws<InvalidOperationException>(() => ReadScansTests.ReadAll(reader.CreateReader, reader.ReadNextScan, fileName));

            Assert.Equal(message, error.Message);
        }

        [Fact]
        public void ClassExportGivesTheFileAndHandsScansBack()
        {
            var fileName = files.Write(Document("\n", Spectrum(0, "ms1", 1, Arrays(Masses, Intensities))));
            // This scan comes from an earlier, already disposed reader, so the post-processing
            // checks below only need it back as the same instance.
            var scan = ReadScansTests.ReadAll(reader.CreateReader, reader.ReadNextScan, fileName).Single();

            using (var stream = reader.Streams(fileName).Single())
            using (var mzMlReader = reader.CreateReader(fileName, new byte[0]))
            {
                var bytes = new MemoryStream();
                stream.CopyTo(bytes);
                // Streams yields the file's bytes unchanged.
                Assert.Equal(File.ReadAllBytes(fileName), bytes.ToArray());
                Assert.Same(scan, reader.PostProcessMSMethods(mzMlReader, scan));
                Assert.Same(scan, reader.PostProcessMsmsMethods(mzMlReader, scan));
                // Conversion details are an empty conversionDetails element.
                Assert.True(XNode.DeepEquals(new XElement("conversionDetails"), reader.GetConversionDetails(mzMlReader)));
            }
        }

        [Fact]
        public void StaticExportsReadTheScansAndGiveTheFile()
        {
            // These are the same calls as static exports, turned into delegates by Plugin.Method.
            var createReader = Plugin.Method<Func<string, byte[], IDisposable>>("MsDataCreateReaderMethod");
            var readSpectra = Plugin.Method<Func<IDisposable, Scan>>("MsDataReadSpectraMethod");
            var streams = Plugin.Method<Func<string, System.Collections.Generic.IEnumerable<Stream>>>("MsDataStreamsMethod");
            var fileName = files.Write(Document("\n",
                Spectrum(0, "ms1", 1, Arrays(Masses, Intensities)),
                Spectrum(1, "ms2", 2, Arrays(Masses, Intensities), precursorMz: 445.12)));

            var scans = ReadScansTests.ReadAll(createReader, readSpectra, fileName);

            Assert.Equal(new object[] { 1, 2 }, scans.Select(s => s["scanNumber"]));
            Assert.Equal(new[] { 100.5f, 200.25f }, scans[1]["masses"]);
            // The value 2 in minutes reads as two minutes through this path too.
            Assert.Equal(TimeSpan.FromMinutes(2), scans[1]["retentionTime"]);
            Assert.Equal("Profiled", scans[1]["indicatedScanType"]);
            Assert.Equal(445.12, scans[1]["precursor"]);
            Assert.False(scans[0].ContainsKey("precursor"));
            using (var stream = streams(fileName).Single())
            {
                // The stream covers the whole file.
                Assert.Equal(new FileInfo(fileName).Length, stream.Length);
            }
        }
    }
}
