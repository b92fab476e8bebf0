using System.Collections.Generic;
using System;

namespace MsmsImportExport
{
    /// <summary>
    /// This class stores and organizes information regarding peptides.
    /// </summary>
    class PeptideInformation
    {
        /// <summary>
        /// A space stands for "no neighbouring residue". Constructors without border arguments use
        /// it on both sides.
        /// </summary>
        public const char NoBorderAminoAcid = ' ';//Empty foot note used when amino acid is at start or end of protein.

        /// <summary>
        /// Sequence, modifications and mass all live in this object. This class adds only the two
        /// border residues.
        /// </summary>
        readonly PeptideSequence peptideSequence;

        /// <summary>
        /// Border residues are stored exactly as given, with no check that they are letters.
        /// </summary>
        readonly char precedingAminoAcid;
        readonly char followingAminoAcid;

        /// <summary>
        /// Initializes a new instance of the <see cref="PeptideInformation" /> class.
        /// </summary>
        /// <param name="precedingAminoAcid">The preceding amino acid.</param>
        /// <param name="sequence">The peptide sequence.</param>
        /// <param name="followingAminoAcid">The following amino acid.</param>

        public PeptideInformation(char precedingAminoAcid, string sequence, char followingAminoAcid)
            :
            this(precedingAminoAcid, sequence, followingAminoAcid, new PeptideModification[0])
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PeptideInformation" /> class.
        /// </summary>
        /// <param name="precedingAminoAcid">The preceding amino acid.</param>
        /// <param name="sequence">The peptide sequence.</param>
        /// <param name="followingAminoAcid">The following amino acid.</param>
        /// <param name="molecularMass">The molecular mass.</param>

        public PeptideInformation(char precedingAminoAcid, string sequence, char followingAminoAcid, Double molecularMass)
            :
            this(precedingAminoAcid, sequence, followingAminoAcid, new PeptideModification[0], molecularMass)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PeptideInformation"/> class.
        /// </summary>
        /// <param name="sequence">The peptide sequence.</param>
        /// <param name="variableModifications">The variable modifications.</param>

        public PeptideInformation(string sequence, IEnumerable<PeptideModification> variableModifications)
            :
            this(NoBorderAminoAcid, sequence, NoBorderAminoAcid,  variableModifications)    
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PeptideInformation"/> class.
        /// </summary>
        /// <param name="sequence">The peptide sequence.</param>
        /// <param name="variableModifications">The variable modifications.</param>
        /// <param name="molecularMass">The molecular mass.</param>

        public PeptideInformation(string sequence, IEnumerable<PeptideModification> variableModifications, double molecularMass)
            :
            this(NoBorderAminoAcid, sequence, NoBorderAminoAcid, variableModifications, molecularMass)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PeptideInformation"/> class.
        /// </summary>
        /// <param name="sequence">The peptide sequence.</param>
        /// <param name="molecularMass">The molecular mass.</param>

        public PeptideInformation(string sequence, double molecularMass)
            :
            this(NoBorderAminoAcid, sequence, NoBorderAminoAcid, new PeptideModification[0], molecularMass)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PeptideInformation"/> class.
        /// </summary>
        /// <param name="precedingAminoAcid">The preceding amino acid.</param>
        /// <param name="sequence">The peptide sequence.</param>
        /// <param name="followingAminoAcid">The following amino acid.</param>
        /// <param name="variableModifications">The variable modifications.</param>

        public PeptideInformation(char precedingAminoAcid, string sequence, char followingAminoAcid, IEnumerable<PeptideModification> variableModifications)
            :
            this(precedingAminoAcid, sequence, followingAminoAcid, variableModifications, -1.0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PeptideInformation" /> class.
        /// </summary>
        /// <param name="precedingAminoAcid">The preceding amino acid.</param>
        /// <param name="sequence">The peptide sequence.</param>
        /// <param name="followingAminoAcid">The following amino acid.</param>
        /// <param name="variableModifications">The variable modifications.</param>
        /// <param name="molecularMass">The molecular mass.</param>

        public PeptideInformation(char precedingAminoAcid, string sequence, char followingAminoAcid, IEnumerable<PeptideModification> variableModifications, double molecularMass)
            :
            this(precedingAminoAcid, followingAminoAcid, new PeptideSequence(sequence, variableModifications, molecularMass))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PeptideInformation" /> class.
        /// </summary>
        /// <param name="precedingAminoAcid">The preceding amino acid.</param>
        /// <param name="followingAminoAcid">The following amino acid.</param>
        /// <param name="peptideSequence">The peptide.</param>

        public PeptideInformation(char precedingAminoAcid, char followingAminoAcid, PeptideSequence peptideSequence)
        {
            // Every other constructor ends here. Overloads without a mass pass -1.0, and overloads
            // without modifications pass an empty array, straight through to PeptideSequence.
            this.precedingAminoAcid = precedingAminoAcid;
            this.followingAminoAcid = followingAminoAcid;
            this.peptideSequence = peptideSequence;
        }

        /// <summary>
        /// Read from the sequence object on every access; nothing is cached here.
        /// </summary>
        public double CalculatedMolecularMass
        {
            get
            {
                return peptideSequence.CalculatedMolecularMass;
            }
        }

        /// <summary>
        /// Adds a modification to the peptide sequence.
        /// </summary>
        /// <param name="modification">The modification.</param>

        public void AddModification(PeptideModification modification)
        {
            // The modification goes to the wrapped sequence; this class keeps no list of its own.
            this.peptideSequence.AddModification(modification);
        }

        /// <summary>
        /// Gets the preceding amino acid is the foot note porsion of the sequence
        /// </summary>
        public char PrecedingAminoAcid
        {
            // This is NoBorderAminoAcid when the peptide was built without neighbours.
            get { return precedingAminoAcid; }
        }

        /// <summary>
        /// Gets the following amino acid is the foot note portion of the sequence
        /// </summary>

        public char FollowingAminoAcid
        {
            // Same rule as PrecedingAminoAcid.
            get { return followingAminoAcid; }
        }

        /// <summary>
        /// Get's peptide sequence which is everything between the preceding amino acid
        /// foot note and the following amino acid foot note
        /// </summary>

        public string Sequence
        {
            // Never includes the border residues.
            get { return peptideSequence.Sequence; }
        }

        /// <summary>
        /// Property gets the amount of modification that this peptide has.
        /// </summary>

        public int ModificationCount
        {
            get { return peptideSequence.ModificationCount; }
        }

        /// <summary>
        /// Gets the variable mods, which are less restricting
        /// </summary>

        public IList<PeptideModification> VariableModifications
        {
            get             
            {
                // Returns the list held by PeptideSequence, not a copy made here.
                return peptideSequence.VariableModifications;
            }
        }

        /// <summary>
        /// Takes a collection of modifications and adds each to the current peptide
        /// collection of modifications.
        /// </summary> 

        public void AddModifications(IEnumerable<PeptideModification> modifications) 
        {
            // Each modification is handed to the wrapped sequence.
            this.peptideSequence.AddModifications(modifications); 
        }

        public int NTerminal
        {
            get { return peptideSequence.NTerminal; }
        }

        public int CTerminal
        {
            get { return peptideSequence.CTerminal; }
        }

        /// <summary>
        /// Returns the modification at a specific sequence position if it exiests
        /// </summary>

        public PeptideModification ModificationAtPosition(int index)
        {
            // Whatever PeptideSequence returns for a position without a modification is passed
            // back unchanged.
            return peptideSequence.ModificationAtPosition(index);
        }
    }
}
