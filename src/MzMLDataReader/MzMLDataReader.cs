/*
 * Lets the user pick mzML files, opens each one read-only and hands back an MzMlReader that yields
 * scans one at a time, each converted by ImportExportHelper into a dictionary. OpenFiles records
 * the chosen paths with empty parameters. CreateReader then opens a file, and ReadNextScan is
 * called on the returned reader until it gives null. XML and file-name errors are rewrapped as
 * InvalidOperationException so callers see one exception type, and two empty subclasses export the
 * same behaviour under two MEF contract names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using nonlinear.wcfrawdatareaderservice;
using WcfRawDataReaderClient;

namespace MzMLDataReader {
  public class MzMlGenericDataReader : IGenericDataReader {
    public static IEnumerable<string> BrowseForFiles(IWin32Window parent) {
      using (var dialog = new OpenFileDialog()) {
        dialog.Title = "Select files";
        dialog.Multiselect = true;
        dialog.SupportMultiDottedExtensions = true;
        dialog.Filter = "mzML files (*.mzML)|*.mzml";

        // Returns the chosen paths only when the dialog is confirmed; cancelling yields an empty
        // sequence, not null.
        return dialog.ShowDialog(parent) == DialogResult.OK ? dialog.FileNames : Enumerable.Empty<string>();
      }
    }

    public IEnumerable<IDictionary<string, object>> OpenFiles(IWin32Window parent) =>
        BrowseForFiles(parent).Select(f => ImportExportHelper.ImportedFile(f, string.Empty, new byte[0]));

    /// <summary>
    /// The MzMlReader constructor parses the file header at once, so malformed XML surfaces here,
    /// and on any failure it closes the stream itself before the exception reaches this catch.
    /// </summary>
    public IDisposable CreateReader(string fileName, byte[] parameters) {
      try {
        return new MzMlReader(OpenFile(fileName));
      } catch (XmlException e) {
        throw new InvalidOperationException("File is not valid xml", e);
      }
    }

    public IEnumerable<Stream> Streams(string fileName) {
      return new[] { OpenFile(fileName) };
    }

    /// <summary>
    /// FileShare.Read lets other readers open the file at the same time; each of the listed
    /// exceptions is reported as InvalidOperationException with a short reason.
    /// </summary>
    private static Stream OpenFile(string fileName) {
      try {
        return File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
      } catch (ArgumentException e) {
        throw new InvalidOperationException("Invalid file name", e);
      } catch (NotSupportedException e) {
        throw new InvalidOperationException("Invalid file name", e);
      } catch (System.Security.SecurityException e) {
        throw new InvalidOperationException("Cannot access file", e);
      } catch (PathTooLongException e) {
        throw new InvalidOperationException("Path is too long", e);
      } catch (DirectoryNotFoundException e) {
        throw new InvalidOperationException("File does not exist", e);
      }
    }

    /// <summary>
    /// A null result means the reader has no more scans and marks the end of the file; reader must
    /// be the MzMlReader returned by CreateReader.
    /// </summary>
    public IDictionary<string, object> ReadNextScan(IDisposable reader) {
      try {
        var r = (MzMlReader)reader;
        return r.MoveNext() ? ImportExportHelper.FormatForOutput(r.Current) : null;
      } catch (XmlException e) {
        throw new InvalidOperationException("File is not valid xml", e);
      }
    }

    public IDictionary<string, object> PostProcessMSMethods(IDisposable reader, IDictionary<string, object> data) {
      return data;
    }

    public IDictionary<string, object> PostProcessMsmsMethods(IDisposable reader, IDictionary<string, object> data) {
      return data;
    }

    public XElement GetConversionDetails(IDisposable reader) {
      return new XElement("conversionDetails");
    }
  }

  /// <summary>
  /// Registered through MEF; all behaviour comes from the base class.
  /// </summary>
  [Export("Nonlinear.Rothbury.Lcms.MsDataImportCreateJobMethod")]
  [ExportMetadata("Name", "mzML Files")]
  [ExportMetadata("MethodIdentifier", "77AB15F9-BB85-4953-A5AF-98DB713C84A4")]
  public class MzMlLcmsDataReader : MzMlGenericDataReader, ILcmsDataReader {}

  [Export("Nonlinear.Rothbury.Metabolomics.MsDataImportCreateJobMethod")]
  [ExportMetadata("Name", "mzML Files")]
  [ExportMetadata("MethodIdentifier", "4815FBFE-E464-4F50-8469-36823AA844B7")]
  public class MzMlMetabolomicsDataReader : MzMlGenericDataReader, IMetabolomicsDataReader {}
}
