/*
 * Collects modification definitions grouped by site-and-rounded-mass key, then turns a mass at a
 * peptide position into a PeptideModification that carries the description of the best-matching
 * definition. Definitions must be added before lookups. A position below zero means the
 * N-terminus, and one at or past the sequence length means the C-terminus, matching
 * PeptideSequence's NTerminal and CTerminal.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace MsmsImportExport
{
    internal class PepXmlModificationTable
    {
        /// <summary>
        /// A list is created on the first Add for its key, so every stored list holds at least one
        /// entry.
        /// </summary>
        private readonly Dictionary<PepXmlModificationId, List<PepXmlModification>> modifications =
            new Dictionary<PepXmlModificationId, List<PepXmlModification>>();

        public void Add(PepXmlModification  modification)
        {
            List<PepXmlModification> modificationsForId;
            if (!modifications.TryGetValue(modification.Id, out modificationsForId))
            {
                modificationsForId = new List<PepXmlModification>();
                modifications.Add(modification.Id, modificationsForId);
            }
            modificationsForId.Add(modification);
        }

        public PeptideModification CreateModification(double mass, int position, string sequence)
        {
            return new PeptideModification(RetrieveDescription(mass, position, sequence), position);
        }

        private string RetrieveDescription(double mass, int position, string sequence)
        {
            PepXmlModificationId id;
            // For "PEMK", position 2 picks residue M, -1 the N-terminus and 4 the C-terminus.
            if (position < 0)
                id = PepXmlModificationId.NTerminusId(mass);
            else if (position < sequence.Length)
                id = PepXmlModificationId.AminoAcidModificationId(sequence[position], mass);
            else
                id = PepXmlModificationId.CTerminusId(mass);
            List<PepXmlModification> list;
            if (modifications.TryGetValue(id, out list))
                return ClosestModification(list, mass).Description;
            var message = string.Format(CultureInfo.CurrentCulture, "Modification not found: Site {0}, Mass {1}, Peptide {2}.", id.Site, mass, sequence);
            // A mass whose rounded key was never added throws here rather than yielding an
            // unlabeled modification.
            throw new InvalidOperationException(message);
        }

        private static PepXmlModification ClosestModification(IEnumerable<PepXmlModification> list, double mass)
        {
            double smallestDifference = double.MaxValue;
            PepXmlModification closest = null;
            foreach (var candidate in list)
            {
                var diff = Math.Abs(mass - candidate.Mass);
                // Strict less-than keeps the earliest added candidate on a tie; for example,
                // 147.03 matches 147.0354 over 147.1.
                if (diff < smallestDifference)
                {
                    smallestDifference = diff;
                    closest = candidate;
                }
            }
            return closest;
        }
    }
}
