/*
 * Holds a protein's accession, description and mass; the accession is fixed at construction, while
 * the description and mass can be replaced later.
 */
namespace MsmsImportExport
{
    class ProteinInformation
    {
        public const double UnknownMass = -1.0;

        public ProteinInformation(string accession, string description, double mass)
        {
            Accession = accession;
            Description = description;
            Mass = mass;
        }

        public string Accession
        {
            get;
            private set;
        }

        public string Description
        {
            get;
            set;
        }

        public double Mass
        {
            get;
            set;
        }
    }
}
