/*
 * Builds the sex-by-age-class (or sex-by-life-stage) view of living individuals for the
 * age-distribution panel and redraws that panel. filterAgeStru reads the combo-box choice, maps it
 * to a filter, and refills six shared fields: three lists of per-class buckets for males, females
 * and others, plus three unknown-age lists. It also sets ageDistTitle and the button states. For
 * each individual that passes the filter it calls AgeStruAddIndToFilter, which picks the bucket by
 * sex and by AgeClass or StageIndex. The paint handler and the parameterless DrawAgeDist only read
 * those fields, so filterAgeStru must run first for a new filter to show.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace PMx
{
    public partial class frmDemography : System.Windows.Forms.Form
    {
        
        /// <summary>
        /// Turns the current cboAgeStruFilter selection into an AgeStruFilter value, then fills the
        /// AS_* fields for that filter. The "All Living" choice points the fields at data already
        /// held by m_Demog and returns early. Every other choice builds empty buckets and adds only
        /// the matching living individuals. The Regions, Locations, Countries and Associations
        /// choices open a modal selection dialog in the middle of this work.
        /// </summary>
        private void filterAgeStru() {
            // Alive is the fallback: any item text that matches none of the branches below gets
            // the All Living view.
            Demography.DemoEnums.AgeStruFilter ageStruFilter = Demography.DemoEnums.AgeStruFilter.Alive;
            
            // Used only by the Subpopulation branch; for every other filter it stays 0 and is not
            // read.
            int subpopIndex = 0;
            // A null selection becomes an empty string, so the string comparisons and Contains
            // calls below never run on null.
            string thisitem = cboAgeStruFilter.SelectedItem == null ? "" : cboAgeStruFilter.SelectedItem.ToString();
            // SelectedIndex is -1 when nothing is selected and 0 for the first item; both count as
            // All Living. Each branch accepts either the English key or its localized text, so the
            // mapping works in any language the StringLibrary supplies.
            if(cboAgeStruFilter.SelectedIndex <= 0 ||
                thisitem == "All Living" ||
                thisitem == m_Project.StringLibrary.LookupValueFromKey("All Living"))
            {
                ageStruFilter = Demography.DemoEnums.AgeStruFilter.Alive;
                // Animation is offered only when births are recorded and both sexes have life
                // tables, or when generic stages are in use. This line only enables the button,
                // and the All Living path returns before the end of the method, so a button turned
                // off by an earlier filtered view stays off unless this condition holds.
                if((m_Demog.AreThereBirths && m_Demog.IsMaleLifeTable && m_Demog.IsFemaleLifeTable) || m_Demog.IsGenericStages)
                    btnAnimateAgeStructure.Enabled = true;
            }
            else if(thisitem == "Founders" ||
                thisitem == m_Project.StringLibrary.LookupValueFromKey("Founders"))
            {
                ageStruFilter = Demography.DemoEnums.AgeStruFilter.Founder;    
            }
            else if(thisitem == "Genetic Managed" ||
                thisitem == m_Project.StringLibrary.LookupValueFromKey("Genetic Managed"))
            {
                ageStruFilter = Demography.DemoEnums.AgeStruFilter.GenManaged;    
            }
            else if(thisitem == "Wild Born" ||
                thisitem == m_Project.StringLibrary.LookupValueFromKey("Wild Born"))
            {
                ageStruFilter = Demography.DemoEnums.AgeStruFilter.WildBorn;    
            }
            else if(thisitem == "Captive Born" ||
                thisitem == m_Project.StringLibrary.LookupValueFromKey("Captive Born"))
            {
                ageStruFilter = Demography.DemoEnums.AgeStruFilter.CaptiveBorn;    
            }
            else if(thisitem == "Potential Founders" ||
                thisitem == m_Project.StringLibrary.LookupValueFromKey("Potential Founders"))
            {
                ageStruFilter = Demography.DemoEnums.AgeStruFilter.PotentialFounder;    
            }
            else if(thisitem == "Proven Breeders" ||
                thisitem == m_Project.StringLibrary.LookupValueFromKey("Proven Breeders"))
            {
                ageStruFilter = Demography.DemoEnums.AgeStruFilter.ProvenBreeder;
            }
            else if(thisitem == "Unproven Breeders" ||
                thisitem == m_Project.StringLibrary.LookupValueFromKey("Unproven Breeders"))
            {
                ageStruFilter = Demography.DemoEnums.AgeStruFilter.UnprovenBreeder;
            }
            else if(thisitem == "Fertile" ||
                thisitem == m_Project.StringLibrary.LookupValueFromKey("Fertile"))
            {
                ageStruFilter = Demography.DemoEnums.AgeStruFilter.Fertile;
            }
            else if(thisitem == "Sterile" ||
                thisitem == m_Project.StringLibrary.LookupValueFromKey("Sterile"))
            {
                ageStruFilter = Demography.DemoEnums.AgeStruFilter.Sterile;
            }
            else if(thisitem == "Contracepted" ||
                thisitem == m_Project.StringLibrary.LookupValueFromKey("Contracepted"))
            {
                ageStruFilter = Demography.DemoEnums.AgeStruFilter.Contracepted;
            }
            else if(thisitem == "Reproductive" ||
                thisitem == m_Project.StringLibrary.LookupValueFromKey("Reproductive"))
            {
                ageStruFilter = Demography.DemoEnums.AgeStruFilter.Reproductive;
            }
            else if(thisitem == "Post Reproductive" ||
                thisitem == m_Project.StringLibrary.LookupValueFromKey("Post Reproductive"))
            {
                ageStruFilter = Demography.DemoEnums.AgeStruFilter.PostRepro;
            }
            else if(thisitem == "Regions" ||
                thisitem == m_Project.StringLibrary.LookupValueFromKey("Regions"))
            {
                ageStruFilter = Demography.DemoEnums.AgeStruFilter.Regions;
            }
            else if(thisitem == "Associations" ||
                thisitem == m_Project.StringLibrary.LookupValueFromKey("Associations"))
            {
                ageStruFilter = Demography.DemoEnums.AgeStruFilter.Associations;
            }
            else if(thisitem == "Countries" ||
                thisitem == m_Project.StringLibrary.LookupValueFromKey("Countries"))
            {
                ageStruFilter = Demography.DemoEnums.AgeStruFilter.Countries;
            }
            else if(thisitem == "Locations" ||
                thisitem == m_Project.StringLibrary.LookupValueFromKey("Locations"))
            {
                ageStruFilter = Demography.DemoEnums.AgeStruFilter.Locations;
            }
            else if(thisitem.Contains("Subpop") ||
                thisitem.Contains(m_Project.StringLibrary.LookupValueFromKey("Subpop")))
            {
                ageStruFilter = Demography.DemoEnums.AgeStruFilter.Subpopulation;
                // Assumes the subpopulation entries are the last items in the combo box, in
                // SubPops order. Example: 20 items, 3 subpopulations, selected index 18 gives 18 -
                // (20 - 3) = 1, the second subpopulation.
                subpopIndex = cboAgeStruFilter.SelectedIndex - (cboAgeStruFilter.Items.Count - m_Project.GenMetaPopulation.SubPops.Count);
            }
            if(ageStruFilter == Demography.DemoEnums.AgeStruFilter.Alive) {
                // A title the user typed is kept; otherwise the All Living view has no title.
                if(userSetAgeDistTitle == false)
                    ageDistTitle = "";
                // Stage mode: each outer list gets new list objects, but the inner per-stage lists
                // are the LivingStructure lists themselves. If LivingStructure is empty, the three
                // unknown-stage fields keep the fresh empty lists made just above.
                if(m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages) {
                    AS_ShowMales= new List<List<PMxCoreData.Individual>>();
                    AS_ShowFemales= new List<List<PMxCoreData.Individual>>();
                    AS_ShowUnks= new List<List<PMxCoreData.Individual>>();
                    AS_MalesUNKAge = new List<PMxCoreData.Individual>();
                    AS_FemalesUNKAge = new List<PMxCoreData.Individual>();
                    As_UnkUnkAge = new List<PMxCoreData.Individual>();
                    for(int i=0; i<m_Demog.StageStructure.LivingStructure.Count; i++) {
                        AS_ShowMales.Add(m_Demog.StageStructure.LivingStructure[i].WhichMales);
                        AS_ShowFemales.Add(m_Demog.StageStructure.LivingStructure[i].WhichFemales);
                        AS_ShowUnks.Add(m_Demog.StageStructure.LivingStructure[i].WhichOthers);
                        AS_MalesUNKAge = m_Demog.StageStructure.WhichMalesUnknownStage;
                        AS_FemalesUNKAge = m_Demog.StageStructure.WhichFemalesUnknownStage;
                        As_UnkUnkAge = m_Demog.StageStructure.WhichOthersUnknownStage;
                    }
                }
                else { //Age Structure 
                    // Life-table mode: the fields become references to m_Demog.AgeStructure's own
                    // lists, not copies. This is why every filtered path below replaces all six
                    // fields with new lists before adding anything, so filtering never writes into
                    // m_Demog's data.
                    AS_ShowMales = m_Demog.AgeStructure.WhichMales;
                    AS_ShowFemales = m_Demog.AgeStructure.WhichFemales;
                    AS_ShowUnks = m_Demog.AgeStructure.WhichOtherSex;
                    AS_MalesUNKAge = m_Demog.AgeStructure.WhichMalesUnkAge;
                    AS_FemalesUNKAge = m_Demog.AgeStructure.WhichFemalesUnkAge;
                    As_UnkUnkAge = m_Demog.AgeStructure.WhichOtherUnkAge;
                }
                // Returning here skips the button logic at the end of the method, so the All
                // Living view never changes btnAgeDistPlotExport.
                return;
            }
            // New containers for the filtered view. Leaving out any of these resets would make
            // AgeStruAddIndToFilter add into lists that belong to m_Demog.
            AS_ShowMales= new List<List<PMxCoreData.Individual>>();
            AS_ShowFemales= new List<List<PMxCoreData.Individual>>();
            AS_ShowUnks= new List<List<PMxCoreData.Individual>>();
            AS_MalesUNKAge = new List<PMxCoreData.Individual>();
            AS_FemalesUNKAge = new List<PMxCoreData.Individual>();
            As_UnkUnkAge = new List<PMxCoreData.Individual>();

            // The bucket count is the number of age classes in life-table mode and the number of
            // living stages in stage mode. AgeStruAddIndToFilter indexes these buckets by AgeClass
            // or StageIndex, so those values must be below max.
            int max = m_Demog.NumberAgeClasses;
            if(m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages) {
                max = m_Demog.StageStructure.LivingStructure.Count;
            }
            
            // Each sex gets one empty list per class, in class order, so index k in all three
            // outer lists refers to the same class.
            for(int i=0; i < max; i++) {
                List<PMxCoreData.Individual> newlist = new List<PMxCoreData.Individual>();
                AS_ShowFemales.Add(newlist);
                newlist = new List<PMxCoreData.Individual>();
                AS_ShowMales.Add(newlist);
                   newlist = new List<PMxCoreData.Individual>();
                AS_ShowUnks.Add(newlist);
            }

            // The candidate pool is the living individuals from whichever structure is active.
            // Every filter except Subpopulation selects from this pool, or checks membership in
            // it.
            List<PMxCoreData.Individual>  ToStratify = new List<PMxCoreData.Individual>();
            if(m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages) {
                ToStratify = m_Demog.StageStructure.ReturnLivingIndividuals();
            }
            else {
                ToStratify = m_Demog.AgeStructure.IndividualsInDemog;
            }
            switch(ageStruFilter) {
                // Any recorded offspring qualifies. No sex, age or stage check is made.
                case Demography.DemoEnums.AgeStruFilter.ProvenBreeder:
                    if(userSetAgeDistTitle == false)
                        ageDistTitle = m_Project.StringLibrary.LookupValueFromKey("Proven Breeders");

                    foreach(PMxCoreData.Individual i in ToStratify) {
                       if(i.NumberOffspring > 0) {
                            AgeStruAddIndToFilter(i);
                       }
                    }
                    break;
                // Has no offspring and is at a breeding stage or age. How breeding is judged
                // depends on the mode (generic stages, age-based stages, or life tables) and on
                // whether the demography is monoecious.
                case Demography.DemoEnums.AgeStruFilter.UnprovenBreeder:
                    if(userSetAgeDistTitle == false)
                        ageDistTitle = m_Project.StringLibrary.LookupValueFromKey("Unproven Breeders");

                    foreach(PMxCoreData.Individual i in ToStratify) {
                        if(m_Demog.IsGenericStages) {
                            if(m_Demog.IsMonoeciousDemography) {
                                if(i.NumberOffspring == 0 && m_Demog.MonoeciousGenericStages.StageIsReproductive(i.StageIndex)) {
                                    AgeStruAddIndToFilter(i);
                                }
                            }
                            else {
                                // Males and females are each checked against their own generic
                                // stage scheme.
                                if(i.NumberOffspring==0 && ((i.Sex == PMxCoreData.SexCode.Male && m_Demog.MaleGenericStages.StageIsReproductive(i.StageIndex)) ||
                                    (i.Sex==PMxCoreData.SexCode.Female && m_Demog.FemaleGenericStages.StageIsReproductive(i.StageIndex)))) {
                                     AgeStruAddIndToFilter(i);
                                }
                                else if(i.NumberOffspring==0 && (i.Sex != PMxCoreData.SexCode.Male && i.Sex != PMxCoreData.SexCode.Female) &&
                                    (m_Demog.MaleGenericStages.StageIsReproductive(i.StageIndex) || m_Demog.FemaleGenericStages.StageIsReproductive(i.StageIndex))) {
                                    AgeStruAddIndToFilter(i);
                                }
                            }
                        }
                        else {
                            if(m_Demog.IsAgeBasedStages) {
                                if(m_Demog.IsMonoeciousDemography) {
                                    // Only a lower bound is applied here, so individuals past
                                    // their last reproductive stage still count as unproven when
                                    // they have no offspring.
                                    if(i.NumberOffspring == 0 && i.StageIndex >= m_Demog.MonoeciousAgeBasedStages.GetFirstReproductiveStage()) {
                                        AgeStruAddIndToFilter(i);
                                    }
                                }
                                else {
                                    if(i.NumberOffspring == 0 && 
                                        (((i.Sex == PMxCoreData.SexCode.Male) && (i.StageIndex >= m_Demog.MaleAgeBasedStages.GetFirstReproductiveStage())) ||
                                        ((i.Sex == PMxCoreData.SexCode.Female) && (i.StageIndex >= m_Demog.FemaleAgeBasedStages.GetFirstReproductiveStage())))) {
                                         AgeStruAddIndToFilter(i);
                                    }
                                    else if(i.NumberOffspring == 0 && (i.Sex != PMxCoreData.SexCode.Male && i.Sex != PMxCoreData.SexCode.Female)) {
                                        // Unknown sex uses the earlier of the two first
                                        // reproductive stages. Example: male 3, female 2 gives 2,
                                        // so stage 2 and above qualify.
                                        int minstage = Math.Min(m_Demog.MaleAgeBasedStages.GetFirstReproductiveStage(), m_Demog.FemaleAgeBasedStages.GetFirstReproductiveStage());
                                        if(i.StageIndex >= minstage)
                                        AgeStruAddIndToFilter(i);
                                    }
                                }
                            }
                            else {
                                // The female life table is the default, so individuals of unknown
                                // sex are judged by the female breeding ages. Only the lower
                                // breeding-age bound is tested.
                                Demography.LifeTableType age = m_Demog.FemaleModelLT;
                                if(i.Sex == PMxCoreData.SexCode.Male)
                                    age = m_Demog.MaleModelLT;
                                if(i.AgeClass >= age.BreedingAges.from && i.NumberOffspring == 0)
                                    AgeStruAddIndToFilter(i);
                            }
                        }
                    }
                    break;
                case Demography.DemoEnums.AgeStruFilter.Founder:
                    if(userSetAgeDistTitle == false)
                        ageDistTitle = m_Project.StringLibrary.LookupValueFromKey("Founders");

                    foreach(PMxCoreData.Individual i in ToStratify) {
                        // Requires both the Founder flag and a positive AnalyticKnown value. A
                        // founder with AnalyticKnown of zero or less is left out.
                        if(i.Founder && i.AnalyticKnown > 0)
                            AgeStruAddIndToFilter(i);
                    }
                    break;
                case Demography.DemoEnums.AgeStruFilter.GenManaged:
                    if(userSetAgeDistTitle == false)
                        ageDistTitle = m_Project.StringLibrary.LookupValueFromKey("Genetic Managed");
                    // Walks the project's active genetic list and keeps only those also alive in
                    // ToStratify. Living individuals not in that list are excluded. Each Contains
                    // call is a linear scan, so the cost grows with the product of the two list
                    // sizes.
                    foreach(PMxCoreData.Individual i in m_Project.GenPopulation.IndividualListActive) {
                        if(ToStratify.Contains(i)) {
                            AgeStruAddIndToFilter(i);
                        }
                    }
                    break;
                case Demography.DemoEnums.AgeStruFilter.WildBorn:
                    if(userSetAgeDistTitle == false)
                        ageDistTitle = m_Project.StringLibrary.LookupValueFromKey("Wild Born");
                    foreach(PMxCoreData.Individual i in ToStratify) {
                        if(i.birthType == PMxCoreData.BirthType.WildBorn)
                            AgeStruAddIndToFilter(i);
                    }
                    break;
                case Demography.DemoEnums.AgeStruFilter.CaptiveBorn:
                    if(userSetAgeDistTitle == false)
                        ageDistTitle = m_Project.StringLibrary.LookupValueFromKey("Captive Born");
                    foreach(PMxCoreData.Individual i in ToStratify) {
                        if(i.birthType == PMxCoreData.BirthType.CaptiveBorn)
                            AgeStruAddIndToFilter(i);
                    }
                    break;
                case Demography.DemoEnums.AgeStruFilter.PotentialFounder:
                    if(userSetAgeDistTitle == false)
                        ageDistTitle = m_Project.StringLibrary.LookupValueFromKey("Potential Founders");
                    
                    foreach(PMxCoreData.Founder f in m_Project.GenPopulation.FounderList) {
                        // A potential founder is a genetically managed founder with no descendants
                        // under the active probability assumption and a positive AnalyticKnown
                        // value. It is then resolved to its Individual by ID and must also be in
                        // the living pool.
                        if(f.GenManaged && f.GetDescendants(m_Project.GenPopulation.ActiveProbAssumption) == 0 && f.AnalyticKnown > 0) {
                            PMxCoreData.Individual ind = m_Project.GenPopulation.GetIndividual(f.ID);
                            if(ToStratify.Contains(ind)) {
                                AgeStruAddIndToFilter(ind);
                            }
                        }
                    }
                    break;
                case Demography.DemoEnums.AgeStruFilter.Contracepted:
                    if(userSetAgeDistTitle == false)
                        ageDistTitle = m_Project.StringLibrary.LookupValueFromKey("Contracepted Animals");

                    foreach(PMxCoreData.Individual i in ToStratify) {
                        // Membership depends only on the recorded reproductive status, not on age,
                        // stage or sex.
                        if(i.ReproductiveStatus == PMxCoreData.ReproductiveStatus.Contracepted)
                            AgeStruAddIndToFilter(i);
                    }
                    break;
                case Demography.DemoEnums.AgeStruFilter.Reproductive:
                    if(userSetAgeDistTitle == false)
                        ageDistTitle = m_Project.StringLibrary.LookupValueFromKey("Reproductive-Aged Animals");
                    
                    foreach(PMxCoreData.Individual i in ToStratify) {
                        // Generic stages, not monoecious: only males and females are tested. An
                        // individual of unknown sex never matches this path.
                        if(m_Demog.IsGenericStages) {
                            if(m_Demog.IsMonoeciousDemography) {
                                if(m_Demog.MonoeciousGenericStages.StageIsReproductive(i.StageIndex)) {
                                    AgeStruAddIndToFilter(i);
                                }
                            }
                            else if((i.Sex==PMxCoreData.SexCode.Male && m_Demog.MaleGenericStages.StageIsReproductive(i.StageIndex)) ||
                                (i.Sex==PMxCoreData.SexCode.Female && m_Demog.FemaleGenericStages.StageIsReproductive(i.StageIndex))) {
                                    AgeStruAddIndToFilter(i);
                            }
                        }
                        else if(m_Demog.IsAgeBasedStages) {
                            if(m_Demog.IsMonoeciousDemography) {
                                // Age-based stages use an inclusive window from the first to the
                                // last reproductive stage.
                                if(i.StageIndex >= m_Demog.MonoeciousAgeBasedStages.GetFirstReproductiveStage() &&
                                        i.StageIndex <= m_Demog.MonoeciousAgeBasedStages.GetLastReproductiveStage()) {
                                    AgeStruAddIndToFilter(i);
                                }
                            }
                            else if((i.Sex == PMxCoreData.SexCode.Male && i.StageIndex >= m_Demog.MaleAgeBasedStages.GetFirstReproductiveStage() &&
                                        i.StageIndex <= m_Demog.MaleAgeBasedStages.GetLastReproductiveStage()) ||
                                        (i.Sex == PMxCoreData.SexCode.Female && i.StageIndex >= m_Demog.FemaleAgeBasedStages.GetFirstReproductiveStage() &&
                                        i.StageIndex <= m_Demog.FemaleAgeBasedStages.GetLastReproductiveStage())) {
                                        AgeStruAddIndToFilter(i);
                            }
                            else if(i.Sex != PMxCoreData.SexCode.Male && i.Sex !=PMxCoreData.SexCode.Female) {
                                // Unknown sex gets the widest window across both sexes. Example:
                                // male stages 2..8 and female stages 3..10 give 2..10.
                                int min = Math.Min(m_Demog.MaleAgeBasedStages.GetFirstReproductiveStage(), m_Demog.FemaleAgeBasedStages.GetFirstReproductiveStage());
                                int maxstage = Math.Max(m_Demog.MaleAgeBasedStages.GetLastReproductiveStage(), m_Demog.FemaleAgeBasedStages.GetLastReproductiveStage());
                                if(i.StageIndex >= min && i.StageIndex <= maxstage)
                                    AgeStruAddIndToFilter(i);
                            }
                        }
                        else {
                            // Life-table mode uses inclusive BreedingAges bounds for each sex.
                            bool isReproductive = false;
                            if(i.Sex==PMxCoreData.SexCode.Male) {
                                if(i.AgeClass <= m_Demog.MaleModelLT.BreedingAges.to && i.AgeClass >= m_Demog.MaleModelLT.BreedingAges.from)
                                    isReproductive = true;
                            }
                            else if(i.Sex == PMxCoreData.SexCode.Female) {
                                if(i.AgeClass <= m_Demog.FemaleModelLT.BreedingAges.to && i.AgeClass >= m_Demog.FemaleModelLT.BreedingAges.from)
                                    isReproductive = true;
                            }
                            else {
                                // Unknown sex in life-table mode gets the overlap of the two
                                // windows, the narrowest range. Example: male 2..10 and female
                                // 3..8 give 3..8. If the windows do not overlap, nobody qualifies.
                                if(i.AgeClass <= Math.Min(m_Demog.FemaleModelLT.BreedingAges.to, m_Demog.MaleModelLT.BreedingAges.to) && 
                                    i.AgeClass >= Math.Max(m_Demog.FemaleModelLT.BreedingAges.from, m_Demog.MaleModelLT.BreedingAges.from))
                                    isReproductive = true;
                            }
                            if(isReproductive)
                                AgeStruAddIndToFilter(i);
                        }
                    }
                    break;
                case Demography.DemoEnums.AgeStruFilter.PostRepro:
                    if(userSetAgeDistTitle == false)
                        ageDistTitle = m_Project.StringLibrary.LookupValueFromKey("Post-Reproductive Animals");
                    
                    // With generic stages, neither branch below runs, so this filter leaves every
                    // bucket empty in that mode.
                    foreach(PMxCoreData.Individual i in ToStratify) {
                        if(m_Demog.IsAgeBasedStages) {
                            if(m_Demog.IsMonoeciousDemography) {
                                // Uses strictly greater than, so an individual in the last
                                // reproductive stage itself is not post-reproductive.
                                if(i.StageIndex > m_Demog.MonoeciousAgeBasedStages.GetLastReproductiveStage()) {
                                    AgeStruAddIndToFilter(i);
                                }
                            }
                            else if((i.Sex == PMxCoreData.SexCode.Male && i.StageIndex > m_Demog.MaleAgeBasedStages.GetLastReproductiveStage()) ||
                                (i.Sex == PMxCoreData.SexCode.Female && i.StageIndex > m_Demog.FemaleAgeBasedStages.GetLastReproductiveStage())) {
                                AgeStruAddIndToFilter(i);
                            }
                            else if(i.Sex != PMxCoreData.SexCode.Male && i.Sex != PMxCoreData.SexCode.Female) {
                                // Unknown sex must be past the later of the two last reproductive
                                // stages. Example: male 8, female 10 means stage 11 and above.
                                int maxstage = Math.Max(m_Demog.MaleAgeBasedStages.GetLastReproductiveStage(), m_Demog.FemaleAgeBasedStages.GetLastReproductiveStage());
                                if(i.StageIndex > maxstage)
                                    AgeStruAddIndToFilter(i);
                            }
                        }
                        else if(!m_Demog.IsGenericStages){
                            bool isPostReproductive = false;
                            // Strictly older than the sex's upper breeding age counts as
                            // post-reproductive.
                            if(i.Sex==PMxCoreData.SexCode.Male && i.AgeClass > m_Demog.MaleModelLT.BreedingAges.to) {
                                isPostReproductive = true;
                            }
                            else if(i.Sex == PMxCoreData.SexCode.Female && i.AgeClass > m_Demog.FemaleModelLT.BreedingAges.to) {
                                isPostReproductive = true;
                            }
                            else {
                                // An individual of unknown sex, and a male or female not past
                                // their own limit, reach this test. It requires an age beyond the
                                // larger of the two upper breeding ages.
                                if(i.AgeClass > Math.Max(m_Demog.FemaleModelLT.BreedingAges.to, m_Demog.MaleModelLT.BreedingAges.to)) {
                                    isPostReproductive = true;
                                }
                            }
                            if(isPostReproductive)
                                AgeStruAddIndToFilter(i);
                        }
                    }
                    break;


                case Demography.DemoEnums.AgeStruFilter.Fertile:
                    if(userSetAgeDistTitle == false)
                        ageDistTitle = m_Project.StringLibrary.LookupValueFromKey("Fertile Animals");

                    foreach(PMxCoreData.Individual i in ToStratify) {
                        // Like Contracepted and Sterile, this keeps only individuals whose
                        // ReproductiveStatus equals the one value.
                        if(i.ReproductiveStatus == PMxCoreData.ReproductiveStatus.Fertile)
                            AgeStruAddIndToFilter(i);
                    }
                    break;

                case Demography.DemoEnums.AgeStruFilter.Sterile:
                    if(userSetAgeDistTitle == false)
                        ageDistTitle = m_Project.StringLibrary.LookupValueFromKey("Sterile Animals");

                    foreach(PMxCoreData.Individual i in ToStratify) {
                        if(i.ReproductiveStatus == PMxCoreData.ReproductiveStatus.Sterile)
                            AgeStruAddIndToFilter(i);
                    }
                    break;
                case Demography.DemoEnums.AgeStruFilter.Regions:
                    // The choices offered come from the active structure's list of regions
                    // present.
                    List<string> lstregions = new List<string>();
                    if(m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
                        lstregions = m_Demog.StageStructure.Regions;
                    else
                        lstregions = m_Demog.AgeStructure.Regions;
                    // With no regions, or if the dialog is not confirmed with OK, no one is added
                    // and the view shows empty buckets.
                    if(lstregions.Count > 0) {
                        frmListBox frmreg = new frmListBox (m_Project.StringLibrary.LookupValueFromKey("Select Regions"), lstregions);
                        if(frmreg.ShowDialog()==DialogResult.OK) {
                            List<string>toLook = frmreg.Selected;
                            // The automatic title is the chosen names, each followed by a space.
                            // Example: "North" and "South" give "North South ".
                            if(userSetAgeDistTitle == false) {
                                ageDistTitle = "";
                                foreach(string s in toLook)
                                    ageDistTitle += s + " ";
                            }
                            // An individual matches only if its Region text equals one of the
                            // chosen strings exactly.
                            foreach(PMxCoreData.Individual ind in ToStratify) {
                                if(toLook.Contains(ind.Region)) {
                                    AgeStruAddIndToFilter(ind);
                                }
                            }
                        }
                        // Disposed whether or not the user confirmed, since the selection has
                        // already been read.
                        frmreg.Dispose();
                    }
                     break;
                // Same pattern as Regions, matching each individual's Location.
                case Demography.DemoEnums.AgeStruFilter.Locations:
                    List<string> lstlocations = new List<string>();
                    if(m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
                        lstlocations = m_Demog.StageStructure.Locations;
                    else
                        lstlocations = m_Demog.AgeStructure.Locations;
                    if(lstlocations.Count > 0) {
                        frmListBox frmreg = new frmListBox (m_Project.StringLibrary.LookupValueFromKey("Select") + " " + m_Project.StringLibrary.LookupValueFromKey("Locations"), lstlocations);
                        if(frmreg.ShowDialog()==DialogResult.OK) {
                            List<string>toLook = frmreg.Selected;
                            if(userSetAgeDistTitle == false) {
                                ageDistTitle = "";
                                foreach(string s in toLook)
                                    ageDistTitle += s + " ";
                            }
                            foreach(PMxCoreData.Individual ind in ToStratify) {
                                if(toLook.Contains(ind.Location)) {
                                    AgeStruAddIndToFilter(ind);
                                }
                            }
                        }
                        frmreg.Dispose();
                    }
                    break;
                // Same pattern as Regions, matching each individual's Country.
                case Demography.DemoEnums.AgeStruFilter.Countries:
                    List<string> lstcountries = new List<string>();
                    if(m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
                        lstcountries = m_Demog.StageStructure.Countries;
                    else
                        lstcountries = m_Demog.AgeStructure.Countries;
                    if(lstcountries.Count > 0) {
                        frmListBox frmreg = new frmListBox (m_Project.StringLibrary.LookupValueFromKey("Select") + " " + m_Project.StringLibrary.LookupValueFromKey("Countries"), lstcountries);
                        if(frmreg.ShowDialog()==DialogResult.OK) {
                            List<string>toLook = frmreg.Selected;
                            if(userSetAgeDistTitle == false) {
                                ageDistTitle = "";
                                foreach(string s in toLook)
                                    ageDistTitle += s + " ";
                            }
                            foreach(PMxCoreData.Individual ind in ToStratify) {
                                if(toLook.Contains(ind.Country)) {
                                    AgeStruAddIndToFilter(ind);
                                }
                            }
                        }
                        frmreg.Dispose();
                    }
                    break;
                // Same dialog pattern, but an individual can hold several associations.
                case Demography.DemoEnums.AgeStruFilter.Associations:
                    List<string> lstassociations = new List<string>();
                    if(m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
                        lstassociations = m_Demog.StageStructure.Associations;
                    else
                        lstassociations = m_Demog.AgeStructure.Associations;
                    if(lstassociations.Count > 0) {
                        frmListBox frmreg = new frmListBox (m_Project.StringLibrary.LookupValueFromKey("Select") + " " + m_Project.StringLibrary.LookupValueFromKey("Associations"), lstassociations);
                        if(frmreg.ShowDialog()==DialogResult.OK) {
                            List<string>toLook = frmreg.Selected;
                            if(userSetAgeDistTitle == false) {
                                ageDistTitle = "";
                                foreach(string s in toLook)
                                    ageDistTitle += s + " ";
                            }
                            bool found;
                            // An individual is added once if any of its associations was chosen.
                            // The inner break stops at the first match, so it is never added
                            // twice.
                            foreach(PMxCoreData.Individual ind in ToStratify) {
                               found = false;
                               foreach(string s in ind.Associations) {
                                    if(toLook.Contains(s)) {
                                        found = true;
                                        break;
                                    }
                               }
                               if(found) {
                                    AgeStruAddIndToFilter(ind);
                                }
                            }
                        }
                    }
                    break;
                case Demography.DemoEnums.AgeStruFilter.Subpopulation:
                    // Depends on subpopIndex from the selection mapping above.
                    Genetics.SubPopulation here = m_Project.GenMetaPopulation.SubPops[subpopIndex];
                    // Unlike the other filters, this one overwrites ageDistTitle even when the
                    // user set a title.
                    ageDistTitle = m_Project.StringLibrary.LookupValueFromKey("Subpopulation") + " " + here.Name;
                    // Takes the subpopulation's Members directly, not filtered through ToStratify.
                    foreach(PMxCoreData.Individual ind in here.Members) {
                        AgeStruAddIndToFilter(ind);
                    }
                    break;

            }
            // The All Living view returns earlier, so filtered views reach this point and normally
            // finish with the animation button turned off.
            if(
                (ageStruFilter == Demography.DemoEnums.AgeStruFilter.Alive &&
                m_Demog.IsFemaleLifeTable && m_Demog.IsMaleLifeTable && m_Demog.AreThereBirths) ||
                 (ageStruFilter == Demography.DemoEnums.AgeStruFilter.Alive &&
                    m_Demog.IsGenericStages)) {
                btnAgeDistPlotExport.Enabled = true;
                btnAnimateAgeStructure.Enabled=true;
            }
            else
                btnAnimateAgeStructure.Enabled=false;
            
        }   

        /// <summary>
        /// Puts one individual into the bucket for its sex and its class. Stage mode uses
        /// StageIndex and life-table mode uses AgeClass. Individuals with an unknown class go to
        /// the matching unknown-age list instead. The AS_* lists must already exist with enough
        /// buckets, as filterAgeStru prepares them.
        /// </summary>
        private void AgeStruAddIndToFilter(PMxCoreData.Individual i) {
            if(m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages) {//Life stages
                // In stage mode any negative StageIndex means the stage is unknown.
                if(i.StageIndex<0) { //Age unknown
                    if(i.Sex==PMxCoreData.SexCode.Male)
                        AS_MalesUNKAge.Add(i);
                    else if(i.Sex==PMxCoreData.SexCode.Female)
                        AS_FemalesUNKAge.Add(i);
                    else
                        As_UnkUnkAge.Add(i);
                }
                else {
                    if(m_Demog.IsMonoeciousDemography) {
                        // Monoecious individuals are not split by sex; all of them go into the
                        // others bucket for their stage.
                        AS_ShowUnks[i.StageIndex].Add(i);
                        return;
                    }
                    if(i.Sex==PMxCoreData.SexCode.Male)
                        AS_ShowMales[i.StageIndex].Add(i);
                    else if(i.Sex==PMxCoreData.SexCode.Female)
                        AS_ShowFemales[i.StageIndex].Add(i);
                    else
                        AS_ShowUnks[i.StageIndex].Add(i);
                }
            }
            else {
                // In life-table mode only -1 marks an unknown age. Any other value is used
                // directly as a bucket index.
                if(i.AgeClass==-1) { //unknown
                    if(i.Sex==PMxCoreData.SexCode.Male)
                        AS_MalesUNKAge.Add(i);
                    else if(i.Sex==PMxCoreData.SexCode.Female)
                        AS_FemalesUNKAge.Add(i);
                    else
                        As_UnkUnkAge.Add(i);
                }
                else {
                    if(i.Sex==PMxCoreData.SexCode.Male)
                        AS_ShowMales[i.AgeClass].Add(i);
                    else if(i.Sex==PMxCoreData.SexCode.Female)
                        AS_ShowFemales[i.AgeClass].Add(i);
                    else
                        AS_ShowUnks[i.AgeClass].Add(i);
                }
            }
        }     

        private void pnlAgeDist_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
             // Draws on a Graphics made with CreateGraphics rather than the one in the paint
             // arguments, and disposes it afterwards. The stage or age drawing routine is chosen
             // by the same mode test that filterAgeStru uses.
             Graphics g = pnlAgeDist.CreateGraphics();
            if(m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages) {
                DrawStageDist(g, pnlAgeDist.Width, pnlAgeDist.Height, 9,false, cbAgeDistShowStable.Checked);
            }
            else {
                DrawAgeDist(g,pnlAgeDist.Width, pnlAgeDist.Height, 9, false, cbAgeDistShowStable.Checked);
            }
            g.Dispose();
        }

        /// <summary>
        /// Redraws the panel outside a Paint event, with the same arguments as the paint handler.
        /// Call it after filterAgeStru changes the buckets so the new filter appears.
        /// </summary>
        private void DrawAgeDist() {
            Graphics g = pnlAgeDist.CreateGraphics();
            if(m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages) {
                DrawStageDist(g, pnlAgeDist.Width, pnlAgeDist.Height, 9,false, cbAgeDistShowStable.Checked);
            }
            else {
                DrawAgeDist(g,pnlAgeDist.Width, pnlAgeDist.Height, 9, false, cbAgeDistShowStable.Checked);
            }
            
            g.Dispose();
        }
    }
}
