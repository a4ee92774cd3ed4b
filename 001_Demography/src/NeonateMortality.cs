/*
 * Holds one year's at-risk count and survivor count, and derives survival as lived divided by risk
 * and mortality as one minus that.
 */
namespace Demography
{
    public class NeonateMortality
    {
        public int year;
        public double risk;
        public double lived;

        public double GetMortalityRate
        {
            get
            {
                return 1.0 - (this.lived / this.risk);
            }
        }

        public double GetSurvivalRate
        {
            get
            {
                return this.lived / this.risk;
            }
        }
    }
}
