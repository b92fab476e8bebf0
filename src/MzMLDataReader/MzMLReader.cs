/*
 * Streams mass spectra out of an mzML document as IScanData objects without loading the whole
 * file. The constructor makes two passes over the same seekable stream: the first collects the
 * referenceable parameter groups (MS level, centroid or profile, polarity) into scanParameters,
 * and the second rewinds and positions an XmlReader subtree on the spectrum list. MoveNext and
 * Current then drive a lazy iterator that materialises one spectrum element at a time, decodes its
 * base64, optionally zlib-compressed arrays and combines them with its group's settings. The
 * reader owns the stream and closes it on Dispose or when construction fails.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using ICSharpCode.SharpZipLib.BZip2;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using MsmsImportExport;
using nonlinear.wcfrawdatareaderservice;
using WcfRawDataReaderClient;

namespace MzMLDataReader {
  public class MzMlReader : IDisposable {
    private static readonly XNamespace mzMlNameSpace = "http://psi.hupo.org/ms/mzml";
    private static readonly XName groupName = mzMlNameSpace + "referenceableParamGroup";
    private static readonly XName groupRefName = mzMlNameSpace + "referenceableParamGroupRef";
    private static readonly XName scanListName = mzMlNameSpace + "scanList";
    private static readonly XName scanName = mzMlNameSpace + "scan";
    private static readonly XName cvParamName = mzMlNameSpace + "cvParam";
    private static readonly XName binaryDataArrayListName = mzMlNameSpace + "binaryDataArrayList";
    private static readonly XName binaryDataArrayName = mzMlNameSpace + "binaryDataArray";
    private static readonly XName binaryName = mzMlNameSpace + "binary";
    private static readonly XName precursorListName = mzMlNameSpace + "precursorList";
    private static readonly XName precursorName = mzMlNameSpace + "precursor";
    private static readonly XName isolationWindowName = mzMlNameSpace + "isolationWindow";
    private Dictionary<string, ScanParameters> scanParameters;
    private readonly XmlReader scanReader;
    private readonly Stream stream;
    private readonly IEnumerator<IScanData> scanEnumerator;

    /// <summary>
    /// Each early return leaves scanEnumerator null, so MoveNext reports no scans, but the stream
    /// stays open until Dispose.
    /// </summary>
    public MzMlReader(Stream stream) {
      try {
        this.stream = stream;
        var xmlReader = XmlReader.Create(stream);
        xmlReader.MoveToContent();
        // An indexed file wraps the mzML element, so step into it before the root name is checked.
        if (StringComparer.OrdinalIgnoreCase.Equals(xmlReader.LocalName, "indexedmzML")) {
          xmlReader.ReadToDescendant("mzML");
        }
        if (!StringComparer.OrdinalIgnoreCase.Equals(xmlReader.LocalName, "mzML")) {
          throw new InvalidOperationException("The selected file is not a valid mzML file.");
        }

        if (!ReadReferenceableGroupParameters(xmlReader)) {
          return;
        }

        //reset reader
        stream.Position = 0;
        xmlReader = XmlReader.Create(stream);
        if (!xmlReader.ReadToDescendant("run")) {
          return;
        }
        if (!xmlReader.ReadToDescendant("spectrumList")) {
          return;
        }

        var spectrumCount = xmlReader.GetAttribute("count");
        if (spectrumCount == null) {
          return;
        }

        // ReadSubtree confines scan reading to the spectrumList element, so ReadToFollowing cannot
        // run past its end.
        scanReader = xmlReader.ReadSubtree();
        scanEnumerator = ReadScans().GetEnumerator();
      } catch (Exception) {
        stream.Close();
        throw;
      }
    }

    /// <summary>
    /// Current is valid only after MoveNext has returned true; with no enumerator it would throw.
    /// </summary>
    public bool MoveNext() => scanEnumerator != null && scanEnumerator.MoveNext();
    public IScanData Current => scanEnumerator.Current;

    private IEnumerable<IScanData> ReadScans() {
      if (scanReader != null) {
        // XNode.ReadFrom leaves the reader on the node after the spectrum, which may already be
        // the next spectrum start; checking IsStartElement first keeps ReadToFollowing from
        // skipping that spectrum.
        while (scanReader.IsStartElement("spectrum") || scanReader.ReadToFollowing("spectrum")) {
          var scan = ReadScan((XElement)XNode.ReadFrom(scanReader));
          if (scan != null) {
            yield return scan;
          }
        }
      }
    }

    /// <summary>
    /// Progress is estimated from the stream position: 2500 of 10000 bytes gives 25. The XmlReader
    /// reads ahead in buffers, so this can run ahead of the spectrum being parsed.
    /// </summary>
    private int PercentStreamRead => (int)Math.Round((stream.Position * 100d) / stream.Length);

    /// <summary>
    /// Returns null, so the spectrum is skipped, when it has no binary array list, refers to an
    /// unknown parameter group, or lacks either the m/z or the intensity array.
    /// </summary>
    private IScanData ReadScan(XElement spectrum) {
      IScanData result = null;

      var binaryDataArrayList = spectrum.Element(binaryDataArrayListName);
      if (binaryDataArrayList != null) {
        // The spectrum index is zero-based, so index 0 becomes scan number 1.
        var scanNumber = (int)spectrum.RequiredAttributeAsNumber("index") + 1;
        var groupRef = spectrum.RequiredElement(groupRefName).RequiredAttribute("ref").Value;
        if (!scanParameters.TryGetValue(groupRef, out var scanParameter)) {
          return result;
        }
        
        var retentionTime = ReadRetentionTime(spectrum);
        // Only MS/MS spectra carry a precursor; every other spectrum gets NaN.
        var precursor = scanParameter.MsLevel == MsLevel.Msms
            ? ReadPrecursor(spectrum.RequiredElement(precursorListName))
            : Double.NaN;
        
        float[] mz = null, intensities = null;
        foreach (var binaryDataArray in binaryDataArrayList.Elements(binaryDataArrayName)) {
          // Flags and precision are reset for each array. Precision stays 0 when neither precision
          // accession is present, and ReadBinaryArray rejects that.
          bool containsMZ = false, containsIntensity = false;

          int precision = 0;
          bool useZlibDecompression = false;
          foreach (var cvParam in binaryDataArray.Elements(cvParamName)) {
            switch (cvParam.RequiredAttribute("accession").Value) {
              case "MS:1000574":
                useZlibDecompression = true;
                break;
              //MS:1000514 m/z array
              case "MS:1000514":
                containsMZ = true;
                break;
              //MS:1000515 Intensity array
              case "MS:1000515":
                containsIntensity = true;
                break;
              //MS:1000521 32 bit IEEE 754
              case "MS:1000521":
                precision = 32;
                break;
              //MS:1000523 64 bit IEEE 754
              case "MS:1000523":
                precision = 64;
                break;
            }
          }

          // An array flagged as both m/z and intensity goes to mz. If several arrays of one kind
          // occur, the last one wins.
          if (containsMZ) {
            mz = ReadBinaryArray(binaryDataArray.RequiredElement(binaryName), useZlibDecompression, precision);
          } else if (containsIntensity) {
            intensities = ReadBinaryArray(binaryDataArray.RequiredElement(binaryName), useZlibDecompression, precision);
          }
        }

        if (mz != null && intensities != null) {
          if (mz.Length != intensities.Length) {
            throw new InvalidOperationException("m/z and intentsity arrays have different lenghts.");
          }

          result = new ScanData {
                                  ScanNumber = scanNumber,
                                  IndicatedDataType = scanParameter.IndicatedDataType,
                                  IonizationPolarity = scanParameter.IonizationPolarity,
                                  Intensities = intensities,
                                  Masses = mz,
                                  PrecursorMz = precursor,
                                  RetentionTime = retentionTime,
                                  PercentComplete = PercentStreamRead
                                };
        }
      }
      return result;
    }

    /// <summary>
    /// Uses the first precursor's isolation window. First throws InvalidOperationException when no
    /// cvParam has the required accession.
    /// </summary>
    private static double ReadPrecursor(XElement precursorList) {
      var isolationWindow =
          precursorList.RequiredElement(precursorName).RequiredElement(isolationWindowName);
      
      var param = isolationWindow.Elements(cvParamName).First(
        p => p.RequiredAttribute("accession").Value == "MS:1000827");
      
      return param.RequiredAttributeAsNumber("value");
    }

    /// <summary>
    /// The base64 text is decoded, inflated when the array is flagged as compressed, and then split
    /// into floats of the given width.
    /// </summary>
    private static float[] ReadBinaryArray(XElement binaryNode, bool useZlibDecompression, int precision) {
      var data = Convert.FromBase64String(binaryNode.Value);

      if (useZlibDecompression) {
        var ouputStream = new MemoryStream();
        using (var dataStream = new MemoryStream(data))
        using (var inflater = new InflaterInputStream(dataStream, new Inflater(false))) {
          CopyStream(inflater, ouputStream);

          // No need to flush or close OutputStream, MemoryStream's implementation of IDispose
          // has been overridden to handle this
          data = ouputStream.ToArray();
        }
      }

      if (precision != 64 && precision != 32) {
        throw new InvalidOperationException("Invalid precision value found");
      }

      // 64-bit values are narrowed to float and lose precision; BitConverter reads both widths in
      // the machine's byte order.
      return precision != 64 ?
          ConvertArray(data, BitConverter.ToSingle, 4) :
          ConvertArray(data, (b, i) => (float) BitConverter.ToDouble(b, i), 8);
    }

    /// <summary>
    /// Integer division drops trailing bytes: 10 bytes at 4 per element give 2 values, and the last
    /// 2 bytes are ignored.
    /// </summary>
    private static float[] ConvertArray(byte[] data, Func<byte[], int, float> convert, int bytesPerElement) {
      var count = data.Length / bytesPerElement;
      var result = new float[count];
      for (int i = 0; i < result.Length; i++) {
        result[i] = convert(data, i * bytesPerElement);
      }
      return result;
    }

    /// <summary>
    /// Copies until Read returns 0, then flushes the output once at the end.
    /// </summary>
    public static void CopyStream(Stream input, Stream output) {
      byte[] buffer = new byte[2048]; // fixed size buffer
      int read;
      while ((read = input.Read(buffer, 0, buffer.Length)) > 0) {
        output.Write(buffer, 0, read);
      }
      output.Flush();
    }

    /// <summary>
    /// Takes the first scan of the scan list and its first cvParam matching either retention time
    /// accession. The unit decides the scaling, so a value of 1.5 in minutes becomes 90 seconds,
    /// and any other unit throws.
    /// </summary>
    private static TimeSpan ReadRetentionTime(XContainer spectrum) {
      var scan = spectrum.RequiredElement(scanListName).RequiredElement(scanName);
      var rtAccessions = new[] {"MS:1000826", "MS:1000016"};
      var param = scan.Elements(cvParamName).First(p => rtAccessions.Contains(p.RequiredAttribute("accession").Value));
      var retentionTime = param.RequiredAttributeAsNumber("value");
      return param.RequiredAttribute("unitAccession").Value switch {
          "UO:0000010" => TimeSpan.FromSeconds(retentionTime),
          "UO:0000031" => TimeSpan.FromMinutes(retentionTime),
          _ => throw new InvalidOperationException("Contains invalid retention time units"),
      };
    }

    /// <summary>
    /// Searches forward from the mzML element for the group list, and Add throws ArgumentException
    /// on a duplicate group id. Returning false makes the constructor stop with no scans.
    /// </summary>
    private bool ReadReferenceableGroupParameters(XmlReader xmlReader) {
      scanParameters = new Dictionary<string, ScanParameters>(StringComparer.Ordinal);
      if (xmlReader.ReadToDescendant("referenceableParamGroupList")) {
        foreach (var groupParameters in ReadParameterGroups((XElement)XNode.ReadFrom(xmlReader))) {
          scanParameters.Add(groupParameters.Id, groupParameters);
        }
      }
      return scanParameters.Count > 0;
    }

    /// <summary>
    /// Groups whose MS level ends up Invalid are dropped, so spectra that refer to them are skipped
    /// later in ReadScan.
    /// </summary>
    private static IEnumerable<ScanParameters> ReadParameterGroups(XContainer parameterGroupsNode) {
      return from @group in parameterGroupsNode.Elements(groupName)
             select ReadParameterGroup(@group) into p
             where p.MsLevel != MsLevel.Invalid
             select p;
    }

    /// <summary>
    /// Later cvParams override earlier ones, and unrecognised accessions are ignored; properties
    /// that are never set keep their default values.
    /// </summary>
    private static ScanParameters ReadParameterGroup(XElement groupNode) {
      var scanParameters = new ScanParameters {
                                                  Id = groupNode.RequiredAttribute("id").Value
                                              };
      foreach (var cvParam in groupNode.Elements(cvParamName)) {
        switch (cvParam.RequiredAttribute("accession").Value) {
          case "MS:1000579":
            scanParameters.MsLevel = MsLevel.Ms;
            break;
          case "MS:1000511":
            scanParameters.MsLevel =
              ParseMsLevel((int)cvParam.RequiredAttributeAsNumber("value"));
            break;
          case "MS:1000127":
            scanParameters.IndicatedDataType = ScanDataTypeProxy.Centroided;
            break;
          case "MS:1000128":
            scanParameters.IndicatedDataType = ScanDataTypeProxy.Profiled;
            break;
          case "MS:1000129":
            scanParameters.IonizationPolarity = IonizationPolarityProxy.Negative;
            break;
          case "MS:1000130":
            scanParameters.IonizationPolarity = IonizationPolarityProxy.Positive;
            break;
        }
      }
      return scanParameters;
    }

    /// <summary>
    /// Only levels 1 and 2 are supported; level 3, for example, becomes Invalid.
    /// </summary>
    private static MsLevel ParseMsLevel(int level) {
      switch (level) {
        case 1: return MsLevel.Ms;
        case 2: return MsLevel.Msms;
        default: return MsLevel.Invalid;
      }
    }

    #region IDisposable Members

    /// <summary>
    /// Closes the stream given to the constructor, which this reader owns.
    /// </summary>
    public void Dispose() {
      stream.Close();
    }

    #endregion
  }

  /// <summary>
  /// Holds the settings of one referenceable parameter group, keyed by Id and shared by every
  /// spectrum that references it.
  /// </summary>
  public class ScanParameters {
    public string Id { get; set; }
    public MsLevel MsLevel { get; set; }
    public ScanDataTypeProxy IndicatedDataType { get; set; }
    public IonizationPolarityProxy IonizationPolarity { get; set; }
  }
}
