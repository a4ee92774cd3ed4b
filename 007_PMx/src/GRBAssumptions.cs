namespace Genetics
{
    /// <summary>
    /// The settings a genome resource bank is chosen by: the measure that ranks candidates, the
    /// number of gene-drop iterations behind founder genomes surviving, and whether only living
    /// males are candidates (banked samples are mostly semen).
    /// </summary>
    public class GRBAssumptions
    {
        public enum MaxMethod { GeneDiversity, FoundersSurviving };

        public MaxMethod Method = MaxMethod.GeneDiversity;
        public int NSims = 1000;
        public bool MalesOnly = true;
    }
}
