using PMxCoreData;

namespace Genetics
{
    /// <summary>
    /// A candidate for the genome resource bank: the individual, as the candidates grid shows it,
    /// with the bank's gene diversity and founder genomes surviving if it were added.
    /// </summary>
    public class Status
    {
        public Status(Individual ind, double gdIncluded, double fgsIncluded)
        {
            Ind = ind;
            GDincluded = gdIncluded;
            FGSincluded = fgsIncluded;
        }

        public Individual Ind { get; private set; }
        public double GDincluded { get; private set; }
        public double FGSincluded { get; private set; }

        public string ID { get { return Ind.ID; } }
        public SexCode Sex { get { return Ind.Sex; } }
        public string Location { get { return Ind.Location; } }
        public string MKCurrentDisp { get { return Ind.GetMKProp; } }
        public string GDinclDisplay { get { return GDincluded.ToString("0.0000"); } }
        public string FSGinclDisplay { get { return FGSincluded.ToString("0.000"); } }
        public string AgeClass { get { return Ind._GetAgeClass(); } }
        public string VxDisplay { get { return Ind.GetVxProp; } }
        public string SireIDString { get { return Ind.SireIDString; } }
        public string DamIDString { get { return Ind.DamIDString; } }
    }
}
