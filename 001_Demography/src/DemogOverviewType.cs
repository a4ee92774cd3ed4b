/*
 * Turns a demography model and its population into ready-formatted strings for an overview
 * display. These cover head counts by sex and breeding class, reproduction and mortality
 * summaries, growth figures, survival ages, the oldest animals and stochastic projection results.
 * The constructor stores the demography and population in fields, then calls the two-sex
 * GetDemogOverview when both sexes have a life table or generic stage model, and otherwise the
 * single-sex overload with Female, Male or Hermaphrodite. Both overloads sort the living animals
 * with IsPreRepro, IsBreedingAge, IsPostRepro and IsProvenBreeder, then call GetSurv,
 * getOldestCurrent, getOldestRecorded and a status method, all of which read the stored fields
 * rather than their callers' arguments. Results land in public struct fields, with "N/A" where a
 * figure does not apply, and GetAgeStruStatus also writes its verdict back into the demography's
 * age structure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Genetics;
using PMxCoreData;
using static PMxCoreData.PMxWarning;

namespace Demography
{

	/// <summary>
	/// Class encapsulation the summary data that can be shown in the demography class overview form
	/// and overview graphics form.
	/// </summary>
	public class DemogOverviewType
	{
		// Documentation for __DemogOverviewType__ Class: ///Demog:DemogElements:DemogOverview:Class
		public DemogOverviewType(DemographyType demog, Genetics.Population pop)
		{
			// A null demography or population returns at once, so every struct field keeps its
			// default null strings and only the string fields with an initialiser hold a value
			// ("").
			if (demog == null || pop == null) return;

			// Both fields must be set before any overload runs: GetSurv, getOldestCurrent,
			// getOldestRecorded, the status methods and the Is... classifiers read m_demog and
			// m_pop from the fields, not from the overload's parameters.
			m_demog = demog;
			m_pop = pop;

			// The two-sex path is tested first and needs either both life tables or generic stages
			// with both sex models present; a generic model with only one sex model falls to a
			// single-sex branch. Female is tested before male, and the monoecious branch is
			// reached only when no sex-specific table or model matched. When no branch matches,
			// nothing is filled.
			if ((m_demog.IsFemaleLifeTable && m_demog.IsMaleLifeTable)
				|| (m_demog.IsGenericStages && m_demog.FemaleGenericStages != null && m_demog.MaleGenericStages != null))
			{
				GetDemogOverview(m_demog, pop);
			}
			else if (m_demog.IsFemaleLifeTable || (m_demog.IsGenericStages && m_demog.FemaleGenericStages != null))
			{
				GetDemogOverview(m_demog, pop, SexCode.Female);
			}
			else if (m_demog.IsMaleLifeTable || (m_demog.IsGenericStages && m_demog.MaleGenericStages != null))
			{
				GetDemogOverview(m_demog, pop, SexCode.Male);
			}
			else if(m_demog.IsMonoeciousDemography)
			{
				GetDemogOverview(m_demog, pop, SexCode.Hermaphrodite);
			}

			return;
		}
		// Documentation for __GetDemogOverview__ Method: ///Demog:DemogElements:DemogOverview:GetDemogOverview
		private void GetDemogOverview(DemographyType m_demog, Population m_pop)
		{
			// A monoecious demography gets nothing from this overload and leaves every field at
			// its default.
			if (m_demog.IsMonoeciousDemography) return;

			double menAve, wommenAve, aveTotal, riskTotal, riskMen, riskWommen;
			// Shared pieces of the display format: a value with its sample size reads "0.25
			// (N=40)", a range reads "low <> mean <> high", and a probability with its simulation
			// count reads "0.12   (500)".
			string comma = " <> ";
			string bracketN = "   (";
			string nEquals = "   (N=";
			string bracket = ")";
			string naString = "N/A";
			string infStr = "∞";

			// Breeding-range indices start at -1 and are set only in the age-based stage and
			// life-table branches below. The mortality section that reads them runs only outside
			// generic stages and only when there are births, which are exactly the cases in which
			// they have been set.
			int from_m = -1;
			int from_f = -1;
			int to_m = -1;
			int to_f = -1;
			int from_t = -1;
			int to_t = -1;

			// Reproduction figures are built when the data contain births, or always for generic
			// stages, whose figures come from the stage models rather than from observed births.
			if (m_demog.AreThereBirths || m_demog.IsGenericStages)
			{
				if (m_demog.IsGenericStages)
				{
					// Generic stages have no age scale, so the earliest and latest breeding ages
					// are N/A in all three columns.
					ReproEarliest.total = ReproEarliest.males = ReproEarliest.females = naString;
					ReproLatest.total = ReproLatest.males = ReproLatest.females = naString;

						ReproAvgMx.males = m_demog.MaleGenericStages.GetAverageMx().ToString("0.0");
						ReproAvgMx.females = m_demog.FemaleGenericStages.GetAverageMx().ToString("0.0");
						// The total Mx is the plain mean of the two sexes, not weighted by
						// numbers: male 1.2 and female 2.0 give a total of "1.6".
						double dAve = (m_demog.MaleGenericStages.GetAverageMx() + m_demog.FemaleGenericStages.GetAverageMx()) * 0.5;
						ReproAvgMx.total = dAve.ToString("0.0");

						int maleReproStages, femaleReproStages, totalReproStages;
						maleReproStages = femaleReproStages = totalReproStages = 0;

						// Each stage index is tested against both sex models; a stage that is
						// reproductive for either sex adds one to the total, so a stage breeding
						// in both sexes is not counted twice. Male reproductive stages {2, 3} and
						// female {3, 4} give males 2, females 2 and total 3.
						for (int n1 = 0; n1 < m_demog.StageStructure.StageDescriptions.Count; n1++)
						{
							if (m_demog.MaleGenericStages.StageIsReproductive(n1) == true)
								maleReproStages++;
							if (m_demog.FemaleGenericStages.StageIsReproductive(n1) == true)
								femaleReproStages++;

							if (m_demog.MaleGenericStages.StageIsReproductive(n1) == true ||
								m_demog.FemaleGenericStages.StageIsReproductive(n1) == true)
								totalReproStages++;
						}
						

						NReproStages.malesN = maleReproStages.ToString();
						NReproStages.femalesN = femaleReproStages.ToString();
						NReproStages.totalN = totalReproStages.ToString();

						NOffspringTypes.malesN = m_demog.MaleGenericStages.ListOfOffspringTypes().Count.ToString();
						NOffspringTypes.femalesN = m_demog.FemaleGenericStages.ListOfOffspringTypes().Count.ToString();

						// The total counts the union of offspring stage indices: male [0, 1] and
						// female [1, 2] concatenate to [0, 1, 1, 2], and Distinct leaves three,
						// while the per-sex counts above are plain list lengths.
						List<int> totalOstype = m_demog.MaleGenericStages.ListOfOffspringTypes();
						totalOstype = totalOstype.Concat(m_demog.FemaleGenericStages.ListOfOffspringTypes()).ToList();
						totalOstype = totalOstype.Distinct().ToList();
						NOffspringTypes.totalN = totalOstype.Count.ToString();

				}
				else if (m_demog.IsAgeBasedStages)
				{
					// Stage and offspring-type counts belong only to generic stages, so age-based
					// stages show N/A for them.
					NReproStages.totalN = NReproStages.malesN = NReproStages.femalesN = naString;
					NOffspringTypes.totalN = NOffspringTypes.malesN = NOffspringTypes.femalesN = naString;

					from_f = m_demog.FemaleAgeBasedStages.GetFirstReproductiveStage();
					to_f = m_demog.FemaleAgeBasedStages.GetLastReproductiveStage();

					from_m = m_demog.MaleAgeBasedStages.GetFirstReproductiveStage();
					to_m = m_demog.MaleAgeBasedStages.GetLastReproductiveStage();

					// The combined breeding range spans the earliest start and the latest end of
					// the two sexes: male stages 2 to 8 and female 3 to 10 give 2 to 10.
					from_t = Math.Min(from_m, from_f);
					to_t = Math.Max(to_m, to_f);

					// Stage indices are looked up in each sex's own stage list to get a display
					// label, so each index must be valid for that list.
					ReproEarliest.males = m_demog.MaleAgeBasedStages.AgeBasedStages[from_m].StageLabel;
					ReproEarliest.females = m_demog.FemaleAgeBasedStages.AgeBasedStages[from_f].StageLabel;
					// The total labels are read from the female stage list at the combined
					// indices, so from_t and to_t must also be valid indices into that list.
					ReproEarliest.total = m_demog.FemaleAgeBasedStages.AgeBasedStages[from_t].StageLabel; // Earliest reproduction

					ReproLatest.males = m_demog.MaleAgeBasedStages.AgeBasedStages[to_m].StageLabel;
					ReproLatest.females = m_demog.FemaleAgeBasedStages.AgeBasedStages[to_f].StageLabel;
					ReproLatest.total = m_demog.FemaleAgeBasedStages.AgeBasedStages[to_t].StageLabel;

					// Each sex's mean Mx over its breeding stages is shown with one decimal,
					// followed by the count GetAverageRisk returns for the same range with the
					// "Mx" selector, e.g. "1.4   (N=25)".
					ReproAvgMx.males = m_demog.MaleAgeBasedStages.GetAverageMx(from_m, to_m).ToString("0.0");
					ReproAvgMx.malesN = m_demog.MaleAgeBasedStages.GetAverageRisk(from_m, to_m, "Mx").ToString("0");
					// malesN keeps the bare count, while males gets the mean with the N suffix
					// appended.
					ReproAvgMx.males += nEquals + ReproAvgMx.malesN + bracket;

					ReproAvgMx.females = m_demog.FemaleAgeBasedStages.GetAverageMx(from_f, to_f).ToString("0.0");
					ReproAvgMx.femalesN = m_demog.FemaleAgeBasedStages.GetAverageRisk(from_f, to_f, "Mx").ToString("0");
					ReproAvgMx.females += nEquals + ReproAvgMx.femalesN + bracket;

					// The means are fetched again as doubles because the strings above are already
					// formatted and carry the N suffix.
					menAve = m_demog.MaleAgeBasedStages.GetAverageMx(from_m, to_m);
					wommenAve = m_demog.FemaleAgeBasedStages.GetAverageMx(from_f, to_f);
					aveTotal = (menAve + wommenAve) * 0.5;
					// The total pairs an unweighted mean with a summed count: male 1.0 with N=10
					// and female 3.0 with N=30 show as "2.0   (N=40)".
					riskTotal = m_demog.MaleAgeBasedStages.GetAverageRisk(from_m, to_m, "Mx") + m_demog.FemaleAgeBasedStages.GetAverageRisk(from_f, to_f, "Mx");
					ReproAvgMx.total = aveTotal.ToString("0.0") + nEquals + riskTotal.ToString("0") + bracket;
				}

				else
				{
					NReproStages.totalN = NReproStages.malesN = NReproStages.femalesN = naString;
					NOffspringTypes.totalN = NOffspringTypes.malesN = NOffspringTypes.femalesN = naString;

					// For life tables the breeding range comes from each model's BreedingAges, as
					// age-class indices that also index DisplayAgeClassAs for the age shown.
					from_f = m_demog.FemaleModelLT.BreedingAges.from;
					to_f = m_demog.FemaleModelLT.BreedingAges.to;

					from_m = m_demog.MaleModelLT.BreedingAges.from;
					to_m = m_demog.MaleModelLT.BreedingAges.to;

					from_t = Math.Min(from_m, from_f);
					to_t = Math.Max(to_m, to_f);

					// DisplayAgeClassAs turns an age-class index into the age printed for it; the
					// total entries read the female table at the combined indices, which must
					// exist there.
					ReproEarliest.males = m_demog.MaleModelLT.DisplayAgeClassAs[from_m].ToString();
					ReproEarliest.females = m_demog.FemaleModelLT.DisplayAgeClassAs[from_f].ToString();
					ReproEarliest.total = m_demog.FemaleModelLT.DisplayAgeClassAs[from_t].ToString(); // Earliest reproduction

					ReproLatest.males = m_demog.MaleModelLT.DisplayAgeClassAs[to_m].ToString();
					ReproLatest.females = m_demog.FemaleModelLT.DisplayAgeClassAs[to_f].ToString();
					ReproLatest.total = m_demog.FemaleModelLT.DisplayAgeClassAs[to_t].ToString();

					ReproAvgMx.males = m_demog.MaleModelLT.GetAverageMx(from_m, to_m).ToString("0.0");
					// The life-table risk lookups take a character selector first; the
					// reproduction figures use 'f' and the mortality figures further down use 'm',
					// each with the same class range as its mean.
					ReproAvgMx.malesN = m_demog.MaleModelLT.GetAverageRisk('f', from_m, to_m).ToString("0");
					ReproAvgMx.males += nEquals + ReproAvgMx.malesN + bracket;

					ReproAvgMx.females = m_demog.FemaleModelLT.GetAverageMx(from_f, to_f).ToString("0.0");
					ReproAvgMx.femalesN = m_demog.FemaleModelLT.GetAverageRisk('f', from_f, to_f).ToString("0");
					ReproAvgMx.females += nEquals + ReproAvgMx.femalesN + bracket;


					menAve = m_demog.MaleModelLT.GetAverageMx(from_m, to_m);
					wommenAve = m_demog.FemaleModelLT.GetAverageMx(from_f, to_f);
					aveTotal = (menAve + wommenAve) * 0.5;
					riskTotal = m_demog.MaleModelLT.GetAverageRisk('f', from_m, to_m) + m_demog.FemaleModelLT.GetAverageRisk('f', from_f, to_f);
					ReproAvgMx.total = aveTotal.ToString("0.0") + nEquals + riskTotal.ToString("0") + bracket;
				}

			}
			else // Not AreThereBirths
			{
				// Without births, and outside generic stages, every reproduction entry in all
				// three columns is N/A.
				ReproAvgMx.total = ReproAvgMx.males = ReproAvgMx.females = naString;
				ReproEarliest.total = ReproEarliest.males = ReproEarliest.females = naString;
				ReproLatest.total = ReproLatest.males = ReproLatest.females = naString;
				NReproStages.totalN = NReproStages.malesN = NReproStages.femalesN = naString;
				NOffspringTypes.totalN = NOffspringTypes.malesN = NOffspringTypes.femalesN = naString;

			}

			// Births to parents of unknown age are reported as a count only when the option to add
			// them in proportion is on and the list of such births is not empty, giving e.g. "4
			// out of 120"; otherwise the line reads "None out of 120". A missing frequency table
			// gives N/A.
			if (m_demog.FrequencyDataTable != null)
			{
				if (m_demog.DemoAssumptions.AddUnknownAgedReproductionInProportion && m_demog.FrequencyDataTable.GetBirthsToUnknownAgeParents.who.Count > 0)
				{
					NBirthsToUnknownParents = m_demog.FrequencyDataTable.NBirthsToUnknownAgeParents.ToString() + " out of " + m_demog.FrequencyDataTable.NTotalBirths.ToString();
				}
				else
				{
					NBirthsToUnknownParents = "None out of " + m_demog.FrequencyDataTable.NTotalBirths.ToString();
				}
			}
			else NBirthsToUnknownParents = naString;

			// Reproduced counts come straight from the demography in every branch; the blocks
			// above do not set NReproduced.
			NReproduced.femalesN = m_demog.NFemalesReproduced.ToString();
			NReproduced.malesN = m_demog.NMalesReproduced.ToString();
			NReproduced.totalN = m_demog.NTotalReproduced.ToString();


			// One counter per breeding category and sex bucket; each category total is summed from
			// its buckets after the loop rather than counted in it.
			int prereproM, prereproWomen, prereproTotal, prereproUnknown;
			prereproM = prereproWomen = prereproTotal = prereproUnknown = 0;
			int breedingM, breedingWommen, breedingTotal, breedingUnknown;
			breedingM = breedingWommen = breedingTotal = breedingUnknown = 0;
			int provBreedM, provBreedWomen, provBreedTotal, provBreedUnknown;
			provBreedM = provBreedWomen = provBreedTotal = provBreedUnknown = 0;
			int provBreedAgeM, provBreedAgeWommen, provBreedAgeTotal, provBreedAgeUnknown;
			provBreedAgeM = provBreedAgeWommen = provBreedAgeTotal = provBreedAgeUnknown = 0;
			int contraceptedM, contraceptedWomen, contraceptedTotal, contraceptedUnknown;
			contraceptedM = contraceptedWomen = contraceptedTotal = contraceptedUnknown = 0;
			int fertileM, fertileWomen, fertileTotal, fertileUnknown;
			fertileM = fertileWomen = fertileTotal = fertileUnknown = 0;
			int postReproM, postReproWomen, postReproTotal, postReproUnknown;
			postReproM = postReproWomen = postReproTotal = postReproUnknown = 0;
			int sterileM, sterileWomen, sterileTotal, sterileUnknown;
			sterileM = sterileWomen = sterileTotal = sterileUnknown = 0;
			int totalM, totalWommen, total, totalUnknown;
			totalM = totalWommen = total = totalUnknown = 0;
			int prereproHerm, prereproAbnormal, prereproAsexual;
			prereproHerm = prereproAbnormal = prereproAsexual = 0;
			int breedingHerm, breedingAbnormal, breedingAsexual;
			breedingHerm = breedingAbnormal = breedingAsexual = 0;
			int provBreedHerm, provBreedAbnormal, provBreedAsexual;
			provBreedHerm = provBreedAbnormal = provBreedAsexual = 0;
			int provBreedAgeHerm, provBreedAgeAbnormal, provBreedAgeAsexual;
			provBreedAgeHerm = provBreedAgeAbnormal = provBreedAgeAsexual = 0;
			int contraceptedHerm, contraceptedAbnormal, contraceptedAsexual;
			contraceptedHerm = contraceptedAbnormal = contraceptedAsexual = 0;
			int fertileHerm, fertileAbnormal, fertileAsexual;
			fertileHerm = fertileAbnormal = fertileAsexual = 0;
			int postReproHerm, postReproAbnormal, postReproAsexual;
			postReproHerm = postReproAbnormal = postReproAsexual = 0;
			int sterileHerm, sterileAbnormal, sterileAsexual;
			sterileHerm = sterileAbnormal = sterileAsexual = 0;
			int totalHerm, totalAbnormal, totalAsexual;
			totalHerm = totalAbnormal = totalAsexual = 0;

			// Stage-based models take the living animals from the stage structure, life-table data
			// from the age structure's list of individuals in the demography; the initial empty
			// list is replaced in both cases.
			List<Individual> livingIndividuals = new List<Individual>();
			if (m_demog.IsGenericStages || m_demog.IsAgeBasedStages)
				livingIndividuals = m_demog.StageStructure.ReturnLivingIndividuals();
			else
				livingIndividuals = m_demog.AgeStructure.IndividualsInDemog;

			// Each animal lands in exactly one sex bucket, but the categories overlap: a fertile
			// proven breeder of breeding age adds to breeding, proven, proven-and-breeding-age and
			// fertile alike. Contracepted, sterile and fertile are equality tests on one status,
			// so at most one of them counts a given animal.
			foreach (Individual i in livingIndividuals)
			{
				// Sex 
				total++;
				switch (i.Sex)
				{
					case SexCode.Male:
						totalM++;
						if (IsPreRepro(i)) prereproM++;
						if (IsBreedingAge(i)) breedingM++;
						if (IsProvenBreeder(i)) provBreedM++;
						if (IsProvenAndBAge(i)) provBreedAgeM++;
						if (i.ReproductiveStatus == ReproductiveStatus.Contracepted) contraceptedM++;
						if (i.ReproductiveStatus == ReproductiveStatus.Sterile) sterileM++;
						if (IsPostRepro(i)) postReproM++;
						if (i.ReproductiveStatus == ReproductiveStatus.Fertile) fertileM++;
						break;
					case SexCode.Female:
						totalWommen++;
						if (IsPreRepro(i)) prereproWomen++;
						if (IsBreedingAge(i)) breedingWommen++;
						if (IsProvenBreeder(i)) provBreedWomen++;
						if (IsProvenAndBAge(i)) provBreedAgeWommen++;
						if (i.ReproductiveStatus == ReproductiveStatus.Contracepted) contraceptedWomen++;
						if (i.ReproductiveStatus == ReproductiveStatus.Sterile) sterileWomen++;
						if (IsPostRepro(i)) postReproWomen++;
						if (i.ReproductiveStatus == ReproductiveStatus.Fertile) fertileWomen++;
						break;
					case SexCode.Hermaphrodite: //HERM
						totalHerm++;
						if (IsPreRepro(i)) prereproHerm++;
						if (IsBreedingAge(i)) breedingHerm++;
						if (IsProvenBreeder(i)) provBreedHerm++;
						if (IsProvenAndBAge(i)) provBreedAgeHerm++;
						if (i.ReproductiveStatus == ReproductiveStatus.Contracepted) contraceptedHerm++;
						if (i.ReproductiveStatus == ReproductiveStatus.Sterile) sterileHerm++;
						if (IsPostRepro(i)) postReproHerm++;
						if (i.ReproductiveStatus == ReproductiveStatus.Fertile) fertileHerm++;
						break;
					case SexCode.Abnormal:
						totalAbnormal++;
						if (IsPreRepro(i)) prereproAbnormal++;
						if (IsBreedingAge(i)) breedingAbnormal++;
						if (IsProvenBreeder(i)) provBreedAbnormal++;
						if (IsProvenAndBAge(i)) provBreedAgeAbnormal++;
						if (i.ReproductiveStatus == ReproductiveStatus.Contracepted) contraceptedAbnormal++;
						if (i.ReproductiveStatus == ReproductiveStatus.Sterile) sterileAbnormal++;
						if (IsPostRepro(i)) postReproAbnormal++;
						if (i.ReproductiveStatus == ReproductiveStatus.Fertile) fertileAbnormal++;
						break;
					case SexCode.Asexual:
						totalAsexual++;
						if (IsPreRepro(i)) prereproAsexual++;
						if (IsBreedingAge(i)) breedingAsexual++;
						if (IsProvenBreeder(i)) provBreedAsexual++;
						if (IsProvenAndBAge(i)) provBreedAgeAsexual++;
						if (i.ReproductiveStatus == ReproductiveStatus.Contracepted) contraceptedAsexual++;
						if (i.ReproductiveStatus == ReproductiveStatus.Sterile) sterileAsexual++;
						if (IsPostRepro(i)) postReproAsexual++;
						if (i.ReproductiveStatus == ReproductiveStatus.Fertile) fertileAsexual++;
						break;
					case SexCode.Unknown:
						totalUnknown++;
						if (IsPreRepro(i)) prereproUnknown++;
						if (IsBreedingAge(i)) breedingUnknown++;
						if (IsProvenBreeder(i)) provBreedUnknown++;
						if (IsProvenAndBAge(i)) provBreedAgeUnknown++;
						if (i.ReproductiveStatus == ReproductiveStatus.Contracepted) contraceptedUnknown++;
						if (i.ReproductiveStatus == ReproductiveStatus.Sterile) sterileUnknown++;
						if (IsPostRepro(i)) postReproUnknown++;
						if (i.ReproductiveStatus == ReproductiveStatus.Fertile) fertileUnknown++;
						break;
				}
			}

			// Each category total is the sum of its six sex buckets, e.g. 4 males, 5 females and 1
			// unknown of breeding age give a breeding total of 10.
			breedingTotal = breedingM + breedingWommen + breedingHerm + breedingAbnormal + breedingAsexual + breedingUnknown;
			contraceptedTotal = contraceptedM + contraceptedWomen + contraceptedHerm + contraceptedAbnormal + contraceptedAsexual + contraceptedUnknown;
			sterileTotal = sterileM + sterileWomen + sterileHerm + sterileAbnormal + sterileAsexual + sterileUnknown;
			postReproTotal = postReproM + postReproWomen + postReproHerm + postReproAbnormal + postReproAsexual + postReproUnknown;
			fertileTotal = fertileM + fertileWomen + fertileHerm + fertileAbnormal + fertileAsexual + fertileUnknown;
			total = totalM + totalWommen + totalHerm + totalAbnormal + totalAsexual + totalUnknown;
			prereproTotal = prereproM + prereproWomen + prereproHerm + prereproAbnormal + prereproAsexual + prereproUnknown;
			provBreedTotal = provBreedM + provBreedWomen + provBreedHerm + provBreedAbnormal + provBreedAsexual + provBreedUnknown;
			provBreedAgeTotal = provBreedAgeM + provBreedAgeWommen + provBreedAgeHerm + provBreedAgeAbnormal + provBreedAgeAsexual + provBreedAgeUnknown;

			NPreRepro.total = prereproTotal.ToString();
			NPreRepro.males = prereproM.ToString();
			NPreRepro.females = prereproWomen.ToString();
			NPreRepro.unknown = prereproUnknown.ToString();
			NPreRepro.abnormal = prereproAbnormal.ToString();
			NPreRepro.asexual = prereproAsexual.ToString();

			NBreedingAge.males = breedingM.ToString();
			NBreedingAge.females = breedingWommen.ToString();
			NBreedingAge.hermaphrodite = breedingHerm.ToString();
			NBreedingAge.abnormal = breedingAbnormal.ToString();
			NBreedingAge.asexual = breedingAsexual.ToString();
			NBreedingAge.unknown = breedingUnknown.ToString();
			NBreedingAge.total = breedingTotal.ToString();

			NProvBreed.males = provBreedM.ToString();
			NProvBreed.females = provBreedWomen.ToString();
			NProvBreed.hermaphrodite = provBreedHerm.ToString();
			NProvBreed.abnormal = provBreedAbnormal.ToString();
			NProvBreed.asexual = provBreedAsexual.ToString();
			NProvBreed.unknown = provBreedUnknown.ToString();
			NProvBreed.total = provBreedTotal.ToString();

			NProvenBrdAge.males = provBreedAgeM.ToString();
			NProvenBrdAge.females = provBreedAgeWommen.ToString();
			NProvenBrdAge.hermaphrodite = provBreedAgeHerm.ToString();
			NProvenBrdAge.abnormal = provBreedAgeAbnormal.ToString();
			NProvenBrdAge.asexual = provBreedAgeAsexual.ToString();
			NProvenBrdAge.unknown = provBreedAgeUnknown.ToString();
			NProvenBrdAge.total = provBreedAgeTotal.ToString();

			NContracepted.males = contraceptedM.ToString();
			NContracepted.females = contraceptedWomen.ToString();
			NContracepted.hermaphrodite = contraceptedHerm.ToString();
			NContracepted.abnormal = contraceptedAbnormal.ToString();
			NContracepted.asexual = contraceptedAsexual.ToString();
			NContracepted.unknown = contraceptedUnknown.ToString();
			NContracepted.total = contraceptedTotal.ToString();

			NFertile.males = fertileM.ToString();
			NFertile.females = fertileWomen.ToString();
			NFertile.hermaphrodite = fertileHerm.ToString();
			NFertile.abnormal = fertileAbnormal.ToString();
			NFertile.asexual = fertileAsexual.ToString();
			NFertile.unknown = fertileUnknown.ToString();
			NFertile.total = fertileTotal.ToString();

			NPostRepro.males = postReproM.ToString();
			NPostRepro.females = postReproWomen.ToString();
			NPostRepro.hermaphrodite = postReproHerm.ToString();
			NPostRepro.abnormal = postReproAbnormal.ToString();
			NPostRepro.asexual = postReproAsexual.ToString();
			NPostRepro.unknown = postReproUnknown.ToString();
			NPostRepro.total = postReproTotal.ToString();

			NSterilized.males = sterileM.ToString();
			NSterilized.females = sterileWomen.ToString();
			NSterilized.hermaphrodite = sterileHerm.ToString();
			NSterilized.abnormal = sterileAbnormal.ToString();
			NSterilized.asexual = sterileAsexual.ToString();
			NSterilized.unknown = sterileUnknown.ToString();
			NSterilized.total = sterileTotal.ToString();

			NTotal.males = totalM.ToString();
			NTotal.females = totalWommen.ToString();
			NTotal.hermaphrodite = totalHerm.ToString();
			NTotal.abnormal = totalAbnormal.ToString();
			NTotal.asexual = totalAsexual.ToString();
			NTotal.unknown = totalUnknown.ToString();
			NTotal.total = total.ToString();

			// The institution count is the number of locations held by whichever structure
			// supplied the living animals.
			if (m_demog.IsAgeBasedStages || m_demog.IsGenericStages) NInstitutions = m_demog.StageStructure.Locations.Count;
			else NInstitutions = m_demog.AgeStructure.Locations.Count;

			// Stage models take per-sex growth figures from the sex models and the totals from
			// OverallStatsStages; life tables use the scaled summary statistics instead.
			if (m_demog.IsAgeBasedStages || m_demog.IsGenericStages)
			{
				if (m_demog.IsGenericStages)
				{
					LT_r.males = m_demog.MaleGenericStages.r.ToString("0.000");
					LT_r.females = m_demog.FemaleGenericStages.r.ToString("0.000");
					LT_lambda.males = m_demog.MaleGenericStages.Lambda.ToString("0.000");
					LT_lambda.females = m_demog.FemaleGenericStages.Lambda.ToString("0.000");
					// Generation time T is shown with one decimal, followed by a space and the
					// label StringLibrary returns for the unit's name.
					LT_T.males = m_demog.MaleGenericStages.T.ToString("0.0") + " " + StringLibrary.LookupValueFromKey(m_demog.DefaultAssumptions.UDACUnit.ToString());
					LT_T.females = m_demog.FemaleGenericStages.T.ToString("0.0") + " " + StringLibrary.LookupValueFromKey(m_demog.DefaultAssumptions.UDACUnit.ToString());
					LT_Ro.males = m_demog.MaleGenericStages.R0.ToString("0.000");
					LT_Ro.females = m_demog.FemaleGenericStages.R0.ToString("0.000"); 
				}

				else if (m_demog.IsAgeBasedStages)
				{
					LT_r.males = m_demog.MaleAgeBasedStages.r.ToString("0.000");
					LT_r.females = m_demog.FemaleAgeBasedStages.r.ToString("0.000");
					LT_lambda.males = m_demog.MaleAgeBasedStages.Lambda.ToString("0.000");
					LT_lambda.females = m_demog.FemaleAgeBasedStages.Lambda.ToString("0.000");
					LT_T.males = m_demog.MaleAgeBasedStages.T.ToString("0.0") + " " + StringLibrary.LookupValueFromKey(m_demog.DemoAssumptions.UDACUnit.ToString());
					LT_T.females = m_demog.FemaleAgeBasedStages.T.ToString("0.0") + " " + StringLibrary.LookupValueFromKey(m_demog.DemoAssumptions.UDACUnit.ToString());
					LT_Ro.males = m_demog.MaleAgeBasedStages.R0.ToString("0.000");
					LT_Ro.females = m_demog.FemaleAgeBasedStages.R0.ToString("0.000");
				}

				// The N20 row shows the NTotal of the last element of each projection list, so the
				// male, female and total projection lists must not be empty.
				LT_N20.males = (m_demog.StageStructure.MaleProjection[m_demog.StageStructure.MaleProjection.Count - 1]).NTotal.ToString("0.0");
				LT_N20.females = (m_demog.StageStructure.FemaleProjection[m_demog.StageStructure.FemaleProjection.Count - 1]).NTotal.ToString("0.0");

				LT_r.total = m_demog.OverallStatsStages.r.ToString("0.000");
				LT_lambda.total = m_demog.OverallStatsStages.Lambda.ToString("0.000");
				LT_T.total = m_demog.OverallStatsStages.T.ToString("0.0") + " " + StringLibrary.LookupValueFromKey(m_demog.DemoAssumptions.UDACUnit.ToString());
				LT_Ro.total = m_demog.OverallStatsStages.R0.ToString("0.000");
				LT_N20.total = (m_demog.StageStructure.TotalProjection[m_demog.StageStructure.TotalProjection.Count - 1]).NTotal.ToString("0.0");
			}
			else
			{
				// Life tables use the scaled r, lambda and R0 of each sex table and of the overall
				// statistics, formatted to three decimals.
				LT_r.males = m_demog.MaleModelLT.SummaryStats.Scaled_r.ToString("0.000");
				LT_r.females = m_demog.FemaleModelLT.SummaryStats.Scaled_r.ToString("0.000");
				LT_r.total = m_demog.OverallStats.Scaled_r.ToString("0.000");

				LT_lambda.males = m_demog.MaleModelLT.SummaryStats.Scaled_lambda.ToString("0.000");
				LT_lambda.females = m_demog.FemaleModelLT.SummaryStats.Scaled_lambda.ToString("0.000");
				LT_lambda.total = m_demog.OverallStats.Scaled_lambda.ToString("0.000");

				// T is stored in days and converted to the display unit by dividing by that unit's
				// length in days: if the unit converts to 365 days, 1825 days shows as "5.0".
				double temp = m_demog.MaleModelLT.SummaryStats.TDays / PMxDates.ConvertUnitToDays(m_demog.DefaultAssumptions.UDACUnit);
				LT_T.males = temp.ToString("0.0") + " " + StringLibrary.LookupValueFromKey(m_demog.DefaultAssumptions.UDACUnit.ToString());
				temp = m_demog.FemaleModelLT.SummaryStats.TDays / PMxDates.ConvertUnitToDays(m_demog.DefaultAssumptions.UDACUnit);
				LT_T.females = temp.ToString("0.0") + " " + StringLibrary.LookupValueFromKey(m_demog.DefaultAssumptions.UDACUnit.ToString());
				temp = m_demog.OverallStats.TDays / PMxDates.ConvertUnitToDays(m_demog.DefaultAssumptions.UDACUnit);
				LT_T.total = temp.ToString("0.0") + " " + StringLibrary.LookupValueFromKey(m_demog.DefaultAssumptions.UDACUnit.ToString());

				LT_Ro.males = m_demog.MaleModelLT.SummaryStats.Scaled_R0.ToString("0.000");
				LT_Ro.females = m_demog.FemaleModelLT.SummaryStats.Scaled_R0.ToString("0.000");
				LT_Ro.total = m_demog.OverallStats.Scaled_R0.ToString("0.000");

				// The projected size after the maximum number of time steps is shown only when
				// there are births; otherwise all three columns are N/A.
				if (m_demog.AreThereBirths)
				{
					LT_N20.males = m_demog.Male_NMaxTimeSteps.ToString("0.0");
					LT_N20.females = m_demog.Female_NMaxTimeSteps.ToString("0.0");
					LT_N20.total = m_demog.Total_NMaxTimeSteps.ToString("0.0");
				}
				else
				{
					LT_N20.males = naString;
					LT_N20.females = naString;
					LT_N20.total = naString;
				}
			}

			// Each call asks the models for the age at one survivorship threshold, from 0.01 up to
			// 0.50, per sex and combined; GetSurv decides between a number, N/A, ∞ and the
			// final-stage label.
			SurvL1 = GetSurv(0.01);
			SurvL5 = GetSurv(0.05);
			SurvL10 = GetSurv(0.10);
			SurvL25 = GetSurv(0.25);
			SurvL50 = GetSurv(0.50);

			// Life expectancy at the first class: for stage lists a value below 1e-10 counts as
			// zero and is shown as ∞. The total is the unweighted mean of the two sexes, e.g. 4.0
			// and 6.0 give "5.0", unless either sex shows ∞. Generic stages set no Ex here.
			if (m_demog.IsAgeBasedStages)
			{
				if (m_demog.MaleAgeBasedStages.AgeBasedStages[0].Ex < 0.0000000001)
				{
					Ex.males = infStr;
				}
				else
					Ex.males = m_demog.MaleAgeBasedStages.AgeBasedStages[0].Ex.ToString("0.0");

				if (m_demog.FemaleAgeBasedStages.AgeBasedStages[0].Ex < 0.0000000001)
				{
					Ex.females = infStr;
				}
				else
					Ex.females = m_demog.FemaleAgeBasedStages.AgeBasedStages[0].Ex.ToString("0.0");

				if (Ex.males == infStr || Ex.females == infStr)
				{
					Ex.total = infStr;
				}
				else
				{
					double tempEx = (m_demog.MaleAgeBasedStages.AgeBasedStages[0].Ex + m_demog.FemaleAgeBasedStages.AgeBasedStages[0].Ex) * 0.5;
					Ex.total = tempEx.ToString("0.0");
				}
			}
			else if (!m_demog.IsGenericStages)
			{
				// Life tables treat an Ex of exactly 0.0 as ∞; any positive value, however small,
				// is printed.
				if (m_demog.MaleModelLT.Ex[0] == 0.0)
				{
					Ex.males = infStr;
				}
				else
					Ex.males = m_demog.MaleModelLT.Ex[0].ToString("0.0");

				if (m_demog.FemaleModelLT.Ex[0] == 0.0)
				{
					Ex.females = infStr;
				}
				else
					Ex.females = m_demog.FemaleModelLT.Ex[0].ToString("0.0");

				if (Ex.males == infStr || Ex.females == infStr)
				{
					Ex.total = infStr;
				}
				else
				{
					double tempEx = (m_demog.FemaleModelLT.Ex[0] + m_demog.MaleModelLT.Ex[0]) * 0.5;
					Ex.total = tempEx.ToString("0.0");
				}
			}


			// Stage structures return the oldest living animals directly; passing null instead of
			// a sex asks for animals of every sex.
			if (m_demog.IsGenericStages || m_demog.IsAgeBasedStages)
			{
				// Oldest in demog has been the same with both
				OldestCurrent.males = getOldestCurrent(m_demog.StageStructure.ReturnOldestLiving(SexCode.Male));
				OldestCurrent.females = getOldestCurrent(m_demog.StageStructure.ReturnOldestLiving(SexCode.Female));
				OldestCurrent.total = getOldestCurrent(m_demog.StageStructure.ReturnOldestLiving(null));
			}
			else
			{
				// Age-structure lists are passed whole; getOldestCurrent narrows them with
				// GetListOldest before formatting.
				OldestCurrent.males = getOldestCurrent(m_demog.AgeStructure.Males);
				OldestCurrent.females = getOldestCurrent(m_demog.AgeStructure.Females);
				OldestCurrent.total = getOldestCurrent(m_demog.AgeStructure.IndividualsInDemog);

				if (m_demog.MovesSource == DemoEnums.MoveSource.Sparks || !m_demog.AllUnknowns)
				{
					OldestCurrent.males = getOldestCurrent(m_demog.AgeStructure.Males);
					OldestCurrent.females = getOldestCurrent(m_demog.AgeStructure.Females);
					OldestCurrent.total = getOldestCurrent(m_demog.AgeStructure.IndividualsInDemog);
				}
			}

			// Males and females must be filled before the total: for sexed life tables
			// getOldestRecordedOverall returns one of these two strings rather than computing its
			// own.
			OldestRecorded.females = getOldestRecorded(SexCode.Female);
			OldestRecorded.males = getOldestRecorded(SexCode.Male);
			OldestRecorded.total = getOldestRecordedOverall();

			// Projection, lambda and census figures are built only with births or generic stages;
			// otherwise these strings keep their initial empty values.
			if (m_demog.AreThereBirths || m_demog.IsGenericStages)
			{
				// Without a stochastic run the six projection strings become N/A; with one, stage
				// models read StochasticProjectionsStages and life tables StochasticProjections,
				// which expose the same member names.
				if (m_demog.HasStochasticRun == true)
				{
					if (m_demog.IsAgeBasedStages || m_demog.IsGenericStages)
					{
						StochasticProjectionsStages sRes = m_demog.StochasticProjectionsStages;
						// Extinction probability has two decimals followed by the number of
						// simulations, e.g. "0.12   (500)"; next-year size shows lower bound, mean
						// and upper bound with no decimals.
						ProbExtinction = sRes.PExtinction.ToString("0.00") + bracketN + m_demog.DemoAssumptions.NSimulations.ToString() + bracket;
						SizeNextYear = sRes.LowerCINNextYearTotal.ToString("0") + comma + sRes.MeanNNextYearTotal.ToString("0") + comma + sRes.UpperCINNextYearTotal.ToString("0");
						ProbIncrease = sRes.ProbIncreaseNextYear.ToString("0.00");
						ProbDecrease = sRes.ProbDeclineNextYear.ToString("0.00");

						// Stochastic growth is held as r and converted with lambda(r) = e^r before
						// display: r values of -0.02, 0.01 and 0.05 show as "0.980 <> 1.010 <>
						// 1.051".
						StochasticLambdaNextYear = lambda(sRes.LowerStochRNextYear).ToString("0.000") + comma + lambda(sRes.MeanStochasticRNextYear).ToString("0.000") + comma + lambda(sRes.UpperStochRNextYear).ToString("0.000");
						StochasticOverallLambda = lambda(sRes.LowerCIStochROverall).ToString("0.000") + comma + lambda(sRes.MeanStoROverall).ToString("0.000") + comma + lambda(sRes.UpperCIStochROverall).ToString("0.000");
					}

					else
					{
						StochasticProjections sRes = m_demog.StochasticProjections;
						ProbExtinction = sRes.PExtinction.ToString("0.00") + bracketN + m_demog.DemoAssumptions.NSimulations.ToString() + bracket;
						SizeNextYear = sRes.LowerCINNextYearTotal.ToString("0") + comma + sRes.MeanNNextYearTotal.ToString("0") + comma + sRes.UpperCINNextYearTotal.ToString("0");
						ProbIncrease = sRes.ProbIncreaseNextYear.ToString("0.00");
						ProbDecrease = sRes.ProbDeclineNextYear.ToString("0.00");

						StochasticLambdaNextYear = lambda(sRes.LowerStochRNextYear).ToString("0.000") + comma + lambda(sRes.MeanStochasticRNextYear).ToString("0.000") + comma + lambda(sRes.UpperStochRNextYear).ToString("0.000");
						StochasticOverallLambda = lambda(sRes.LowerCIStochROverall).ToString("0.000") + comma + lambda(sRes.MeanStoROverall).ToString("0.000") + comma + lambda(sRes.UpperCIStochROverall).ToString("0.000");
					}
				}
				else
				{
					ProbExtinction = naString;
					SizeNextYear = naString;
					ProbIncrease = naString;
					ProbDecrease = naString;
					StochasticLambdaNextYear = naString;
					StochasticOverallLambda = naString;
				}

				// The deterministic lambda comes from the stage overall statistics for stage
				// models and from the scaled life-table lambda otherwise.
				if (m_demog.IsAgeBasedStages || m_demog.IsGenericStages)
					LifeTableLambda = m_demog.OverallStatsStages.Lambda.ToString("0.000");
				else
					LifeTableLambda = m_demog.OverallStats.Scaled_lambda.ToString("0.000");


				// The three-year figure is the geometric mean of the last three census lambdas,
				// read from the end of the list: 1.1, 0.9 and 1.2 give a product of 1.188 and a
				// cube root of about 1.059. Fewer than three values give N/A.
				if (m_demog.CensusData != null && m_demog.CensusData.lambda.Count >= 3)
				{

					double m = 3;
					double product_lambda = 1.0;
					for (int i = 0; i < m; i++)
					{
						product_lambda = product_lambda * m_demog.CensusData.lambda[m_demog.CensusData.lambda.Count - 1 - i];
					}
					LambdaLast3Years = Math.Pow(product_lambda, 1.0 / m).ToString("0.000");
				}
				else
					LambdaLast3Years = naString;
			}


			// Generic stages get per-sex breeding, non-breeding and offspring-stage mortality;
			// each total is the unweighted mean of the two sexes.
			if (m_demog.IsGenericStages)
			{
				menAve = m_demog.MaleGenericStages.GetAverageMortalityForBreedingStages();
				wommenAve = m_demog.FemaleGenericStages.GetAverageMortalityForBreedingStages();
				aveTotal = (menAve + wommenAve) * 0.5;
				MortReproStages.males = menAve.ToString("0.00");
				MortReproStages.females = wommenAve.ToString("0.00");
				MortReproStages.total = aveTotal.ToString("0.00");

				menAve = m_demog.MaleGenericStages.GetAverageMortalityForNonBreedingStages();
				wommenAve = m_demog.FemaleGenericStages.GetAverageMortalityForNonBreedingStages();
				aveTotal = (menAve + wommenAve) * 0.5;
				MortNonReproStages.males = menAve.ToString("0.00");
				MortNonReproStages.females = wommenAve.ToString("0.00");
				MortNonReproStages.total = aveTotal.ToString("0.00");

				// Offspring mortality is averaged over the union of both sexes' offspring stage
				// indices, each looked up in both sex models, so every index in the union must
				// exist in each model's StagesList.
				List<int> totalOstype = m_demog.MaleGenericStages.ListOfOffspringTypes();
				totalOstype = totalOstype.Concat(m_demog.FemaleGenericStages.ListOfOffspringTypes()).ToList();
				totalOstype = totalOstype.Distinct().ToList();
				menAve = 0;
				wommenAve = 0;
				for (int n1 = 0; n1 < totalOstype.Count; n1++)
				{
					// Mortality per stage is 1 minus survival per projection interval: male
					// survivals 0.8 and 0.6 add 0.2 + 0.4 = 0.6, and dividing by two stages gives
					// "0.30".
					menAve += 1.0 - m_demog.MaleGenericStages.StagesList[totalOstype[n1]].SurvivalPerProjectionInterval;
					wommenAve += 1.0 - m_demog.FemaleGenericStages.StagesList[totalOstype[n1]].SurvivalPerProjectionInterval;
				}
				MortOffspringStages.males = (menAve / totalOstype.Count).ToString("0.00");
				MortOffspringStages.females = (wommenAve / totalOstype.Count).ToString("0.00");
				// Dividing the sum of both sexes by twice the stage count equals the plain mean of
				// the male and female figures. With an empty union the division is 0 by 0, which
				// for doubles yields NaN.
				MortOffspringStages.total = ((menAve + wommenAve) / (totalOstype.Count + totalOstype.Count)).ToString("0.00");
			}
			else
			{
				// With SPARKS input only a pooled 30-day mortality exists; -1 marks it as not
				// computed and is shown as N/A.
				if (m_demog.MovesSource == DemoEnums.MoveSource.Sparks)
				{
					Mort30Day.males = naString;
					Mort30Day.females = naString;
					if (m_demog.Total30DayMort.mortality == -1)
						Mort30Day.total = naString;
					else
						Mort30Day.total = m_demog.Total30DayMort.mortality.ToString("0.00") + nEquals + m_demog.Total30DayMort.samplesize.ToString("0") + bracket;
				}
				else
				{
					// Outside SPARKS input each column shows its own 30-day mortality with the
					// sample size, e.g. "0.15   (N=40)".
					Mort30Day.males = m_demog.Male30DayMort.mortality.ToString("0.00") + nEquals + m_demog.Male30DayMort.samplesize.ToString("0") + bracket;
					Mort30Day.females = m_demog.Female30DayMort.mortality.ToString("0.00") + nEquals + m_demog.Female30DayMort.samplesize.ToString("0") + bracket;
					Mort30Day.total = m_demog.Total30DayMort.mortality.ToString("0.00") + nEquals + m_demog.Total30DayMort.samplesize.ToString("0") + bracket;
				}

				if (m_demog.IsAgeBasedStages)
				{
					// First-class mortality Qx for each sex, with the mortality risk count of that
					// class as N.
					Mort0AgeClass.males = m_demog.MaleAgeBasedStages.AgeBasedStages[0].Qx.ToString("0.00") + nEquals + m_demog.MaleAgeBasedStages.AgeBasedStages[0].RiskMortality.ToString("0") + bracket;
					Mort0AgeClass.females = m_demog.FemaleAgeBasedStages.AgeBasedStages[0].Qx.ToString("0.00") + nEquals + m_demog.FemaleAgeBasedStages.AgeBasedStages[0].RiskMortality.ToString("0") + bracket;
					riskWommen = m_demog.FemaleAgeBasedStages.AgeBasedStages[0].RiskMortality;
					riskMen = m_demog.MaleAgeBasedStages.AgeBasedStages[0].RiskMortality;
					riskTotal = riskWommen + riskMen;
					// The total weights each sex's Qx by its risk count: male 0.4 with 10 and
					// female 0.2 with 30 give (4 + 6) / 40 = 0.25, shown as "0.25   (N=40)". Both
					// counts at zero give 0/0, a NaN double.
					aveTotal = ((m_demog.MaleAgeBasedStages.AgeBasedStages[0].Qx * riskMen) + (m_demog.FemaleAgeBasedStages.AgeBasedStages[0].Qx * riskWommen)) / (riskMen + riskWommen);
					Mort0AgeClass.total = aveTotal.ToString("0.00") + nEquals + riskTotal.ToString("0") + bracket;

					// Per-interval first-stage mortality is 1 minus survival per projection
					// interval, with the same risk count as N and the same risk weighting for the
					// total.
					Mort0StagePerInterval.males = (1.0 - m_demog.MaleAgeBasedStages.AgeBasedStages[0].SurvivalPerProjectionInterval).ToString("0.00") + nEquals + m_demog.MaleAgeBasedStages.AgeBasedStages[0].RiskMortality.ToString("0") + bracket;
					Mort0StagePerInterval.females = (1.0 - m_demog.FemaleAgeBasedStages.AgeBasedStages[0].SurvivalPerProjectionInterval).ToString("0.00") + nEquals + m_demog.FemaleAgeBasedStages.AgeBasedStages[0].RiskMortality.ToString("0") + bracket;
					aveTotal = (((1.0 - m_demog.MaleAgeBasedStages.AgeBasedStages[0].SurvivalPerProjectionInterval) * riskMen) + ((1.0 - m_demog.FemaleAgeBasedStages.AgeBasedStages[0].SurvivalPerProjectionInterval) * riskWommen)) / (riskMen + riskWommen);
					Mort0StagePerInterval.total = aveTotal.ToString("0.00") + nEquals + riskTotal.ToString("0") + bracket;
				}
				else
				{
					// Life tables read row 0 of the Qx and RiskMortality arrays and combine the
					// sexes with the same risk weighting.
					Mort0AgeClass.males = m_demog.MaleModelLT.Qx[0].ToString("0.00") + nEquals + m_demog.MaleModelLT.RiskMortality[0].ToString("0") + bracket;
					Mort0AgeClass.females = m_demog.FemaleModelLT.Qx[0].ToString("0.00") + nEquals + m_demog.FemaleModelLT.RiskMortality[0].ToString("0") + bracket;
					riskWommen = m_demog.FemaleModelLT.RiskMortality[0];
					riskMen = m_demog.MaleModelLT.RiskMortality[0];
					riskTotal = riskWommen + riskMen;
					aveTotal = ((m_demog.MaleModelLT.Qx[0] * riskMen) + (m_demog.FemaleModelLT.Qx[0] * riskWommen)) / (riskMen + riskWommen);
					Mort0AgeClass.total = aveTotal.ToString("0.00") + nEquals + riskTotal.ToString("0") + bracket;
				}

				// Mortality split by breeding class needs births, since the from_* and to_* ranges
				// were set only then.
				if (m_demog.AreThereBirths)
				{

					// When both sexes breed from class 0 there is no pre-reproductive range for
					// either, so all three entries are N/A.
					if ((m_demog.IsMonoeciousDemography && from_t == 0) || (!m_demog.IsMonoeciousDemography && from_m == 0 && from_f == 0))
					{
						MortPreRepro.males = naString;
						MortPreRepro.females = naString;
						MortPreRepro.total = naString;
					}
					else
					{
						if (m_demog.IsAgeBasedStages)
						{
							// Means and risks start at zero so that a sex with no pre-reproductive
							// range adds nothing to the weighted total: with males breeding from 0
							// and females from 2, the total equals the female figure over classes
							// 0 to 1.
							menAve = 0.0;
							riskMen = 0.0;
							wommenAve = 0.0;
							riskWommen = 0.0;

							if (from_m == 0)
								MortPreRepro.males = naString;
							else
							{
								menAve = m_demog.MaleAgeBasedStages.GetAverageMortality(0, from_m - 1);
								riskMen = m_demog.MaleAgeBasedStages.GetAverageRisk(0, from_m - 1, "Qx");
								MortPreRepro.males = menAve.ToString("0.00") + nEquals + riskMen.ToString("0") + bracket;
							}
							if (from_f == 0)
								MortPreRepro.females = naString;
							else
							{
								wommenAve = m_demog.FemaleAgeBasedStages.GetAverageMortality(0, from_f - 1);
								riskWommen = m_demog.FemaleAgeBasedStages.GetAverageRisk(0, from_f - 1, "Qx");
								MortPreRepro.females = wommenAve.ToString("0.00") + nEquals + riskWommen.ToString("0") + bracket;
							}
							// The total weights each sex's mean mortality by its risk: 0.10 over
							// 20 and 0.30 over 20 give (2 + 6) / 40 = 0.20.
							aveTotal = ((menAve * riskMen) + (wommenAve * riskWommen)) / (riskMen + riskWommen);
							MortPreRepro.total = aveTotal.ToString("0.00") + nEquals;
							riskTotal = riskMen + riskWommen;
							MortPreRepro.total += riskTotal.ToString("0") + bracket;
						}
						else
						{
							// rowCount is 0 throughout, so the male and female ranges both start
							// at the first age class.
							int rowCount = 0;

							menAve = 0.0;
							riskMen = 0.0;
							wommenAve = 0.0;
							riskWommen = 0.0;

							if (from_m == 0)
								MortPreRepro.males = naString;
							else
							{
								menAve = m_demog.MaleModelLT.GetAverageMortality(rowCount, from_m - 1);
								// The 'm' selector asks the life table for the mortality risk over
								// the same rows as the mean above.
								riskMen = m_demog.MaleModelLT.GetAverageRisk('m', rowCount, from_m - 1);
								MortPreRepro.males = menAve.ToString("0.00") + nEquals + riskMen.ToString("0") + bracket;
							}
							if (from_f == rowCount)
								MortPreRepro.females = naString;
							else
							{
								wommenAve = m_demog.FemaleModelLT.GetAverageMortality(rowCount, from_f - 1);
								riskWommen = m_demog.FemaleModelLT.GetAverageRisk('m', rowCount, from_f - 1);
								MortPreRepro.females = wommenAve.ToString("0.00") + nEquals + riskWommen.ToString("0") + bracket;
							}
							aveTotal = ((menAve * riskMen) + (wommenAve * riskWommen)) / (riskMen + riskWommen);
							MortPreRepro.total = aveTotal.ToString("0.00") + nEquals;
							riskTotal = riskMen + riskWommen;
							MortPreRepro.total += riskTotal.ToString("0") + bracket;
						}
					}

					// Reproductive-age mortality covers each sex's own breeding range, inclusive
					// at both ends, and combines the sexes with the same risk weighting.
					if (m_demog.IsAgeBasedStages)
					{
						menAve = m_demog.MaleAgeBasedStages.GetAverageMortality(from_m, to_m);
						riskMen = m_demog.MaleAgeBasedStages.GetAverageRisk(from_m, to_m, "Qx");
						MortRepro.males = menAve.ToString("0.00") + nEquals + riskMen.ToString("0") + bracket;

						wommenAve = m_demog.FemaleAgeBasedStages.GetAverageMortality(from_f, to_f);
						riskWommen = m_demog.FemaleAgeBasedStages.GetAverageRisk(from_f, to_f, "Qx");
						MortRepro.females = wommenAve.ToString("0.00") + nEquals + riskWommen.ToString("0") + bracket;

						aveTotal = ((menAve * riskMen) + (wommenAve * riskWommen)) / (riskMen + riskWommen);
						MortRepro.total = aveTotal.ToString("0.00") + nEquals;
						riskTotal = riskMen + riskWommen;
						MortRepro.total += riskTotal.ToString("0") + bracket;
					}
					else
					{
						menAve = m_demog.MaleModelLT.GetAverageMortality(from_m, to_m);
						riskMen = m_demog.MaleModelLT.GetAverageRisk('m', from_m, to_m);
						MortRepro.males = menAve.ToString("0.00") + nEquals + riskMen.ToString("0") + bracket;
						wommenAve = m_demog.FemaleModelLT.GetAverageMortality(from_f, to_f);
						riskWommen = m_demog.FemaleModelLT.GetAverageRisk('m', from_f, to_f);
						MortRepro.females = wommenAve.ToString("0.00") + nEquals + riskWommen.ToString("0") + bracket;

						aveTotal = ((menAve * riskMen) + (wommenAve * riskWommen)) / (riskMen + riskWommen);
						MortRepro.total = aveTotal.ToString("0.00") + nEquals;
						riskTotal = riskMen + riskWommen;
						MortRepro.total += riskTotal.ToString("0") + bracket;
					}

					// Post-reproductive mortality is N/A when both sexes breed up to their last
					// stage; otherwise each sex averages from the stage after its last breeding
					// stage to its final stage, and a sex breeding to the end contributes zero
					// weight.
					if (m_demog.IsAgeBasedStages)
					{
						if (to_m == m_demog.MaleAgeBasedStages.AgeBasedStages.Count - 1 && to_f == m_demog.FemaleAgeBasedStages.AgeBasedStages.Count - 1)
						{
							MortPostrepro.males = naString;
							MortPostrepro.females = naString;
							MortPostrepro.total = naString;
						}
						else
						{
							menAve = 0.0;
							riskMen = 0.0;
							wommenAve = 0.0;
							riskWommen = 0.0;

							if (to_m == m_demog.MaleAgeBasedStages.AgeBasedStages.Count - 1)
								MortPostrepro.males = naString;
							else
							{
								menAve = m_demog.MaleAgeBasedStages.GetAverageMortality(to_m + 1, m_demog.MaleAgeBasedStages.AgeBasedStages.Count - 1);
								riskMen = m_demog.MaleAgeBasedStages.GetAverageRisk(to_m + 1, m_demog.MaleAgeBasedStages.AgeBasedStages.Count - 1, "Qx");
								MortPostrepro.males = menAve.ToString("0.00") + nEquals + riskMen.ToString("0") + bracket;
							}

							if (to_f == m_demog.FemaleAgeBasedStages.AgeBasedStages.Count - 1)
								MortPostrepro.females = naString;
							else
							{
								wommenAve = m_demog.FemaleAgeBasedStages.GetAverageMortality(to_f + 1, m_demog.FemaleAgeBasedStages.AgeBasedStages.Count - 1);
								riskWommen = m_demog.FemaleAgeBasedStages.GetAverageRisk(to_f + 1, m_demog.FemaleAgeBasedStages.AgeBasedStages.Count - 1, "Qx");
								MortPostrepro.females = wommenAve.ToString("0.00") + nEquals + riskWommen.ToString("0") + bracket;
							}
							aveTotal = ((menAve * riskMen) + (wommenAve * riskWommen)) / (riskWommen + riskMen);
							MortPostrepro.total = aveTotal.ToString("0.00") + nEquals;
							riskTotal = riskWommen + riskMen;
							MortPostrepro.total += riskTotal.ToString("0") + bracket;
						}
					}
					else
					{
						// Life tables take the range from the class after the last breeding class
						// up to the fixed bound 1000, passed to the table as the last row.
						menAve = m_demog.MaleModelLT.GetAverageMortality(to_m + 1, 1000);
						riskMen = m_demog.MaleModelLT.GetAverageRisk('m', to_m + 1, 1000);
						MortPostrepro.males = menAve.ToString("0.00") + nEquals + riskMen.ToString("0") + bracket;

						wommenAve = m_demog.FemaleModelLT.GetAverageMortality(to_f + 1, 1000);
						riskWommen = m_demog.FemaleModelLT.GetAverageRisk('m', to_f + 1, 1000);
						MortPostrepro.females = wommenAve.ToString("0.00") + nEquals + riskWommen.ToString("0") + bracket;

						aveTotal = ((menAve * riskMen) + (wommenAve * riskWommen)) / (riskWommen + riskMen);
						MortPostrepro.total = aveTotal.ToString("0.00") + nEquals;
						riskTotal = riskWommen + riskMen;
						MortPostrepro.total += riskTotal.ToString("0") + bracket;
					}
				}
			}

			// Both status methods return N/A without a stochastic run; GetAgeStruStatus also
			// stores its verdict in the age structure.
			if (m_demog.IsGenericStages || m_demog.IsAgeBasedStages)
				AgeStruStatus = GetStageStructureStatus();
			else
				AgeStruStatus = GetAgeStruStatus();

			// The sex ratio lists males, females and unknown separated by dots, then the total:
			// 10, 12 and 1 out of 23 animals read "10.12.1 = 23". Hermaphrodite, abnormal and
			// asexual animals appear only in the total.
			SexRatio = NTotal.males + "." + NTotal.females + "." + NTotal.unknown + " = " + NTotal.total;
		}
		// Documentation for __GetDemogOverview__ Method: ///Demog:DemogElements:DemogOverview:GetDemogOverview
		private void GetDemogOverview(DemographyType m_demog, Population m_pop, SexCode sex)
		{
			double menAve, wommenAve, riskMen, riskWommen;
			string comma = " <> ";
			string bracketN = "   (";
			string nEquals = "   (N=";
			string bracket = ")";
			string naStraing = "N/A";
			string infStr = "∞";

			// Only the pair for the given sex is set in the reproduction block, and only when that
			// block runs; the other pairs stay at -1 and are not read afterwards for that sex.
			int from_m = -1; int to_m = -1;
			int from_f = -1; int to_f = -1;
			int from_t = -1; int to_t = -1;

			// For single-sex and monoecious data, reproduction figures need births to parents of
			// known age, except for generic stages, which come from the model. PRN input builds
			// no frequency table, so it has no such births.
			if (m_demog.IsGenericStages || m_demog.FrequencyDataTable != null && m_demog.FrequencyDataTable.NBirthstoKnownAgeParents > 0)
			{
				switch (sex)
				{
					case SexCode.Female:

						// The absent sex's column and the total are blanked first; the branch
						// below then fills the female column.
						ReproEarliest.total = ReproEarliest.males = naStraing;
						ReproLatest.total = ReproLatest.males = naStraing;
						ReproAvgMx.total = ReproAvgMx.males = naStraing;
						NReproduced.totalN = NReproduced.malesN = naStraing;
						NReproStages.totalN = NReproStages.malesN = naStraing;
						NOffspringTypes.totalN = NOffspringTypes.malesN = naStraing;

						// Generic stages have no ages for the breeding range, so earliest and
						// latest stay N/A and the figures come from the female stage model.
						if (m_demog.IsGenericStages)
						{
							ReproEarliest.females = naStraing;
							ReproLatest.females = naStraing;
							ReproAvgMx.females = m_demog.FemaleGenericStages.GetAverageMx().ToString("0.0");
							NReproduced.totalN = m_demog.NTotalReproduced.ToString();


							int femaleReproStages = 0;

							// Counts the female model's reproductive stages over all stage
							// descriptions, e.g. stages 3 and 4 reproductive out of six gives 2.
							for (int n1 = 0; n1 < m_demog.StageStructure.StageDescriptions.Count; n1++)
							{
								if (m_demog.FemaleGenericStages.StageIsReproductive(n1) == true)
									femaleReproStages++;
							}

							NReproStages.femalesN = femaleReproStages.ToString();
							NOffspringTypes.femalesN = m_demog.FemaleGenericStages.ListOfOffspringTypes().Count.ToString();
						} else if (m_demog.IsAgeBasedStages)
						{
							NReproStages.femalesN = naStraing;
							NOffspringTypes.femalesN = naStraing;

							from_f = m_demog.FemaleAgeBasedStages.GetFirstReproductiveStage();
							to_f = m_demog.FemaleAgeBasedStages.GetLastReproductiveStage();

							ReproEarliest.females = m_demog.FemaleAgeBasedStages.AgeBasedStages[from_f].StageLabel;
							ReproLatest.females = m_demog.FemaleAgeBasedStages.AgeBasedStages[to_f].StageLabel;


							ReproAvgMx.females = m_demog.FemaleAgeBasedStages.GetAverageMx(from_f, to_f).ToString("0.0");
							ReproAvgMx.femalesN = m_demog.FemaleAgeBasedStages.GetAverageRisk(from_f, to_f, "Mx").ToString("0");
							ReproAvgMx.females += nEquals + ReproAvgMx.femalesN + bracket;

							NReproduced.femalesN = m_demog.NFemalesReproduced.ToString();
						}
						else
						{
							NReproStages.femalesN = naStraing;
							NOffspringTypes.femalesN = naStraing;

							// The female life-table breeding range is used for the labels here and
							// again for the mortality ranges later in this overload.
							from_f = m_demog.FemaleModelLT.BreedingAges.from;
							to_f = m_demog.FemaleModelLT.BreedingAges.to;

							ReproEarliest.females = m_demog.FemaleModelLT.DisplayAgeClassAs[from_f].ToString();
							ReproLatest.females = m_demog.FemaleModelLT.DisplayAgeClassAs[to_f].ToString();

							ReproAvgMx.females = m_demog.FemaleModelLT.GetAverageMx(from_f, to_f).ToString("0.00");
							ReproAvgMx.femalesN = m_demog.FemaleModelLT.GetAverageRisk('f', from_f, to_f).ToString("0");
							ReproAvgMx.females += nEquals + ReproAvgMx.femalesN + bracket;

							NReproduced.femalesN = m_demog.NFemalesReproduced.ToString();

						}
						break;
					case SexCode.Male:

						ReproEarliest.total = ReproEarliest.females = naStraing;
						ReproLatest.total = ReproLatest.females = naStraing;
						ReproAvgMx.total = ReproAvgMx.females = naStraing;
						NReproduced.totalN = NReproduced.femalesN = naStraing;
						NReproStages.totalN = NReproStages.femalesN = naStraing;
						NOffspringTypes.totalN = NOffspringTypes.femalesN = naStraing;


						if (m_demog.IsGenericStages)
						{
							ReproEarliest.males = naStraing;
							ReproLatest.males = naStraing;
							ReproAvgMx.males = m_demog.MaleGenericStages.GetAverageMx().ToString("0.0");
							NReproduced.malesN = m_demog.NMalesReproduced.ToString();
							int maleReproStages = 0;

							for (int n1 = 0; n1 < m_demog.StageStructure.StageDescriptions.Count; n1++)
							{
								if (m_demog.MaleGenericStages.StageIsReproductive(n1) == true)
									maleReproStages++;
							}

							NReproStages.malesN = maleReproStages.ToString();
							NOffspringTypes.malesN = m_demog.MaleGenericStages.ListOfOffspringTypes().Count.ToString();

						}
						else if (m_demog.IsAgeBasedStages)
						{
							NReproStages.malesN = naStraing;
							NOffspringTypes.malesN = naStraing;

							from_m = m_demog.MaleAgeBasedStages.GetFirstReproductiveStage();
							to_m = m_demog.MaleAgeBasedStages.GetLastReproductiveStage();

							ReproEarliest.males = m_demog.MaleAgeBasedStages.AgeBasedStages[from_m].StageLabel;
							ReproLatest.males = m_demog.MaleAgeBasedStages.AgeBasedStages[to_m].StageLabel;


							ReproAvgMx.males = m_demog.MaleAgeBasedStages.GetAverageMx(from_m, to_m).ToString("0.0");
							ReproAvgMx.malesN = m_demog.MaleAgeBasedStages.GetAverageRisk(from_m, to_m, "Mx").ToString("0");
							ReproAvgMx.males += nEquals + ReproAvgMx.malesN + bracket;
							NReproduced.malesN = m_demog.NMalesReproduced.ToString();
						}
						else
						{
							NReproStages.malesN = naStraing;
							NOffspringTypes.malesN = naStraing;

							from_m = m_demog.MaleModelLT.BreedingAges.from;
							to_m = m_demog.MaleModelLT.BreedingAges.to;

							ReproEarliest.males = m_demog.MaleModelLT.DisplayAgeClassAs[from_m].ToString();
							ReproLatest.males = m_demog.MaleModelLT.DisplayAgeClassAs[to_m].ToString();

							ReproAvgMx.males = m_demog.MaleModelLT.GetAverageMx(from_m, to_m).ToString("0.0");
							ReproAvgMx.malesN = m_demog.MaleModelLT.GetAverageRisk('f', from_m, to_m).ToString("0");
							ReproAvgMx.males += nEquals + ReproAvgMx.malesN + bracket;
							NReproduced.malesN = m_demog.NMalesReproduced.ToString();
						}
						break;
					// Monoecious data fill only the total column, from the monoecious generic or
					// age-based model; for life-table data this case sets only the N/A sex
					// columns.
					case SexCode.Hermaphrodite:

						ReproEarliest.males = ReproEarliest.females = naStraing;
						ReproLatest.males = ReproLatest.females = naStraing;
						ReproAvgMx.males = ReproAvgMx.females = naStraing;
						NReproduced.malesN = NReproduced.femalesN = naStraing;
						NReproStages.malesN = NReproStages.femalesN = naStraing;
						NOffspringTypes.malesN = NOffspringTypes.femalesN = naStraing;

						if (m_demog.IsGenericStages)
						{
							ReproEarliest.total = naStraing;
							ReproLatest.total = naStraing;
							ReproAvgMx.total = m_demog.MonoeciousGenericStages.GetAverageMx().ToString("0.0");
							NReproduced.totalN = m_demog.NTotalReproduced.ToString();

							int totalReproStages = 0;

							for (int n1 = 0; n1 < m_demog.StageStructure.StageDescriptions.Count; n1++)
							{
								
								if (m_demog.MonoeciousGenericStages.StageIsReproductive(n1) == true)
									totalReproStages++;
							}
							
							NReproStages.totalN = totalReproStages.ToString();

							NOffspringTypes.totalN = m_demog.MonoeciousGenericStages.ListOfOffspringTypes().Count.ToString();
						} else if (m_demog.IsAgeBasedStages)
						{
							NReproStages.totalN = naStraing;
							NOffspringTypes.totalN = naStraing;

							// The monoecious breeding range is kept in from_t and to_t, which the
							// hermaphrodite mortality branches further down read.
							from_t = m_demog.MonoeciousAgeBasedStages.GetFirstReproductiveStage();
							to_t = m_demog.MonoeciousAgeBasedStages.GetLastReproductiveStage();

							ReproEarliest.total = m_demog.MonoeciousAgeBasedStages.AgeBasedStages[from_t].StageLabel;
							ReproLatest.total = m_demog.MonoeciousAgeBasedStages.AgeBasedStages[to_t].StageLabel;


							ReproAvgMx.total = m_demog.MonoeciousAgeBasedStages.GetAverageMx(from_t, to_t).ToString("0.0");
							ReproAvgMx.totalN = m_demog.MonoeciousAgeBasedStages.GetAverageRisk(from_t, to_t, "Mx").ToString("0");
							ReproAvgMx.total += nEquals + ReproAvgMx.totalN + bracket;
							NReproduced.totalN = m_demog.NTotalReproduced.ToString();
						}
						break;
				}
			}

			// Births to unknown-age parents follow the same rule as in the two-sex overload.
			if (m_demog.FrequencyDataTable != null)
			{
				if (m_demog.DemoAssumptions.AddUnknownAgedReproductionInProportion && m_demog.FrequencyDataTable.GetBirthsToUnknownAgeParents.who.Count > 0)
				{
					NBirthsToUnknownParents = m_demog.FrequencyDataTable.NBirthsToUnknownAgeParents.ToString() + " out of " + m_demog.FrequencyDataTable.NTotalBirths.ToString();
				}
				else
				{
					NBirthsToUnknownParents = "None out of " + m_demog.FrequencyDataTable.NTotalBirths.ToString();
				}
			}
			else NBirthsToUnknownParents = naStraing;

			int prereproM, prereproWomen, prereproTotal, prereproUnknown;
			prereproM = prereproWomen = prereproTotal = prereproUnknown = 0;
			int breedingM, breedingWommen, breedingTotal, breedingUnknown;
			breedingM = breedingWommen = breedingTotal = breedingUnknown = 0;
			int provBreedM, provBreedWomen, provBreedTotal, provBreedUnknown;
			provBreedM = provBreedWomen = provBreedTotal = provBreedUnknown = 0;
			int provBreedAgeM, provBreedAgeWommen, provBreedAgeTotal, provBreedAgeUnknown;
			provBreedAgeM = provBreedAgeWommen = provBreedAgeTotal = provBreedAgeUnknown = 0;
			int contraceptedM, contraceptedWomen, contraceptedTotal, contraceptedUnknown;
			contraceptedM = contraceptedWomen = contraceptedTotal = contraceptedUnknown = 0;
			int fertileM, fertileWomen, fertileTotal, fertileUnknown;
			fertileM = fertileWomen = fertileTotal = fertileUnknown = 0;
			int postReproM, postReproWomen, postReproTotal, postReproUnknown;
			postReproM = postReproWomen = postReproTotal = postReproUnknown = 0;
			int sterileM, sterileWomen, sterileTotal, sterileUnknown;
			sterileM = sterileWomen = sterileTotal = sterileUnknown = 0;
			int totalM, totalWommen, total, totalUnknown;
			totalM = totalWommen = total = totalUnknown = 0;
			int prereproHerm, prereproAbnormal, prereproAsexual;
			prereproHerm = prereproAbnormal = prereproAsexual = 0;
			int breedingHerm, breedingAbnormal, breedingAsexual;
			breedingHerm = breedingAbnormal = breedingAsexual = 0;
			int provBreedHerm, provBreedAbnormal, provBreedAsexual;
			provBreedHerm = provBreedAbnormal = provBreedAsexual = 0;
			int provBreedAgeHerm, provBreedAgeAbnormal, provBreedAgeAsexual;
			provBreedAgeHerm = provBreedAgeAbnormal = provBreedAgeAsexual = 0;
			int contraceptedHerm, contraceptedAbnormal, contraceptedAsexual;
			contraceptedHerm = contraceptedAbnormal = contraceptedAsexual = 0;
			int fertileHerm, fertileAbnormal, fertileAsexual;
			fertileHerm = fertileAbnormal = fertileAsexual = 0;
			int postReproHerm, postReproAbnormal, postReproAsexual;
			postReproHerm = postReproAbnormal = postReproAsexual = 0;
			int sterileHerm, sterileAbnormal, sterileAsexual;
			sterileHerm = sterileAbnormal = sterileAsexual = 0;
			int totalHerm, totalAbnormal, totalAsexual;
			totalHerm = totalAbnormal = totalAsexual = 0;

			List<Individual> livingIndividuals = new List<Individual>();

			// Living animals come from the stage or age structure, as in the two-sex overload.
			if (m_demog.IsGenericStages || m_demog.IsAgeBasedStages)
				livingIndividuals = m_demog.StageStructure.ReturnLivingIndividuals();
			else
				livingIndividuals = m_demog.AgeStructure.IndividualsInDemog;

			// x is the bucket used for counting, so the animal's real sex stays on the individual
			// for the classifiers, which test i.Sex themselves.
			SexCode x;
			foreach (Individual i in livingIndividuals)
			{
				// Sex 
				x = i.Sex;
				// Every animal in a monoecious schedule is counted in the Unknown bucket, which
				// the overrides below copy to the totals.
				if (m_demog.IsMonoeciousDemography) x = SexCode.Unknown;

				// As in the two-sex overload, this running total is replaced by the bucket sum
				// after the loop.
				total++;
				switch (x)
				{
					case SexCode.Male:
						totalM++;
						if (IsPreRepro(i)) prereproM++;
						if (IsBreedingAge(i)) breedingM++;
						if (IsProvenBreeder(i)) provBreedM++;
						if (IsProvenAndBAge(i)) provBreedAgeM++;
						if (i.ReproductiveStatus == ReproductiveStatus.Contracepted) contraceptedM++;
						if (i.ReproductiveStatus == ReproductiveStatus.Sterile) sterileM++;
						if (IsPostRepro(i)) postReproM++;
						if (i.ReproductiveStatus == ReproductiveStatus.Fertile) fertileM++;
						break;
					case SexCode.Female:
						totalWommen++;
						if (IsPreRepro(i)) prereproWomen++;
						if (IsBreedingAge(i)) breedingWommen++;
						if (IsProvenBreeder(i)) provBreedWomen++;
						if (IsProvenAndBAge(i)) provBreedAgeWommen++;
						if (i.ReproductiveStatus == ReproductiveStatus.Contracepted) contraceptedWomen++;
						if (i.ReproductiveStatus == ReproductiveStatus.Sterile) sterileWomen++;
						if (IsPostRepro(i)) postReproWomen++;
						if (i.ReproductiveStatus == ReproductiveStatus.Fertile) fertileWomen++;
						break;
					case SexCode.Hermaphrodite: 
						totalHerm++;
						if (IsPreRepro(i)) prereproHerm++;
						if (IsBreedingAge(i)) breedingHerm++;
						if (IsProvenBreeder(i)) provBreedHerm++;
						if (IsProvenAndBAge(i)) provBreedAgeHerm++;
						if (i.ReproductiveStatus == ReproductiveStatus.Contracepted) contraceptedHerm++;
						if (i.ReproductiveStatus == ReproductiveStatus.Sterile) sterileHerm++;
						if (IsPostRepro(i)) postReproHerm++;
						if (i.ReproductiveStatus == ReproductiveStatus.Fertile) fertileHerm++;
						break;
					case SexCode.Abnormal: 
						totalAbnormal++;
						if (IsPreRepro(i)) prereproAbnormal++;
						if (IsBreedingAge(i)) breedingAbnormal++;
						if (IsProvenBreeder(i)) provBreedAbnormal++;
						if (IsProvenAndBAge(i)) provBreedAgeAbnormal++;
						if (i.ReproductiveStatus == ReproductiveStatus.Contracepted) contraceptedAbnormal++;
						if (i.ReproductiveStatus == ReproductiveStatus.Sterile) sterileAbnormal++;
						if (IsPostRepro(i)) postReproAbnormal++;
						if (i.ReproductiveStatus == ReproductiveStatus.Fertile) fertileAbnormal++;
						break;
					case SexCode.Asexual: 
						totalAsexual++;
						if (IsPreRepro(i)) prereproAsexual++;
						if (IsBreedingAge(i)) breedingAsexual++;
						if (IsProvenBreeder(i)) provBreedAsexual++;
						if (IsProvenAndBAge(i)) provBreedAgeAsexual++;
						if (i.ReproductiveStatus == ReproductiveStatus.Contracepted) contraceptedAsexual++;
						if (i.ReproductiveStatus == ReproductiveStatus.Sterile) sterileAsexual++;
						if (IsPostRepro(i)) postReproAsexual++;
						if (i.ReproductiveStatus == ReproductiveStatus.Fertile) fertileAsexual++;
						break;
					case SexCode.Unknown:
						totalUnknown++;
						if (IsPreRepro(i)) prereproUnknown++;
						if (IsBreedingAge(i)) breedingUnknown++;
						if (IsProvenBreeder(i)) provBreedUnknown++;
						if (IsProvenAndBAge(i)) provBreedAgeUnknown++;
						if (i.ReproductiveStatus == ReproductiveStatus.Contracepted) contraceptedUnknown++;
						if (i.ReproductiveStatus == ReproductiveStatus.Sterile) sterileUnknown++;
						if (IsPostRepro(i)) postReproUnknown++;
						if (i.ReproductiveStatus == ReproductiveStatus.Fertile) fertileUnknown++;
						break;
				}
			}


			breedingTotal = breedingM + breedingWommen + breedingHerm + breedingAbnormal + breedingAsexual + breedingUnknown;
			contraceptedTotal = contraceptedM + contraceptedWomen + contraceptedHerm + contraceptedAbnormal + contraceptedAsexual + contraceptedUnknown;
			sterileTotal = sterileM + sterileWomen + sterileHerm + sterileAbnormal + sterileAsexual + sterileUnknown;
			postReproTotal = postReproM + postReproWomen + postReproHerm + postReproAbnormal + postReproAsexual + postReproUnknown;
			fertileTotal = fertileM + fertileWomen + fertileHerm + fertileAbnormal + fertileAsexual + fertileUnknown;
			total = totalM + totalWommen + totalHerm + totalAbnormal + totalAsexual + totalUnknown;
			prereproTotal = prereproM + prereproWomen + prereproHerm + prereproAbnormal + prereproAsexual + prereproUnknown;
			provBreedTotal = provBreedM + provBreedWomen + provBreedHerm + provBreedAbnormal + provBreedAsexual + provBreedUnknown;
			provBreedAgeTotal = provBreedAgeM + provBreedAgeWommen + provBreedAgeHerm + provBreedAgeAbnormal + provBreedAgeAsexual + provBreedAgeUnknown;

			NPreRepro.total = prereproTotal.ToString();
			NPreRepro.males = prereproM.ToString();
			NPreRepro.females = prereproWomen.ToString();
			NPreRepro.unknown = prereproUnknown.ToString();
			NPreRepro.abnormal = prereproAbnormal.ToString();
			NPreRepro.asexual = prereproAsexual.ToString();

			NBreedingAge.males = breedingM.ToString();
			NBreedingAge.females = breedingWommen.ToString();
			NBreedingAge.hermaphrodite = breedingHerm.ToString();
			NBreedingAge.abnormal = breedingAbnormal.ToString();
			NBreedingAge.asexual = breedingAsexual.ToString();
			NBreedingAge.unknown = breedingUnknown.ToString();
			NBreedingAge.total = breedingTotal.ToString();

			NProvBreed.males = provBreedM.ToString();
			NProvBreed.females = provBreedWomen.ToString();
			NProvBreed.hermaphrodite = provBreedHerm.ToString();
			NProvBreed.abnormal = provBreedAbnormal.ToString();
			NProvBreed.asexual = provBreedAsexual.ToString();
			NProvBreed.unknown = provBreedUnknown.ToString();
			NProvBreed.total = provBreedTotal.ToString();

			NProvenBrdAge.males = provBreedAgeM.ToString();
			NProvenBrdAge.females = provBreedAgeWommen.ToString();
			NProvenBrdAge.hermaphrodite = provBreedAgeHerm.ToString();
			NProvenBrdAge.abnormal = provBreedAgeAbnormal.ToString();
			NProvenBrdAge.asexual = provBreedAgeAsexual.ToString();
			NProvenBrdAge.unknown = provBreedAgeUnknown.ToString();
			NProvenBrdAge.total = provBreedAgeTotal.ToString();

			NContracepted.males = contraceptedM.ToString();
			NContracepted.females = contraceptedWomen.ToString();
			NContracepted.hermaphrodite = contraceptedHerm.ToString();
			NContracepted.abnormal = contraceptedAbnormal.ToString();
			NContracepted.asexual = contraceptedAsexual.ToString();
			NContracepted.unknown = contraceptedUnknown.ToString();
			NContracepted.total = contraceptedTotal.ToString();

			NFertile.males = fertileM.ToString();
			NFertile.females = fertileWomen.ToString();
			NFertile.hermaphrodite = fertileHerm.ToString();
			NFertile.abnormal = fertileAbnormal.ToString();
			NFertile.asexual = fertileAsexual.ToString();
			NFertile.unknown = fertileUnknown.ToString();
			NFertile.total = fertileTotal.ToString();

			NPostRepro.males = postReproM.ToString();
			NPostRepro.females = postReproWomen.ToString();
			NPostRepro.hermaphrodite = postReproHerm.ToString();
			NPostRepro.abnormal = postReproAbnormal.ToString();
			NPostRepro.asexual = postReproAsexual.ToString();
			NPostRepro.unknown = postReproUnknown.ToString();
			NPostRepro.total = postReproTotal.ToString();

			NSterilized.males = sterileM.ToString();
			NSterilized.females = sterileWomen.ToString();
			NSterilized.hermaphrodite = sterileHerm.ToString();
			NSterilized.abnormal = sterileAbnormal.ToString();
			NSterilized.asexual = sterileAsexual.ToString();
			NSterilized.unknown = sterileUnknown.ToString();
			NSterilized.total = sterileTotal.ToString();

			NTotal.males = totalM.ToString();
			NTotal.females = totalWommen.ToString();
			NTotal.hermaphrodite = totalHerm.ToString();
			NTotal.abnormal = totalAbnormal.ToString();
			NTotal.asexual = totalAsexual.ToString();
			NTotal.unknown = totalUnknown.ToString();
			NTotal.total = total.ToString();

			if (m_demog.IsMonoeciousDemography)
			{
				NPreRepro.total = NPreRepro.unknown;
				NBreedingAge.total = NBreedingAge.unknown;
				NProvBreed.total = NProvBreed.unknown;
				NProvenBrdAge.total = NProvenBrdAge.unknown;
				NContracepted.total = NContracepted.unknown;
				NFertile.total = NFertile.unknown;
				NPostRepro.total = NPostRepro.unknown;
				NSterilized.total = NSterilized.unknown;
				NTotal.total = NTotal.unknown;
			}

			// The mixed-sex flags start false and are only ever set true here, and only for sexed
			// data; monoecious data leave them false.
			if (!m_demog.IsMonoeciousDemography)
			{
				if (totalAsexual > 0) IsAsexual = true;
				if (totalAbnormal > 0) IsAbnormal = true;
				if (totalHerm > 0) IsHermaphroditic = true;
			}

			if (m_demog.IsAgeBasedStages || m_demog.IsGenericStages)
				NInstitutions = m_demog.StageStructure.Locations.Count;
			else
				NInstitutions = m_demog.AgeStructure.Locations.Count;

			// Growth figures fill only the given sex's column, or the total column for
			// Hermaphrodite.
			if (sex == SexCode.Male)
			{
				LT_r.total = LT_r.females = naStraing;
				LT_lambda.total = LT_lambda.females = naStraing;
				LT_T.total = LT_T.females = naStraing;
				LT_Ro.total = LT_Ro.females = naStraing;

				if (m_demog.IsGenericStages)
				{
					LT_r.males = m_demog.MaleGenericStages.r.ToString("0.000");
					LT_lambda.males = m_demog.MaleGenericStages.Lambda.ToString("0.000");
					LT_T.males = m_demog.MaleGenericStages.T.ToString("0.0") + " " + StringLibrary.LookupValueFromKey(m_demog.DefaultAssumptions.UDACUnit.ToString());
					LT_Ro.males = m_demog.MaleGenericStages.R0.ToString("0.000");
				} else if (m_demog.IsAgeBasedStages)
				{
					LT_r.males = m_demog.MaleAgeBasedStages.r.ToString("0.000");
					LT_lambda.males = m_demog.MaleAgeBasedStages.Lambda.ToString("0.000");
					LT_T.males = m_demog.MaleAgeBasedStages.T.ToString("0.0") + " " + StringLibrary.LookupValueFromKey(m_demog.DemoAssumptions.UDACUnit.ToString());
					LT_Ro.males = m_demog.MaleAgeBasedStages.R0.ToString("0.000");
				}
				else
				{
					LT_r.males = m_demog.MaleModelLT.SummaryStats.Scaled_r.ToString("0.000");
					LT_lambda.males = m_demog.MaleModelLT.SummaryStats.Scaled_lambda.ToString("0.000");

					// As in the two-sex overload, T in days is divided by the unit's length in
					// days before display.
					double temp = m_demog.MaleModelLT.SummaryStats.TDays / PMxDates.ConvertUnitToDays(m_demog.DefaultAssumptions.UDACUnit);
					LT_T.males = temp.ToString("0.0") + " " + StringLibrary.LookupValueFromKey(m_demog.DefaultAssumptions.UDACUnit.ToString());

					LT_Ro.males = m_demog.MaleModelLT.SummaryStats.Scaled_R0.ToString("0.000");

				}
			} else if (sex == SexCode.Female)
			{
				LT_r.total = LT_r.males = naStraing;
				LT_lambda.total = LT_lambda.males = naStraing;
				LT_T.total = LT_T.males = naStraing;
				LT_Ro.total = LT_Ro.males = naStraing;

				if (m_demog.IsGenericStages)
				{
					LT_r.females = m_demog.FemaleGenericStages.r.ToString("0.000");
					LT_lambda.females = m_demog.FemaleGenericStages.Lambda.ToString("0.000");
					LT_T.females = m_demog.FemaleGenericStages.T.ToString("0.0") + " " + StringLibrary.LookupValueFromKey(m_demog.DefaultAssumptions.UDACUnit.ToString());
					LT_Ro.females = m_demog.FemaleGenericStages.R0.ToString("0.000");
				}
				else if (m_demog.IsAgeBasedStages)
				{
					LT_r.females = m_demog.FemaleAgeBasedStages.r.ToString("0.000");
					LT_lambda.females = m_demog.FemaleAgeBasedStages.Lambda.ToString("0.000");
					LT_T.females = m_demog.FemaleAgeBasedStages.T.ToString("0.0") + " " + StringLibrary.LookupValueFromKey(m_demog.DemoAssumptions.UDACUnit.ToString());
					LT_Ro.females = m_demog.FemaleAgeBasedStages.R0.ToString("0.000");
				}
				else
				{
					LT_r.females = m_demog.FemaleModelLT.SummaryStats.Scaled_r.ToString("0.000");
					LT_lambda.females = m_demog.FemaleModelLT.SummaryStats.Scaled_lambda.ToString("0.000");

					double temp = m_demog.FemaleModelLT.SummaryStats.TDays / PMxDates.ConvertUnitToDays(m_demog.DefaultAssumptions.UDACUnit);
					LT_T.females = temp.ToString("0.0") + " " + StringLibrary.LookupValueFromKey(m_demog.DefaultAssumptions.UDACUnit.ToString());

					LT_Ro.females = m_demog.FemaleModelLT.SummaryStats.Scaled_R0.ToString("0.000");
				}
			} else if (sex == SexCode.Hermaphrodite)
			{
				// Hermaphrodite data take total growth figures from the monoecious generic or
				// age-based model; a monoecious life table leaves the total column of these rows
				// unset.
				LT_r.males = LT_r.females = naStraing;
				LT_lambda.males = LT_lambda.females = naStraing;
				LT_T.males = LT_T.females = naStraing;
				LT_Ro.males = LT_Ro.females = naStraing;

				if (m_demog.IsGenericStages)
				{

					LT_r.total = m_demog.MonoeciousGenericStages.r.ToString("0.000");
					LT_lambda.total = m_demog.MonoeciousGenericStages.Lambda.ToString("0.000");
					LT_T.total = m_demog.MonoeciousGenericStages.T.ToString("0.0") + " " + StringLibrary.LookupValueFromKey(m_demog.DefaultAssumptions.UDACUnit.ToString());
					LT_Ro.total = m_demog.MonoeciousGenericStages.R0.ToString("0.000");
				}
				else if (m_demog.IsAgeBasedStages)
				{
					LT_r.total = m_demog.MonoeciousAgeBasedStages.r.ToString("0.000");
					LT_lambda.total = m_demog.MonoeciousAgeBasedStages.Lambda.ToString("0.000");
					LT_T.total = m_demog.MonoeciousAgeBasedStages.T.ToString("0.0") + " " + StringLibrary.LookupValueFromKey(m_demog.DemoAssumptions.UDACUnit.ToString());
					LT_Ro.total = m_demog.MonoeciousAgeBasedStages.R0.ToString("0.000");
				}
			}

			// Projected size is not computed in this overload, so the N20 row is N/A in every
			// column.
			LT_N20.males = LT_N20.females = LT_N20.total = naStraing;

			SurvL1 = GetSurv(0.01);
			SurvL5 = GetSurv(0.05);
			SurvL10 = GetSurv(0.10);
			SurvL25 = GetSurv(0.25);
			SurvL50 = GetSurv(0.50);

			// Life expectancy and oldest animals follow one pattern: blank the other columns, then
			// fill the given sex from the stage structure or the age structure.
			if (sex == SexCode.Female)
			{
				Ex.total = Ex.males = naStraing;
				OldestCurrent.total = OldestCurrent.males = naStraing;
				OldestRecorded.total = OldestRecorded.males = naStraing;

				if (m_demog.IsGenericStages)
				{
					// Generic stages have no life expectancy, so Ex is N/A while the oldest
					// animals are still listed.
					Ex.females = naStraing;
					OldestCurrent.females = getOldestCurrent(m_demog.StageStructure.ReturnOldestLiving(SexCode.Female));
					OldestRecorded.females = getOldestRecorded(SexCode.Female);
				} else if (m_demog.IsAgeBasedStages)
				{
					if (m_demog.FemaleAgeBasedStages.AgeBasedStages[0].Ex < 0.0000000001)
					{
						Ex.females = infStr;
					}
					else
						Ex.females = m_demog.FemaleAgeBasedStages.AgeBasedStages[0].Ex.ToString("0.0");

					OldestCurrent.females = getOldestCurrent(m_demog.StageStructure.ReturnOldestLiving(SexCode.Female));
					OldestRecorded.females = getOldestRecorded(SexCode.Female);
				}
				else
				{

					if (m_demog.FemaleModelLT.Ex[0] == 0.0)
					{
						Ex.females = infStr;
					}
					else
						Ex.females = m_demog.FemaleModelLT.Ex[0].ToString("0.0");
					OldestCurrent.females = getOldestCurrent(m_demog.AgeStructure.Females);
					OldestRecorded.females = getOldestRecorded(SexCode.Female);
				}


			}
			else if (sex == SexCode.Male)
			{
				Ex.total = Ex.females = naStraing;
				OldestCurrent.total = OldestCurrent.females = naStraing;
				OldestRecorded.total = OldestRecorded.females = naStraing;

				if (m_demog.IsGenericStages)
				{
					Ex.males = naStraing;
					OldestCurrent.males = getOldestCurrent(m_demog.StageStructure.ReturnOldestLiving(SexCode.Male));
					OldestRecorded.males = getOldestRecorded(SexCode.Male);
				}
				else if (m_demog.IsAgeBasedStages)
				{
					if (m_demog.MaleAgeBasedStages.AgeBasedStages[0].Ex < 0.0000000001)
					{
						Ex.males = infStr;
					}
					else
						Ex.males = m_demog.MaleAgeBasedStages.AgeBasedStages[0].Ex.ToString("0.0");

					OldestCurrent.males = getOldestCurrent(m_demog.StageStructure.ReturnOldestLiving(SexCode.Male));
					OldestRecorded.males = getOldestRecorded(SexCode.Male);
				}
				else
				{
					if (m_demog.MaleModelLT.Ex[0] == 0.0)
				{
					Ex.males = infStr;
				}
					else
						Ex.males = m_demog.MaleModelLT.Ex[0].ToString("0.0");
					OldestCurrent.males = getOldestCurrent(m_demog.AgeStructure.Males);
					OldestRecorded.males = getOldestRecorded(SexCode.Male);
				}
			} else if (sex == SexCode.Hermaphrodite)
			{
				Ex.males = Ex.females = naStraing;
				OldestCurrent.males = OldestCurrent.females = naStraing;
				OldestRecorded.males = OldestRecorded.females = naStraing;

				if (m_demog.IsGenericStages)
				{
					Ex.total = naStraing;
					// Null asks the stage structure for the oldest living animals of any sex.
					OldestCurrent.total = getOldestCurrent(m_demog.StageStructure.ReturnOldestLiving(null));
					OldestRecorded.total = getOldestRecordedOverall();
				}
				else if (m_demog.IsAgeBasedStages)
				{
					if (m_demog.MonoeciousAgeBasedStages.AgeBasedStages[0].Ex < 0.0000000001)
					{
						Ex.total = infStr;
					}
					else
						Ex.total = m_demog.MonoeciousAgeBasedStages.AgeBasedStages[0].Ex.ToString("0.0");

					OldestCurrent.total = getOldestCurrent(m_demog.StageStructure.ReturnOldestLiving(null));
					OldestRecorded.total = getOldestRecordedOverall();
				}

			}

			// Projection and lambda figures are filled only for Hermaphrodite data, always from
			// StochasticProjectionsStages; for Female or Male these strings keep the "" from their
			// initialisers.
			if (sex == SexCode.Hermaphrodite)
			{
				StochasticProjectionsStages sRes = m_demog.StochasticProjectionsStages;
				ProbExtinction = sRes.PExtinction.ToString("0.00") + bracketN + m_demog.DemoAssumptions.NSimulations.ToString() + bracket;
				SizeNextYear = sRes.LowerCINNextYearTotal.ToString("0") + comma + sRes.MeanNNextYearTotal.ToString("0") + comma + sRes.UpperCINNextYearTotal.ToString("0");
				ProbIncrease = sRes.ProbIncreaseNextYear.ToString("0.00");
				ProbDecrease = sRes.ProbDeclineNextYear.ToString("0.00");

				StochasticLambdaNextYear = lambda(sRes.LowerStochRNextYear).ToString("0.000") + comma + lambda(sRes.MeanStochasticRNextYear).ToString("0.000") + comma + lambda(sRes.UpperStochRNextYear).ToString("0.000");
				StochasticOverallLambda = lambda(sRes.LowerCIStochROverall).ToString("0.000") + comma + lambda(sRes.MeanStoROverall).ToString("0.000") + comma + lambda(sRes.UpperCIStochROverall).ToString("0.000");

				LifeTableLambda = m_demog.OverallStatsStages.Lambda.ToString("0.000");

				// Same geometric mean of the last three census lambdas as in the two-sex overload.
				if (m_demog.CensusData != null && m_demog.CensusData.lambda.Count >= 3)
				{

					double m = 3;
					double product_lambda = 1.0;
					for (int i = 0; i < m; i++)
					{
						product_lambda = product_lambda * m_demog.CensusData.lambda[m_demog.CensusData.lambda.Count - 1 - i];
					}
					LambdaLast3Years = Math.Pow(product_lambda, 1.0 / m).ToString("0.000");
				}
				else
					LambdaLast3Years = naStraing;
			}

			// Generic-stage mortality for the given sex; offspring mortality here averages 1 minus
			// survival over that model's own offspring stages only.
			if (m_demog.IsGenericStages)
			{
				switch (sex)
				{
					case SexCode.Female:

						MortReproStages.total = MortReproStages.males = naStraing;
						MortNonReproStages.total = MortNonReproStages.males = naStraing;
						MortOffspringStages.total = MortOffspringStages.males = naStraing;
						MortReproStages.females = m_demog.FemaleGenericStages.GetAverageMortalityForBreedingStages().ToString("0.00");
						MortNonReproStages.females = m_demog.FemaleGenericStages.GetAverageMortalityForNonBreedingStages().ToString("0.00");
						List<int> totalOstype2 = m_demog.FemaleGenericStages.ListOfOffspringTypes();
						wommenAve = 0;
						for (int n1 = 0; n1 < totalOstype2.Count; n1++)
						{
							wommenAve += 1.0 - m_demog.FemaleGenericStages.StagesList[totalOstype2[n1]].SurvivalPerProjectionInterval;
						}
						MortOffspringStages.females = (wommenAve / totalOstype2.Count).ToString("0.00");

						break;
					case SexCode.Male:

						MortReproStages.total = MortReproStages.females = naStraing;
						MortNonReproStages.total = MortNonReproStages.females = naStraing;
						MortOffspringStages.total = MortOffspringStages.females = naStraing;
						MortReproStages.males = m_demog.MaleGenericStages.GetAverageMortalityForBreedingStages().ToString("0.00");
						MortNonReproStages.males = m_demog.MaleGenericStages.GetAverageMortalityForNonBreedingStages().ToString("0.00");
						List<int> totalOstype = m_demog.MaleGenericStages.ListOfOffspringTypes();
						menAve = 0;
						for (int n1 = 0; n1 < totalOstype.Count; n1++)
						{
							menAve += 1.0 - m_demog.MaleGenericStages.StagesList[totalOstype[n1]].SurvivalPerProjectionInterval;
						}
						MortOffspringStages.males = (menAve / totalOstype.Count).ToString("0.00");

						break;
					case SexCode.Hermaphrodite:
						MortReproStages.males = MortReproStages.females = naStraing;
						MortNonReproStages.males = MortNonReproStages.females = naStraing;
						MortOffspringStages.males = MortOffspringStages.females = naStraing;

						MortReproStages.total = m_demog.MonoeciousGenericStages.GetAverageMortalityForBreedingStages().ToString("0.00");
						MortNonReproStages.total = m_demog.MonoeciousGenericStages.GetAverageMortalityForNonBreedingStages().ToString("0.00");

						List<int> totalOstype3 = m_demog.MonoeciousGenericStages.ListOfOffspringTypes();
						double temp2 = 0;
						for (int n1 = 0; n1 < totalOstype3.Count; n1++)
						{
							temp2 += 1.0 - m_demog.MonoeciousGenericStages.StagesList[totalOstype3[n1]].SurvivalPerProjectionInterval;
						}
						MortOffspringStages.total = (temp2 / totalOstype3.Count).ToString("0.00");

						break;
				}
			}
			else
			{
				// SPARKS data show only the pooled 30-day figure; monoecious data show the total;
				// otherwise the total is N/A and the column of whichever sex table exists is
				// filled.
				if (m_demog.MovesSource == DemoEnums.MoveSource.Sparks)
				{
					Mort30Day.males = naStraing;
					Mort30Day.females = naStraing;
					if (m_demog.Total30DayMort.mortality == -1)
						Mort30Day.total = naStraing;
					else
						Mort30Day.total = m_demog.Total30DayMort.mortality.ToString("0.00") + nEquals + m_demog.Total30DayMort.samplesize.ToString("0") + bracket;
				}
				else if (m_demog.IsMonoeciousDemography)
				{
					Mort30Day.males = naStraing;
					Mort30Day.females = naStraing;
					Mort30Day.total = m_demog.Total30DayMort.mortality.ToString("0.00") + nEquals + m_demog.Total30DayMort.samplesize.ToString("0") + bracket;
				}
				else
				{
					Mort30Day.total = naStraing;
					if (m_demog.IsMaleLifeTable)
					{
						Mort30Day.females = naStraing;
						Mort30Day.males = m_demog.Male30DayMort.mortality.ToString("0.00") + nEquals + m_demog.Male30DayMort.samplesize.ToString("0") + bracket;
					}

					if (m_demog.IsFemaleLifeTable)
					{
						Mort30Day.males = naStraing;
						Mort30Day.females = m_demog.Female30DayMort.mortality.ToString("0.00") + nEquals + m_demog.Female30DayMort.samplesize.ToString("0") + bracket;
					}
				}

				// First-class mortality for the given sex: age-based stages give both Qx and
				// per-interval mortality, life tables only Qx with the per-interval row N/A.
				if (sex == SexCode.Male)
				{
					Mort0AgeClass.total = Mort0AgeClass.females = naStraing;
					Mort0StagePerInterval.total = Mort0StagePerInterval.females = naStraing;

					if (m_demog.IsAgeBasedStages)
					{
						Mort0AgeClass.males = m_demog.MaleAgeBasedStages.AgeBasedStages[0].Qx.ToString("0.00") + nEquals + m_demog.MaleAgeBasedStages.AgeBasedStages[0].RiskMortality.ToString("0") + bracket;
						Mort0StagePerInterval.males = (1.0 - m_demog.MaleAgeBasedStages.AgeBasedStages[0].SurvivalPerProjectionInterval).ToString("0.00") + nEquals + m_demog.MaleAgeBasedStages.AgeBasedStages[0].RiskMortality.ToString("0") + bracket;
					}
					else
					{
						Mort0AgeClass.males = m_demog.MaleModelLT.Qx[0].ToString("0.00") + nEquals + m_demog.MaleModelLT.RiskMortality[0].ToString("0") + bracket;
						Mort0StagePerInterval.males = naStraing;
					}
				}
				else if (sex == SexCode.Female)
				{
					Mort0AgeClass.total = Mort0AgeClass.males = naStraing;
					Mort0StagePerInterval.total = Mort0StagePerInterval.males = naStraing;

					if (m_demog.IsAgeBasedStages)
					{
						Mort0AgeClass.females = m_demog.FemaleAgeBasedStages.AgeBasedStages[0].Qx.ToString("0.00") + nEquals + m_demog.FemaleAgeBasedStages.AgeBasedStages[0].RiskMortality.ToString("0") + bracket;
						Mort0StagePerInterval.females = (1.0 - m_demog.FemaleAgeBasedStages.AgeBasedStages[0].SurvivalPerProjectionInterval).ToString("0.00") + nEquals + m_demog.FemaleAgeBasedStages.AgeBasedStages[0].RiskMortality.ToString("0") + bracket;
					}
					else
					{
						Mort0AgeClass.females = m_demog.FemaleModelLT.Qx[0].ToString("0.00") + nEquals + m_demog.FemaleModelLT.RiskMortality[0].ToString("0") + bracket;
						Mort0StagePerInterval.females = naStraing;
					}
				}
				else if (sex == SexCode.Hermaphrodite)
				{
					// For Hermaphrodite only age-based stages fill these two rows.
					if (m_demog.IsAgeBasedStages)
					{
						Mort0AgeClass.males = Mort0AgeClass.females = naStraing;
						Mort0StagePerInterval.males = Mort0StagePerInterval.females = naStraing;
						Mort0AgeClass.total = m_demog.MonoeciousAgeBasedStages.AgeBasedStages[0].Qx.ToString("0.00") + nEquals + m_demog.MonoeciousAgeBasedStages.AgeBasedStages[0].RiskMortality.ToString("0") + bracket;
						Mort0StagePerInterval.total = (1.0 - m_demog.MonoeciousAgeBasedStages.AgeBasedStages[0].SurvivalPerProjectionInterval).ToString("0.00") + nEquals + m_demog.MonoeciousAgeBasedStages.AgeBasedStages[0].RiskMortality.ToString("0") + bracket;
					}
				}
			

			// Breeding-class mortality needs births to known-age parents, the same test under
			// which the reproduction block set from_* and to_*; being inside the non-generic
			// branch, those indices are set for the given sex wherever they are read here.
			if (m_demog.FrequencyDataTable != null && m_demog.FrequencyDataTable.NBirthstoKnownAgeParents > 0)
			{
				if (sex == SexCode.Female)
				{
					MortPreRepro.total = MortPreRepro.males = naStraing;

					if (m_demog.IsAgeBasedStages)
					{
						// A female breeding from class 0 has no pre-reproductive range, so the
						// entry is N/A; otherwise classes 0 to from_f - 1 are averaged and shown
						// with their risk count.
						if (from_f == 0)
							MortPreRepro.females = naStraing;
						else
						{
							wommenAve = m_demog.FemaleAgeBasedStages.GetAverageMortality(0, from_f - 1);
							riskWommen = m_demog.FemaleAgeBasedStages.GetAverageRisk(0, from_f - 1, "Qx");
							MortPreRepro.females = wommenAve.ToString("0.00") + nEquals + riskWommen.ToString("0") + bracket;
						}
					}
					else
					{
						if (from_f == 0)
						{
							MortPreRepro.females = naStraing;
						}
						else
						{
							wommenAve = m_demog.FemaleModelLT.GetAverageMortality(0, from_f - 1);
							riskWommen = m_demog.FemaleModelLT.GetAverageRisk('m', 0, from_f - 1);
							MortPreRepro.females = wommenAve.ToString("0.00") + nEquals + riskWommen.ToString("0") + bracket;
						}
					}
					MortRepro.total = MortRepro.males = naStraing;
					if (m_demog.IsAgeBasedStages)
					{
						wommenAve = m_demog.FemaleAgeBasedStages.GetAverageMortality(from_f, to_f);
						riskWommen = m_demog.FemaleAgeBasedStages.GetAverageRisk(from_f, to_f, "Qx");
						MortRepro.females = wommenAve.ToString("0.00") + nEquals + riskWommen.ToString("0") + bracket;
					}
					else
					{
						wommenAve = m_demog.FemaleModelLT.GetAverageMortality(from_f, to_f);
						riskWommen = m_demog.FemaleModelLT.GetAverageRisk('m', from_f, to_f);
						MortRepro.females = wommenAve.ToString("0.00") + nEquals + riskWommen.ToString("0") + bracket;
					}
				}
				else if (sex == SexCode.Male) // Men
				{
					MortPreRepro.total = MortPreRepro.females = naStraing;
					if (m_demog.IsAgeBasedStages)
					{
						if (from_m == 0)
							MortPreRepro.males = naStraing;
						else
						{
							menAve = m_demog.MaleAgeBasedStages.GetAverageMortality(0, from_m - 1);
							riskMen = m_demog.MaleAgeBasedStages.GetAverageRisk(0, from_m - 1, "Qx");
							MortPreRepro.males = menAve.ToString("0.00") + nEquals + riskMen.ToString("0") + bracket;
						}
					}
					else
					{
						if (from_m == 0)
						{
							MortPreRepro.males = naStraing;

						}
						else
						{
							menAve = m_demog.MaleModelLT.GetAverageMortality(0, from_m - 1);
							riskMen = m_demog.MaleModelLT.GetAverageRisk('m', 0, from_m - 1);
							MortPreRepro.males = menAve.ToString("0.00") + nEquals + riskMen.ToString("0") + bracket;
						}
					}
					MortRepro.total = MortRepro.females = naStraing;
					if (m_demog.IsAgeBasedStages)
					{
						menAve = m_demog.MaleAgeBasedStages.GetAverageMortality(from_m, to_m);
						riskMen = m_demog.MaleAgeBasedStages.GetAverageRisk(from_m, to_m, "Qx");
						MortRepro.males = menAve.ToString("0.00") + nEquals + riskMen.ToString("0") + bracket;
					}
					else
					{
						menAve = m_demog.MaleModelLT.GetAverageMortality(from_m, to_m);
						riskMen = m_demog.MaleModelLT.GetAverageRisk('m', from_m, to_m);
						MortRepro.males = menAve.ToString("0.00") + nEquals + riskMen.ToString("0") + bracket;
					}
				}
				else if (sex == SexCode.Hermaphrodite)
				{
					if (m_demog.IsAgeBasedStages)
					{
						MortPreRepro.males = MortPreRepro.females = naStraing;
						if (from_t == 0)
							MortPreRepro.total = naStraing;
						else
						{
							menAve = m_demog.MonoeciousAgeBasedStages.GetAverageMortality(0, from_t - 1);
							riskMen = m_demog.MonoeciousAgeBasedStages.GetAverageRisk(0, from_t - 1, "Qx");
							MortPreRepro.total = menAve.ToString("0.00") + nEquals + riskMen.ToString("0") + bracket;
						}
					}

					if (m_demog.IsAgeBasedStages)
					{
						MortRepro.males = MortRepro.females = naStraing;
						menAve = m_demog.MonoeciousAgeBasedStages.GetAverageMortality(from_t, to_t);
						riskMen = m_demog.MonoeciousAgeBasedStages.GetAverageRisk(from_t, to_t, "Qx");
						MortRepro.total = menAve.ToString("0.00") + nEquals + riskMen.ToString("0") + bracket;
					}
				}
				if (sex == SexCode.Female)
				{
					MortPostrepro.total = MortPostrepro.males = naStraing;

					if (m_demog.IsAgeBasedStages)
					{
						// A female breeding up to her last stage has no post-reproductive stages,
						// so the entry is N/A.
						if (to_f == m_demog.FemaleAgeBasedStages.AgeBasedStages.Count - 1)
							MortPostrepro.females = naStraing;
						else
						{
							wommenAve = m_demog.FemaleAgeBasedStages.GetAverageMortality(to_f + 1, m_demog.FemaleAgeBasedStages.AgeBasedStages.Count - 1);
							riskWommen = m_demog.FemaleAgeBasedStages.GetAverageRisk(to_f + 1, m_demog.FemaleAgeBasedStages.AgeBasedStages.Count - 1, "Qx");
							MortPostrepro.females = wommenAve.ToString("0.00") + nEquals + riskWommen.ToString("0") + bracket;
						}
					}
					else
					{
						// Life tables run from the class after the last breeding class to the
						// fixed bound 1000.
						wommenAve = m_demog.FemaleModelLT.GetAverageMortality(to_f + 1, 1000);
						riskWommen = m_demog.FemaleModelLT.GetAverageRisk('m', to_f + 1, 1000);
						MortPostrepro.females = wommenAve.ToString("0.00") + nEquals + riskWommen.ToString("0") + bracket;
					}
				}
				else if (sex == SexCode.Male) // Men
				{
					MortPostrepro.total = MortPostrepro.females = naStraing;

					if (m_demog.IsAgeBasedStages)
					{
						if (to_m == m_demog.MaleAgeBasedStages.AgeBasedStages.Count - 1)
							MortPostrepro.males = naStraing;
						else
						{
							menAve = m_demog.MaleAgeBasedStages.GetAverageMortality(to_m + 1, m_demog.MaleAgeBasedStages.AgeBasedStages.Count - 1);
							riskMen = m_demog.MaleAgeBasedStages.GetAverageRisk(to_m + 1, m_demog.MaleAgeBasedStages.AgeBasedStages.Count - 1, "Qx");
							MortPostrepro.males = menAve.ToString("0.00") + nEquals + riskMen.ToString("0") + bracket;
						}
					}
					else
					{
						menAve = m_demog.MaleModelLT.GetAverageMortality(to_m + 1, 1000);
						riskMen = m_demog.MaleModelLT.GetAverageRisk('m', to_m + 1, 1000);
						MortPostrepro.males = menAve.ToString("0.00") + nEquals + riskMen.ToString("0") + bracket;
					}
				}
				else if (sex == SexCode.Hermaphrodite)
				{
					if (m_demog.IsAgeBasedStages)
					{
						MortPostrepro.males = MortPostrepro.females = naStraing;

						if (to_t == m_demog.MonoeciousAgeBasedStages.AgeBasedStages.Count - 1)
							MortPostrepro.total = naStraing;
						else
						{
							menAve = m_demog.MonoeciousAgeBasedStages.GetAverageMortality(to_t + 1, m_demog.MonoeciousAgeBasedStages.AgeBasedStages.Count - 1);
							riskMen = m_demog.MonoeciousAgeBasedStages.GetAverageRisk(to_t + 1, m_demog.MonoeciousAgeBasedStages.AgeBasedStages.Count - 1, "Qx");
							MortPostrepro.total = menAve.ToString("0.00") + nEquals + riskMen.ToString("0") + bracket;
						}
					}
				}
			}
			}

			if (m_demog.IsGenericStages || m_demog.IsAgeBasedStages)
				AgeStruStatus = GetStageStructureStatus();
			else
				AgeStruStatus = GetAgeStruStatus();

			// Same sex ratio string as the two-sex overload; for monoecious data males and females
			// read 0 and the unknown count equals the total.
			SexRatio = NTotal.males + "." + NTotal.females + "." + NTotal.unknown + " = " + NTotal.total;
		}

		// Documentation for __GetSurv__ Method: ///Demog:DemogElements:DemogOverview:GetSurv
		private Survival GetSurv(double lx)
		{
			string infStr = "∞";
			string dblStr = "0.0"; //: Demog:DemogElements:DemogOverview:GetSurv:dblStr
			string naString = "N/A";
			string ultimateAge = StringLibrary.LookupValueFromKey("final stage");


			Survival temp;
			temp = new Survival();
			double dblTempM = 0;
			double dblTempW = 0;

			// Generic stages return a fresh Survival whose three strings are all null.
			if (m_demog.IsGenericStages) return temp;

			if (m_demog.IsMaleLifeTable)
			{
				if (m_demog.IsAgeBasedStages)
				{
					dblTempM = m_demog.MaleAgeBasedStages.GetAgeForLx(lx, m_demog.DemoAssumptions.UDACUnit);
				} else
					dblTempM = m_demog.MaleModelLT.GetAgeForLx(lx, m_demog.DemoAssumptions.UDACUnit);
				if (dblTempM == -1)
				{
					if (m_demog.IsAgeBasedStages)
					{
						temp.males = ultimateAge; 
					} else
					temp.males = infStr;
				}
				else
				{
					temp.males = dblTempM.ToString(dblStr);
				}
			}
			else
			{
				temp.males = naString;
			}

			if (m_demog.IsFemaleLifeTable)
			{
				if (m_demog.IsAgeBasedStages)
				{
					dblTempW = m_demog.FemaleAgeBasedStages.GetAgeForLx(lx, m_demog.DemoAssumptions.UDACUnit);
				}
				else
					dblTempW = m_demog.FemaleModelLT.GetAgeForLx(lx, m_demog.DemoAssumptions.UDACUnit);
				if (dblTempW == -1)
				{
					if (m_demog.IsAgeBasedStages)
					{
						temp.females = ultimateAge; 
					} else
					temp.females = infStr;
				}
				else
				{
					temp.females = dblTempW.ToString(dblStr);
				}
			}
			else
			{
				temp.females = naString;
			}
			// With both sexes present, ∞ is checked before the final-stage label, and only when
			// both sexes have numbers is their mean taken: 4.0 and 6.0 give "5.0".
			if (m_demog.IsFemaleLifeTable && m_demog.IsMaleLifeTable)
			{
				if (temp.males == infStr || temp.females == infStr)
				{
					temp.total = infStr;
				}
				else if (temp.males == ultimateAge || temp.females == ultimateAge)
				{
					temp.total = ultimateAge;
				}
				else
				{
					temp.total = ((dblTempW + dblTempM) * 0.5).ToString(dblStr);
				}
				
			}
			else if (m_demog.IsMonoeciousLifeTable)
			{
				// The monoecious case is reached only when the two sex tables are not both
				// present; it reads the monoecious stage list, and -1 becomes the final-stage
				// label.
				dblTempW = m_demog.MonoeciousAgeBasedStages.GetAgeForLx(lx, m_demog.DemoAssumptions.UDACUnit);
				if (dblTempW == -1)
				{
					temp.total = ultimateAge;
				}
				else
				{
					temp.total = dblTempW.ToString(dblStr);
				}


			}
			else
			{
				temp.total = naString;
			}
			return temp;
		}
		// Documentation for __getOldestCurrent__ Method: ///Demog:DemogElements:DemogOverview:GetOldestCurrent
		private string getOldestCurrent(List<Individual> list)
		{
			string temp = "";
			List<Individual> top5 = new List<Individual>();
			if (m_demog.IsAgeBasedStages || m_demog.IsGenericStages)
			{
				top5 = list;
			}
			else
			{
				top5 = m_demog.AgeStructure.GetListOldest(list);
			}

			if (top5.Count == 0)
			{
				temp = "None";
			}
			else if (top5.Count == 1)
			{
				double d = (((double)top5[0].AgeDays) / m_demog.DemoAssumptions.GetUDACDurationUnitsDays());
				temp = d.ToString("0.0") + " (ID:" + top5[0].ID + ")";
			}
			else
			{
				double d = ((double)top5[0].AgeDays) / m_demog.DemoAssumptions.GetUDACDurationUnitsDays();
				temp = d.ToString("0.0") + "   (n=" + top5.Count.ToString() + ")";
			}
			return temp;
		}
		// Documentation for __getOldestRecorded__ Method: //
		private string getOldestRecorded(SexCode sex)
		{
			string temp;
			if (m_demog.IsGenericStages)
			{
				int bigV = -1;
				List<Individual> found;
				foreach (Individual i in m_pop.IndividualListDemSelected)
				{
					if (i.Sex == sex && i.AgeDays > bigV)
						bigV = i.AgeDays;
				}
				found = new List<Individual>();
				foreach (Individual i in m_pop.IndividualListDemSelected)
				{
					if (i.Sex == sex && i.AgeDays == bigV)
						found.Add(i);
				}
				temp = (((double)found[0].AgeDays) / PMxDates.ConvertUnitToDays(m_demog.DemoAssumptions.UDACUnit)).ToString("0.0");
				temp = temp + " (ID:" + found[0].ID;
				if (found.Count > 1) temp += "...";
				temp += ")";
				return temp;
			}
			else
			{
				// Life-table data return an empty string when the frequency table, or that sex's
				// table, is missing.
				if (m_demog.FrequencyDataTable == null) return "";
				if (sex == SexCode.Female && m_demog.FrequencyDataTable.FemaleFrequencyTable == null) return "";
				if (sex == SexCode.Male && m_demog.FrequencyDataTable.MaleFrequencyTable == null) return "";
				if (sex == SexCode.Hermaphrodite && m_demog.FrequencyDataTable.MonoeciousFrequencyTable == null) return "";

				FrequencyType oldest;

				// The last event of the sex's frequency table supplies the age; any sex other than
				// female or male uses the overall LastEvent.
				if (sex == SexCode.Female)
				{
					oldest = m_demog.FrequencyDataTable.LastFemaleEvent;
				}
				else if (sex == SexCode.Male)
				{
					oldest = m_demog.FrequencyDataTable.LastMaleEvent;
				}
				else
				{
					oldest = m_demog.FrequencyDataTable.LastEvent;
				}
				// Age is converted from days to the display unit; the first animal at risk gives
				// the ID, with "..." when more than one is listed.
				temp = (((double)oldest.Age) / PMxDates.ConvertUnitToDays(m_demog.DemoAssumptions.UDACUnit)).ToString("0.0");
				if (oldest.WhoRisk.Count > 0)
				{
					temp = temp + " (ID:" + oldest.WhoRisk[0].id.ID;
					if (oldest.WhoRisk.Count > 1) temp += "...";
					temp += ")";
				}

			}
			
			return temp;
		}
		// Documentation for __getOldestRecorded__ Method: //
		private string getOldestRecordedOverall()
		{
			if (m_demog.IsGenericStages)
			{
				int bigV = -1;
				List<Individual> found;
				string temp;
				foreach (Individual i in m_pop.IndividualListDemSelected)
				{
					if (i.AgeDays > bigV)
						bigV = i.AgeDays;
				}
				found = new List<Individual>();
				foreach (Individual i in m_pop.IndividualListDemSelected)
				{
					if (i.AgeDays == bigV)
						found.Add(i);
				}
				temp = (((double)found[0].AgeDays) / PMxDates.ConvertUnitToDays(m_demog.DemoAssumptions.UDACUnit)).ToString("0.0");
				temp = temp + " (ID:" + found[0].ID;
				if (found.Count > 1) temp += "...";
				temp += ")";
				return temp;
			}
			else
			{
				if (m_demog.FrequencyDataTable == null) return "";
				if (!m_demog.IsMonoeciousLifeTable)
				{
					if (m_demog.FrequencyDataTable.LastMaleEvent.Age >= m_demog.FrequencyDataTable.LastFemaleEvent.Age) return OldestRecorded.males;
					else return OldestRecorded.females;
				}
				else
				{
					FrequencyType oldest;

					oldest = m_demog.FrequencyDataTable.LastEvent;
					string temp;

					temp = (((double)oldest.Age) / PMxDates.ConvertUnitToDays(m_demog.DemoAssumptions.UDACUnit)).ToString("0.0");
					if (oldest.WhoRisk.Count > 0)
					{
						temp = temp + " (ID:" + oldest.WhoRisk[0].id.ID;
						if (oldest.WhoRisk.Count > 1) temp += "...";
						temp += ")";
					}

					OldestRecorded.total = temp;
					return OldestRecorded.total;
				}
			}
		}
		/// <summary>
		/// Method <c>GetAgeStruStatus</c> Calculates the age structure status
		/// </summary>
		public string GetAgeStruStatus()
		{
			if (!m_demog.HasStochasticRun) return "N/A";


			double dblLambda = m_demog.OverallStats.Scaled_lambda;
			double dblMainLambda = lambda(m_demog.ProjectionsSummary.MeanStochasticRNextYear);
			double dblMaxResult = 0.0;
			string temp = "";
			if (dblLambda <= 0 || dblMainLambda <= 0) return "N/A";

			// dblMaxResult is the larger lambda over the smaller, so it is at least 1: 1.10
			// against 1.00 gives 1.10 either way round.
			if (dblLambda > dblMainLambda)
			{
				dblMaxResult = dblLambda / dblMainLambda;
			}
			else
			{
				dblMaxResult = dblMainLambda / dblLambda;
			}
			// The tests run in order and the first match wins: a moderate, then a significant,
			// chance of moving against the predicted direction, then the moderate and severe bands
			// of the lambda ratio. A lambda of exactly 1 passes both the <= 1 and >= 1 tests, so
			// the increase checks are seen first. Lambda 0.95 with a chance of increase above the
			// moderate threshold but not above the severe one gives the moderate-increase message.
			if (dblLambda <= 1 && m_demog.ProjectionsSummary.ProbIncreaseNextYear > m_demog.AgeStructure.AgeStruEffectProbModerate && m_demog.ProjectionsSummary.ProbIncreaseNextYear <= m_demog.AgeStructure.AgeStruEffectPropSevere)
			{
				temp = StringLibrary.LookupValueFromKey("Moderate chance that the population will increase instead of decrease as predicted");
				m_demog.AgeStructure.AgeStruEffectOnLambda = AgeStructureType.AgeStruEffect.Moderate;
			}
			else if (dblLambda >= 1 && m_demog.ProjectionsSummary.ProbDeclineNextYear > m_demog.AgeStructure.AgeStruEffectProbModerate && m_demog.ProjectionsSummary.ProbDeclineNextYear <= m_demog.AgeStructure.AgeStruEffectPropSevere)
			{
				temp = StringLibrary.LookupValueFromKey("Moderate chance that the population will decrease instead of increase as predicted");
				m_demog.AgeStructure.AgeStruEffectOnLambda = AgeStructureType.AgeStruEffect.Moderate;
			}
			else if (dblLambda <= 1 && m_demog.ProjectionsSummary.ProbIncreaseNextYear > m_demog.AgeStructure.AgeStruEffectPropSevere)
			{
				temp = StringLibrary.LookupValueFromKey("Significant chance that the population will increase instead of decrease as predicted");
				m_demog.AgeStructure.AgeStruEffectOnLambda = AgeStructureType.AgeStruEffect.Significant;
			}
			else if (dblLambda >= 1 && m_demog.ProjectionsSummary.ProbDeclineNextYear > m_demog.AgeStructure.AgeStruEffectPropSevere)
			{
				temp = StringLibrary.LookupValueFromKey("Significant chance that the population will decrease instead of increase as predicted");
				m_demog.AgeStructure.AgeStruEffectOnLambda = AgeStructureType.AgeStruEffect.Significant;
			}
			else if (dblMaxResult >= m_demog.AgeStructure.AgeStruEffectLambdaModerate && dblMaxResult <= m_demog.AgeStructure.AgeStruEffectLambdaSevere)
			{
				if (dblMainLambda > dblLambda)
				{
					temp = StringLibrary.LookupValueFromKey("Actual growth rate is moderately more than predicted");
				}
				else
				{
					temp = StringLibrary.LookupValueFromKey("Actual growth rate is moderately less than predicted");
				}
				m_demog.AgeStructure.AgeStruEffectOnLambda = AgeStructureType.AgeStruEffect.Moderate;
			}
			else if (dblMaxResult > m_demog.AgeStructure.AgeStruEffectLambdaSevere)
			{
				if (dblMainLambda > dblLambda)
				{
					temp = StringLibrary.LookupValueFromKey("Actual growth rate is significantly more than predicted");
				}
				else
				{
					temp = StringLibrary.LookupValueFromKey("Actual growth rate is significantly less than predicted");
				}
				m_demog.AgeStructure.AgeStruEffectOnLambda = AgeStructureType.AgeStruEffect.Moderate;
			}
			else
			{
				// Anything below the moderate ratio band is reported as "OK" with a Minor effect.
				temp = "OK";
				m_demog.AgeStructure.AgeStruEffectOnLambda = AgeStructureType.AgeStruEffect.Minor;
			}
			// The text is stored in the age structure as well as returned, so calling this method
			// changes the demography.
			m_demog.AgeStructure.AgeStruEffectText = temp;
			return temp;
		}
		/// <summary>
		/// Method <c>GetStageStructureStatus</c> Calculates the stage structure status
		/// </summary>
		public string GetStageStructureStatus()
		{

			if (!m_demog.HasStochasticRun) return "N/A";

			double dblMainLambda = m_demog.OverallStatsStages.Lambda;
			double dblLambda = lambda(m_demog.ProjectionsSummary.MeanStochasticRNextYear);

			if (dblMainLambda <= 0 || dblLambda <= 0) return "N/A";

			return m_demog.StageStructure.StageStructureEffectText(m_demog.OverallStatsStages.Lambda, m_demog.ProjectionsSummary);
		}

		// Documentation for __lambda__ Method: //Demog:DemogElements:DemogOverview:lambda
		private double lambda(double r)
		{
			// Converts an instantaneous rate r to a finite rate: r = 0 gives 1, r = 0.05 about
			// 1.051, r = -0.1 about 0.905.
			return Math.Exp(r);
		}
		/// <summary>
		/// True when an animal is past the last breeding stage or class. Generic stages have no
		/// such order and always give false.
		/// </summary>
		public bool IsPostRepro(Individual i)
		{
			if (m_demog.IsGenericStages) return false;
			if (m_demog.IsAgeBasedStages)
			{
				// Monoecious stage data test only the monoecious last reproductive stage, whatever
				// the animal's sex.
				if (m_demog.IsMonoeciousDemography)
				{
					if (i.StageIndex > m_demog.MonoeciousAgeBasedStages.GetLastReproductiveStage())
					{
						return true;
					}
					return false;
				}
				// A male or female past its own sex's last stage is post-reproductive. An animal
				// that fails that test, or has another sex, is then tested against the later of
				// the two last stages: with male 8 and female 10, an unknown-sex animal at stage 9
				// is not post-reproductive, at 11 it is.
				if (i.Sex == SexCode.Male && i.StageIndex > m_demog.MaleAgeBasedStages.GetLastReproductiveStage())
				{
					return true;
				}
				else if (i.Sex == SexCode.Female && i.StageIndex > m_demog.FemaleAgeBasedStages.GetLastReproductiveStage())
				{
					return true;
				}

				if (i.StageIndex > Math.Max(m_demog.MaleAgeBasedStages.GetLastReproductiveStage(), m_demog.FemaleAgeBasedStages.GetLastReproductiveStage()))
				{
					return true;
				}

				return false;
			}
			// Life tables count males only when a male table exists, compare females with the
			// female table's last breeding class, and compare other sexes with the later of both
			// tables' last breeding classes.
			if (i.Sex == SexCode.Male)
			{
				if (m_demog.IsMaleLifeTable && i.AgeClass > m_demog.MaleModelLT.BreedingAges.to)
				{
					return true;
				}
			}
			else if (i.Sex == SexCode.Female)
			{
				if (i.AgeClass > m_demog.FemaleModelLT.BreedingAges.to)
				{
					return true;
				}
			}
			else
			{
				if (i.AgeClass > Math.Max(m_demog.FemaleModelLT.BreedingAges.to, m_demog.MaleModelLT.BreedingAges.to))
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Mirror of IsPostRepro for the start of the breeding range: below the first breeding
		/// stage or class, with the earlier of the two sexes' starts used for the fallback test and
		/// for other sexes.
		/// </summary>
		public bool IsPreRepro(Individual i)
		{
			if (m_demog.IsGenericStages) return false;
			if (m_demog.IsAgeBasedStages)
			{
				if (m_demog.IsMonoeciousDemography)
				{
					if (i.StageIndex < m_demog.MonoeciousAgeBasedStages.GetFirstReproductiveStage())
					{
						return true;
					}
					return false;
				}
				if (i.Sex == SexCode.Male && i.StageIndex < m_demog.MaleAgeBasedStages.GetFirstReproductiveStage())
				{
					return true;
				} else if (i.Sex == SexCode.Female && i.StageIndex < m_demog.FemaleAgeBasedStages.GetFirstReproductiveStage())
				{
					return true;
				}

				if (i.StageIndex < Math.Min(m_demog.MaleAgeBasedStages.GetFirstReproductiveStage(), m_demog.FemaleAgeBasedStages.GetFirstReproductiveStage()))
				{ 
					return true;
				}

				return false;
			}
			bool result = false;
			if (i.Sex == SexCode.Male)
			{
				if (m_demog.IsMaleLifeTable && i.AgeClass < m_demog.MaleModelLT.BreedingAges.from)
				{
					result = true;
				}
			}
			else if (i.Sex == SexCode.Female)
			{
				if (i.AgeClass < m_demog.FemaleModelLT.BreedingAges.from)
				{
					result = true;
				}
			}
			else
			{
				if (i.AgeClass < Math.Min(m_demog.FemaleModelLT.BreedingAges.from, m_demog.MaleModelLT.BreedingAges.from))
				{
					result = true;
				}
			}
			return result;
		}
		/// <summary>
		/// True when an animal's stage or age class lies in a breeding range, inclusive at both
		/// ends. Generic stages ask the sex's model whether the current stage is reproductive;
		/// animals of other sexes are never breeding age there unless the data are monoecious.
		/// </summary>
		public bool IsBreedingAge(Individual i)
		{

			if (m_demog.IsGenericStages)
			{
				if (m_demog.IsMonoeciousDemography)
				{
					if (m_demog.MonoeciousGenericStages.StageIsReproductive(i.StageIndex))
					{
						return true;
					}
					return false;
				}
				if (i.Sex == SexCode.Male && m_demog.MaleGenericStages.StageIsReproductive(i.StageIndex))
				{
					return true;
				}
				else if(i.Sex == SexCode.Female && m_demog.FemaleGenericStages.StageIsReproductive(i.StageIndex))
				{
					return true;
				}
				return false;
			}

			if (m_demog.IsAgeBasedStages)
			{
				if (m_demog.IsMonoeciousDemography)
				{
					if (i.StageIndex >= m_demog.MonoeciousAgeBasedStages.GetFirstReproductiveStage() && i.StageIndex <= m_demog.MonoeciousAgeBasedStages.GetLastReproductiveStage())
					{
						return true;
					}
					return false;
				}
				// Age-based stages first test the animal's own sex range, then the combined range
				// from the earliest start to the latest end of both sexes. The combined test also
				// applies to a male or female that failed its own test: with male 3 to 6 and
				// female 2 to 8, a male at stage 7 is breeding age here while IsPostRepro also
				// counts him as past his last stage.
				if (i.Sex == SexCode.Male && i.StageIndex >= m_demog.MaleAgeBasedStages.GetFirstReproductiveStage() && i.StageIndex <= m_demog.MaleAgeBasedStages.GetLastReproductiveStage())
				{
					return true;
				}
				else if (i.Sex == SexCode.Female && i.StageIndex >= m_demog.FemaleAgeBasedStages.GetFirstReproductiveStage() && i.StageIndex <= m_demog.FemaleAgeBasedStages.GetLastReproductiveStage())
				{
					return true;
				}
				int from_t = Math.Min(m_demog.MaleAgeBasedStages.GetFirstReproductiveStage(), m_demog.FemaleAgeBasedStages.GetFirstReproductiveStage());
				int to_t = Math.Max(m_demog.MaleAgeBasedStages.GetLastReproductiveStage(), m_demog.FemaleAgeBasedStages.GetLastReproductiveStage());

				if (i.StageIndex >= from_t && i.StageIndex <= to_t)
				{
					return true;
				}
				return false;
			}

			// Life tables test the animal's own table range, with males only when a male table
			// exists; other sexes use the combined range of both tables.
			if (i.Sex == SexCode.Male)
			{
				if (m_demog.IsMaleLifeTable && i.AgeClass >= m_demog.MaleModelLT.BreedingAges.from && i.AgeClass <= m_demog.MaleModelLT.BreedingAges.to)
				{
					return true;
				}
			}
			else if (i.Sex == SexCode.Female)
			{
				if (i.AgeClass >= m_demog.FemaleModelLT.BreedingAges.from && i.AgeClass <= m_demog.FemaleModelLT.BreedingAges.to)
				{
					return true;
				}
			}
			else
			{
				int from_t = Math.Min(m_demog.FemaleModelLT.BreedingAges.from, m_demog.MaleModelLT.BreedingAges.from);
				int to_t = Math.Max(m_demog.FemaleModelLT.BreedingAges.to, m_demog.MaleModelLT.BreedingAges.to);

				if (i.AgeClass >= from_t && i.AgeClass <= to_t)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Proven means the animal has at least one recorded offspring; age and reproductive status
		/// play no part.
		/// </summary>
		public bool IsProvenBreeder(Individual i)
		{
			bool result = false;

			if (i.NumberOffspring > 0)
			{
				result = true;
			}
			return result;
		}
		/// <summary>
		/// Both conditions must hold, so this count never exceeds the breeding-age or
		/// proven-breeder count of the same bucket.
		/// </summary>
		public bool IsProvenAndBAge(Individual i)
		{
			bool result = false;
			if (IsBreedingAge(i) && IsProvenBreeder(i))
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Method <c>GetAgeClassReproType</c> Called from Individual.cs
		/// </summary>
		public DemoEnums.AgeClassReproType GetAgeClassReproType(Individual i)
		{
			if (m_demog.IsGenericStages)
			{
				if (IsBreedingAge(i))
				{
					return DemoEnums.AgeClassReproType.Breeding_Age;
				}
				return DemoEnums.AgeClassReproType.Undetermined;
			}

			if ((!m_demog.IsAgeBasedStages && i.AgeClass == -1) || (m_demog.IsAgeBasedStages && i.StageIndex == -1)) return DemoEnums.AgeClassReproType.Undetermined;
			if (IsPreRepro(i))
			{
				return DemoEnums.AgeClassReproType.Pre_Reproductive;
			}
			else if (IsBreedingAge(i))
			{
				return DemoEnums.AgeClassReproType.Breeding_Age;
			}
			else if (IsPostRepro(i))
			{
				return DemoEnums.AgeClassReproType.Post_Reproductive;
			}
			return DemoEnums.AgeClassReproType.Undetermined;
		}
		// Documentation for __Counts__ Method: ///Demog:DemogElements:DemogOverview:Counts
		public struct Counts
		{
			/// <summary>
			/// Counts keeps one string per sex bucket plus the total; every entry is already
			/// formatted text, and entries never assigned stay null.
			/// </summary>
			public string total;
			public string males;
			public string females;
			public string abnormal;
			public string asexual;
			public string hermaphrodite;
			public string unknown;
		}
		// Documentation for __LifeTableSummary__ Method: ///Demog:DemogElements:DemogOverview:LifeTableSummary
		public struct LifeTableSummary
		{
			/// <summary>
			/// Growth figures per sex and in total, already formatted as text.
			/// </summary>
			public string total;
			public string males;
			public string females;
		}
		// Documentation for __Mortality__ Method: ///Demog:DemogElements:DemogOverview:Mortality
		public struct Mortality
		{
			/// <summary>
			/// Each entry usually reads a mean mortality with its risk count, e.g. "0.25   (N=40)",
			/// or N/A.
			/// </summary>
			public string total;
			public string males;
			public string females;
		}
		// Documentation for __Reproduction__ Method: ///Demog:DemogElements:DemogOverview:Reproduction
		public struct Reproduction
		{
			/// <summary>
			/// total, males and females hold the displayed value; the N fields hold sample sizes,
			/// or for NReproduced, NReproStages and NOffspringTypes the counts themselves.
			/// </summary>
			public string total;
			public string males;
			public string females;
			public string malesN;
			public string femalesN;
			public string totalN;
		}
		// Documentation for __Survival__ Method: ///Demog:DemogElements:DemogOverview:Survival
		public struct Survival
		{
			/// <summary>
			/// Survival is reused for life expectancy and the oldest-animal rows as well as the
			/// survivorship ages.
			/// </summary>
			public string total;
			public string males;
			public string females;
		}
		// Documentation for __NBreedingAge__ Method: ///Demog:DemogElements:DemogOverview:NBreedingAge
		public Counts NBreedingAge;
		// Documentation for __NTotal__ Method: ///Demog:DemogElements:DemogOverview:NTotal
		public Counts NTotal;
		// Documentation for __NContracepted__ Method: ///Demog:DemogElements:DemogOverview:NContracepted
		public Counts NContracepted;
		// Documentation for __NSterilized__ Method: ///Demog:DemogElements:DemogOverview:NSterilized
		public Counts NSterilized;
		// Documentation for __NFertile__ Method: ///Demog:DemogElements:DemogOverview:NFertile
		public Counts NFertile;
		// Documentation for __NPostRepro__ Method: ///Demog:DemogElements:DemogOverview:NPostRepro
		public Counts NPostRepro;
		// Documentation for __NPreRepro__ Method: ///Demog:DemogElements:DemogOverview:NPreRepro
		public Counts NPreRepro;
		// Documentation for __NProvBreed__ Method: ///Demog:DemogElements:DemogOverview:NProvBreed
		public Counts NProvBreed;
		// Documentation for __NProvenBrdAge__ Method: ///Demog:DemogElements:DemogOverview:NProvenBrdAge
		public Counts NProvenBrdAge;
		// Documentation for __NInstitutions__ Method: ///Demog:DemogElements:DemogOverview:NInstitutions
		public int NInstitutions;
		// Documentation for __IsAsexual__ Method: ///Demog:DemogElements:DemogOverview:IsAsexual
		public bool IsAsexual;
		// Documentation for __IsAbnormal__ Method: ///Demog:DemogElements:DemogOverview:IsAbnormal
		public bool IsAbnormal;
		// Documentation for __IsHermaphroditic__ Method: ///Demog:DemogElements:DemogOverview:IsHermaphroditic
		public bool IsHermaphroditic;
		// Documentation for __Mort30Day__ Method: ///Demog:DemogElements:DemogOverview:Mort30Day
		public Mortality Mort30Day;
		// Documentation for __Mort0AgeClass__ Method: ///Demog:DemogElements:DemogOverview:Mort0AgeClass
		public Mortality Mort0AgeClass;
		// Documentation for __Mort0StagePerInterval__ Method: ///Demog:DemogElements:DemogOverview:Mort0StagePerInterval
		public Mortality Mort0StagePerInterval;
		// Documentation for __MortPreRepro__ Method: ///Demog:DemogElements:DemogOverview:MortPreRepro
		public Mortality MortPreRepro;
		// Documentation for __MortRepro__ Method: ///Demog:DemogElements:DemogOverview:MortRepro
		public Mortality MortRepro;
		// Documentation for __MortPostrepro__ Method: ///Demog:DemogElements:DemogOverview:MortPostrepro
		public Mortality MortPostrepro;

		/// <summary>
		/// Generic-stage mean mortality over breeding stages, per sex and as the unweighted mean of
		/// both.
		/// </summary>
		public Mortality MortReproStages;

		/// <summary>
		/// Generic-stage mean mortality over non-breeding stages, filled the same way as the
		/// breeding-stage row.
		/// </summary>
		public Mortality MortNonReproStages;

		/// <summary>
		/// Generic-stage mean of 1 minus survival per projection interval over the offspring
		/// stages.
		/// </summary>
		public Mortality MortOffspringStages;

		// Documentation for __SurvL50__ Method: ///Demog:DemogElements:DemogOverview:SurvL50
		public Survival SurvL50;
		// Documentation for __SurvL25__ Method: ///Demog:DemogElements:DemogOverview:SurvL25
		public Survival SurvL25;
		// Documentation for __SurvL10__ Method: ///Demog:DemogElements:DemogOverview:SurvL10
		public Survival SurvL10;
		// Documentation for __SurvL5__ Method: ///Demog:DemogElements:DemogOverview:SurvL5
		public Survival SurvL5;
		// Documentation for __SurvL1__ Method: ///Demog:DemogElements:DemogOverview:SurvL1
		public Survival SurvL1;
		// Documentation for __Ex__ Method: ///Demog:DemogElements:DemogOverview:Ex
		public Survival Ex;
		// Documentation for __OldestCurrent__ Method: ///Demog:DemogElements:DemogOverview:OldestCurrent
		public Survival OldestCurrent;
		// Documentation for __OldestRecorded__ Method: ///Demog:DemogElements:DemogOverview:OldestRecorded
		public Survival OldestRecorded;
		// Documentation for __ReproEarliest__ Method: ///Demog:DemogElements:DemogOverview:ReproEarliest
		public Reproduction ReproEarliest;
		// Documentation for __ReproLatest__ Method: ///Demog:DemogElements:DemogOverview:ReproLatest
		public Reproduction ReproLatest;
		// Documentation for __ReproAvgMx__ Method: ///Demog:DemogElements:DemogOverview:ReproAvgMx
		public Reproduction ReproAvgMx;
		// Documentation for __NReproduced__ Method: ///Demog:DemogElements:DemogOverview:NReproduced
		public Reproduction NReproduced;


		/// <summary>
		/// Number of reproductive stages in generic stage models, kept in the N fields; N/A for
		/// other models.
		/// </summary>
		public Reproduction NReproStages;

		/// <summary>
		/// Number of offspring stage types in generic stage models; the two-sex total counts
		/// distinct stage indices across both sexes.
		/// </summary>
		public Reproduction NOffspringTypes;
		// Documentation for __LT_r__ Method: ///Demog:DemogElements:DemogOverview:LT_r
		public LifeTableSummary LT_r;
		// Documentation for __LT_lambda__ Method: ///Demog:DemogElements:DemogOverview:LT_lambda
		public LifeTableSummary LT_lambda;
		/// <summary>
		/// Generation time followed by its unit label, e.g. "6.3" and the unit's name; N/A for
		/// columns that do not apply.
		/// </summary>
		public LifeTableSummary LT_T;
		// Documentation for __LT_Ro__ Method: ///Demog:DemogElements:DemogOverview:LT_Ro
		public LifeTableSummary LT_Ro;
		// Documentation for __LT_N20__ Method: ///Demog:DemogElements:DemogOverview:LT_N20
		public LifeTableSummary LT_N20;
		// Documentation for __SexRatio__ Method: ///Demog:DemogElements:DemogOverview:SexRatio
		public string SexRatio;
		// Documentation for __ProbExtinction__ Method: ///Demog:DemogElements:DemogOverview:ProbExtinction
		public string ProbExtinction = "";
		// Documentation for __SizeNextYear__ Method: ///Demog:DemogElements:DemogOverview:SizeNextYear
		public string SizeNextYear = "";
		// Documentation for __ProbIncrease__ Method: ///Demog:DemogElements:DemogOverview:ProbIncrease
		public string ProbIncrease = "";
		// Documentation for __ProbDecrease__ Method: ///Demog:DemogElements:DemogOverview:ProbDecrease
		public string ProbDecrease = "";
		// Documentation for __NBirthsToUnknownParents__ Method: ///Demog:DemogElements:DemogOverview:NBirthsToUnknownParents
		public string NBirthsToUnknownParents;
		// Documentation for __LifeTableLambda__ Method: ///Demog:DemogElements:DemogOverview:LifeTableLambda
		public string LifeTableLambda = "";
		// Documentation for __LambdaLast3Years__ Method: ///Demog:DemogElements:DemogOverview:LambdaLast3Years
		public string LambdaLast3Years = "";
		// Documentation for __StochasticOverallLambda__ Method: ///Demog:DemogElements:DemogOverview:StochasticOverallLambda
		public string StochasticOverallLambda = "";
		// Documentation for __StochasticLambdaNextYear__ Method: ///Demog:DemogElements:DemogOverview:StochasticLambdaNextYear
		public string StochasticLambdaNextYear = "";
		// Documentation for __AgeStruStatus__ Method: ///Demog:DemogElements:DemogOverview:AgeStruStatus
		public string AgeStruStatus;
		/// <summary>
		/// The demography every helper reads; it is set only when both constructor arguments are
		/// non-null.
		/// </summary>
		private DemographyType m_demog;
		/// <summary>
		/// Population whose selected individuals getOldestRecorded and getOldestRecordedOverall
		/// scan for generic stages.
		/// </summary>
		private Population m_pop;
	}
}
