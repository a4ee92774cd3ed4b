namespace Genetics
{
    /// <summary>
    /// One row of the GRB results grids: a set of individuals with its size, gene diversity,
    /// founder genomes surviving and mean generation. The lower-case property names are the
    /// grids' DataPropertyNames.
    /// </summary>
    public class GRBStats
    {
        public GRBStats(string name, int n, double gd, double fgs, double genOfGRB)
        {
            this.name = name;
            this.n = n;
            this.gd = gd;
            this.fgs = fgs;
            this.genOfGRB = genOfGRB;
        }

        public string name { get; set; }
        public int n { get; set; }
        public double gd { get; set; }
        public double fgs { get; set; }
        public double genOfGRB { get; set; }
    }
}
