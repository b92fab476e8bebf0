/*
 * Declares a single factory that gives a stream for a given export file name.
 */
using System.IO;

namespace MsmsImportExport
{
    interface IExportStreamCreator
    {
        Stream CreateExportStream(string fileName);
    }
}
