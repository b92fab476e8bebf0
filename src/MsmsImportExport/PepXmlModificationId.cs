/*
 * Keys modifications by site and by mass rounded to an integer, so definitions on the same site
 * whose masses round alike share one key. Equality and hashing both use only those two values.
 */
using System;

namespace MsmsImportExport
{
    internal struct PepXmlModificationId : IEquatable<PepXmlModificationId>
    {
        public string Site { get; private set; }

        public int Mass { get; private set; }

        public static PepXmlModificationId AminoAcidModificationId(char aminoAcid, double mass)
        {
            // Math.Round uses banker's rounding by default, so 15.9949 gives 16 and 146.5 gives
            // 146; the site is the single residue letter.
            return new PepXmlModificationId { Site = new string(aminoAcid, 1), Mass = (int)Math.Round(mass) };
        }
        
        public static PepXmlModificationId NTerminusId(double mass)
        {
            // The five-letter terminal site names cannot equal a one-letter residue site under
            // string comparison.
            return new PepXmlModificationId { Site = "nTerm", Mass = (int)Math.Round(mass) };
        }

        public static PepXmlModificationId CTerminusId(double mass)
        {
            return new PepXmlModificationId { Site = "cTerm", Mass = (int)Math.Round(mass) };
        }

        #region Interface implementations
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is PepXmlModificationId))
                return false;
            PepXmlModificationId rhs = (PepXmlModificationId)obj;
            return (Site == rhs.Site) && Mass == rhs.Mass;
        }

        public override int GetHashCode()
        {
            // Ids that compare equal have the same Site and Mass, so they always hash alike, as
            // the dictionary key role requires.
            return Site.GetHashCode() ^ Mass.GetHashCode();
        }

        public static bool operator ==(PepXmlModificationId one, PepXmlModificationId two)
        {
            return one.Equals(two);
        }

        public static bool operator !=(PepXmlModificationId one, PepXmlModificationId two)
        {
            return !one.Equals(two);
        }

        public  bool Equals(PepXmlModificationId other)
        {
            return (Site == other.Site) && Mass == other.Mass;
        }
        #endregion
    }
}
