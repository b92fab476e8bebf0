/*
 * Parses a pepXML document into a flat list of peptide search hits. Each hit carries its spectrum
 * title, protein, peptide with modifications and one chosen score. The constructor loads the whole
 * text into an XDocument up front. ReadHits then walks the run summary: it first fills a
 * modification table from the search_summary declarations, then reads every spectrum_query against
 * that table. Rejected hits are dropped, and XML parse errors from either step come out as
 * InvalidOperationException.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using System.Collections.Generic;
using System.IO;

namespace MsmsImportExport
{
    internal class PepXmlReader
    {
        private readonly XDocument document;
        /// <summary>
        /// Score names accepted when picking a hit's score; each search_score name is compared
        /// against them case-insensitively.
        /// </summary>
        private readonly IEnumerable<string> searchScoreNames;

        public PepXmlReader(TextReader reader, IEnumerable<string> searchScoreNames)
        {
            this.searchScoreNames = searchScoreNames;
            try
            {
                // DTDs are parsed rather than refused, but with no XmlResolver set no external
                // resource is fetched; whitespace-only nodes are dropped from the tree.
                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse, XmlResolver = null, IgnoreWhitespace = true };
                using (XmlReader xmlReader = XmlReader.Create(reader, settings))
                {
                    // The whole document is read here, so later calls to ReadHits never touch the
                    // TextReader again.
                    document = XDocument.Load(xmlReader);
                }
            }
            catch (XmlException xmlException)
            {
                throw new InvalidOperationException(xmlException.Message, xmlException);
            }
        }

        public IEnumerable<TitledPeptideSearchHit> ReadHits()
        {
            List<TitledPeptideSearchHit> hits = new List<TitledPeptideSearchHit>();
            try
            {
                // A missing root element throws, but a missing msms_run_summary just yields an
                // empty list; only the first msms_run_summary is read.
                var msmsRunSummary = document.RequiredElement(rootNode).Element(msmsRunSummaryNode);
                if (msmsRunSummary != null)
                {
                    // The table is filled from search_summary before any spectrum query is read,
                    // because every hit's modifications are built through it; without a
                    // search_summary it stays empty.
                    PepXmlModificationTable modificationTable = new PepXmlModificationTable();
                    var searchSummary = msmsRunSummary.Element(searchSummaryNode);
                    if (searchSummary != null)
                    {
                        foreach (var modification in searchSummary.Elements(aminoAcidModificationNode))
                        {
                            modificationTable.Add(ReadAminoAcidModification(modification));
                        }
                        foreach (var modification in searchSummary.Elements(terminalModificationNode))
                        {
                            modificationTable.Add(ReadTerminalModification(modification));
                        }
                    }
                    foreach (XElement query in msmsRunSummary.Elements(spectrumQueryNode))
                    {
                        // AddRange enumerates the lazy ReadSpectrumQuery iterator right here, so
                        // its errors surface inside this try block.
                        hits.AddRange(ReadSpectrumQuery(query, modificationTable));
                    }
                }
            }
            catch (XmlException xmlException)
            {
                throw new InvalidOperationException(xmlException.Message, xmlException);
            }
            return hits;
        }

        /// <summary>
        /// Element names below are qualified with the pepXML namespace, while attribute names carry
        /// none, as unprefixed XML attributes take no namespace.
        /// </summary>
        static readonly XNamespace nameSpace = "http://regis-web.systemsbiology.net/pepXML";
        static readonly XName rootNode = nameSpace + "msms_pipeline_analysis";

        static readonly XName spectrumQueryNode = nameSpace + "spectrum_query";
        static readonly XName spectrumAttribute = "spectrum";
        static readonly XName searchHitNode = nameSpace + "search_hit";
        static readonly XName sequnceAttribute = "peptide";
        static readonly XName previouseAttribute = "peptide_prev_aa";
        static readonly XName followingAttribute = "peptide_next_aa";
        static readonly XName proteinAttribute = "protein";
        static readonly XName proteinDescriptionAttribute = "protein_descr";
        static readonly XName searchScoreNode = nameSpace + "search_score";
        static readonly XName scoreNameAttribute = "name";
        static readonly XName scoreValueAttribute = "value";
        static readonly XName modificationNode = nameSpace + "mod_aminoacid_mass";
        static readonly XName modificationPositionAttribute = "position";
        static readonly XName modificationMassAttribute = "mass";
        static readonly XName modificationInfoNode = nameSpace + "modification_info";
        static readonly XName nTerminusModificationAttribute = "mod_nterm_mass";
        static readonly XName cTerminusModificationAttribute = "mod_cterm_mass";

        static readonly XName aminoAcidModificationNode = nameSpace + "aminoacid_modification";
        static readonly XName terminalModificationNode = nameSpace + "terminal_modification";
        static readonly XName aminoacidAttribute = "aminoacid";
        static readonly XName massDifferenceAttribute = "massdiff";
        static readonly XName massAttribute = "mass";
        static readonly XName descriptionAttribute = "description";
        static readonly XName terminusAttribute = "terminus";
        static readonly XName isRejectedAttribute = "is_rejected";
        static readonly XName peptideMassAttribute = "calc_neutral_pep_mass";
        static readonly XName msmsRunSummaryNode = nameSpace + "msms_run_summary";
        static readonly XName searchSummaryNode = nameSpace + "search_summary";
        static readonly XName searchResultNode = nameSpace + "search_result";
        static readonly XName proteinMWAttribute = "protein_mw";

        /// <summary>
        /// Builds a modification from an aminoacid_modification declaration. Only the first residue
        /// letter goes into the id, so aminoacid "STY" with mass 159.93 is keyed as 'S' at 159.93.
        /// The full mass attribute keys the id, while massdiff is kept alongside it.
        /// </summary>
        private static PepXmlModification ReadAminoAcidModification(XElement modificationXml)
        {
            string aminoacids = modificationXml.RequiredAttribute(aminoacidAttribute).Value;
            double mass = modificationXml.RequiredAttributeAsNumber(massDifferenceAttribute);
            double largestMass = modificationXml.RequiredAttributeAsNumber(massAttribute);
            string description = modificationXml.OptionalAttributeText(descriptionAttribute);
            // An empty aminoacid value is rejected because aminoacids[0] would have nothing to
            // read.
            if(aminoacids.Length < 1)
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "'{0}' attribute must not be empty.", aminoacidAttribute));
            PepXmlModificationId massId = PepXmlModificationId.AminoAcidModificationId(aminoacids[0], largestMass);
            return new PepXmlModification(massId, mass, largestMass, description);
        }

        private static PepXmlModification ReadTerminalModification(XElement modificationXml)
        {
            string terminusLocation = modificationXml.RequiredAttribute(terminusAttribute).Value;
            double mass = modificationXml.RequiredAttributeAsNumber(massDifferenceAttribute);
            double largestMass = modificationXml.RequiredAttributeAsNumber(massAttribute);
            string description = modificationXml.OptionalAttributeText(descriptionAttribute);

            PepXmlModificationId massId;
            // Only the first letter decides the terminus, ignoring case, so "c", "C" or "cterm"
            // give a C-terminal id and "n" or "N" an N-terminal one; anything else throws.
            if (terminusLocation.StartsWith("c", StringComparison.OrdinalIgnoreCase))
                massId = PepXmlModificationId.CTerminusId(largestMass);
            else if (terminusLocation.StartsWith("n", StringComparison.OrdinalIgnoreCase))
                massId = PepXmlModificationId.NTerminusId(largestMass);
            else
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "'{0}' attribute value is not correct.", terminusAttribute));

            return new PepXmlModification(massId, mass, largestMass, description);
        }

        /// <summary>
        /// Iterator that yields one hit per non-rejected search_hit across all search_result
        /// elements of the query, each tagged with the query's spectrum attribute as its title.
        /// </summary>
        private IEnumerable<TitledPeptideSearchHit> ReadSpectrumQuery(XElement query, PepXmlModificationTable modificationTable)
        {
            string title = query.RequiredAttribute(spectrumAttribute).Value;
            foreach (var searchResult in query.Elements(searchResultNode))
            {
                foreach (var hit in searchResult.Elements(searchHitNode))
                {
                    if (IsSearchHitRejected(hit))
                        continue;
                    yield return ReadSearchHit(hit, title, modificationTable);
                }
            }
        }

        private static bool IsSearchHitRejected(XElement searchHitXml)
        {
            // Only the exact text "1" marks a rejection; a missing attribute reads as the empty
            // string and the hit is kept.
            return searchHitXml.OptionalAttributeText(isRejectedAttribute) == "1";
        }

        private TitledPeptideSearchHit ReadSearchHit(XElement hitXml, string title, PepXmlModificationTable modificationTable)
        {
            // Stays NaN when no search_score matches the configured names.
            double score = double.NaN;
            string seq = hitXml.RequiredAttribute(sequnceAttribute).Value;
            // A missing or unparsable calc_neutral_pep_mass becomes -1.0.
            double peptideMass = hitXml.OptionalAttributeNumber(peptideMassAttribute, -1.0);
            char prev = FirstAminoAcidID(hitXml.OptionalAttributeText(previouseAttribute));
            char next = FirstAminoAcidID(hitXml.OptionalAttributeText(followingAttribute));
            string accession = hitXml.RequiredAttribute(proteinAttribute).Value;
            string description = hitXml.OptionalAttributeText(proteinDescriptionAttribute);
            // A missing or unparsable protein_mw becomes 0.
            double mass = hitXml.OptionalAttributeNumber(proteinMWAttribute, 0);
            ProteinInformation protein = new ProteinInformation(accession, description, mass);
            List<PeptideModification> modifications = new List<PeptideModification>();

            // Positions passed to CreateModification are zero-based residue indexes, with -1 for
            // the N-terminus and seq.Length for the C-terminus; for "PEPTIDE" these are -1 and 7.
            foreach (var modificationXml in hitXml.Elements(modificationInfoNode))
            {
                double nMass = modificationXml.OptionalAttributeNumber(nTerminusModificationAttribute, -1);
                // The -1 default marks an absent attribute, so only masses above -1 add a terminal
                // modification.
                if (nMass > -1.0)
                    modifications.Add(modificationTable.CreateModification(nMass, -1, seq));
                double cMass = modificationXml.OptionalAttributeNumber(cTerminusModificationAttribute, -1);
                if (cMass > -1.0)
                    modifications.Add(modificationTable.CreateModification(cMass, seq.Length, seq));
                foreach (var aminoXml in modificationXml.Elements(modificationNode))
                {
                    // pepXML positions are one-based, so position 3 becomes index 2; the cast
                    // drops any fractional part.
                    int loc = (int)aminoXml.RequiredAttributeAsNumber(modificationPositionAttribute) - 1;
                    double largestMass = aminoXml.RequiredAttributeAsNumber(modificationMassAttribute);
                    modifications.Add(modificationTable.CreateModification(largestMass, loc, seq));
                }
            }

            foreach (var scoreXml in hitXml.Elements(searchScoreNode))
            {
                string scoreName = scoreXml.RequiredAttribute(scoreNameAttribute).Value;
                // When several scores match, the last one in document order wins.
                if (searchScoreNames.Any(n => StringComparer.InvariantCultureIgnoreCase.Equals(scoreName, n)))
                    score = scoreXml.RequiredAttributeAsNumber(scoreValueAttribute);
            }

            return new TitledPeptideSearchHit(protein, new PeptideInformation(prev, seq, next, modifications, peptideMass), title, score);
        }

        private static char FirstAminoAcidID(string aminoAcids)
        {
            // A missing or empty flanking residue gives NoBorderAminoAcid; otherwise only the
            // first character is kept, so "KR" gives 'K'.
            return String.IsNullOrEmpty(aminoAcids) ? PeptideInformation.NoBorderAminoAcid : aminoAcids[0];
        }
    }
}
