/*
 * Holds three lists of doubles for males, females and others, each starting empty and filled by
 * other code.
 */
using System.Collections.Generic;

using PMxCoreData;
using Genetics;


using MathNet.Numerics.LinearAlgebra;




namespace Demography
{
    public class StageStable
    {
        public List<double> MalesTotal = new List<double>();
        public List<double> FemalesTotal = new List<double>();
        public List<double> OthersTotal = new List<double>();

        public StageStable()
        {
        }
    }
}
