/*
 * Base for readers that turn a search-results stream into titled hits; it takes ownership of the
 * stream and closes it on disposal.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace MsmsImportExport
{
    abstract class MsmsIonSearchResultsReader : IDisposable
    {
        private readonly Stream stream;
        public    abstract IEnumerable<TitledPeptideSearchHit> ReadHits();

        protected MsmsIonSearchResultsReader(Stream stream)
        {
            this.stream = stream;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the explicit Dispose path closes the stream; the false path leaves it alone.
            if (disposing)
            {
                stream.Dispose();
            }
        }
    }
}
