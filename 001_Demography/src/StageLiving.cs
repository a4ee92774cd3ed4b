/*
 * Holds three lists of individuals, split into males, females and others, each starting empty and
 * filled by other code.
 */
using System.Collections.Generic;

using PMxCoreData;
using Genetics;


using MathNet.Numerics.LinearAlgebra;


namespace Demography
{
    public class StageLiving
    {
        public List<Individual> WhichMales = new List<Individual>();
        public List<Individual> WhichFemales = new List<Individual>();
        public List<Individual> WhichOthers = new List<Individual>();
        
        public StageLiving()
        {
        }
    }
}
