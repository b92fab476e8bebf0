namespace MsmsImportExport
{
    class MassCharge
    {
        const double protonMass = 1.00727646688;

        public MassCharge(double mz, int charge)
        {
            this.mz     = mz;
            this.charge = charge;
        }

        /// <summary>
        /// Example: neutral mass 1000 at charge 2 gives 500 + 1.00727646688 = 501.00727646688. A
        /// charge of zero gives infinity or NaN instead of throwing.
        /// </summary>
        public static MassCharge FromMolecularMass(double molecularMass, int charge)
        {
            return new MassCharge(molecularMass / charge + protonMass, charge);
        }

        /// <summary>
        /// MH+ already carries one proton, so it is removed to get the neutral mass before
        /// charging.
        /// </summary>
        public static MassCharge FromMHPlus(double mhPlus, int charge)
        {
             return FromMolecularMass(mhPlus - protonMass, charge);
        }

        public double       MZ                      { get { return mz; } }
        public int          Charge                  { get { return charge; } }
        /// <summary>
        /// Example: mz 501.00727646688 at charge 2 gives neutral mass 1000, and this returns
        /// 1001.00727646688 at charge 1.
        /// </summary>
        public MassCharge   SinglyProtonatedMZ()    { return new MassCharge(MolecularMass + protonMass, 1); }
            //calculated by the formula (mz-proton)*charge
            //when charge=1 this becomes (mz-proton) where proton is the mass of hydrogen ion.
            //this is of course updated by what charge the ion has
            //see http://en.wikipedia.org/wiki/Mass-to-charge_ratio for some more info.
        public double       MolecularMass           { get { return (mz - protonMass) * charge; } }

        readonly double     mz;
        readonly int        charge;
    }
}
