// Stands in for the host program (Progenesis) that loads the mzML data-reader plug-in through MEF:
// it lists the plug-in's import methods, lets one choose files and reads their scans, and no more.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Linq;
using System.Windows.Forms;
using MzMLDataReader;
using WcfRawDataReaderClient;

namespace ImportHost
{
    internal static class Program
    {
        private static CompositionContainer container;

        [STAThread]
        private static void Main(string[] args)
        {
            // Only parts from the assembly that holds MzMlReader are discovered, so every contract
            // looked up below must be exported from that one assembly.
            container = new CompositionContainer(new AssemblyCatalog(typeof(MzMlReader).Assembly));
            // Create-job exports are gathered for the Lcms contract first and then the
            // Metabolomics contract, so Lcms methods come first in the printed list.
            var methods = new[] { "Lcms", "Metabolomics" }
                .SelectMany(kind => Exports($"Nonlinear.Rothbury.{kind}.MsDataImportCreateJobMethod")).ToList();
            foreach (var method in methods)
            {
                Console.WriteLine($"{method.Metadata["Name"]}  {method.Metadata["MethodIdentifier"]}");
            }

            // With no argument the first listed method is used; otherwise the argument must match
            // exactly one MethodIdentifier, ignoring case, or Single throws.
            var chosen = args.Length == 0 ? methods.First() : methods.Single(m =>
                string.Equals((string)m.Metadata["MethodIdentifier"], args[0], StringComparison.OrdinalIgnoreCase));
            var identifier = (string)chosen.Metadata["MethodIdentifier"];
            // If the export implements IGenericDataReader, its own methods serve all three steps;
            // otherwise the export is a bare method, and reader creation and scan reading are
            // separate Lcms exports found by the same identifier.
            var dataReader = chosen.Value as IGenericDataReader;
            var openFiles = dataReader != null ? dataReader.OpenFiles : Method<Func<IWin32Window, IEnumerable<IDictionary<string, object>>>>(chosen.Value);
            var createReader = dataReader != null ? dataReader.CreateReader : Method<Func<string, byte[], IDisposable>>(
                Export("Nonlinear.Rothbury.Lcms.MsDataCreateReaderMethod", identifier));
            var readNextScan = dataReader != null ? dataReader.ReadNextScan : Method<Func<IDisposable, IDictionary<string, object>>>(
                Export("Nonlinear.Rothbury.Lcms.MsDataReadSpectraMethod", identifier));

            // A null owner window is passed; each returned dictionary must carry a "filename"
            // string and a "parameters" byte array for createReader.
            foreach (var file in openFiles(null))
            {
                var fileName = (string)file["filename"];
                Console.WriteLine(fileName);
                try
                {
                    // The reader is disposed when its scans are done, or when an exception leaves
                    // the block.
                    using (var reader = createReader(fileName, (byte[])file["parameters"]))
                    {
                        // A null scan marks the end of the file.
                        for (var scan = readNextScan(reader); scan != null; scan = readNextScan(reader))
                        {
                            if (dataReader != null)
                            {
                                // Scans with a "precursor" key take the MS/MS post-processing, the
                                // rest take MS post-processing, and the printed values come from
                                // the returned dictionary.
                                scan = scan.ContainsKey("precursor") ? dataReader.PostProcessMsmsMethods(reader, scan) : dataReader.PostProcessMSMethods(reader, scan);
                            }
                            Console.WriteLine($"  scan {scan["scanNumber"]}  rt {scan["retentionTime"]}  {((float[])scan["masses"]).Length} points  "
                                + $"{scan["indicatedScanType"]}  {scan["ionizationPolarity"]}"
                                + (scan.TryGetValue("precursor", out var precursor) ? $"  precursor {precursor}" : ""));
                        }
                        if (dataReader != null)
                        {
                            // Conversion details are fetched after the last scan, while the reader
                            // is still open.
                            Console.WriteLine(dataReader.GetConversionDetails(reader));
                        }
                    }
                }
                catch (InvalidOperationException e)
                {
                    // Only InvalidOperationException is caught, so the loop goes on to the next
                    // file; other exceptions end the program.
                    Console.WriteLine("  " + e.Message);
                }
            }
        }

        private static IEnumerable<Lazy<object, IDictionary<string, object>>> Exports(string contract) =>
            container.GetExports<object, IDictionary<string, object>>(contract);

        /// <summary>
        /// Exactly one export must carry the identifier, compared case-sensitively; its lazy Value
        /// is created here.
        /// </summary>
        private static object Export(string contract, string methodIdentifier) =>
            Exports(contract).Single(e => (string)e.Metadata["MethodIdentifier"] == methodIdentifier).Value;

        /// <summary>
        /// The export must be an ExportedDelegate, which is bound to the delegate type T.
        /// </summary>
        private static T Method<T>(object export) where T : Delegate =>
            (T)((ExportedDelegate)export).CreateDelegate(typeof(T));
    }
}
