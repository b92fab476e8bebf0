using System;
using System.Collections.Generic;
using System.Linq;

namespace MsmsImportExport
{
    /// <summary>
    /// Creates various data entries for peptide search hits from peptide identification imports.
    /// </summary>
    internal static class PeptideSearchHitFromImport
    {
        #region Protein Methods

        /// <summary>
        /// Creates the protein entries.
        /// </summary>
        /// <param name="accession">The accession.</param>
        /// <param name="description">The description.</param>
        /// <param name="proteinMass">The protein mass.</param>
        /// <returns></returns>
        public static IEnumerable<KeyValuePair<string, object>> CreateProteinEntries(string accession,
                                                                                     string description,
                                                                                     double proteinMass)
        {
            // Keys become entries of a case-insensitive hit dictionary, so no two keys across
            // protein, peptide and hit fields may differ only by case.
            yield return new KeyValuePair<string, object>("proteinAccession", accession);
            yield return new KeyValuePair<string, object>("proteinDescription", description);
            yield return new KeyValuePair<string, object>("proteinMass", proteinMass);
        }
        #endregion

        #region Peptide Methods

        /// <summary>
        /// Creates the peptide entries.
        /// </summary>
        /// <param name="sequence">The sequence.</param>
        /// <param name="molecularMass">The molecular mass.</param>
        /// <returns></returns>
        public static IEnumerable<KeyValuePair<string, object>> CreatePeptideEntries(string sequence, double molecularMass, IEnumerable<IDictionary<string, object>> modifications)
        {
            yield return new KeyValuePair<string, object>("peptideSequence", sequence);
            // Entries are produced lazily. ToList runs the modification query when this entry is
            // enumerated, so the stored value is a fixed list rather than a deferred query over
            // the hit's modifications.
            yield return new KeyValuePair<string, object>("modifications", modifications.ToList());
            yield return new KeyValuePair<string, object>("peptideMass", molecularMass);
        }

        #endregion

        #region Modification Methods

        /// <summary>
        /// Creates the modification entry.
        /// </summary>
        /// <param name="description">The description.</param>
        /// <param name="position">The position.</param>
        /// <returns></returns>
        public static IDictionary<string, object> CreateModificationEntry(string description, int position)
        {
            // Case-insensitive like the hit dictionary, so readers may look the keys up in any
            // case.
            return new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
                                                  {
                                                      {"modificationDescription", description},
                                                      {"modificationPosition", position}
                                                  };
        }

        #endregion

        #region Hit Methods

        /// <summary>
        /// Titleds the hit.
        /// </summary>
        /// <param name="hit">The hit.</param>
        /// <returns></returns>
        public static IDictionary<string, object> TitledHit(TitledPeptideSearchHit hit)
        {
            var arguments = InitialiseHit(hit);
            AddTitledHitFields(arguments, hit.QueryTitle);
            return arguments;
        }

        /// <summary>
        /// Untitleds the hit with exact run name.
        /// </summary>
        /// <param name="hit">The hit.</param>
        /// <returns></returns>
        public static IDictionary<string, object> UntitledHitWithExactRunName(UntitledPeptideSearchHitWithExactRunName hit)
        {
            var arguments = InitialiseHit(hit);
            AddUntitledHitFields(arguments, hit);
            
            return arguments;
        }

        /// <summary>
        /// Adds the untitled hit fields.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="hit">The hit.</param>
        static void AddUntitledHitFields(IDictionary<string, object> data, UntitledPeptideSearchHitWithExactRunName hit)
        {
            // An exact-run hit always gets an empty approximate run name. The approximate overload
            // does the reverse, so exactly one run name carries text and neither is null.
            AddUntitledHitFields(data, string.Empty, hit.ExactRunName, hit.RetentionTime, hit.Mass.MZ, hit.Mass.Charge);
        }

        static IDictionary<string, object> InitialiseHit(PeptideSearchHit hit)
        {
            var protein = CreateProteinEntries(hit.Protein.Accession, hit.Protein.Description, hit.Protein.Mass);
            // The Select is deferred and is only evaluated by the ToList inside the peptide
            // entries.
            var modifications = hit.Peptide.VariableModifications.Select(m => CreateModificationEntry(m.Description, m.Position));
            var peptide = CreatePeptideEntries(hit.Peptide.Sequence, hit.Peptide.CalculatedMolecularMass, modifications);
            return InitialiseHit(protein, peptide, hit.Score);
        }

