/*
 * Gives the tests the plug-in's MEF exports as a host would see them, and writes throwaway mzML
 * input. Plugin composes the reader's assembly once into a static container and picks an export by
 * contract name plus MethodIdentifier metadata. Static-method exports are turned into typed
 * delegates. MzMlFiles owns a fresh temp folder per instance, builds mzML text from Document,
 * Spectrum, Arrays and Array, and deletes the folder on Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.IO;
using System.Linq;
using MzMLDataReader;

namespace MzMLDataReader.Tests
{
    /// <summary>The plug-in's MEF exports, composed as the host composes them.</summary>
    internal static class Plugin
    {
        public const string LcmsReader = "77AB15F9-BB85-4953-A5AF-98DB713C84A4";
        public const string Api = "9D683869-7905-49CF-AEA7-8D7E8D6FB78B";

        /// <summary>
        /// The true argument makes the container thread-safe; because it is static, it is built
        /// once and shared by all tests.
        /// </summary>
        private static readonly CompositionContainer container =
            new CompositionContainer(new AssemblyCatalog(typeof(MzMlReader).Assembly), true);

        /// <summary>
        /// Contract names get the host's prefix, and Single throws unless exactly one export
        /// carries the given MethodIdentifier.
        /// </summary>
        public static object Export(string contract, string methodIdentifier) =>
            container.GetExports<object, IDictionary<string, object>>("Nonlinear.Rothbury.Lcms." + contract)
                .Single(e => (string)e.Metadata["MethodIdentifier"] == methodIdentifier).Value;

        /// <summary>
        /// Static method exports come back as ExportedDelegate, which CreateDelegate binds to T;
        /// the Api identifier is always used here.
        /// </summary>
        public static T Method<T>(string contract) where T : Delegate =>
            (T)((ExportedDelegate)Export(contract, Api)).CreateDelegate(typeof(T));
    }

    /// <summary>Writes small mzML files into a temporary folder of their own.</summary>
    internal sealed class MzMlFiles : IDisposable
    {
        public const string Float32 = "MS:1000521", Float64 = "MS:1000523", Minutes = "UO:0000031";

        public string Folder { get; } = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        public string Write(string xml)
        {
            // Every call writes the same file name, so a later Write replaces the earlier file.
            var path = Path.Combine(Folder, "sample.mzML");
            File.WriteAllText(path, xml);
            return path;
        }

        /// <summary>
        /// The separator is written before, between and after the spectra, so tests can vary what
        /// lies between elements; each spectrum refers to one of the three param groups by id.
        /// </summary>
        public static string Document(string separator, params string[] spectra) =>
            $@"<?xml version=""1.0"" encoding=""utf-8""?>
<mzML xmlns=""http://psi.hupo.org/ms/mzml"">
  <referenceableParamGroupList count=""3"">
    <referenceableParamGroup id=""ms1""><cvParam accession=""MS:1000579""/><cvParam accession=""MS:1000127""/><cvParam accession=""MS:1000130""/></referenceableParamGroup>
    <referenceableParamGroup id=""ms2""><cvParam accession=""MS:1000511"" value=""2""/><cvParam accession=""MS:1000128""/><cvParam accession=""MS:1000129""/></referenceableParamGroup>
    <referenceableParamGroup id=""ms3""><cvParam accession=""MS:1000511"" value=""3""/><cvParam accession=""MS:1000127""/></referenceableParamGroup>
  </referenceableParamGroupList>
  <run id=""run""><spectrumList count=""{spectra.Length}"">{separator}{string.Join(separator, spectra)}{separator}</spectrumList></run>
</mzML>";

        /// <summary>
        /// The index is zero-based and the id carries index+1, so index 0 gives scan=1; the
        /// precursor list appears only when precursorMz is given.
        /// </summary>
        public static string Spectrum(int index, string group, double retentionTime, string arrays, string unit = Minutes, double? precursorMz = null) =>
            $@"<spectrum index=""{index}"" id=""scan={index + 1}""><referenceableParamGroupRef ref=""{group}""/>"
            + $@"<scanList count=""1""><scan><cvParam accession=""MS:1000016"" value=""{retentionTime}"" unitAccession=""{unit}""/></scan></scanList>"
            + (precursorMz == null ? "" : $@"<precursorList count=""1""><precursor><isolationWindow><cvParam accession=""MS:1000827"" value=""{precursorMz}""/></isolationWindow></precursor></precursorList>")
            + $@"<binaryDataArrayList count=""2"">{arrays}</binaryDataArrayList></spectrum>";

        public static string Arrays(double[] masses, double[] intensities, string precision = Float32) =>
            Array("MS:1000514", masses, precision) + Array("MS:1000515", intensities, precision);

        public static string Array(string kind, double[] values, string precision, bool zlib = false)
        {
            // Only Float64 gives eight bytes per value; every other precision narrows to float. So
            // {100.5, 200.25} takes 8 bytes as Float32 and 16 as Float64.
            var bytes = values.SelectMany(v => precision == Float64 ? BitConverter.GetBytes(v) : BitConverter.GetBytes((float)v)).ToArray();
            if (zlib)
            {
                var compressed = new MemoryStream();
                // The bytes are read after the using block because disposing the deflater finishes
                // the compressed data; ToArray still works on the closed MemoryStream.
                using (var deflater = new ICSharpCode.SharpZipLib.Zip.Compression.Streams.DeflaterOutputStream(compressed))
                {
                    deflater.Write(bytes, 0, bytes.Length);
                }
                bytes = compressed.ToArray();
            }
            return $@"<binaryDataArray><cvParam accession=""{precision}""/>{(zlib ? @"<cvParam accession=""MS:1000574""/>" : "")}<cvParam accession=""{kind}""/>"
                + $"<binary>{Convert.ToBase64String(bytes)}</binary></binaryDataArray>";
        }

        public void Dispose() => Directory.Delete(Folder, true);
    }
}
