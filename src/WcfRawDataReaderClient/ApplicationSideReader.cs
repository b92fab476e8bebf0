/*
 * Client-side wrapper around a remote raw-data reader service started for one file. Scans are
 * pulled one at a time through TryReadNext, and each is converted into a dictionary. PreviewFile
 * and the two post-processing calls exchange dictionaries keyed by fixed names with the service.
 * Communication failures while reading become InvalidOperationException, and Dispose closes the
 * connection, aborting it when a graceful close fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.Xml.Linq;
using nonlinear.wcfrawdatareaderservice;

namespace WcfRawDataReaderClient
{
    sealed class ApplicationSideReader : IDisposable
    {
        private readonly RemoteSideReaderClient reader;

        /// <summary>
        /// Starts the remote server for the file; a null client means it did not start, and
        /// construction fails instead of leaving an unusable reader.
        /// </summary>
        public ApplicationSideReader(string filename, byte[] parameters, FileSystemInfo servicePath, string additionalCommandLineArguments)
        {
            reader = RemoteServer.Start(filename, parameters, servicePath.FullName, additionalCommandLineArguments);
            if (reader == null)
            {
                throw new RemoteServerFaileToStartException("Could not open reader");
            }
        }

        /// <summary>
        /// Same as the full constructor, with no extra command-line arguments.
        /// </summary>
        public ApplicationSideReader(string filename, byte[] parameters, FileSystemInfo servicePath)
            : this(filename, parameters, servicePath, string.Empty)
        {
        }

        /// <summary>
        /// Returns the next scan as a dictionary, or null once the remote reader has no more scans.
        /// </summary>
        public IDictionary<string, object> TryReadNext()
        {
            IDictionary<string, object> output = null;
            if (MoveNext())
            {
                output = Current;
            }

            return output;
        }

        public IDictionary<string, object> PreviewFile(string fileName)
        {
            FilePreviewProxy pp = reader.PreviewFile(fileName);
            var dictionary = new Dictionary<string, object>();
            // Pairs the two arrays by index, so each name takes the value at the same position; a
            // repeated name makes Dictionary.Add throw ArgumentException.
            for (int i = 0; i < pp.ParameterNames.Length; i++)
                dictionary.Add(pp.ParameterNames[i], pp.ParameterValues[i]);
            return dictionary;
        }

        public IDictionary<string, object> PostProcessMS(IDictionary<string, object> data)
        {
            // The input must carry "masses", "intensities", "lowAreas" and "highAreas" as float
            // arrays plus "retentionTime" as a TimeSpan. The result uses the same keys, so it has
            // the same shape as the input.
            RemoteSideProcessedMSScan scan = reader.PostProcessMS(data.Get<float[]>("masses"),data.Get<float[]>("intensities"),data.Get<float[]>("lowAreas"),data.Get<float[]>("highAreas"),data.Get<TimeSpan>("retentionTime"));
            return new Dictionary<string, object> { { "masses", scan.Masses }, { "intensities", scan.Intensities}, { "lowAreas", scan.LowerAreas}, {"highAreas", scan.HigherAreas}, { "retentionTime", scan.RetentionTime } };
        }

        public IDictionary<string, object> PostProcessMsms(IDictionary<string, object> data)
        {
            // Unlike the MS call, masses and intensities here are double arrays, with "scanNumber"
            // as an int and "precursor" as a double; the result maps PrecursorMz back to
            // "precursor".
            RemoteSideProcessedMsmsScan scan = reader.PostProcessMsms(data.Get<double[]>("masses"), data.Get<double[]>("intensities"), data.Get<TimeSpan>("retentionTime"), data.Get<int>("scanNumber"), data.Get<double>("precursor"));
            return new Dictionary<string, object> { { "masses", scan.Masses }, { "intensities", scan.Intensities }, { "retentionTime", scan.RetentionTime }, { "scanNumber", scan.ScanNumber }, { "precursor", scan.PrecursorMz } };
        }


        public void Dispose()
        {
            if (reader != null)
            {
                try
                {
                    // Close shuts the channel gracefully; when it throws CommunicationException,
                    // Abort tears the channel down without waiting so disposal still completes.
                    reader.Close();
                }
                catch (CommunicationException)
                {
                    reader.Abort();
                }
            }
        }

        /// <summary>
        /// Wraps CommunicationException so callers only need to handle InvalidOperationException
        /// while reading.
        /// </summary>
        private bool MoveNext()
        {
            try
            {
                return reader.MoveNext();
            }
            catch (CommunicationException cex)
            {
                throw new InvalidOperationException(cex.Message, cex);
            }
        }

        private IDictionary<string, object> Current
        {
            get
            {
                try
                {
                    RemoteSideScanData scan = reader.Current();
                    // ImportExportHelper.FormatForOutput turns the remote scan into the dictionary
                    // shape TryReadNext returns.
                    return ImportExportHelper.FormatForOutput(scan);
                }
                catch (CommunicationException cex)
                {
                    throw new InvalidOperationException(cex.Message, cex);
                }
            }
        }

        public XElement GetConversionDetails()
        {
            try
            {
                // A communication failure yields an empty conversionDetails element instead of
                // throwing, while text that is not valid XML still makes XElement.Parse throw.
                return XElement.Parse(reader.GetConversionDetails());
            }
            catch (CommunicationException)
            {
                return new XElement("conversionDetails");
            }
        }
    }
}
