/*
 * Common base pairing a protein, a peptide and a score; each subclass decides its own export
 * record through ToExportFormat. The properties are set only by the constructor.
 */
using System.Collections.Generic;

namespace MsmsImportExport
{
    abstract class PeptideSearchHit
    {
        public ProteinInformation Protein   { get; private set; }
        public double             Score     { get; private set; }
        public PeptideInformation Peptide   { get; private set; }

        public abstract IDictionary<string, object> ToExportFormat();

        protected PeptideSearchHit(ProteinInformation protein, PeptideInformation peptide, double score)
        {
            Protein = protein;
            Score   = score;
            Peptide = peptide;
        }
    }
}
