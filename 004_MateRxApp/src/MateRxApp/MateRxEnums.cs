/*
 * Groups the option sets for MateRx settings as enums nested in one class, with each member given
 * an explicit integer value. MateRxAssumptions stores one choice from each of six of these sets.
 */
namespace MateRxApp
{
    public class MateRxEnums
    {
        #region MateRx Assumption Enums

        public enum f_breakpointMethod
        {
            UseAverageF = 0,
            UseAverageMK = 1,
        }

        public enum GeneticValueType
        {
            Mean_Kinship = 0,
            Kinship_Value = 1
        }

        public enum gv_diff_method
        {
            BalancedRanks = 0,
            AbsoluteDiffs = 1
        }

        public enum handeling_UnknownSex
        {
            ExcludeUnknowns = 0,
            ShowAsMale = 1,
            ShowAsFemale = 2,
            ShowAsBoth = 3
        }

        public enum MSI_method
        {
            Tulsa = 0,
            Weighted = 1
        }

        /// <summary>
        /// MSIInfo names seven kinds of per-pair MSI information, numbered 0 to 6.
        /// </summary>
        public enum MSIInfo
        {
            MSI = 0,   //msi (integer from 1-6)
            MSIe = 1, //points-based, extended MSI value
            F = 2, //F rank
            DeltaGD = 3, //DeltaGD rank
            GD_Diff = 4, //GD_Diff rank
            Ranks = 5, //string represention of the byte[] containing msi ranks
            PercentKnown = 6 //average percent known pedigree between the mates.
        }

        /// <summary>
        /// The assumptions constructor defaults to MSI_Minimum.
        /// </summary>
        public enum Unknown_Genes_Method
        {
            NoEffect = 0,
            MSI_Minimum = 1,
            MSI_Incremented = 2,
            MSI_Assigned = 3,
            Undetermined = 4
        }

        /// <summary>
        /// EditBinType has one member for each of the four BinType settings in MateRxAssumptions,
        /// plus Undetermined at 4; EditValueType likewise ends in Undetermined at 4.
        /// </summary>
        public enum EditBinType
        {
            Delta_GD = 0,
            GV_Diff = 1,
            F = 2,
            Unknowns = 3,
            Undetermined = 4
        }

        public enum EditValueType
        {
            Percentiles = 0,
            Values = 1,
            PointValues = 2,
            Weights = 3,
            Undetermined = 4
        }
        #endregion

    }
}
