/*
 * Hits without a query title, located instead by retention time and precursor mass-charge; the
 * concrete subclass adds the exact run name and exports through a shared import helper.
 */
using System;
using System.Collections.Generic;

namespace MsmsImportExport
{
    abstract class UntitledPeptideSearchHit : PeptideSearchHit
    {
        public TimeSpan RetentionTime { get; private set; }

        /// <summary>
        /// Holds m/z and charge together; molecular mass is derived from them as (m/z minus proton
        /// mass) times charge.
        /// </summary>
        public MassCharge Mass { get; private set; }

        protected UntitledPeptideSearchHit(ProteinInformation protein, PeptideInformation peptide, double score, TimeSpan retentionTime, MassCharge massCharge)
            : base(protein, peptide, score)
        {
            RetentionTime = retentionTime;
            Mass = massCharge;
        }
    }

    class UntitledPeptideSearchHitWithExactRunName : UntitledPeptideSearchHit
    {
        public string ExactRunName { get; private set; }

        public UntitledPeptideSearchHitWithExactRunName(ProteinInformation protein, PeptideInformation peptide, double score, string exactRunName, TimeSpan retentionTime, MassCharge massCharge)
            :
            base(protein, peptide, score, retentionTime, massCharge)
        {
            ExactRunName = exactRunName;
        }

        /// <summary>
        /// Hands the whole hit, run name included, to
        /// PeptideSearchHitFromImport.UntitledHitWithExactRunName to build the record.
        /// </summary>
        public override IDictionary<string, object> ToExportFormat()
        {
            return PeptideSearchHitFromImport.UntitledHitWithExactRunName(this);
        }
    }
}
