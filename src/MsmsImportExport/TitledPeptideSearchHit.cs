/*
 * A search hit identified by a query title, which it either receives directly or builds from run
 * name, scan number and charge.
 */
using System.Collections.Generic;
using System.Globalization;

namespace MsmsImportExport
{
    class TitledPeptideSearchHit : PeptideSearchHit
    {
        public string QueryTitle  { get; private set; }
        /// <summary>
        /// A null or empty title counts as no title.
        /// </summary>
        public bool HasQueryTitle { get { return ! string.IsNullOrEmpty(QueryTitle); } }

        public TitledPeptideSearchHit(ProteinInformation protein, PeptideInformation peptide, double score, string runName, int charge, int scanNumber)
            : this(protein, peptide, string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{1}.{2}", runName, scanNumber, charge), score)
        {
        }

        public TitledPeptideSearchHit(ProteinInformation protein, PeptideInformation peptide, string queryTitle, double score)
            : base(protein, peptide, score)
        {
            QueryTitle = queryTitle;
        }

        public override IDictionary<string, object> ToExportFormat()
        {
            return PeptideSearchHitFromImport.TitledHit(this);
        }
    }
}
