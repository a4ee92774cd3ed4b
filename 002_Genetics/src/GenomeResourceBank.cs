using System.Collections.Generic;

using PMxCoreData;

namespace Genetics
{
    /// <summary>
    /// A genome resource bank: its stored samples, the individuals they come from, and its
    /// settings. A population keeps its banks in GRBs and the one in use in ActiveGRB.
    /// </summary>
    public class GenomeResourceBank
    {
        /// <summary>
        /// Settings that identify the bank; the name labels the bank's sub-population.
        /// </summary>
        public class Settings
        {
            public string Name { get; set; } = "";
        }

        public Settings GRBSettings { get; set; } = new Settings();

        public List<GRBSample> Samples { get; set; } = new List<GRBSample>();

        public List<Individual> IndividualListGRB { get; set; } = new List<Individual>();
    }
}
