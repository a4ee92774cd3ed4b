/*
 * Builds a matrix of how much each founder contributes to each animal, then the Pearson
 * correlation between every pair of founder columns. The constructor fixes the founder set and its
 * column order. CalculateFounderContributions fills the rows from each animal's founder and
 * contribution lists, mapping founders to columns through founderIndex.
 * CalculateFounderCorrelations rebuilds the matrix for the active animals and derives a symmetric
 * correlation matrix from it.
 */
using PMxCoreData;
using System;
using System.Collections.Generic;

namespace Genetics
{
    public class FounderCorr
    {
        /// <summary>
        /// Rows are animals in list order; columns are founders in m_Founders order.
        /// </summary>
        private double[,] m_FContributions;
        public double[,] m_SumFContributions;
        /// <summary>
        /// Symmetric, with 1.0 on the diagonal and -1 wherever a correlation cannot be computed.
        /// </summary>
        private double[,] m_FCorrelations;
        public int NFounders;
        private Population m_pop;

        public double[,] FContributions
        {
            get { return m_FContributions; }
        }

        public double[,] SumFounderContributions
        {
            get { return m_SumFContributions; }
        }

        public double[,] FCorrelations
        {
            get { return m_FCorrelations; }
        }

        public List<Founder> Founders
        {
            get { return m_Founders; }
        }
        private List<Founder> m_Founders = new List<Founder>();

        public FounderCorr(Population pop)
        {
            m_pop = pop;
            foreach (Founder f in m_pop.FounderList)
            {
                //the OR here is if they are lookms since teh founders are incorrect
                if (f.GetDescendants(m_pop.ActiveProbAssumption) > 0 || m_pop.ActiveProbAssumption > 0)
                    m_Founders.Add(f);
            }

            NFounders = m_Founders.Count;
            m_FCorrelations = new double[NFounders, NFounders]; // another array to receive the result

            // Fcontributions only for the active animals.
            m_FContributions = new double[m_pop.IndividualListActive.Count, NFounders];
        }

        /// <summary>
        /// Calculate the matrix of correlation between founders.
        /// </summary>
        public void CalculateFounderCorrelations()
        {
            //calculate the contributions of the founders to the animals.
            CalculateFounderContributions();

            double n, sumX, sumY, sumX2, sumY2, sumXY;
            double F1, F2, r;

            for (int f1 = 0; f1 < NFounders; f1++)
            {
                // Starting at f1 computes each pair once; the result is mirrored into both cells
                // below.
                for (int f2 = f1; f2 < NFounders; f2++)
                {
                    if (f1 == f2)
                        m_FCorrelations[f1, f1] = 1.0;
                    else
                    {
                        //calculate the correlation...
                        n = 0.0;
                        sumX = 0.0;
                        sumX2 = 0.0;
                        sumY = 0.0;
                        sumY2 = 0.0;
                        sumXY = 0.0;
                        for (int r_count = 0; r_count < m_FContributions.GetLength(0); r_count++)
                        {
                            F1 = m_FContributions[r_count, f1];
                            F2 = m_FContributions[r_count, f2];
                            n += 1.0;
                            sumX += F1;
                            sumY += F2;
                            sumXY += F1 * F2;
                            sumX2 += F1 * F1;
                            sumY2 += F2 * F2;
                        }

                        try
                        {
                            // Pearson correlation over all rows, including animals where both
                            // founders contribute 0.
                            r = ((n * sumXY) - (sumX * sumY)) /
                                (Math.Sqrt((n * sumX2 - sumX * sumX) * (n * sumY2 - sumY * sumY)));
                            // A founder column with zero variance gives 0/0. For example, if it
                            // holds 0.5 for both of two animals, then n*sumX2 - sumX*sumX = 2*0.5
                            // - 1 = 0 and the numerator is also 0. The result is NaN, which is
                            // stored as -1.
                            if (double.IsNaN(r) || double.IsInfinity(r))
                                r = -1;
                        }
                        catch
                        {
                            r = -1;
                        }

                        m_FCorrelations[f1, f2] = m_FCorrelations[f2, f1] = r;
                    }
                }
            }
        }

        /// <summary>
        /// Calculate the founder contributions to all active animals - in a matrix format.
        /// </summary>
        public void CalculateFounderContributions()
        {
            Individual currAnimal, currFounder;

            // A fresh array means every founder an animal does not list keeps a contribution of 0.
            m_FContributions = new double[m_pop.IndividualListActive.Count, NFounders];

            for (int i = 0; i < m_pop.IndividualListActive.Count; i++)
            {
                currAnimal = m_pop.IndividualListActive[i];
                // myFounders and myFounderContrib are read at the same index j, so they are
                // treated as parallel lists.
                for (int j = 0; j < currAnimal.myFounders.Count; j++)
                {
                    currFounder = currAnimal.myFounders[j];
                    m_FContributions[i, founderIndex(currFounder)] = currAnimal.myFounderContrib[j];
                }
            }

        }

        /// <summary>
        /// Calculate the founder contributions to the given animals - in a matrix format.
        /// </summary>
        /// <param name="iList"></param>
        public void CalculateFounderContributions(List<Individual> iList)
        {
            Individual currAnimal, currFounder;

            // Rows follow iList order, not the active list, and this replaces the matrix held by
            // FContributions.
            m_FContributions = new double[iList.Count, NFounders];

            for (int i = 0; i < iList.Count; i++)
            {
                currAnimal = iList[i];
                for (int j = 0; j < currAnimal.myFounders.Count; j++)
                {
                    currFounder = currAnimal.myFounders[j];
                    m_FContributions[i, founderIndex(currFounder)] = currAnimal.myFounderContrib[j];
                }
            }
        }

        
        public enum UnitOfOrganization {Population,Region,Location,ManagementSet};

        /// <summary>
        /// Good Old indexOf calcurate the index of the founder
        /// </summary>
        /// <param name="me"></param>
        /// <returns></returns>
        private int founderIndex(Individual me)
        {
            // Linear search by ID that returns -1 when no kept founder matches. Callers use the
            // result directly as a column index, so every founder listed for an animal must be
            // among m_Founders.
            int res = -1;
            for (int f = 0; f < m_Founders.Count; f++)
            {
                if (m_Founders[f].ID == me.ID)
                {
                    res = f;
                    break;
                }
            }

            return res;
        }
    }
}
