/*
 * Configures CsvHelper to read SampleID from a column headed by any of four listed names.
 */
using System.Windows.Forms;

using CsvHelper;
using CsvHelper.Configuration;

namespace PMxCoreData
{
    public sealed class GRBSampleMap : ClassMap<GRBSample>
    {
        public GRBSampleMap()
        {
            Map(m => m.SampleID, true)
                .Name("Sample", "Sample ID", "Sample #", "SampleID");
        }
    }
}
