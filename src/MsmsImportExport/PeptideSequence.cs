/*
 * Holds a peptide sequence, an optional molecular mass and its variable modifications, kept
 * ordered by position. Constructors copy the given modifications into a new list and sort it, and
 * ReplaceMass builds a fresh instance the same way. The terminal properties give the positions
 * used for end modifications: -1 for the N-terminus and the sequence length for the C-terminus.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;

namespace MsmsImportExport
{
    /// <summary>
    /// Represents a peptide's amino acid sequence and allows modifications to be added.
    /// </summary>
    internal class PeptideSequence
    {
        private readonly string sequence;
        /// <summary>
        /// Constructors without a mass argument store -1, which CalculatedMolecularMass returns
        /// unchanged.
        /// </summary>
        private readonly double molecularMass;
        private readonly List<PeptideModification> variableModifications;

        /// <summary>
        /// Initializes a new instance of the <see cref="PeptideSequence" /> class.
        /// </summary>
        /// <param name="sequence">The sequence.</param>
        public PeptideSequence(string sequence)
            : this(sequence, new PeptideModification[] { }, -1d)
        {
        }

        public PeptideSequence(string sequence, double molecularMass)
            : this(sequence, new PeptideModification[] { }, molecularMass)
        {
        }

        public PeptideSequence(string sequence, IEnumerable<PeptideModification> variableModifications) :
            this(sequence, variableModifications, -1d)
        {
        }

        public PeptideSequence(string sequence, IEnumerable<PeptideModification> variableModifications, double molecularMass)
        {
            this.sequence = sequence;
            // Copying into a new list means the caller's collection is not affected by the sort or
            // by later adds.
            this.variableModifications = new List<PeptideModification>(variableModifications);
            this.variableModifications.Sort(SortByAsscendingPosition);
            this.molecularMass = molecularMass;
        }

        public PeptideSequence ReplaceMass(double calculatedMolecularMass)
        {
            // The constructor copies the modification list again, so list changes on the new
            // instance do not reach this one.
            return new PeptideSequence(sequence, variableModifications, calculatedMolecularMass);
        }

        /// <summary>
        /// Sorts by asscending position.
        /// </summary>
        /// <param name="mod1">The mod1.</param>
        /// <param name="mod2">The mod2.</param>
        /// <returns></returns>
        static int SortByAsscendingPosition(PeptideModification mod1, PeptideModification mod2)
        {
            return (mod1.Position).CompareTo(mod2.Position);
        }

        /// <summary>
        /// Gets the calculated molecular mass.
        /// </summary>
        /// <value>The calculated molecular mass.</value>
        public double CalculatedMolecularMass
        {
            get
            {
                return molecularMass;
            }
        }

        /// <summary>
        /// Adds the modification.
        /// </summary>
        /// <param name="modification">The modification.</param>
        public void AddModification(PeptideModification modification)
        {
            variableModifications.Add(modification);
            // Re-sorting after each add keeps ascending position order for callers reading
            // VariableModifications.
            variableModifications.Sort((m1, m2) => m1.Position.CompareTo(m2.Position));
        }

        /// <summary>
        /// Gets the sequence.
        /// </summary>
        /// <value>The sequence.</value>
        public string Sequence
        {
            get { return sequence; }
        }

        public int ModificationCount
        {
            get { return variableModifications.Count; }
        }

        public IList<PeptideModification> VariableModifications
        {
            // Returns the internal list itself, so callers that add or remove through it change
            // this sequence directly.
            get { return this.variableModifications; }
        }

        public void AddModifications(IEnumerable<PeptideModification> modifications)
        {
            this.variableModifications.AddRange(modifications);
        }

        public int NTerminal
        {
            get { return -1; }
        }

        public int CTerminal
        {
            get { return sequence.Length; }
        }

        public PeptideModification ModificationAtPosition(int index)
        {
            // Returns the first modification at that position in list order, or the default value
            // when none matches; pass -1 or the sequence length to find terminal ones.
            return this.variableModifications.Find(modification => modification.Position == index);
        }
    }
}
