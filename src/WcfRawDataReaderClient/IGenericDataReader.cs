/*
 * Sets out the contract for a raw-data reader plug-in. A caller picks files with OpenFiles, and
 * CreateReader turns a file name and its parameter bytes into a disposable reader handle. That
 * handle is then passed back to ReadNextScan, the two post-processing hooks and
 * GetConversionDetails. The two derived interfaces add no members.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;

namespace WcfRawDataReaderClient
{
    public interface IGenericDataReader
    {
        IEnumerable<IDictionary<string, object>> OpenFiles(IWin32Window parent);
        IDisposable CreateReader(string fileName, byte[] parameters);
        IEnumerable<Stream> Streams(string fileName);
        IDictionary<string, object> ReadNextScan(IDisposable reader);
        IDictionary<string, object> PostProcessMSMethods(IDisposable reader, IDictionary<string, object> data);
        IDictionary<string, object> PostProcessMsmsMethods(IDisposable reader, IDictionary<string, object> data);
        XElement GetConversionDetails(IDisposable reader);
    }

    public interface ILcmsDataReader : IGenericDataReader
    {
    }

    public interface IMetabolomicsDataReader : IGenericDataReader
    {
    }
}
