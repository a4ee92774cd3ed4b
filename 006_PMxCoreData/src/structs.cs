using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Windows.Forms;


namespace PMxCoreData
{
    /// <summary>
    /// None is 0, so an unset or default program reads as None; new programmes belong before
    /// Global, Other and Unknown or stored numbers shift.
    /// </summary>
    public enum PMprogram
    {
        None = 0,
        EEP,
        SSP,
        PMP,
        ARAZPA,
        JAZA,
        ALPZA,
        PAAZAB,
        SEAZA,
        SAAZARC,
        Global,
        Other,
        Unknown,
    }; // PMProgram

    /// <summary>
    /// Members after Birth take consecutive numbers; inserting one renumbers every later move type
    /// in any stored or exchanged data.
    /// </summary>
    public enum MoveType
    {
        Birth = 0,
        Death,
        Capture,
        Release,
        Found,
        Lost,
        Import,
        Export,
        LeftEntry,
        RightExit,
        AliveIn,
        AliveOut,
        Unknown,
        Snowbird,
        OutMigrant,
        FosterCare,
        Multiple
    }

    public enum ReproductiveStatus
    {
        Fertile = 0,
        Contracepted,
        Sterile,
        PostReproductive,
        Other,
        Unknown,
        Deceased,
        Unborn
    }

    /// <summary>
    /// Female is 0, so a default SexCode is Female, not Unknown; set the value explicitly when sex
    /// is not known.
    /// </summary>
    public enum SexCode
    {
        Female = 0,
        Male,
        Hermaphrodite,
        Abnormal,
        Asexual,
        Unknown,
        Pregnant
    }; // SexCode

    /// <summary>
    /// Order defines the numeric codes, so append new sources before Other rather than in the
    /// middle.
    /// </summary>
    public enum SourceType
    {
        Primary = 0,
        Moves,
        Association,
        Region,
        PRN,
        FixedKinships,
        UDFs,
        Locations,
        Vx,
        Pairs,
        Culls,
        ReplacementKinships,
        Other
    };

    /// <summary>
    /// Lived and Died carry explicit values; keep 0 as Excluded so a default-initialised value
    /// reads as excluded rather than as an outcome.
    /// </summary>
    public enum NeonatalMort
    {
        Excluded = 0,
        Lived = 1,
        Died = 2
    }

    public enum ParentCode
    {
        UNK = 0,
        WILD,
        Single,
        Multiple,
        None
    } // ParentCode

    /// <summary>
    /// Values are numbered explicitly; Undefined is last, so new assumptions placed before it
    /// change its stored number.
    /// </summary>
    public enum ProbAssumptions { ProbParents = 0, LikelyParents = 1, OmitUncertain = 2, Undefined = 3 }

    /// <summary>
    /// Being a struct, a copy shares the same mates and offspring lists, so editing a list through
    /// one copy shows in every copy.
    /// </summary>
    public struct recommendation
    {
        /*
         
        Data structure to store breeding recommendation data.

        Whereas the distinction between PMP-Part I and PMP-Part II is critical in reporting the importance of the recommendation, the
        branch of the analysis is irrelevant at the level of the individual recommendation. As such both JAZA, ALPZA and PAAZAB have been included.

        The membership of a particular list, may in specific instances be unnecessary to identify. It could be argued that when a specific animal 
        moves to another list, the underlying reason for that movefrom the PMP managers is spontaneous. As such this is external to the management 
        of the taxon and therefore the movement is part of the breeding recommendation. Hence, it need not be included in the data record.

        Although focused on breeding or transfer/exchange recommendations the struct also requires information regarding Culling, RetainedAsPW & 
        Translocations. These outcomes negate the necessity for breeding recommendations. Variables such as the geographic location & mates have similar 
        definitions to the basic movement of exchange or transfers.

        Offspring is an array which provides both the male and female sex expectations, where all offspring are of the same type. Thereby should an 
        individual have produced offspring of both sex types, this will require two recommendations. As such this allows for a high degree of flexibility
        in reporting.

        Notes allows for information to be uploaded regarding situations such as behavoural limitations of an individual which may limit its breeding 
        potential; or provide reasoning for any other details unknown to PMx, such as poor social dynamics in a particular group; or exceptions such 
        as a wild population being decimated etc.

        */
        public PMprogram pmp; //denotes the recommending program

        public DateTime when; // denotes when the recommendation takes effect

        public BreedRecommend breedRec; // Breeding recommendations have been standardised by PMP

        public Disposition disp; // Unrelated to breeding, outlines if the current manager wills to retain the individual or not

        public string newLocation; // Loseley Prk as an example

        /// <summary>
        /// Null on a default struct; check before adding partners.
        /// </summary>
        public List<Individual> mates; // Allows for multiple partners where there is an exception; for example an individual which had been polygamous

        /// <summary>
        /// Null on a default struct; all offspring counted here are of one expected sex.
        /// </summary>
        public List<double> offspring; // Male & Female Offspring expected

        public string notes; // Other information which is relevant to the analysis

    } // recommendation struct

} // PMxCoreData namespace