        static IDictionary<string, object> InitialiseHit(IEnumerable<KeyValuePair<string, object>> protein,
                                                         IEnumerable<KeyValuePair<string, object>> peptide,
                                                         double score)
        {
            // Protein entries go in first, then peptide entries, then the score. Hit-specific
            // fields are added afterwards by the callers.
            var arguments = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            arguments.AddRange(protein);
            arguments.AddRange(peptide);
            // The hit score is stored under "proteinScore", not a peptide key.
            arguments.Add("proteinScore", score);
            return arguments;
        }


        /// <summary>
        /// Untitleds the hit with exact run name.
        /// </summary>
        /// <param name="exactRunName">Name of the exact run.</param>
        /// <param name="protein">The protein.</param>
        /// <param name="peptide">The peptide.</param>
        /// <param name="score">The score.</param>
        /// <param name="retentionTime">The retention time.</param>
        /// <param name="mz">The mz.</param>
        /// <param name="charge">The charge.</param>
        /// <returns></returns>
        public static IDictionary<string, object> UntitledHitWithExactRunName(string exactRunName, 
            IEnumerable<KeyValuePair<string, object>> protein,
            IEnumerable<KeyValuePair<string, object>> peptide,
            double score, TimeSpan retentionTime, double mz, int charge)
        {
            return CreateUntitledHit(exactRunName, protein, peptide, score, string.Empty, retentionTime, mz, charge);
        }

        /// <summary>
        /// Untitleds the hit with approx run name.
        /// </summary>
        /// <param name="protein">The protein.</param>
        /// <param name="peptide">The peptide.</param>
        /// <param name="score">The score.</param>
        /// <param name="approximateRunName">Name of the approximate run.</param>
        /// <param name="retentionTime">The retention time.</param>
        /// <param name="mz">The mz.</param>
        /// <param name="charge">The charge.</param>
        /// <returns></returns>
        public static IDictionary<string, object> UntitledHitWithApproxRunName(
            IEnumerable<KeyValuePair<string, object>> protein,
            IEnumerable<KeyValuePair<string, object>> peptide,
            double score, string approximateRunName, TimeSpan retentionTime, double mz, int charge)
        {
            return CreateUntitledHit(string.Empty, protein, peptide, score, approximateRunName, retentionTime, mz,
                                     charge);
        }

        static IDictionary<string, object> CreateUntitledHit(string exactRunName,
                                                             IEnumerable<KeyValuePair<string, object>> protein,
                                                             IEnumerable<KeyValuePair<string, object>> peptide,
                                                             double score,
                                                             string approximateRunName,
                                                             TimeSpan rt, double mz, int charge)
        {
            var arguments = InitialiseHit(protein, peptide, score);
            // Dictionary.Add throws on a duplicate key, so these field names must not clash,
            // ignoring case, with the protein, peptide or score keys.
            AddUntitledHitFields(arguments, approximateRunName, exactRunName, rt, mz, charge);
            
            return arguments;
        }

        static void AddUntitledHitFields(IDictionary<string, object> hit, string approximateRunName, string exactRunName, TimeSpan rt,
            double mz, int charge)
        {
            hit.Add("approximateRunName", approximateRunName);
            hit.Add("exactRunName", exactRunName);
            // Stored as a TimeSpan, not converted to a number.
            hit.Add("retentionTime", rt);
            hit.Add("mz", mz);
            // The charge is stored under the key "z".
            hit.Add("z", charge);
        }

        /// <summary>
        /// Titleds the hit.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="protein">The protein.</param>
        /// <param name="peptide">The peptide.</param>
        /// <param name="score">The score.</param>
        /// <returns></returns>
        public static IDictionary<string, object> TitledHit(string title,
                                                            IEnumerable<KeyValuePair<string, object>> protein,
                                                            IEnumerable<KeyValuePair<string, object>> peptide,
                                                            double score)
        {
            var arguments = InitialiseHit(protein, peptide, score);
            AddTitledHitFields(arguments, title);
            return arguments;
        }

        static void AddTitledHitFields(IDictionary<string, object> hit, string title)
        {
            // Throws if the supplied protein or peptide entries already contain "queryTitle" in
            // any case.
            hit.Add("queryTitle", title);
        }

        #endregion
    }
}
