/*
 * Holds the growth statistics of a stage-based projection along with the age-class unit they are
 * expressed in. Only the constructor sets the unit, and the statistics are filled in afterward
 * through updateField.
 */
using PMxCoreData;

namespace Demography
{
    public class SummaryStatsStages
    {

        public AgeClassUnitType ProjectionUnit { get; private set; }
        public double r { get; private set; }
        public double Lambda { get; private set; }
        public double R0 { get; private set; }
        public double T { get; private set; }

        /// <summary>
        /// The four statistics stay at 0 until updateField sets them.
        /// </summary>
        public SummaryStatsStages(AgeClassUnitType unit)
        {
            ProjectionUnit = unit;
        }

        /// <summary>
        /// Keys match exactly and case-sensitively, so Lambda is set by "lambda". Any other key
        /// changes nothing.
        /// </summary>
        public void updateField(string field, double value)
        {
            if (field == "r")
            {
                r = value;
            }
            if (field == "lambda")
            {
                Lambda = value;
            }
            if (field == "R0")
            {
                R0 = value;
            }
            if (field == "T")
            {
                T = value;
            }
        }
    }
}
