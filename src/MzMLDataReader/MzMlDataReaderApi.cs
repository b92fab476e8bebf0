/*
 * Exposes mzML file import to a host application through MEF exports that all carry the same
 * module identifier. The user picks files in a dialog, and each file becomes an imported-file
 * entry with empty parameters. Later a reader is created for a file name, and ReadNextScan is
 * called on it repeatedly until it returns null. Streams separately hands out the raw file stream.
 * File-opening and XML errors are rewrapped as InvalidOperationException with a short message,
 * keeping the original exception as the inner one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using WcfRawDataReaderClient;

namespace MzMLDataReader
{
    public static class MzMlDataReaderApi
    {
        /// <summary>
        /// Used as the MethodIdentifier metadata on all four exports in this class.
        /// </summary>
        private const string ModuleIdentifier = "9D683869-7905-49CF-AEA7-8D7E8D6FB78B";

        public static IEnumerable<string> BrowseForFiles(IWin32Window parent)
        {
            using (var d = new OpenFileDialog
                {
                    Title = "Select files",
                    Multiselect = true,
                    SupportMultiDottedExtensions = true,
                    Filter = "mzML files (*.mzML)|*.mzml"
                })
            {
                if (d.ShowDialog(parent) == DialogResult.OK)
                {
                    return d.FileNames;
                }
                // Cancelling yields an empty sequence rather than null, so OpenFiles then produces
                // no entries.
                return Enumerable.Empty<string>();
            }
        }

        /// <summary>
        /// Lets the user select raw data files and returns an entry for each selected file
        /// </summary>
        [Export("Nonlinear.Rothbury.Lcms.MsDataImportCreateJobMethod")]
        [ExportMetadata("MethodIdentifier", ModuleIdentifier)]
        [ExportMetadata("Name", "mzML Files")]
        public static IEnumerable<IDictionary<String, Object>> OpenFiles(IWin32Window parent)
        {
            // Every entry gets an empty string and an empty byte array; CreateReader does not read
            // its parameters argument.
            return BrowseForFiles(parent).Select(f => ImportExportHelper.ImportedFile(f, string.Empty, new byte[0]));
        }

        [Export("Nonlinear.Rothbury.Lcms.MsDataCreateReaderMethod")]
        [ExportMetadata("MethodIdentifier", ModuleIdentifier)]
        public static IDisposable CreateReader(string fileName, byte[] parameters)
        {
            try
            {
                // The new FileStream goes straight into MzMlReader, and any XmlException raised
                // while constructing the reader becomes an InvalidOperationException.
                return new MzMlReader(OpenFile(fileName));
            }
            catch (XmlException e)
            {
                throw new InvalidOperationException("File is not valid xml", e);
            }
        }

        [Export("Nonlinear.Rothbury.Lcms.MsDataStreamsMethod")]
        [ExportMetadata("MethodIdentifier", ModuleIdentifier)]
        public static IEnumerable<Stream> Streams(string fileName)
        {
            // Each call opens a new read-only stream, which the caller receives open.
            return new[] { OpenFile(fileName) };
        }

        private static Stream OpenFile(string fileName)
        {
            try
            {
                // FileShare.Read lets other readers open the file at the same time but refuses
                // writers while this stream stays open.
                return new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            catch (ArgumentException e)
            {
                throw new InvalidOperationException("Invalid file name", e);
            }
            catch (NotSupportedException e)
            {
                throw new InvalidOperationException("Invalid file name", e);
            }
            catch (System.Security.SecurityException e)
            {
                throw new InvalidOperationException("Cannot access file", e);
            }
            catch (PathTooLongException e)
            {
                throw new InvalidOperationException("Path is too long", e);
            }
            catch (DirectoryNotFoundException e)
            {
                throw new InvalidOperationException("File does not exist", e);
            }
        }

        /// <summary>
        /// Moves to the next scan and extracts the required data
        /// </summary>
        /// <returns>The data from the next scan, or null if this is the end of the file.</returns>
        [Export("Nonlinear.Rothbury.Lcms.MsDataReadSpectraMethod")]
        [ExportMetadata("MethodIdentifier", ModuleIdentifier)]
        public static IDictionary<string, object> ReadNextScan(IDisposable reader)
        {
            try
            {
                // The reader must be the object returned by CreateReader; any other type fails
                // this cast.
                var mzmlReader = (MzMlReader)reader;
                // A false MoveNext means the scans are exhausted, and null tells the caller to
                // stop.
                return mzmlReader.MoveNext() ? ImportExportHelper.FormatForOutput(mzmlReader.Current) : null;
            }
            catch (XmlException e)
            {
                throw new InvalidOperationException("File is not valid xml", e);
            }
        }
    }
}
