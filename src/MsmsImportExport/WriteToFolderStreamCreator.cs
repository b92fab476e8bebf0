/*
 * Opens a new file in a fixed folder for each export name and hands the stream to the caller, who
 * owns and must dispose it. Every failure while opening is wrapped in MS2FileCreationException,
 * with a message naming the file and the inner exception kept.
 */
using System.Globalization;
using System.IO;
using System;

namespace MsmsImportExport
{
    class WriteToFolderStreamCreator : IExportStreamCreator
    {
        private readonly DirectoryInfo folder;

        public WriteToFolderStreamCreator(DirectoryInfo folder)
        {
            this.folder = folder;
        }

        public Stream CreateExportStream(string fileName)
        {
            try
            {
                string path = Path.Combine(folder.FullName, fileName);
                // FileMode.Create truncates an existing file of the same name, and FileShare.None
                // keeps others from opening it while the stream is open.
                return new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException ex)
            {
                throw new MS2FileCreationException(Message(fileName, ex), ex);
            }
            catch (ArgumentException ex)
            {
                throw new MS2FileCreationException(Message(fileName, ex), ex);
            }
            catch (NotSupportedException ex)
            {
                throw new MS2FileCreationException(Message(fileName, ex), ex);
            }
            catch (System.Security.SecurityException ex)
            {
                throw new MS2FileCreationException(Message(fileName, ex), ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                throw new MS2FileCreationException(Message(fileName, ex), ex);
            }
        }

        /// <summary>
        /// Produces text such as "Could not create out.ms2, Access denied." from the file name and
        /// the underlying message.
        /// </summary>
        private static string Message(string filename, Exception ex)
        {
            return string.Format(CultureInfo.CurrentCulture, "Could not create {0}, {1}", filename, ex.Message);
        }
    }
}
