using System;
using System.Globalization;
using System.Linq;

namespace MsmsImportExport
{
    /// <summary>
    /// Residue masses indexed by letter minus 'A', so the table must keep exactly 26 entries in A
    /// to Z order. An entry of -1.0 marks a letter with no mass, which ResidueMass rejects.
    /// </summary>
    static class AminoAcidMass
    {
        //these are monoisotopic residue masses.
        //the I is just set to the same as L not sure of the value.. 
         
        private static readonly double[] monoisotopicMass = 
        { 
            /*         A          B            C            D            E            F            G            H   */ 
                    71.037114,   114.53493499999999, 103.00919,   115.02694,   129.04259,   147.06841,    57.021464,  137.05891 , 
            /*          I          J        K             L            M            N            O            P   */ 
                    113.08406,   113.08406,      128.09496,   113.08406,   131.040485,  114.04293,          -1.0,   97.052764 ,
            /*          Q          R            S            T          U              V            W            X   */ 
                    128.05858,   156.10111,      87.032028,   101.04768,  -1.0,      99.068414 ,186.07931,      -1.0 ,
            /*          Y          Z        */                                           
                    163.06332,   128.550585
        };

        /// <summary>
        /// Calculates the monoisotopic mass of a sequence of amino acids.
        /// </summary>
        /// <param name="sequence">The sequence of a target protein or a peptide to predict mass for</param>
        /// <returns>The calculated mass of a given string of amino acids.</returns>

        public static double MonoisotopicProteinMass(string sequence)
        {
           
            // water is lost with each peptide bond; carboxyl group C-terminus
            double ret = 18.010565;

            // Ignore spaces and control characters (especially CR and LF)
            char[] filterChars = sequence.ToCharArray().Where(c => c > 0x20).ToArray();
            // Example: "GA" gives 18.010565 + 57.021464 + 71.037114 = 146.069143. An empty or
            // all-whitespace sequence returns only the water mass, and a null sequence throws.
            foreach (Char residue in filterChars)
            {
                // Every character above 0x20 must be an uppercase letter with a mass, or the whole
                // call throws. Lowercase letters are not accepted.
                ret += ResidueMass(residue);
            }
            return ret;
         
        }

        /// <summary>
        /// Gets the nominal mass of the protein from the residues.
        /// </summary>
        /// <param name="sequence">The sequence to calculate the mass from.</param>
        /// <returns></returns>

        public static int MonoisotopicNominalProteinMass(string sequence)
        {
            // Math.Round rounds an exact .5 to the even neighbour by default. Example: 146.069143
            // gives 146.
            return (int) Math.Round(MonoisotopicProteinMass(sequence));
        }

        /// <summary>
        /// Get monoisotopic amino acid residue mass for a letter code
        /// </summary>
        /// <param name="residue">single letter amino acid code</param>
        /// <returns>
        /// Returns the monoisotopic mass of amino acid residue with the associated amino acid letter
        /// </returns>
        public static double ResidueMass(Char residue)
        {
            // This check keeps the table index within 0..25.
            if ((residue < 'A') || (residue > 'Z'))
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture,
                    "{0} is not a valid residue symbol", residue ));
            }

            // compute the index into the mass table
            int i = residue - 'A';
            double massAtI= monoisotopicMass[i];

            // if not a valid index throw an exception
            if (massAtI < 0)
            {
                // O, U and X hold -1.0, so they fail here with the same message as non-letters.
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture, 
                    "{0} is not a valid residue symbol", residue ));
            }

            // otherwise return the mass of a valid index
            return massAtI;
        }
       
    }
}
