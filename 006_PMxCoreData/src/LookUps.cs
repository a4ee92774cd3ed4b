/*
 * Declares the enumerations used across the PMxCoreData namespace, covering reproduction, age
 * units, culling and pairing schemes, birth types, breeding and disposition recommendations, chart
 * kinds, date estimates, file sources, genetic assumptions, inheritance and mating types, plus two
 * association enums. Every member is given an explicit integer, so int conversions do not depend
 * on member order.
 */
using System;

namespace PMxCoreData
{
    public enum AR
    {
        NotAsstRepro = 0,
        AsstRepro = 1,
        AI = 2,
        FrozenAI = 3,
        FreshAI = 4,
        EmbryoDonor = 5,
        Other = 6,
        Unknown = 7
    }

    /// <summary>
    /// Values rise with the length of the unit from days to decades, so comparing the integers
    /// orders the units by span.
    /// </summary>
    public enum AgeClassUnitType
    {
        days = 0,
        weeks = 1,
        months = 2,
        years = 3,
        decades = 4
    }

    /// <summary>
    /// Values are single bits, so members combine with bitwise OR and are tested with HasFlag or a
    /// mask.
    /// </summary>
    [Flags]
    public enum AssocF
    {
        Init_NoRemapCLSID = 1,
        Init_ByExeName = 2,
        /// <summary>
        /// Shares the value 2 with Init_ByExeName, so the two names are the same bit and ToString
        /// on 2 may print either one.
        /// </summary>
        Open_ByExeName = 2,
        Init_DefaultToStar = 4,
        Init_DefaultToFolder = 8,
        NoUserSettings = 16,
        NoTruncate = 32,
        Verify = 64,
        RemapRunDll = 128,
        NoFixUps = 256,
        IgnoreBaseClass = 512
    }

    /// <summary>
    /// Numbering starts at 1, so default(AssocStr), which is 0, matches no named member.
    /// </summary>
    public enum AssocStr
    {
        Command = 1,
        Executable = 2,
        FriendlyDocName = 3,
        FriendlyAppName = 4,
        NoOpen = 5,
        ShellNewValue = 6,
        DDECommand = 7,
        DDEIfExec = 8,
        DDEApplication = 9,
        DDETopic = 10
    }

    public enum AutoCullScheme
    {
        DynamicMK = 0,
        DynamicGD = 1,
        CullValue = 2,
        DynamicKV = 3,
        DynamicGV = 4
    }

    /// <summary>
    /// Names form Static, Dynamic and Ranked triples per suffix, except BreedValue, which has no
    /// Ranked member, so values cannot be found by adding an offset to a suffix.
    /// </summary>
    public enum AutoPairScheme
    {
        StaticMK = 0,
        DynamicMK = 1,
        RankedMK = 2,
        StaticGD = 3,
        DynamicGD = 4,
        RankedGD = 5,
        StaticBreedValue = 6,
        DynamicBreedValue = 7,
        StaticKV = 8,
        DynamicKV = 9,
        RankedKV = 10,
        StaticGV = 11,
        DynamicGV = 12,
        RankedGV = 13
    }

    public enum BirthType
    {
        WildBorn = 0,
        CaptiveBorn = 1,
        Other = 2,
        Unknown = 3,
        ConceivedWild = 4,
        Missing = 5
    }

    /// <summary>
    /// Blank, SeeNotes and ToBeDetermined also exist in Disposition but with numbers one lower here
    /// (8, 9, 10 against 9, 10, 11), so casting between the two enums through int mismatches them.
    /// </summary>
    public enum BreedRecommend
    {
        DoNotBreed = 0,
        Breed = 1,
        Surplus = 2,
        Social = 3,
        Other = 4,
        Unknown = 5,
        Contracept = 6,
        Neuter = 7,
        SeeNotes = 8,
        ToBeDetermined = 9,
        Blank = 10,
        UnBreed = 11
    }

    public enum ChartType
    {
        PlotIndividual = 0,
        BarTextLabels = 1,
        Plot = 2,
        PlotMultiAxes = 3,
        PlotScatter = 4,
        PlotScatterLine = 5,
        PlotFreqHistogram = 6,
        PlotXYBar = 7,
        PlotCensus = 8,
        AgeDistribution = 9
    }

    /// <summary>
    /// Unknown, Undefined, Undetermined and Indeterminate are four distinct values (5, 6, 8, 9) and
    /// compare unequal.
    /// </summary>
    public enum DateEstTypes
    {
        Exact = 0,
        Range = 1,
        Before = 2,
        After = 3,
        Approximate = 4,
        Unknown = 5,
        Undefined = 6,
        Between = 7,
        Undetermined = 8,
        Indeterminate = 9
    }

    public enum DateEstUnit
    {
        Day = 0,
        Month = 1,
        Year = 2,
        Unk = 3
    }

    public enum Disposition
    {
        Hold = 0,
        SendTo = 1,
        Export = 2,
        ReceiveFrom = 3,
        ImportFrom = 4,
        Available = 5,
        Release = 6,
        Other = 7,
        Unknown = 8,
        SeeNotes = 9,
        ToBeDetermined = 10,
        Blank = 11,
        Culled = 12
    }

    public enum Entity
    {
        Individual = 0,
        Group = 1
    }

    public enum FileSource
    {
        SPARKS = 0,
        PopLink = 1,
        ZIMS = 2,
        GroupPed = 3,
        Other = 4
    }

    /// <summary>
    /// Values 0 to 8 follow prefix index times 3 plus suffix index, e.g. Wild_LikelyParents = 1 * 3
    /// + 1 = 4, with Undefined placed after them at 9.
    /// </summary>
    public enum GeneticsAssumptions
    {
        OmitUnk_ProbParents = 0,
        OmitUnk_LikelyParents = 1,
        OmitUnk_OmitUncertain = 2,
        Wild_ProbParents = 3,
        Wild_LikelyParents = 4,
        Wild_OmitUncertain = 5,
        Wt_ProbParents = 6,
        Wt_LikelyParents = 7,
        Wt_OmitUncertain = 8,
        Undefined = 9
    }

    public enum InheritanceMode
    {
        Autosomal = 0,
        Maternal = 1,
        Xchromosome = 2,
        Ychromosome = 3,
        Zchromosome = 4,
        Wchromosome = 5
    }

    public enum KinRelCode
    {
        Kinship = 0,
        Relatedness = 1,
        None = 2
    }

    public enum MatingType
    {
        Sexual = 0, 
        Clonal = 1,
        Selfing = 2,
        Merge = 3,
        Split = 4,
        Haploid = 5,
        Other = 6,
        Unknown = 7
    }
}
