namespace MsmsImportExport
{
    /// <summary>
    /// Class to hold data about peptide modification
    /// </summary>
    class PeptideModification
    {
        readonly int position;

        /// <summary>
        /// The position is fixed at construction, but the description can still be changed through
        /// its setter.
        /// </summary>
        public PeptideModification(string description, int position)
        {
            this.Description = description;
            this.position    = position;
        }

        public string Description { get; set; }
        public int Position { get { return position; } }
    }
}
