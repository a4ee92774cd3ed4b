/*
 * Holds the settings for a MateRx analysis: method choices from MateRxEnums, bin boundaries for F,
 * GV_Diff, Delta_GD and unknown ancestry, score weights, and the population they were set up for.
 * The constructor fills every setting with a default, deriving the F cut-off from the population's
 * current mean inbreeding, and callers then change individual properties. CopyTo builds a fresh
 * default instance on the same population and overwrites its settings, giving it separate bin
 * objects and its own UnknownAffectMSI array.
 */
using System;
using System.Collections.Generic;
using Genetics;

namespace MateRxApp
{
    public class MateRxAssumptions
    {
        private MateRxEnums.f_breakpointMethod m_F_BreakpointMethod;
        private MateRxEnums.GeneticValueType m_GeneticValueType;
        private MateRxEnums.gv_diff_method m_GV_Diff_Method;
        private MateRxEnums.handeling_UnknownSex m_HandlelUNKSexMethod;
        private MateRxEnums.MSI_method m_MSIMethod;
        private MateRxEnums.Unknown_Genes_Method m_Unknown_Genes_Method;

        private BinType m_F_Bin;
        private BinType m_GV_Diff_Bin;
        private BinType m_Delta_GD_Bin;

        private BinType m_Unknown_Bin;
        private Boolean m_IsComplete;
        private Boolean m_PotFndrs;

        public Double Weight_Delta_GD;
        public Double Weight_F;
        public Double Weight_GV_Diff;
        public Double eWeight_Delta_GD;
        public Double eWeight_F;
        public Double eWeight_GV_Diff;

        /// <summary>
        /// This public field holds the population reference, and CopyTo passes this same object to
        /// the copy rather than duplicating it.
        /// </summary>
        public Population m_pop;

        public MateRxEnums.f_breakpointMethod F_BreakpointMethod
        {
            get { return m_F_BreakpointMethod; }
            set { m_F_BreakpointMethod = value; }
        }

        public MateRxEnums.GeneticValueType GeneticValueType
        {
            get { return m_GeneticValueType; }
            set { m_GeneticValueType = value; }
        }

        public MateRxEnums.gv_diff_method GV_Diff_Method
        {
            get { return m_GV_Diff_Method; }
            set { m_GV_Diff_Method = value; }
        }

        public MateRxEnums.handeling_UnknownSex HandleUNKSexMethod
        {
            get { return m_HandlelUNKSexMethod; }
            set { m_HandlelUNKSexMethod = value; }
        }

        public MateRxEnums.MSI_method MSIMethod
        {
            get { return m_MSIMethod; }
            set { m_MSIMethod = value; }
        }

        public MateRxEnums.Unknown_Genes_Method Unknown_Genes_Method
        {
            get { return m_Unknown_Genes_Method; }
            set { m_Unknown_Genes_Method = value; }
        }

        public BinType F_Bin
        {
            get { return m_F_Bin; }
            set { m_F_Bin = value; }
        }

        public BinType GV_Diff_Bin
        {
            get { return m_GV_Diff_Bin; }
            set { m_GV_Diff_Bin = value; }
        }

        public BinType Delta_GD_Bin
        {
            get { return m_Delta_GD_Bin; }
            set { m_Delta_GD_Bin = value; }
        }

        public BinType Unknown_Bin
        {
            get { return m_Unknown_Bin; }
            set { m_Unknown_Bin = value; }
        }

        public Boolean IsComplete
        {
            get { return m_IsComplete; }
            set { m_IsComplete = value; }
        }

        public Boolean PotFounders
        {
            get { return m_PotFndrs; }
            set { m_PotFndrs = value; }
        }

        public Double[] UnknownAffectMSI = new Double[6];

