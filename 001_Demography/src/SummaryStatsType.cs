/*
 * Computes demographic summary statistics from a life table: net reproduction R0, intrinsic daily
 * growth rate r, generation time T and finite growth rate lambda. CalculateSummaryStats must run
 * first, because it stores the demography and life table it is given, and recordError and
 * calcEuler read the stored demography. It estimates r from R0 and a crude generation time,
 * refines it by Newton iteration on the Euler–Lotka sum, then derives T, R0 and lambda from that
 * r. Each failure goes through FailedSummaryStats, which logs a critical error and resets the
 * values to fixed fallbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PMxCoreData;

namespace Demography
{
    public class SummaryStatsType
    {
        private AgeClassUnitType unit;

        private bool m_StatsCalculated = false;
        private double m_r, m_lambda, m_R0, m_T, m_TMonths, m_TWeeks, m_MedianLifeExpectancy;

        DemographyType demog;
        LifeTableType lt;

        public AgeClassUnitType Unit { get { return unit; } set { unit = value; } }
        public double r
        {
            get {return m_r;}
            set {m_r = value;}
        }

        public double Lambda
        {
            get {return m_lambda;}
            set {m_lambda = value;}
        }

        public double Ro
        {
            get { return m_R0; }
            set { m_R0 = value; }
        }

        public double TDays
        {
            get { return m_T; }
            set { m_T = value; }
        }

        public double TWeeks
        {
            get { return m_TWeeks; }
            set { m_TWeeks = value; }
        }

        public double TMonths
        {
            get { return m_TMonths; }
            set { m_TMonths = value; }
        }

        public bool HaveStatsBeenCalculated { get { return m_StatsCalculated; } set { m_StatsCalculated = value; } }

        public double Scaled_r
        {
            get {
                // FailedSummaryStats sets r to -9.9, so this threshold catches that fallback and
                // returns NaN instead of scaling it.
                if (m_r > -1.1)
                    return ( m_r * PMxDates.ConvertUnitToDays(unit));
                else 
                    return double.NaN;
            }
        }

        public double Scaled_lambda
        {
            get {
                // Lambda is a per-day factor, so raising it to the unit's day count gives growth
                // per unit; for example 1.001 to the power 7 is about 1.00702.
                return Math.Pow(m_lambda, PMxDates.ConvertUnitToDays(unit));
            }
        }

        public double Scaled_R0
        {
            get {
                // the reproduction number is not dependent on the age unit.
                return m_R0;
            }
        }

        public double Scaled_T
        {
            get {
                return (m_T / PMxDates.ConvertUnitToDays(unit));
            }
        }


        public SummaryStatsType(AgeClassUnitType u)
        {
            unit = u;
            m_StatsCalculated = false;
        }

        public void CalculateSummaryStats(DemographyType d, LifeTableType lifetable)
        {
            demog = d;
            lt = lifetable;
            List<double> L = new List<double>();

            // Continuous birth flow uses the LMidx survivorship column, otherwise Lx. The length
            // of L bounds every loop below, so Mx and AgeDays need at least as many entries.
            if (lt.Assumptions.BirthFlowType == DemoEnums.BirthFlowType.Continuous)
                L = lt.LMidx;
            else
                L = lt.Lx;

            double R0 = 0, sup = 0, r1 = 0, r2 = 0;
            for (int g = 0; g < L.Count; g++)
            {
                R0 += L[g] * lt.Mx[g];
                sup += lt.AgeDays[g] * L[g] * lt.Mx[g];
            }

            if (R0 <= 0)
            {
                // We know that the something is wrong because the population has no reproduction.
                FailedSummaryStats("No reproduction", lt);
                return;
            }

            // The first guess is T as the birth-weighted mean age and r = ln(R0)/T; for example R0
            // = 2 and T = 100 days give r ≈ 0.00693 per day.
            m_T = sup / R0;
            m_r = Math.Log(R0) / m_T;

            try
            {
                double difr, denr;
                // This is Newton's method on f(r) = Σ L·m·e^(−r·age) − 1, whose derivative −Σ
                // age·L·m·e^(−r·age) is held in denr. It stops when a step is below 1e-10; after
                // NSimulations steps the last estimate is kept without an error.
                for (int g = 1; g <= lt.Assumptions.NSimulations; g++)
                {
                    difr = 0;
                    denr = 0;
                    for (int h = 0; h < L.Count; h++)
                    {
                        r1 = L[h] * lt.Mx[h] * Math.Exp(-m_r * lt.AgeDays[h]);
                        difr = difr + r1;
                        denr = denr + r1 * lt.AgeDays[h];
                    }
                    denr = -denr;
                    difr--;
                    // A zero derivative would make the Newton step a division by zero.
                    if (denr == 0)
                    {
                        FailedSummaryStats("Failed to solve for r", lt);
                        return;
                    }
                    r2 = m_r - (difr / denr);
                    if (Math.Abs(r2 - m_r) < 1e-10)
                    { 
                        m_r = r2; break;
                    }
                    m_r = r2;
                }
            }
            catch { // error has occurred!!  
                // This reports any exception thrown inside the iteration, for example an index
                // outside Mx or AgeDays.
                FailedSummaryStats("Demography.CalculatingRFailed", lt);
                return;
            }


            // OK, we have all the constants, now calculate the scaled quantities.
            double Numerator = 0;
            double Denominator = 0;

            // T is recomputed as the mean age of mothers, with births discounted by e^(−r·age) at
            // the solved r.
            for (int g = 0; g < L.Count; g++)
            {
                Numerator += lt.AgeDays[g] * L[g] * lt.Mx[g] * Math.Exp(-m_r * lt.AgeDays[g]);
                Denominator += L[g] * lt.Mx[g] * Math.Exp(-m_r * lt.AgeDays[g]);
            }

            if (Denominator <= 0)
            {
                FailedSummaryStats("Demography.CalculatingTFailed", lt);
                return;
            }

            // mean age of mothers
            m_T = Numerator / Denominator;

            // repoduction rate per generation
            m_R0 = Math.Exp(m_r * m_T);

            // population growth rate after an addition timeslice
            m_lambda = Math.Exp(m_r);


            // The flag is set only when every step has succeeded.
            HaveStatsBeenCalculated = true;
        }


        public void FailedSummaryStats(string message, LifeTableType lt)
        {
            recordError(message, lt);

            // These fallback values mark a failed calculation; Scaled_r recognises the −9.9.
            m_lambda = 0;
            m_MedianLifeExpectancy = 0;
            m_r = -9.9;
            m_R0 = 0;
            m_StatsCalculated = false;
            m_T = 0;
        }

        public SummaryStatsType GetCopy()
        {
            // TWeeks and TMonths are not copied, so the copy holds zero for both.
            SummaryStatsType sst = new SummaryStatsType(this.unit);

            sst.HaveStatsBeenCalculated = this.HaveStatsBeenCalculated;
            sst.m_r = this.m_r;
            sst.m_lambda = this.m_lambda;
            sst.Ro = this.Ro;
            sst.m_T = this.m_T;
            sst.m_MedianLifeExpectancy = this.m_MedianLifeExpectancy;
            sst.unit = this.unit;

            return sst;
        }

        private void recordError(string message, LifeTableType lt)
        {
            DemographyType.Error err = new DemographyType.Error();
            err.process = "Calculating Summary Stats";
            err.type = DemoEnums.ErrorType.Critical;
            err.message = lt.LifeTableName.ToString() + "Life Table, sex = " + lt.Gender.ToString() + ": " + message;
            demog.Errors.Add(err);

            m_StatsCalculated = false;
        }

        /// <summary>
        /// Evaluates the Euler–Lotka sum at a given r, using survivorship rebuilt from Px instead
        /// of the table's Lx; the result is 1 when r is the intrinsic rate. It reads the demography
        /// stored by CalculateSummaryStats.
        /// </summary>
        public double calcEuler(LifeTableType lt, double r)
        {
            double euler = 0;
            List<double> xv = new List<double>();
            List<double> hat_l_x;


            // Define xv and calculate it.
            for (int i = 0; i < lt.Px.Count; i++)
            {
                xv.Add(0);
            }
            // The running product of Px gives survivorship; for example Px = 0.9, 0.8 gives 1,
            // 0.9, 0.72.
            xv[0] = 1;
            for (int i = 1; i < xv.Count; i++)
                xv[i] = xv[i - 1] * lt.Px[i - 1];

            // Define hat_l_x and calculate it.
            hat_l_x = new List<double>();
            for (int i = 0; i < xv.Count; i++)
                hat_l_x.Add(0);
            for (int i = 0; i < xv.Count - 1; i++)
            {
                // Each exposure is the mean of neighbouring survivorships. The last entry copies
                // the one before it, so Px needs at least two entries.
                hat_l_x[i] = (xv[i] + xv[i + 1]) / 2; // exposure s rate
            }

            // use most recent exposure rates.           
            int lastIndex = hat_l_x.Count - 1;
            // use the second from the last exposure to avoid diminishing exposure
            hat_l_x[lastIndex] = hat_l_x[lastIndex - 1];

            // if continuous only exposure rates used
            if (demog.DemoAssumptions.BirthFlowType == DemoEnums.BirthFlowType.Continuous)
            {
                // The birth-flow choice here comes from the demography's assumptions, not from the
                // life table's assumptions.
                xv = hat_l_x;
            }

            // Calculate euler R's
            for (int i = 0; i < xv.Count; i++)
                euler = euler + xv[i] * lt.Mx[i] * Math.Exp(-r * lt.AgeDays[i]);

            return euler;
        }
    }
}
