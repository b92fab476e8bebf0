/*
 * Holds one modification definition: its site-and-rounded-mass key, the full mass used for
 * nearest-mass matching, and a label that is built once in the constructor.
 */
using System.Globalization;

namespace MsmsImportExport
{
    internal class PepXmlModification
    {
        private readonly PepXmlModificationId id;
        private readonly double mass;
        private readonly string description;

        public double Mass
        {
            get { return mass; }
        }

        public PepXmlModification(PepXmlModificationId id, double massDifference, double mass, string description)
        {
            this.id = id;
            this.mass = mass;
            // A null or empty description is replaced by the site followed by the signed mass
            // difference, so site "M" with 15.99491 gives "M+15.9949"; the mass difference itself
            // is not stored.
            this.description = GenerateDescription(id.Site, massDifference, description);
        }

        public PepXmlModificationId Id
        {
            get { return id; }
        }

        public string Description
        {
            get { return description; }
        }

        private static string GenerateDescription(string site, double massDifference, string description)
        {
            var descriptionString = description;
            if (string.IsNullOrEmpty(description))
            {
                descriptionString = string.Format(CultureInfo.InvariantCulture, "{0}{1:+.####;-.####}", site,
                                                  massDifference);
            }
            return descriptionString;
        }
        

    }
}