        /// <summary>
        /// pop must not be null, because its MeanInbreedingCurrent is read below to pick the F
        /// NoWayPoint; IsComplete starts false and PotFounders true.
        /// </summary>
        public MateRxAssumptions(Population pop)
        {
            m_pop = pop;
            m_Delta_GD_Bin = new BinType();
            m_F_Bin = new BinType();
            m_GV_Diff_Bin = new BinType();
            m_Unknown_Bin = new BinType();

            //set up default bins for all MateRx analyses
            this.F_BreakpointMethod = MateRxEnums.f_breakpointMethod.UseAverageF;
            this.GeneticValueType = MateRxEnums.GeneticValueType.Mean_Kinship;
            this.GV_Diff_Method = MateRxEnums.gv_diff_method.AbsoluteDiffs;
            this.HandleUNKSexMethod = MateRxEnums.handeling_UnknownSex.ExcludeUnknowns;
            this.MSIMethod = MateRxEnums.MSI_method.Tulsa;
            this.Unknown_Genes_Method = MateRxEnums.Unknown_Genes_Method.MSI_Minimum;

            // Each BinP holds two runs of ascending upper boundaries ending at 1, at indices 0 to
            // 2 and 3 to 5. For F the first run is 0, 0.5, 1 and the second splits into thirds.
            m_F_Bin.BinP[0] = 0.000;
            m_F_Bin.BinP[1] = 0.500;
            m_F_Bin.BinP[2] = 1.000;
            m_F_Bin.BinP[3] = 1.0 / 3.0;
            m_F_Bin.BinP[4] = 2.0 / 3.0;
            m_F_Bin.BinP[5] = 1.000;

            // The chained assignments give GV_Diff and Delta_GD the same thirds in both runs.
            m_GV_Diff_Bin.BinP[0] = m_GV_Diff_Bin.BinP[3] = 1.0 / 3.0;
            m_GV_Diff_Bin.BinP[1] = m_GV_Diff_Bin.BinP[4] = 2.0 / 3.0;
            m_GV_Diff_Bin.BinP[2] = m_GV_Diff_Bin.BinP[5] = 1.000;

            m_Delta_GD_Bin.BinP[0] = m_Delta_GD_Bin.BinP[3] = 1.0 / 3.0;
            m_Delta_GD_Bin.BinP[1] = m_Delta_GD_Bin.BinP[4] = 2.0 / 3.0;
            m_Delta_GD_Bin.BinP[2] = m_Delta_GD_Bin.BinP[5] = 1.000;
            m_Delta_GD_Bin.BreakPoint = 0;

            m_Delta_GD_Bin.NoWayPoint = -1;

            // The F NoWayPoint rises with the current mean inbreeding and uses strict comparisons:
            // a mean of 0.3 gives 0.5, exactly 0.25 gives 0.25, and 0.1 gives the floor of 0.125.
            double temp = pop.MeanInbreedingCurrent;
            if (temp > 0.5) m_F_Bin.NoWayPoint = 1;
            else if (temp > 0.25) m_F_Bin.NoWayPoint = 0.5;
            else if (temp > 0.125) m_F_Bin.NoWayPoint = 0.25;
            else m_F_Bin.NoWayPoint = 0.125;
            m_GV_Diff_Bin.NoWayPoint = 1;

            // All six weights default to 1, so no criterion starts weighted above another.
            this.Weight_Delta_GD = 1;
            this.Weight_F = 1;
            this.Weight_GV_Diff = 1;

            this.eWeight_Delta_GD = 1;
            this.eWeight_F = 1;
            this.eWeight_GV_Diff = 1;
						
            this.PotFounders = true;
            // This replaces the empty unknown bin made above with the default boundaries.
            m_Unknown_Bin = GetDefaultUnknownBin();
            this.UnknownAffectMSI = GetDefaultUnknownEffectMSI();
            m_IsComplete = false;
        }

        /// <summary>
        /// Returns a new array on each call, so callers may change it without touching the
        /// defaults.
        /// </summary>
        public Double[] GetDefaultUnknownEffectMSI()
        {
            return new Double[] { 0, 4, 5, 6, 7, 7 };
        }

        /// <summary>
        /// The unknown-share boundaries double from 0.0625 up to 0.5, then step to 0.75 and 1;
        /// BinV, BreakPoint and NoWayPoint stay at zero.
        /// </summary>
        public BinType GetDefaultUnknownBin()
        {
            BinType T = new BinType();
            T.BinP[0] = 0.0625;
            T.BinP[1] = 0.1250;
            T.BinP[2] = 0.2500;
            T.BinP[3] = 0.5000;
            T.BinP[4] = 0.7500;
            T.BinP[5] = 1.000;
            return T;
        }
        public MateRxAssumptions CopyTo()
        {
            // The constructor call reruns every default, including reading the population's mean
            // inbreeding, before the lines below overwrite them.
            MateRxAssumptions T = new MateRxAssumptions(m_pop);

            T.m_F_BreakpointMethod = this.m_F_BreakpointMethod;
            T.m_GeneticValueType = this.m_GeneticValueType;
            T.m_GV_Diff_Method = this.m_GV_Diff_Method;
            T.m_HandlelUNKSexMethod = this.m_HandlelUNKSexMethod;
            T.IsComplete = this.IsComplete;
            T.m_MSIMethod = this.m_MSIMethod;
            T.m_Unknown_Genes_Method = this.m_Unknown_Genes_Method;
            T.Weight_Delta_GD = this.Weight_Delta_GD;
            T.Weight_F = this.Weight_F;
            T.Weight_GV_Diff = this.Weight_GV_Diff;
            T.eWeight_Delta_GD = this.eWeight_Delta_GD;
            T.eWeight_F = this.eWeight_F;
            T.eWeight_GV_Diff = this.eWeight_GV_Diff;

            T.m_Delta_GD_Bin = new BinType();
            // BinType.CopyTo duplicates the BinP and BinV arrays, so editing the copy's bins
            // leaves this instance's bins unchanged.
            T.m_Delta_GD_Bin = this.m_Delta_GD_Bin.CopyTo();

            T.m_F_Bin = new BinType();
            T.m_F_Bin = this.m_F_Bin.CopyTo();

            T.m_GV_Diff_Bin = new BinType();
            T.m_GV_Diff_Bin = this.m_GV_Diff_Bin.CopyTo();

            T.m_Unknown_Bin = new BinType();
            T.m_Unknown_Bin = this.m_Unknown_Bin.CopyTo();

            // Copies element by element into the copy's default six-slot array, so this instance's
            // UnknownAffectMSI must hold at most six values or CopyTo throws.
            this.UnknownAffectMSI.CopyTo(T.UnknownAffectMSI, 0);
            T.m_PotFndrs = this.m_PotFndrs;
            return T;
        }
    }
}
