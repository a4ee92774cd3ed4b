using PMxCoreData;
using Demography;
using Genetics;
using Goals;
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using KGySoft.CoreLibraries;

namespace PMx
{
	public class VortexProject //a project to hold a VPlanner simulation file
	{
		public PMxProject m_Project;
		private String VProjName="PM-Vortex";
		private String VProjFolder;

		//vortex-specific elements
		public int nModels = 0; 

		//the list of projection modls
		public List<VortexModel> vmodels; 

		//other info that Vortex needs
		private Population m_Pop;
		private DemographyType m_Demog;
		private int nPops = 2;  //by default, the managed population (all living at start, plus excluded)
		private int YearDuration;    //duration of a year in days
		public String PopUDF;    //the UDF used to break up population
		private List<string> PopList;  //the grouping names from the Population Udf chosen

		//for the XML:
		private XmlDocument doc = null;
		private XmlElement nTop = null;
		private XmlElement n = null;

		private List<string> fmorts;
		private List<string> evfmorts;
		private List<string> mmorts;
		private List<string> evmmorts;

		private bool usingFixedKinships;
		private String vstudfilename;

		public VortexProject(PMxProject proj) 
		{   //build a new model by loading the default object
			m_Project = proj;
			VProjName = proj.Name;
			VProjFolder = PMxProject.ProjectFolder+"\\Vortex";
			Directory.CreateDirectory(VProjFolder);

			m_Pop = proj.GenPopulation;
			m_Demog = proj.Demog;
			vmodels = new List<VortexModel>();
			vmodels.Add(new VortexModel(this));  //for the scenario based on estimates
			vmodels.Add(new VortexModel(this));  //for the scenario based on a model
			nModels = 1;                   //other scenarios start at 2

			VortexReLoad();  // set up a default model
		}

		public bool VortexReLoad()
		{  //load the Vortex information from PMx
			YearDuration = 365;
			
			vmodels[0].Vscene = "ActualLT";
			vmodels[0].MP = MatingSystem.Polygynous;
			if (m_Demog.Overview.IsHermaphroditic) 
			{
				vmodels[0].MP = MatingSystem.Hermaphroditic;
			}

			vmodels[0].FBreedingAge = m_Demog.FemaleActualLT.BreedingAges.from;
			vmodels[0].MBreedingAge = m_Demog.MaleActualLT.BreedingAges.from;
			vmodels[0].FMaxBreedAge = m_Demog.FemaleActualLT.BreedingAges.to;
			vmodels[0].MMaxBreedAge = m_Demog.MaleActualLT.BreedingAges.to;

			double lt, lt1;
			double ltmax = 0;
			// A survivorship that never falls to 1% is written "∞", which only Windows' own number
			// format reads as infinity; it is read as infinity everywhere here.
			lt = m_Demog.Overview.SurvL1.males == "∞" ? double.PositiveInfinity : System.Convert.ToDouble(m_Demog.Overview.SurvL1.males);
			lt1 = m_Demog.Overview.SurvL1.females == "∞" ? double.PositiveInfinity : System.Convert.ToDouble(m_Demog.Overview.SurvL1.females);
			// The lifespan takes the larger of the two sexes, and only values strictly between 0
			// and 1000 count. If neither sex qualifies, ltmax stays 0 and MaxAge keeps its earlier
			// value.
			if ((lt1 < 1000) & (lt1 > 0))
			{
				ltmax = lt1;
				if ((lt < 1000) & (lt > 0))
				{
					ltmax =Math.Max(lt,ltmax);
				}
			}
			else
			{  if ((lt < 1000) & (lt > 0))
				{
					ltmax=lt;
				}
			}

			if (ltmax > 0) 
			{
				vmodels[0].MaxAge = (int)ltmax;
			}
			// MaxAge is raised to at least the last breeding age of each sex. The fecundity loops
			// index up to FMaxBreedAge, and the harvest criteria assume breeders live that long.
			if (vmodels[0].MaxAge < vmodels[0].FMaxBreedAge) 
			{
				vmodels[0].MaxAge = vmodels[0].FMaxBreedAge;
			}
			if (vmodels[0].MaxAge < vmodels[0].MMaxBreedAge) 
			{
				vmodels[0].MaxAge = vmodels[0].MMaxBreedAge;
			}

			vmodels[0].MaxBroods = 1;
			vmodels[0].MaxBroodSize = 0;
			vmodels[0].SexRatio = 50.0;  //base sex ratio on LT?

			String mort30;
			mort30 = m_Demog.Overview.Mort30Day.females;
			// The overview string must hold the number, then a space, then other text. Only the
			// text before the first space is parsed. Without a space, IndexOf returns -1 and
			// Substring throws.
			vmodels[0].Day30mortFemales = System.Convert.ToDouble(mort30.Substring(0,mort30.IndexOf(' ')));
			mort30 = m_Demog.Overview.Mort30Day.males;
			vmodels[0].Day30mortMales = System.Convert.ToDouble(mort30.Substring(0,mort30.IndexOf(' ')));

			//set default up for broods
			vmodels[0].BroodDistribution = new List<double>();
			vmodels[0].BroodDistribution.Add(0.0);  //chance of broods of size 0
			vmodels[0].BroodDistribution.Add(1.0);  //chance of 1 brood
			// With MaxBroods = 1 this loop adds nothing, so the list holds exactly entries 0 and
			// 1. sceneInput reads indices 1 up to MaxBroods - 1 only.
			for (int i=2; i < vmodels[0].MaxBroods; i++) 
			{
				vmodels[0].BroodDistribution.Add(0.0);  //chance of broods of size 2 on up
			};
			// set up the brood size distribution here as well
			// these probabilities represent the chance of a clutch of a certain size, based on how many 
			//    chicks were brooded in that year (bigger clutches more likley when more chicks)
			vmodels[0].BroodSizeDistribution = new List<double>();
			if (vmodels[0].MaxBroodSize > 0) 
			{   // if fixed upper brood size
				// Sizes 1 to MaxBroodSize-1 get an equal share, and the largest size gets what is
				// left. For example, MaxBroodSize = 4 gives p = 0.25 for sizes 1 to 3, and the
				// mean is 0.25*(1+2+3) + 0.25*4 = 2.5.
				double p = 1.0/vmodels[0].MaxBroodSize;
				for (int i=1; i < vmodels[0].MaxBroodSize; i++) 
				{  
					vmodels[0].BroodSizeDistribution.Add(p);  //chance of clutch size
				};
				vmodels[0].MeanBroodSize = 0.0;
				double sum = 0.0;
				for (int i=1; i < vmodels[0].MaxBroodSize; i++) 
				{
					sum += vmodels[0].BroodSizeDistribution[i-1];
					vmodels[0].MeanBroodSize += (double)i * vmodels[0].BroodSizeDistribution[i-1];
				}
				// The leftover probability 1 - sum belongs to the maximum size, so it is weighted
				// by MaxBroodSize and not by a stored entry.
				vmodels[0].MeanBroodSize += (1.0-sum) * vmodels[0].MaxBroodSize;  // add in success < than nMax to average
			}
			else
			{  //the distribution is to be estimated, so make up some values
				vmodels[0].MeanBroodSize = 1.0;
				// When brood size is estimated, the SD defaults to 20 percent of the mean, so a
				// mean of 1.0 gives SD 0.2. This feeds the binomial branch in sceneInput.
				vmodels[0].SDBroodSize = 0.2 * vmodels[0].MeanBroodSize;
			}

			vmodels[0].FemalesBreeding = new List<double>();
			vmodels[0].EVBreed = new List<double>();
			// Entries run from age 0 through FMaxBreedAge, so the list count is FMaxBreedAge + 1.
			// The LOOKUP string in sceneInput depends on that length.
			for (int i=0; i <= vmodels[0].FMaxBreedAge; i++)
			{
				if (i < vmodels[0].FBreedingAge)
				{
					vmodels[0].FemalesBreeding.Add(0);
					vmodels[0].EVBreed.Add(0.0);
				}
				else
				{
					// Mx is doubled so the value reads as total offspring per female. The XML
					// formula later divides it by MeanBroodSize to get the percentage of females
					// that breed at each age.
					double prob = 2.0 * m_Demog.FemaleActualLT.Mx[i];
					vmodels[0].FemalesBreeding.Add(prob);
					vmodels[0].EVBreed.Add(0.0);   //add in later
				}
			};

			vmodels[0].FMortality = new List<double>();
			vmodels[0].EVFMortality = new List<double>();
			vmodels[0].MMortality = new List<double>();
			vmodels[0].EVMMortality = new List<double>();
			double fm;
			//these in defaults based on ranges from Congdon & Doak US Conservation Biology 1996, p540
			for (int i=0; i <= vmodels[0].MaxAge; i++) 
			{
				fm = m_Demog.FemaleActualLT.Qx[i];

				vmodels[0].FMortality.Add(fm);
				// Environmental variation defaults to 20 percent of the mortality rate at each
				// age. For example, q = 0.10 gives EV = 0.02.
				vmodels[0].EVFMortality.Add(fm*0.2);
			}
			for (int i=0; i <= vmodels[0].MaxAge; i++) 
			{
				fm = m_Demog.MaleActualLT.Qx[i];
				vmodels[0].MMortality.Add(fm);
				vmodels[0].EVMMortality.Add(fm*0.2);
			}

			vmodels[0].MaleBreeders = 1.0;

			// Carrying capacity starts at the current population size N for the estimates
			// scenario.
			vmodels[0].K = m_Pop.NCurrent;  //the size of the Excluded population to maintain
			vmodels[0].MK =  MKstrategy.PredictedDynamic;  //default during setup

			// Model 1 is rebuilt after model 0 is complete, because VortexSetMod1 copies its
			// shared settings from model 0 first.
			VortexSetMod1();

		    // Scenarios 2 and above are copied from model 1, so they follow the model life table
		    // and not the actual one.
		    for (int m=2;m<=nModels;m++) 
			{
				VortexSetMod(m,1);
			}

			return true;
		}

		public bool VortexSetMod1()
		{
			// Copying from model 0 first gives model 1 every setting the model life table does not
			// supply, such as MaxAge, the brood settings, the sex ratio and MK. The lines below
			// then overwrite the life-table fields.
			VortexSetMod(1,0);
			//add the base model based on model lifetables and population at demographic equilibrium,
			//  based on the demography/model lifetables
			vmodels[1].Vscene = "ModelLifeTable";

			vmodels[1].FBreedingAge = m_Demog.FemaleModelLT.BreedingAges.from;
			vmodels[1].MBreedingAge = m_Demog.MaleModelLT.BreedingAges.from;
			vmodels[1].FMaxBreedAge = m_Demog.FemaleModelLT.BreedingAges.to;
			vmodels[1].MMaxBreedAge = m_Demog.MaleModelLT.BreedingAges.to;

			// MaxAge is inherited from model 0 and only raised here. A model life table with
			// shorter breeding spans therefore keeps model 0's maximum age.
			if (vmodels[1].MaxAge < vmodels[1].FMaxBreedAge) 
			{
				vmodels[1].MaxAge = vmodels[1].FMaxBreedAge;
			}
			if (vmodels[1].MaxAge < vmodels[1].MMaxBreedAge) 
			{
				vmodels[1].MaxAge = vmodels[1].MMaxBreedAge;
			}

			String mort30;
			mort30 = m_Demog.Overview.Mort30Day.females;
			vmodels[1].Day30mortFemales = System.Convert.ToDouble(mort30.Substring(0,mort30.IndexOf(' ')));
			mort30 = m_Demog.Overview.Mort30Day.males;
			vmodels[1].Day30mortMales = System.Convert.ToDouble(mort30.Substring(0,mort30.IndexOf(' ')));

			vmodels[1].FemalesBreeding = new List<double>();
			vmodels[1].EVBreed = new List<double>();
			for (int i=0; i <= vmodels[1].FMaxBreedAge; i++)
			{
				if (i < vmodels[1].FBreedingAge)
				{
					vmodels[1].FemalesBreeding.Add(0);
					vmodels[1].EVBreed.Add(0.0);
				}
				else
				{
					double prob = 2.0 * m_Demog.FemaleModelLT.Mx[i];
					vmodels[1].FemalesBreeding.Add(prob);
					vmodels[1].EVBreed.Add(0.0);   //add in later
				}
			};

			vmodels[1].FMortality = new List<double>();
			vmodels[1].EVFMortality = new List<double>();
			vmodels[1].MMortality = new List<double>();
			vmodels[1].EVMMortality = new List<double>();
			double fm;
			//these in defaults based on ranges from Congdon & Doak US Conservation Biology 1996, p540
			for (int i=0; i <= vmodels[1].MaxAge; i++) 
			{
				fm = m_Demog.FemaleModelLT.Qx[i];

				vmodels[1].FMortality.Add(fm);
				vmodels[1].EVFMortality.Add(fm*0.2);
			}
			for (int i=0; i <= vmodels[1].MaxAge; i++) 
			{
				fm = m_Demog.MaleModelLT.Qx[i];

				vmodels[1].MMortality.Add(fm);
				vmodels[1].EVMMortality.Add(fm*0.2);
			}

			// Model 1's capacity is the planned target size, not the current N.
			vmodels[1].K = (int)m_Demog.ReproPlan.NTarget;  //the size of the Excluded population to maintain

			return true;
		}
	
		public bool VortexSetMod(int mod, int basemod)
		{
			// Index 0 holds the PMx estimates and is never overwritten by a copy. Any mod below 1
			// is rejected.
			if (mod < 1) {return false;}

			// The list grows as needed, so a scenario number beyond the current count can be
			// filled in directly.
			while(vmodels.Count <= mod) 
			{
				vmodels.Add(new VortexModel(this));
			}
			
			VortexModel vmodel = vmodels[mod];
			if (mod == 1) 
			{
				// This name is replaced straight away by "ModelLifeTable" when called from
				// VortexSetMod1.
				vmodel.Vscene = "ModelLT";
			}
			else 
			{
				// The name is one-based, so model 2 is written as "Scenario3", matching the
				// scenario attribute in the XML.
				vmodel.Vscene = "Scenario"+((mod+1).ToString());
			}
			vmodel.MP = vmodels[basemod].MP;     
			vmodel.FBreedingAge = vmodels[basemod].FBreedingAge;
			vmodel.MBreedingAge = vmodels[basemod].MBreedingAge;
			vmodel.FMaxBreedAge = vmodels[basemod].FMaxBreedAge;
			vmodel.MMaxBreedAge = vmodels[basemod].MMaxBreedAge;
			vmodel.MaxAge = vmodels[basemod].MaxAge;
			vmodel.MaxBroods = vmodels[basemod].MaxBroods;
			vmodel.MaxBroodSize = vmodels[basemod].MaxBroodSize;
			vmodel.SexRatio = vmodels[basemod].SexRatio;
			vmodel.Day30mortFemales = vmodels[basemod].Day30mortFemales;
			vmodel.Day30mortMales = vmodels[basemod].Day30mortMales;
			vmodel.MaleBreeders = vmodels[basemod].MaleBreeders;
			vmodel.K = vmodels[basemod].K;
			vmodel.MK = vmodels[basemod].MK;

			//copy over the brood distribution
			vmodel.BroodDistribution = new List<double>();
			vmodel.BroodSizeDistribution = new List<double>();
			// The base model's lists must be at least as long as the copied counts. Otherwise the
			// indexing throws.
			for (int i=0; i < vmodel.MaxBroods; i++) 
			{
				vmodel.BroodDistribution.Add(vmodels[basemod].BroodDistribution[i]);
			}
			//copy the brood distribution
			if (vmodel.MaxBroodSize > 0) 
			{   // if fixed upper brood size
				for (int i=1; i < vmodel.MaxBroodSize; i++) 
				{  
					vmodel.BroodSizeDistribution.Add(vmodels[basemod].BroodSizeDistribution[i-1]);  //chance of clutch size
				};
			}
			//copy the brood size distribution
			vmodel.MeanBroodSize = vmodels[basemod].MeanBroodSize;
			vmodel.SDBroodSize = vmodels[basemod].SDBroodSize;

			//copy the demography distributions
			vmodel.FemalesBreeding = new List<double>();
			vmodel.EVBreed = new List<double>();
			vmodel.FMortality = new List<double>();
			vmodel.EVFMortality = new List<double>();
			vmodel.MMortality = new List<double>();
			vmodel.EVMMortality = new List<double>();
			for (int i=0; i <= vmodel.FMaxBreedAge; i++)
			{
				// Ages below the first breeding age are forced to 0 rather than copied, so the new
				// model never breeds earlier than its own FBreedingAge.
				if (i < vmodel.FBreedingAge)
				{
					vmodel.FemalesBreeding.Add(0);
					vmodel.EVBreed.Add(0.0);
				}
				else
				{
					vmodel.FemalesBreeding.Add(vmodels[basemod].FemalesBreeding[i]);
					vmodel.EVBreed.Add(vmodels[basemod].EVBreed[i]);
				}
			};
			for (int i=0; i <= vmodel.MaxAge; i++) 
			{
				vmodel.FMortality.Add(vmodels[basemod].FMortality[i]);
				vmodel.EVFMortality.Add(vmodels[basemod].EVFMortality[i]);
			};
			for (int i=0; i <= vmodel.MaxAge; i++) 
			{
				vmodel.MMortality.Add(vmodels[basemod].MMortality[i]);
				vmodel.EVMMortality.Add(vmodels[basemod].EVMMortality[i]);
			};

			return true;
		}

 		/// <summary>
 		/// Fills in entries a user left short, so that sceneInput can index every list up to the
 		/// model's limits without running off the end.
 		/// </summary>
 		public bool VortexPadMod(int mod)
		{   // fill in some elements of a model that have been supplied by the user
			VortexModel vmodel = vmodels[mod];
			int oldcount=0;

			//check for fixing up the fecundity tables
			oldcount = vmodel.FemalesBreeding.Count;
			// Fecundity is padded with zeros through FMaxBreedAge, so added ages do not breed.
			for (int i= oldcount; i <= vmodel.FMaxBreedAge; i++)
			{
				vmodel.FemalesBreeding.Add(0.0);
				vmodel.EVBreed.Add(0.0);   //add in later
			};

			//check for fixing up the brood distribution
			oldcount = vmodel.BroodDistribution.Count;
			if (oldcount < vmodel.MaxBroods) 
			{
				double chance=0;
				for (int i= 0; i < oldcount; i++)
				{
					chance+=vmodel.BroodDistribution[i];
				};
				// The first missing brood entry takes whatever probability is left, so the
				// distribution still sums to 1. For example, existing entries 0.2 and 0.5 add 0.3.
				// Further entries are 0.
				vmodel.BroodDistribution.Add(1.0-chance);  //general default
				for (int i= oldcount+1; i < vmodel.MaxBroods; i++)
				{
					vmodel.BroodDistribution.Add(0.0);
				};
			} 


			//check for fixing up the brood size distribution
			if (vmodel.MaxBroodSize > 0) 
			{   
				oldcount = vmodel.BroodSizeDistribution.Count;
				if (oldcount < vmodel.MaxBroodSize) 
				{
					double chance=0;
					for (int i=0; i < oldcount; i++)
					{
						chance+=vmodel.BroodSizeDistribution[i];
					};
					// The same remainder rule applies to brood sizes: the first missing size gets
					// 1 minus the sum of the listed sizes.
					vmodel.BroodSizeDistribution.Add(1-chance);
				
					for (int i= oldcount+2; i < vmodel.MaxBroodSize; i++)
					{
						vmodel.BroodSizeDistribution.Add(0.0);
					};
				}
			}

			//check for fixing up the demography mortality rates
			
			oldcount = vmodel.FMortality.Count;
			// Ages beyond the supplied table get mortality 1.0, so no animal survives past the
			// known ages. EV is 0 there.
			for (int i= oldcount; i <= vmodel.MaxAge; i++) 
			{   
				vmodel.FMortality.Add(1.0);   //fix for long-lived in the plotting for mortality?
				vmodel.EVFMortality.Add(0.0);  //probably not ever matters
			};
			oldcount = vmodel.MMortality.Count;
			for (int i=oldcount; i <= vmodel.MaxAge; i++) 
			{   
				vmodel.MMortality.Add(1.0);
				vmodel.EVMMortality.Add(0.0);
			};

			return true;
		}


		public bool WriteVortexFile(String filename)
		{
			// UDF column names that match a fixed studbook column or a keyword get a trailing "z"
			// in the header, so the simulator does not read them as built-in fields. The match
			// ignores case.
			String [] protected_words = {"GAN","UNIQUEID","STUD_ID","ID","#ID","# ID","DAM","DAMID","DAMGAN","DAM_ID","SIRE",
				"SIREID","SIREGAN","SIRE_ID","SEX","SELECTED","LIVING","DEAD","ALIVE","AGE","POPULATION","POP","VX","LOCATION",
				"KNOWN","NOFFSPRING","F","MK","KV"};

			// FileMode.Create truncates any earlier export with the same name.
			FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.ReadWrite, FileShare.Delete);
			StreamWriter sw = new StreamWriter(fs);

			String headerrow ;
			int testPopUDF = -1;
			int Pop;

			//header row for Study Book
			headerrow = "UniqueID, Dam, Sire, Sex, Selected, Living, Age, Population, Vx, Location, Known, NOffspring, F, MK, KV";
			// Location, Country and Region are read from fixed Individual fields, so they are not
			// searched among the UDFs.
			if ((PopUDF != null) && (PopUDF != "Location") && (PopUDF != "Country") && (PopUDF != "Region"))
			{
				if (m_Pop.UDFvars.Count > 0) 
				{
					for (int i = 0; i < m_Pop.UDFvars.Count; i++)
					{
						String testname = m_Pop.UDFvars[i];
						// The match ignores case, and the last matching UDF wins.
						if ((PopUDF != null) && (PopUDF.ToString().ToUpper() == testname.ToString().ToUpper()))
						{
							testPopUDF = i;
						}

						if (testname.ToUpper().EqualsAny(protected_words)) 
						{
							testname += "z";
						}
						headerrow += ", " + testname;
					}
					// If the chosen field is missing, the export falls back to a single Managed
					// population.
					if ((PopUDF != null) && (testPopUDF == -1))
					{
						MessageBox.Show("Cannot find Population field: " + PopUDF);
						PopUDF = null;
					}
				}
			}
			sw.WriteLine(headerrow);

			//form the Population lists as well, and then write the population list in the order asked for by user -- go through the list twice
			PopList = new List<string>();
			// With no grouping field there is one managed population, plus Excluded.
			if (PopUDF == null) 
			{   // the default, one population that is all individuals
				PopList.Add("Managed");
			}
			else 
			{
				for (int i=0; i< m_Pop.IndividualListMatrix.Count; i++)
				{
					Individual ind;
					String value;

					ind = m_Pop.IndividualListMatrix[i];
					// Only living, born, genetically managed animals create group names, so a
					// value held only by excluded animals never becomes a population.
					if ((ind.GenManaged) && (ind.ReproductiveStatus != ReproductiveStatus.Deceased) 
						&& (ind.ReproductiveStatus != ReproductiveStatus.Unborn))
					{
						if (PopUDF == "Location") 
						{
							value = ind.Location;
						}
						else if (PopUDF == "Region") 
						{
							value = ind.Region;
						}
						else if (PopUDF == "Country")
						{
							value = ind.Country;
						}
						else 
						{
							value = ind.UDF[testPopUDF];
						}

						// Group names keep first-seen order. That order sets the population
						// numbers and the labels in the XML.
						if (-1 == PopList.IndexOf(value)) 
						{
							PopList.Add(value);
						}
					}
				}
			}
			//those that are excluded from the process
			PopList.Add("Excluded");
			nPops = PopList.Count;


			for (int i=0; i< m_Pop.IndividualListMatrix.Count; i++) // gather sex and species for each animal
			{
				Individual ind;
				String record, udfpart, value;

				ind = m_Pop.IndividualListMatrix[i];
				if ((!ind.GenManaged) || (ind.ReproductiveStatus == ReproductiveStatus.Deceased) 
					|| (ind.ReproductiveStatus == ReproductiveStatus.Unborn))
				{
					// Dead, unborn and unmanaged animals all go to the last (Excluded) population.
					Pop = nPops;   // this one is in the Excluded population, based on it being post-reproductive?
				}
				else
				{
					Pop = 1; // by default this one is in the Managed population (Population 1)
				
					if (PopUDF != null) 
					{
						if (PopUDF == "Location") 
						{
							value = ind.Location;
						}
						else if (PopUDF == "Region") 
						{
							value = ind.Region;
						}
						else if (PopUDF == "Country")
						{
							value = ind.Country;
						}
						else 
						{
							value = ind.UDF[testPopUDF];
						}
						// PopList is zero-based and populations in the file are one-based, hence
						// the +1 below.
						Pop = PopList.IndexOf(value);
						if (-1 == Pop) 
						{
							MessageBox.Show("Cannot find Population: "+value);
							Pop = nPops;   // this one is in the Excluded population, since it should be
						}
						else 
						{
							Pop = Pop+1;  //to account for Vortex starting at 1
						}
					}
				}

				// The fields are separated by semicolons. IDs are right-aligned in 10 characters.
				record = ind.ID.PadLeft(10)+"; ";
				record += ind.GetLineageDam()+"; "+ind.GetLineageSire();
				record += "; "+ind.Sex.ToString()+"; "+ind.Selected.ToString()+"; "+ind.Alive.ToString()+"; "+ind.GetAgeYears().ToString()+"; ";
				record += Pop.ToString()+"; ";
				record += ind._GetVx()+"; "+ind.Location+"; ";
				record += ind._GetPedigreeKnown()+"; "+ind._GetNOffspring()+"; "+ind._GetF()+"; "+ind._GetMK()+"; "+ind._GetKV()+"; ";   // extra info added

				// Replacing these markers leaves empty fields, so the simulator reads them as
				// blank and not as text. Only markers directly followed by ";" are caught.
				record = record.Replace("----;",";");  //get rid of the dashes that PMx gives to mean undefined
				record = record.Replace("???;",";");  

				udfpart = "" ;
				for (int j=0; j < ind.UDF.Count; j++) 
				{
					udfpart = udfpart+ind.UDF[j]+"; ";   // by definition all are strings?
				}
				// Animals with fewer UDF values get empty fields, so every row has as many columns
				// as the header.
				for (int j=ind.UDF.Count; j < m_Pop.UDFvars.Count; j++) 
				{
					udfpart = udfpart+"; ";  // fill in for shorter individuals
				}

				record = record+udfpart;

				sw.WriteLine(record);
			}
			
			sw.Close();
			fs.Close();
			
			return true;
		}

		public bool createVortexXML() 
		{
			// The studbook (.vxt) and project (.xml) share the project name and folder. The
			// kinship file later reuses the same base name with .kin.
			string xmlfilename = VProjFolder+"\\"+VProjName;
			vstudfilename = xmlfilename + ".vxt";
			xmlfilename = xmlfilename + ".xml";

			// The studbook is written before the XML, because the XML's StudbookFile points at
			// this path.
			WriteVortexFile(vstudfilename);

			fmorts = new List<string>();
			evfmorts= new List<string>();
			mmorts= new List<string>();
			evmmorts = new List<string>();
			String lookup, evlookup, lookup2, evlookup2, delayfmort;
			int i, k, a;
			VortexModel model;
			// Models 0 through nModels are exported, so nScenes is nModels + 1.
			for (i=0; i < nModels+1; i++)
			{
				model = vmodels[i];
				lookup = "LOOKUP(A;";  //for Vortex Lookup command
				evlookup = "LOOKUP(A;";  //for Vortex Lookup command
				// LOOKUP entries start at age 0, as in the fecundity LOOKUP. Age 0 is also set
				// separately through BirthState and the IF(BIRTHYEAR...) rows.
				for (a=0; a <= model.MaxAge; a++)
				{
					lookup += model.FMortality[a].ToString("0.0000")+";";
					evlookup += model.EVFMortality[a].ToString("0.0000")+";";
				};
				// Any age past MaxAge falls to the trailing default: mortality 1 (certain death)
				// and EV 0.
				lookup += "1)";
				evlookup += "0)";

				lookup2 = "LOOKUP(A;";  //for Vortex Lookup command
				evlookup2 = "LOOKUP(A;";  //for Vortex Lookup command
				for (a=0; a <= model.MaxAge; a++)
				{
					lookup2 += model.MMortality[a].ToString("0.0000")+";";
					evlookup2 += model.EVMMortality[a].ToString("0.0000")+";";
				};
				lookup2 += "1)";
				evlookup2 += "0)";

				fmorts.Add(lookup);
				evfmorts.Add(evlookup);
				mmorts.Add(lookup2);
				evmmorts.Add(evlookup2);
			}

			// This is always true, so delayMort0 is always written as True. Per the project notes,
			// first-year mortality is then applied with the other mortality, which lets initial
			// age-0 animals die.
			bool isScenario0 = true;
			delayfmort=isScenario0.ToString();

			try
			{
				//create the XML document that will be the control file
				doc = new XmlDocument();
				nTop = doc.CreateElement("VORTEXInputFile");
				nTop.SetAttribute("Version", "10.5.5.0");
				doc.AppendChild(nTop);

				XmlElement ngen = doc.CreateElement("GeneralProjectInformation");
				ngen.SetAttribute("title","PMx export");
				nTop.AppendChild(ngen);		

				n = doc.CreateElement("ProjectTitle");
				n.InnerText = VProjName;
				ngen.AppendChild(n);

				n = doc.CreateElement("ProjectPath");
				n.InnerText = VProjFolder;
				ngen.AppendChild(n); 

				n = doc.CreateElement("ProjectNotes");
				n.InnerText = "Vortex Project created from PMx.\n\n    Be sure to save any changes as a new Vortex project, so that it won't be over-written if another export from PMx is done.    \n\nUndocumented option UNK omits unknown ancestry from MK calculations. \n   Drop the option to treat UNK as WILD.\n   EP option forces Breed to K to calculate expected progeny per pair, rather than simply from population mean fecundity.\n   EMK option uses predicted reproductive success to dynamically update MK";
				ngen.AppendChild(n); 

				bool usesec = false;
				// A decimal comma in the PMx settings marks the file as EU format for the
				// simulator.
				if (m_Demog.SystemDecimalFormat == ",") 
				{
					usesec = true;
				}
				n = doc.CreateElement("IsSavedFormatEU");
				n.InnerText = usesec.ToString();
				ngen.AppendChild(n);

				n = doc.CreateElement("nscenes");
				n.InnerText = (nModels+1).ToString();
				ngen.AppendChild(n);

				XmlElement nspecial= doc.CreateElement("SpecialOptions");
				ngen.AppendChild(nspecial);

				n = doc.CreateElement("MKsubset");
				n.InnerText = "0";
				nspecial.AppendChild(n);

				n = doc.CreateElement("delayMort0");
				n.InnerText = delayfmort;
				nspecial.AppendChild(n);

				usingFixedKinships = false;   //option to use empirical kinships in initial Vortex animal mate selection
				// Kinships from a file are used only when the population has them and at least one
				// file is recorded. Only the first file is copied.
				if ((m_Pop.hasFixedKinships) && (m_Project.FixedKinshipsFiles != null) && (m_Project.FixedKinshipsFiles.Count > 0)) 
				{
					if (!m_Project.GenUsingFixedKinships) 
					{
						MessageBox.Show("Initial kinships were provided as coefficients of relatedness rather than kinships. Vortex will treat them as kinships!");
					}
					if (m_Project.FixedKinshipsFiles.Count > 1)
					{
						MessageBox.Show("PMx project read more than 1 file with empirical kinships. Only the first will be used by Vortex.");
					}
					String target = vstudfilename.Replace(".vxt",".kin");
					// The copy overwrites any existing .kin file from an earlier export.
					File.Copy(m_Project.WorkingFolder+"\\"+m_Project.FixedKinshipsFiles[0], target, true);
					usingFixedKinships = true;
				}
				n = doc.CreateElement("UndocumentedOptions");
				String undocs = "UNK EP";
				// The EMK option is set from model 1's MK strategy only, and applies to the whole
				// project.
				if (vmodels[1].MK == MKstrategy.PredictedDynamic) 
				{
					undocs = undocs + " EMK";
				}
				if (usingFixedKinships) 
				{
					undocs = undocs + " KM";
				}
				n.InnerText = undocs;
				nspecial.AppendChild(n);

				//scenario/model 0 Information (Using PMx estimates here)
				for (k=0; k <= nModels; k++)
				{
					sceneInput(k);
				};

				XmlElement nsensitivity = doc.CreateElement("SensitivityTests");
				nsensitivity.SetAttribute("STs", "0");
				nTop.AppendChild(nsensitivity);

				doc.Save(xmlfilename);
			}
			catch
			{
				MessageBox.Show("Error creating Vortex project.");
				return false;
			}

			MessageBox.Show("Vortex Project created in: "+xmlfilename);
			return true;
		}

		//do the scene for this 
		private bool sceneInput(int mod)
		{
			// Scenario numbers in the XML are one-based, so model 0 is scenario 1.
			string scenenumber=(mod+1).ToString();
			string mytrue=true.ToString();
			string myfalse=false.ToString();

			VortexModel model;
			XmlElement nscen;

			//scenario/model Information
			// one module setting per mod
			model = vmodels[mod];

			nscen = doc.CreateElement("Scenario");
			nscen.SetAttribute("scenario", scenenumber);
			nTop.AppendChild(nscen);
			XmlElement nnotes  = doc.CreateElement("Notes");
			nnotes.SetAttribute("scenario", scenenumber);
			nnotes.InnerText = "";   
			nscen.AppendChild(nnotes);
			XmlElement nnote  = doc.CreateElement("Scene");
			nnote.InnerText = "Scenario created by PMx with Estimates. \n\r  First population is the managed population; second population holds animals that are excluded from breeding because of being post-reproductive (or otherwise).";   
			if (mod > 0) 
			{
				nnote.InnerText = "Scenario created by PMx with Model values. \n\r  First population is the managed population; second population holds animals that are excluded from breeding because of being post-reproductive (or otherwise).";   
			}
			nnotes.AppendChild(nnote);
			nnote = doc.CreateElement("Species");
			nnote.InnerText = "Default value of inbreeding depression set initially at 3.14, median for a survey of ex situ populations (Ralls et al 1988).";
			nnotes.AppendChild(nnote);
			nnote  = doc.CreateElement("StateVar");
			nnote.InnerText = "Don't touch this section unless you really know what you are doing!\n\r  SURVEXCL is the predicted number of animals in the Excluded population that will need to be subtracted from the spaces"+
				" available for the managed population.\n\r  BIRTHYEAR will be 0 for individuals in the starting studbook population. "; 
			nnotes.AppendChild(nnote);
			nnote = doc.CreateElement("Dispersal");
			nnote.InnerText = "This section could be used (as can the Harvest tab) to move animals into the Excluded population based on some characteristics.";
			nnotes.AppendChild(nnote);
			nnote  = doc.CreateElement("ReproSystem");
			nnote.InnerText = "Change to Polygyny if a male can have more than one mate, and then specify in Genetics how many mates he can have.    Set to Long-Term if pairs are kept together, and then set in Genetics the criteria for separating pairs."; 
			nnotes.AppendChild(nnote);
			nnote = doc.CreateElement("ReproRates");
			nnote.InnerText = "Failed pairings are modeled via 0 broods, rather than in the %Breeding variable, so that the Breed to K option can work correctly with full age-specific fecundity schedules.    Also, this allows pairings to be made based on MK, potentially tieing up males in failed pairs."; 
			nnotes.AppendChild(nnote);
			nnote = doc.CreateElement("Mortality");
			nnote.InnerText = "Cannot use ISvar IMORT to simplify things here, because that would prevent Breed to K calculations from using expected mortality.    First year mortality is delayed until all mortality, so that can have mortality of initial individuals of age 0.   Function for first year mortality is adjusted to assume that initial age 0 individuals have already survived the initial 30-day mortality.  BIRTHYEAR is 0 for individuals in the starting studbook population.";
			nnotes.AppendChild(nnote);
			nnote  = doc.CreateElement("Catastrophe");
			nnote.InnerText = "Add catastrophes if you think that they might happen!";
			nnotes.AppendChild(nnote);
			nnote = doc.CreateElement("MateMonop");
			nnote.InnerText = "Use this only if a proportion of males will be unavailable for breeding."; 
			nnotes.AppendChild(nnote);
			nnote = doc.CreateElement("InitN");
			nnote.InnerText = "The initial population shown here will be replaced by the studbook population";
			nnotes.AppendChild(nnote);
			nnote = doc.CreateElement("K");
			nnote.InnerText = "Carrying capacity is not invoked as a ceiling limit, but rather is implemented via a limit on reproduction.   Note that there is no Ktruncation step in the annual cycle.";
			nnotes.AppendChild(nnote);
			nnote  = doc.CreateElement("Harvest");
			nnote.InnerText = "Enter Harvests if you plan to remove animals -- such as those that become post-reproductive   Default setting is that post-reproductive age animals are translocated into the Excluded population.";
			nnotes.AppendChild(nnote);
			nnote  = doc.CreateElement("Supplementation");
			nnote.InnerText = "You cannot use this section in any simple way to specify addition of new founders, because Translocation option is being used to move animals to Excluded population.   Instead, to add new founders you would need to addd them first to the Excluded population, and then move them over to the Managed population (via Supplement, Dispersal, or a POPULATION ISvar)."; 
			nnotes.AppendChild(nnote);  
			nnote = doc.CreateElement("Genetics");
			nnote.InnerText = "Initial scenario uses Dynamic MK pairing and avoids higher than necessary inbreeding. If you specify polygyny, then also specify here how many mates a male can have at one time.";
			nnotes.AppendChild(nnote);   

			XmlElement nsetting = doc.CreateElement("Settings");
			nsetting.SetAttribute("scenario", scenenumber);   //say which scenario this is from
			nscen.AppendChild(nsetting);
			n = doc.CreateElement("Name");
			// Model 0 is always labelled PMxEstimates in the file, whatever its Vscene holds.
			if (mod > 0) {
				n.InnerText = model.Vscene;    //the name of the scenario
			}
			else 
			{
				n.InnerText = "PMxEstimates";    
			}
			nsetting.AppendChild(n);
			n = doc.CreateElement("ST");
			n.InnerText = myfalse; 
			nsetting.AppendChild(n);
			n = doc.CreateElement("nRuns");
			n.InnerText = "100"; 
			nsetting.AppendChild(n);
			n = doc.CreateElement("nYears");
			n.InnerText = "100"; 
			nsetting.AppendChild(n);


			n = doc.CreateElement("YrDays");
			n.InnerText = (YearDuration).ToString();
			nsetting.AppendChild(n);
			n = doc.CreateElement("ExtDef1Sex"); 
			n.InnerText = mytrue; 
			nsetting.AppendChild(n);
			n = doc.CreateElement("ExtDefFunc");
			n.InnerText = myfalse; 
			nsetting.AppendChild(n);
			n = doc.CreateElement("ExtDefN"); 
			n.InnerText = "";   
			nsetting.AppendChild(n);
			n = doc.CreateElement("nPops");
			n.InnerText = nPops.ToString();   
			nsetting.AppendChild(n);
			n = doc.CreateElement("PopBase");
			n.InnerText = myfalse;
			nsetting.AppendChild(n);
			n = doc.CreateElement("vMacroFile");
			n.InnerText = "";
			nsetting.AppendChild(n);
			n = doc.CreateElement("Rfile");
			n.InnerText = ""; 
			nsetting.AppendChild(n);

			XmlElement nsteps = doc.CreateElement("ModelSteps");
			nsteps.SetAttribute("scenario", scenenumber);   //say which scenario this is from
			nscen.AppendChild(nsteps);
			n = doc.CreateElement("Step");
			n.InnerText = "EV";   
			nsteps.AppendChild(n);
			n = doc.CreateElement("Step");
			n.InnerText = "Breed";  
			nsteps.AppendChild(n);
			n = doc.CreateElement("Step");
			n.InnerText = "Mortality";  
			nsteps.AppendChild(n);
			n = doc.CreateElement("Step");
			n.InnerText = "Age";  
			nsteps.AppendChild(n);
			n = doc.CreateElement("Step");
			n.InnerText = "Disperse"; 
			nsteps.AppendChild(n);
			n = doc.CreateElement("Step");
			n.InnerText = "Harvest"; 
			nsteps.AppendChild(n);
			n = doc.CreateElement("Step");
			n.InnerText = "Supplement"; 
			nsteps.AppendChild(n);
			n = doc.CreateElement("Step");
			n.InnerText = "rCalc"; 
			nsteps.AppendChild(n);
			n = doc.CreateElement("Step");
			n.InnerText = "ISUpdate"; 
			nsteps.AppendChild(n);
			n = doc.CreateElement("Step");
			n.InnerText = "GSUpdate"; 
			nsteps.AppendChild(n);
			n = doc.CreateElement("Step");
			n.InnerText = "PSUpdate"; 
			nsteps.AppendChild(n);
			n = doc.CreateElement("Step");
			n.InnerText = "Census"; 
			nsteps.AppendChild(n);

			XmlElement nsoption = doc.CreateElement("SpeciesDescription");
			nsoption.SetAttribute("scenario", scenenumber);   //say which scenario this is from
			nscen.AppendChild(nsoption);
			n = doc.CreateElement("InbrDepr");
			n.InnerText = mytrue;
			nsoption.AppendChild(n);
			n = doc.CreateElement("LethalEquiv");
			n.InnerText = (3.14).ToString(); 
			nsoption.AppendChild(n);
			n = doc.CreateElement("PercentLethals");
			n.InnerText = "50";
			// With empirical kinships the share of lethal equivalents is set to 0.
			if (usingFixedKinships) 
			{
				n.InnerText = "0";
			}
			nsoption.AppendChild(n);

			//this section set up for catastrophes in later versions (don't want any type of these included in sim).
			XmlElement ncat = doc.CreateElement("Catastrophes");
			ncat.SetAttribute("nCats", "0");
			nsoption.AppendChild(ncat);


			//this sections needs to be here in some form. Presumably ISVars and GSVars and PopSvars are all defined
			//in this section, though their interpretation might not be like that at all.

			XmlElement nsvars = doc.CreateElement("StateVariables");
			nsvars.SetAttribute("scenario", scenenumber);   
			nscen.AppendChild(nsvars);
			//these mutation options are fixed for PMx
			int n_GSvars = 1;  //change this depending on number of defined states variables (GS)
			XmlElement ngsvar = doc.CreateElement("GlobalStateVariables");
			ngsvar.SetAttribute("GSvars", n_GSvars.ToString()); 
			nsvars.AppendChild(ngsvar);  
			XmlElement nvarn = doc.CreateElement("GSVar");
			nvarn.SetAttribute("var", "1"); //same order in which they are printed in the file
			ngsvar.AppendChild(nvarn);   
			n = doc.CreateElement("Label");
			n.InnerText = "SURVEXCL";    // the name of the global state variable 
			nvarn.AppendChild(n);
			n = doc.CreateElement("InitState");
			// SURVEXCL is recomputed each year from the expression ITOT2. It is subtracted from
			// the managed capacity K below.
			n.InnerText = "=ITOT2";      
			nvarn.AppendChild(n);
			n = doc.CreateElement("TransState");
			n.InnerText = "=ITOT2";      
			nvarn.AppendChild(n);

			//the final setting here? This one has no PSvars in it
			XmlElement npsvar = doc.CreateElement("PopulationStateVariables");
			npsvar.SetAttribute("PSvars", "0"); 
			nsvars.AppendChild(npsvar);   

			//currently have 3 individual state variables in it (IMORT, P2SURV, and BIRTHYEAR)
			int i, n_ISvars=3;  //change this depending on number of defined states variables (IS)
			XmlElement nisvar = doc.CreateElement("IndividualStateVariables");
			nisvar.SetAttribute("ISvars", n_ISvars.ToString()); 
			nsvars.AppendChild(nisvar);  
			for (i = 1; i <= n_ISvars; i++) 
			{
				XmlElement nvar = doc.CreateElement("ISVar");
				nvar.SetAttribute("var", i.ToString()); //same order in which they are printed in the file
				nisvar.AppendChild(nvar);   
				if (i == 1) 
				{
					n = doc.CreateElement("Label");
					n.InnerText = "IMORT";    // the name of the state variable 
					nvar.AppendChild(n);
					n = doc.CreateElement("InitState");
					// IMORT is the sex-specific annual mortality looked up by age A. It is read by
					// P2SURV.
					n.InnerText = "=(S='F')*"+fmorts[mod]+"+(S='M')*"+mmorts[mod]; 
					nvar.AppendChild(n);
					n = doc.CreateElement("BirthState");
					// Newborns get the age-0 rate directly.
					n.InnerText = "=(S='F')*"+model.FMortality[0].ToString("0.0000")+"+(S='M')*"+model.MMortality[0].ToString("0.0000"); 
					nvar.AppendChild(n);
					n = doc.CreateElement("TransState");
					n.InnerText = "=(S='F')*"+fmorts[mod]+"+(S='M')*"+mmorts[mod]; 
					nvar.AppendChild(n);
				}
				if (i == 2) 
				{
					n = doc.CreateElement("Label");
					n.InnerText = "P2SURV";    // the name of the state variable 
					nvar.AppendChild(n);
					n = doc.CreateElement("InitState");
					n.InnerText = "=(P=2)*(1-IMORT)"; 
					nvar.AppendChild(n);
					n = doc.CreateElement("BirthState");
					n.InnerText = "=(P=2)*(1-IMORT)"; 
					nvar.AppendChild(n);
					n = doc.CreateElement("TransState");
					n.InnerText = "=(P=2)*(1-IMORT)"; 
					nvar.AppendChild(n);
				}
				if (i == 3) 
				{
					n = doc.CreateElement("Label");
					n.InnerText = "BIRTHYEAR";    // the name of the state variable 
					nvar.AppendChild(n);
					n = doc.CreateElement("InitState");
					// A value of 0 marks animals from the starting studbook. The age-0 mortality
					// formulas test BIRTHYEAR > 0 to tell them from simulated births.
					n.InnerText = "0";      // year 0 means its initial age and not age computed from birth date
					nvar.AppendChild(n);
					n = doc.CreateElement("BirthState");
					n.InnerText = "=Y";  // year of birth, not -1 which is false start?
					nvar.AppendChild(n);
					n = doc.CreateElement("TransState");
					// The value is carried unchanged each year, so an animal keeps its birth year.
					n.InnerText = "=BIRTHYEAR";   // transillate throughout simulation
					nvar.AppendChild(n);
				}
			}

			// set up some default variables -- this will help deal with the PMx STD age gaps

			XmlElement ndefault = doc.CreateElement("DefaultVarValues");
			ndefault.SetAttribute("nDefs", "1"); 
			nscen.AppendChild(ndefault);   

			XmlElement nvard = doc.CreateElement("DefVarValue");
			// The default for A is the midpoint of the female breeding span. For example, ages 2
			// and 10 give 6.0000.
			nvard.SetAttribute("Value", ((model.FBreedingAge+model.FMaxBreedAge)*0.5).ToString("0.0000")); // so that any ignored parameter can be set to median instead
			nvard.SetAttribute("Variable", "A");  //some system variable? 
			ndefault.AppendChild(nvard);    


			//what if nPops = 1: just create an excluded one only?

			if (nPops > 1) 
			{
				XmlElement ndis = doc.CreateElement("Dispersal");
				ndis.SetAttribute("scenario", scenenumber);   //say which scenario this is from
				nscen.AppendChild(ndis);

				n = doc.CreateElement("LowerDispersalAge");
				n.InnerText = "1"; 
				ndis.AppendChild(n);		
				n = doc.CreateElement("UpperDispersalAge");
				n.InnerText = model.MaxAge.ToString(); 
				ndis.AppendChild(n);		
				n = doc.CreateElement("FemaleDispersal");
				n.InnerText =  mytrue; 
				ndis.AppendChild(n);		
				n = doc.CreateElement("MaleDispersal");
				n.InnerText =  mytrue; 
				ndis.AppendChild(n);		
				n = doc.CreateElement("DispersalSurvival");
				n.InnerText =  "100"; 
				ndis.AppendChild(n);		
				n = doc.CreateElement("DisperseSaturated");
				n.InnerText =  myfalse; 
				ndis.AppendChild(n);		
				n = doc.CreateElement("DisperseN");
				n.InnerText =  myfalse; 
				ndis.AppendChild(n);		
				n = doc.CreateElement("DispersalModifier");
				n.InnerText =  ""; 
				ndis.AppendChild(n);		

				XmlElement ndisrates = doc.CreateElement("DispersalRates");
				ndis.AppendChild(ndisrates);

				//need to set up pairs of populations that dispersal can occur between: i.e. everybody in excluded population can move from 
				//   the Excluded to the managed population
				for (int frompop=0; frompop < nPops; frompop++) 
				{
					int checkfrom = frompop+1;
					for (int topop=0; topop < nPops; topop++) 
					{
						if (frompop != topop) 
						{
							int checkto = topop+1;
							n = doc.CreateElement("DispRate");
							n.SetAttribute("source", checkfrom.ToString());   //say which pop this is from
							n.SetAttribute("dest", checkto.ToString());   //say which pop this is to
							n.InnerText = "0"; //the dispersal rate from's numbering is 0-based, but it would be set most easily to 1 based?
							ndisrates.AppendChild(n);	
						}
					}
				}
			}

			XmlElement npar = doc.CreateElement("ReproductiveSystem");
			npar.SetAttribute("scenario", scenenumber);   //say which scenario this is from
			nscen.AppendChild(npar);
			n = doc.CreateElement("Monogamy");
			n.InnerText = (model.MP == MatingSystem.Monogamous).ToString(); 
			npar.AppendChild(n);		
			n = doc.CreateElement("Polygamy");
			n.InnerText = (model.MP == MatingSystem.Polygynous).ToString(); 
			npar.AppendChild(n);		
			n = doc.CreateElement("LTMonogamy");
			n.InnerText = (model.MP == MatingSystem.LTMonogamy).ToString(); 
			npar.AppendChild(n);		
			n = doc.CreateElement("LTPolygamy");
			n.InnerText = (model.MP == MatingSystem.LTPolygyny).ToString(); 
			npar.AppendChild(n);		
			n = doc.CreateElement("Hermaphroditic");
			n.InnerText = (model.MP == MatingSystem.Hermaphroditic).ToString(); 
			npar.AppendChild(n);		
			n = doc.CreateElement("FemaleBreedingAge");
			n.InnerText =  model.FBreedingAge.ToString(); 
			npar.AppendChild(n);		
			n = doc.CreateElement("MaleBreedingAge");
			n.InnerText =  model.MBreedingAge.ToString(); 
			npar.AppendChild(n);		
			n = doc.CreateElement("FemaleLastBreedingAge");
			n.InnerText =  model.FMaxBreedAge.ToString(); 
			npar.AppendChild(n);		
			n = doc.CreateElement("MaleLastBreedingAge");
			n.InnerText =  model.MMaxBreedAge.ToString(); 
			npar.AppendChild(n);		
			n = doc.CreateElement("MaximumAge");
			n.InnerText =  model.MaxAge.ToString(); 
			npar.AppendChild(n);		
			n = doc.CreateElement("maxBroods");
			n.InnerText =  model.MaxBroods.ToString(); 
			npar.AppendChild(n);		
			n = doc.CreateElement("maxBroodSize");
			n.InnerText =  model.MaxBroodSize.ToString();
			npar.AppendChild(n);
			//these should be true when one is true and the other is false
			n = doc.CreateElement("UseNormal");
			// Exactly one of these two is true: normal brood sizes when MaxBroodSize is 0 or less,
			// and the full distribution otherwise.
			n.InnerText =  (model.MaxBroodSize <= 0).ToString(); 
			npar.AppendChild(n);		
			n = doc.CreateElement("UseFullDistr");
			n.InnerText =  (model.MaxBroodSize > 0).ToString(); 
			npar.AppendChild(n);		
			
			n = doc.CreateElement("SexRatio");
			n.InnerText =  model.SexRatio.ToString("0.00");
			npar.AppendChild(n);		



			//what do do about this field,? Search paper records for data? Leave as is for now
			XmlElement nstable = doc.CreateElement("StableAgeDistribution");
			nstable.SetAttribute("scenario", scenenumber);   //say which scenario this is from
			nscen.AppendChild(nstable);
			nstable.InnerText = "Stable";

			//this is the new location for dispersing females and males? for dispersal for excluded population modeling? matches same ISvar name
			XmlElement ntranslocate = doc.CreateElement("TranslocateOption");
			ntranslocate.SetAttribute("scenario", scenenumber);   //say which scenario this is from
			nscen.AppendChild(ntranslocate);
			n = doc.CreateElement("Translocate");
			n.InnerText =  mytrue; 
			ntranslocate.AppendChild(n);
			n = doc.CreateElement("TranslocationSurvival");
			n.InnerText =  "100"; 
			ntranslocate.AppendChild(n);
			n = doc.CreateElement("ISHarvest");
			n.InnerText =  "0"; 
			ntranslocate.AppendChild(n);

			//genes options
			XmlElement ngen1 = doc.CreateElement("GeneticManagement");
			ngen1.SetAttribute("scenario", scenenumber);   //say which scenario this is from
			nscen.AppendChild(ngen1);
			n = doc.CreateElement("ImportStudbook");
			n.InnerText =  mytrue;
			ngen1.AppendChild(n);
			n = doc.CreateElement("StudbookFile");
			n.InnerText = vstudfilename; 
			ngen1.AppendChild(n);
			n = doc.CreateElement("StudbookAppend");
			n.InnerText =  myfalse; 
			ngen1.AppendChild(n);
			n = doc.CreateElement("NeutralLoci");
			n.InnerText = "1"; //only one of these seems to work (output and computation?) 
			ngen1.AppendChild(n);
			n = doc.CreateElement("Tally1Locus");
			n.InnerText =  mytrue;
			ngen1.AppendChild(n);
			n = doc.CreateElement("TallyOtherLoci");
			n.InnerText =  myfalse; 
			ngen1.AppendChild(n);
			n = doc.CreateElement("TallyAllLoci");
			n.InnerText =  myfalse;   //do not want to set all loci for these sims, just a few ones? hopefully importing
			ngen1.AppendChild(n);
			n = doc.CreateElement("ImportAlleleFreqsFile");
			n.InnerText =  myfalse;   //true include allele freqs file
			ngen1.AppendChild(n);
			n = doc.CreateElement("OutputGenePop");
			n.InnerText =  myfalse;  //output allele freqs
			ngen1.AppendChild(n);
			n = doc.CreateElement("OutputAlleleFreqFile");
			n.InnerText =  myfalse; 
			ngen1.AppendChild(n);
			n = doc.CreateElement("mkGD");
			n.InnerText =  myfalse;  //must use the built-in kinship calculations
			if (usingFixedKinships) 
			{
				n.InnerText =  mytrue;
			}
			ngen1.AppendChild(n);
			n = doc.CreateElement("mkGDist");
			n.InnerText =  myfalse;  //must use the built-in kinship calculations
			if (usingFixedKinships) 
			{
				n.InnerText =  mytrue;
			}
			ngen1.AppendChild(n);
			n = doc.CreateElement("MutationLoci");
			n.InnerText =  "0"; 
			ngen1.AppendChild(n);
			n = doc.CreateElement("MutationRate");
			n.InnerText =  "0"; 
			ngen1.AppendChild(n);
			n = doc.CreateElement("MateTriesIS");
			n.InnerText =  "0"; 
			ngen1.AppendChild(n);

			XmlElement npoprates = doc.CreateElement("PopulationRates");
			npoprates.SetAttribute("scenario", scenenumber);   //say which scenario this is from
			nscen.AppendChild(npoprates);

			int mypop;
			String pmort, tmort;
			double x, y;
			//output an labelled set of population information per available sex
			for (mypop = 1; mypop < nPops; mypop++)   //skip the first population
			{
				XmlElement npop = doc.CreateElement("Population");
				npop.SetAttribute("pop", mypop.ToString());   
				npoprates.AppendChild(npop);
				n = doc.CreateElement("Label");
				n.InnerText = PopList[mypop-1];
				npop.AppendChild(n);

				XmlElement npopstates = doc.CreateElement("PopStateVariables");
				npopstates.SetAttribute("pop", mypop.ToString());   
				npop.AppendChild(npopstates);

				XmlElement nddep = doc.CreateElement("DensityDependence");
				nddep.SetAttribute("pop", mypop.ToString());   
				npop.AppendChild(nddep);
				n = doc.CreateElement("DDRepro");
				n.InnerText =  myfalse;  //& None
				nddep.AppendChild(n);
				n = doc.CreateElement("DDP0");
				n.InnerText =  "50";  
				nddep.AppendChild(n);
				n = doc.CreateElement("DDPK");
				n.InnerText =  "25";  
				nddep.AppendChild(n);
				n = doc.CreateElement("DDAllee");
				n.InnerText =  "1";  
				nddep.AppendChild(n);
				n = doc.CreateElement("DDSlope");
				n.InnerText =  "2";  
				nddep.AppendChild(n);

				XmlElement nrepset = doc.CreateElement("ReproductiveRates");
				nrepset.SetAttribute("pop", mypop.ToString());   
				npop.AppendChild(nrepset);
				n = doc.CreateElement("PercentBreed");
				n.InnerText =  "100";  
				nrepset.AppendChild(n);
				n = doc.CreateElement("EVBreed");
				n.InnerText =  "0";  
				nrepset.AppendChild(n);
				String repstring;
				int j;  //same order as indicated, and all subsequent ages get same probabilities of breeding
				repstring = "LOOKUP(A;";  
				// Fecundity LOOKUP covers ages 0 through FMaxBreedAge. Older ages fall to the
				// trailing 0.
				for (i=0; i <= model.FMaxBreedAge; i++)
				{
					repstring += model.FemalesBreeding[i].ToString("0.0000")+";";
				};
				repstring +="0)";
				n = doc.CreateElement("Brood");
				n.SetAttribute("n", "0");  //only do brood 0 as a computed value (0 chances not allowed), make computed instead? are 0 broods ok?
				// Brood 0 holds the chance of not breeding: 100 * (1 - expected offspring / mean
				// brood size). For example, a LOOKUP value of 0.5 with MeanBroodSize 1.0 gives 50
				// percent with no brood. Expected offspring above the mean brood size make this
				// negative. The remaining percentage goes to the later Brood entries.
				n.InnerText =  "=100*(1-"+repstring+"/"+model.MeanBroodSize.ToString("0.0000")+")";  
				nrepset.AppendChild(n);
				for (i=1; i < model.MaxBroods; i++)
				{
					n = doc.CreateElement("Brood");
					n.SetAttribute("n", i.ToString());
					// Broods 1 to MaxBroods-1 take their share of breeders scaled by the LOOKUP.
					// The last brood count is left to "=fn".
					n.InnerText =  "="+repstring+"*"+(100.0*model.BroodDistribution[i]).ToString("0.00");   //adjust the LOOKUP
					nrepset.AppendChild(n);
				}
				n = doc.CreateElement("Brood");
				n.SetAttribute("n", model.MaxBroods.ToString());
				n.InnerText =  "=fn";   // they all add up to 100?
				nrepset.AppendChild(n);
				
				n = doc.CreateElement("BroodMean");
				if (model.MaxBroodSize == 0 && model.SDBroodSize > 0)
				{
					//this binomial distribution is used to simulate a distribution having a mean BroodSize and variance BroodSD as derived from input.
					double  vSDBroodSize=model.SDBroodSize*model.SDBroodSize;
					double temp;
					if (vSDBroodSize < model.MeanBroodSize) 
					{
						// A binomial stands in for a mean with a given variance. With n = m / (1 -
						// v/m) and p = m/n, the mean n*p is m and the variance n*p*(1-p) is v. For
						// example, m = 1.0 and SD = 0.2 give v = 0.04, n = 1.0417 and p = 0.96.
						temp=model.MeanBroodSize/(1.0-vSDBroodSize/model.MeanBroodSize);
					}
					else
					{
						// When the variance is not below the mean, the formula above would give n
						// of zero or less. So n is fixed at ten times the mean, which makes p =
						// 0.1.
						temp = 10.0*model.MeanBroodSize;
					}
					double p=model.MeanBroodSize/temp;
					// BroodSD is written as 0 in this branch because the binomial expression
					// already carries the spread.
					n.InnerText = "=BINOMIALN("+p.ToString("0.0000")+";PROUND("+temp.ToString("0.0000")+"))";  
					nrepset.AppendChild(n);

					n = doc.CreateElement("BroodSD");
					n.InnerText =  "0";  
					nrepset.AppendChild(n);
				}
				else
				{
					n.InnerText =  model.MeanBroodSize.ToString("0.0000");  
					nrepset.AppendChild(n);
					n = doc.CreateElement("BroodSD");
					n.InnerText =  model.SDBroodSize.ToString("0.0000");  
					nrepset.AppendChild(n);
				}
				// BroodSize entries stop at MaxBroodSize-1, matching the list length. With
				// MaxBroodSize 0 none are written.
				for (j=1; j < model.MaxBroodSize; j++)
				{
					n = doc.CreateElement("BroodSize");
					n.SetAttribute("size", j.ToString());
					n.InnerText =  (100.0*model.BroodSizeDistribution[j-1]).ToString("0.00");   //adjust the LOOKUP
					nrepset.AppendChild(n);
				}

				//mortality information here
				XmlElement nmortrates = doc.CreateElement("MortalityRates");
				nmortrates.SetAttribute("pop", mypop.ToString());   
				npop.AppendChild(nmortrates);

				// Age-0 mortality for animals already in the studbook when the run starts. It is
				// the first-year risk given that the animal survived its first 30 days: x = 1 - (1
				// - q0) / (1 - m30). For example, q0 = 0.30 and m30 = 0.10 give 1 - 0.70 / 0.90 =
				// 0.2222, which is written as 22.2222 percent. It needs Day30mortFemales below 1.
				x = (1.0-(1.0-model.FMortality[0])/(1.0-model.Day30mortFemales));
				// The age-0 EV is scaled by the same ratio as the mean, so EV stays the same
				// fraction of the rate. For example, EV0 = 0.06 with q0 = 0.30 and x = 0.2222
				// gives y = 0.0444. A zero FMortality[0] gives y = 0.
				y = (model.FMortality[0] != 0) ? model.EVFMortality[0]*x/model.FMortality[0] : 0.0;
				n = doc.CreateElement("FemaleMort");
				n.SetAttribute("age", "0");
				pmort = (100.0*model.FMortality[0]).ToString("0.0000");
				tmort = (100.0*x).ToString("0.0000");
				// BIRTHYEAR is 0 only for the starting studbook animals, because the ISvar sets it
				// to Y at birth. So animals born in the simulation get the full first-year rate,
				// and initial age-0 animals get the reduced rate x.
				n.InnerText = "=IF(BIRTHYEAR>0;"+pmort+";"+tmort+")";   //not available in PMxCoreData of Demog, so predicted value?
				nmortrates.AppendChild(n);	
				n = doc.CreateElement("EVFemaleMort");
				n.SetAttribute("age", "0");
				pmort = (100.0*model.EVFMortality[0]).ToString("0.0000");
				tmort = (100.0*y).ToString("0.0000");
				n.InnerText = "=IF(BIRTHYEAR>0;"+pmort+";"+tmort+")";   //not available in PMxCoreData of Demog, so predicted value?
				nmortrates.AppendChild(n);

				// Juvenile ages get fixed percentages. From FBreedingAge onward a single LOOKUP
				// formula by age covers every older year.
				for (i=1; i < model.FBreedingAge; i++)
				{
					n = doc.CreateElement("FemaleMort");
					n.SetAttribute("age", i.ToString());
					n.InnerText = (100.0*model.FMortality[i]).ToString("0.00");   //not available in PMxCoreData of Demog, so predicted value?
					nmortrates.AppendChild(n);	
					n = doc.CreateElement("EVFemaleMort");
					n.SetAttribute("age", i.ToString());
					n.InnerText = (100.0*model.EVFMortality[i]).ToString("0.00");   //not available in PMxCoreData of Demog, so predicted value?
					nmortrates.AppendChild(n);
				}
				n = doc.CreateElement("FemaleMort");
				n.SetAttribute("age", model.FBreedingAge.ToString());
				// The "=100*" prefix turns the LOOKUP proportion into the percent the file
				// expects.
				n.InnerText = "=100*"+fmorts[mod];   //not available in PMxCoreData of Demog, so predicted value?
				nmortrates.AppendChild(n);	
				n = doc.CreateElement("EVFemaleMort");
				n.SetAttribute("age", model.FBreedingAge.ToString());
				n.InnerText = "=100*"+evfmorts[mod];   //not available in PMxCoreData of Demog, so predicted value?
				nmortrates.AppendChild(n);

				x = (1.0-(1.0-model.MMortality[0])/(1.0-model.Day30mortMales));
				y = (model.MMortality[0] != 0) ? model.EVMMortality[0]*x/model.MMortality[0] : 0.0;
				n = doc.CreateElement("MaleMort");
				n.SetAttribute("age", "0");
				pmort = (100.0*model.MMortality[0]).ToString("0.0000");
				tmort = (100.0*x).ToString("0.0000");
				n.InnerText = "=IF(BIRTHYEAR>0;"+pmort+";"+tmort+")";   //not available in PMxCoreData of Demog, so predicted value?
				nmortrates.AppendChild(n);	
				n = doc.CreateElement("EVMaleMort");
				n.SetAttribute("age", "0");
				pmort = (100.0*model.EVMMortality[0]).ToString("0.0000");
				tmort = (100.0*y).ToString("0.0000");
				n.InnerText = "=IF(BIRTHYEAR>0;"+pmort+";"+tmort+")";   //not available in PMxCoreData of Demog, so predicted value?
				nmortrates.AppendChild(n);

				for (i=1; i < model.MBreedingAge; i++)
				{
					n = doc.CreateElement("MaleMort");
					n.SetAttribute("age", i.ToString());
					n.InnerText = (100.0*model.MMortality[i]).ToString("0.00");   //not available in PMxCoreData of Demog, so predicted value?
					nmortrates.AppendChild(n);	
					n = doc.CreateElement("EVMaleMort");
					n.SetAttribute("age", i.ToString());
					n.InnerText = (100.0*model.EVMMortality[i]).ToString("0.00");   //not available in PMxCoreData of Demog, so predicted value?
					nmortrates.AppendChild(n);
				}
				n = doc.CreateElement("MaleMort");
				n.SetAttribute("age", model.MBreedingAge.ToString());
				n.InnerText = "=100*"+mmorts[mod];   //not available in PMxCoreData of Demog, so predicted value?
				nmortrates.AppendChild(n);	
				n = doc.CreateElement("EVMaleMort");
				n.SetAttribute("age", model.MBreedingAge.ToString());
				n.InnerText = "=100*"+evmmorts[mod];   //not available in PMxCoreData of Demog, so predicted value?
				nmortrates.AppendChild(n);	


				XmlElement nmonop = doc.CreateElement("Monopolization");
				nmonop.SetAttribute("pop", mypop.ToString());  
				npop.AppendChild(nmonop);
				n = doc.CreateElement("PercentMales");
				n.InnerText =  (100.0*model.MaleBreeders).ToString("0.00");  
				nmonop.AppendChild(n);

				XmlElement ninitN = doc.CreateElement("InitialPopulationSize");
				ninitN.SetAttribute("pop", mypop.ToString());  
				npop.AppendChild(ninitN);
				n = doc.CreateElement("InitialN");
				// Every managed population gets the full N. Per the notes, the studbook population
				// replaces this count.
				n.InnerText =  m_Pop.NCurrent.ToString();  
				ninitN.AppendChild(n);
				
				XmlElement ncc = doc.CreateElement("CarryingCapacity");
				ncc.SetAttribute("pop", mypop.ToString());  
				npop.AppendChild(ncc);
				n = doc.CreateElement("K");
				// Managed capacity is K minus the animals expected to sit in Excluded, so excluded
				// animals still take up space.
				n.InnerText =  "="+(model.K).ToString()+"-SURVEXCL";  
				ncc.AppendChild(n);

				XmlElement nharvest = doc.CreateElement("Harvest");
				nharvest.SetAttribute("pop", mypop.ToString());  
				npop.AppendChild(nharvest);
				n = doc.CreateElement("Harvest");
				n.InnerText =  mytrue;  
				nharvest.AppendChild(n);
				n = doc.CreateElement("StartYear");
				n.InnerText =  "1";  
				nharvest.AppendChild(n);
				n = doc.CreateElement("EndYear");
				n.InnerText =  "100";  
				nharvest.AppendChild(n);
				n = doc.CreateElement("Interval");
				n.InnerText =  "1";  
				nharvest.AppendChild(n);
				n = doc.CreateElement("HarvCriteria");
				n.InnerText =  "1";  
				nharvest.AppendChild(n);
				n = doc.CreateElement("IHarvCriteria");
				// Animals of either sex older than their last breeding age are harvested every
				// year. With TranslocateOption set, they move to the Excluded population rather
				// than leaving the model.
				n.InnerText =  "=(S='F')*(A>"+model.FMaxBreedAge.ToString()+")+(S='M')*(A>"+model.MMaxBreedAge.ToString()+")";  
				nharvest.AppendChild(n);
				for (i=0; i < model.FBreedingAge; i++)
				{
					n = doc.CreateElement("FemalesAge");
					n.SetAttribute("age", i.ToString());
					n.InnerText = "0";   // set none for all ages btw
					nharvest.AppendChild(n);
				}
				// The harvest row at the first breeding age is 100 percent. Which animals actually
				// move is set by IHarvCriteria.
				n = doc.CreateElement("FemalesAge");
				n.SetAttribute("age", model.FBreedingAge.ToString());
				n.InnerText = "100";   // set all for last year btw
				nharvest.AppendChild(n);
				for (i=0; i < model.MBreedingAge; i++)
				{
					n = doc.CreateElement("MalesAge");
					n.SetAttribute("age", i.ToString());
					n.InnerText = "0";   // set none for all ages btw
					nharvest.AppendChild(n);
				}
				n = doc.CreateElement("MalesAge");
				n.SetAttribute("age", model.MBreedingAge.ToString());
				n.InnerText = "100";   // set all for last year btw
				nharvest.AppendChild(n);

				XmlElement nsuppl = doc.CreateElement("Supplementation");
				nsuppl.SetAttribute("pop", mypop.ToString());  
				npop.AppendChild(nsuppl);
				n = doc.CreateElement("Supplement");
				n.InnerText =  myfalse;  
				nsuppl.AppendChild(n);
				n = doc.CreateElement("StartYear");
				n.InnerText =  "0";  
				nsuppl.AppendChild(n);
				n = doc.CreateElement("EndYear");
				n.InnerText =  "0";  
				nsuppl.AppendChild(n);
				n = doc.CreateElement("Interval");
				n.InnerText =  "0";  
				nsuppl.AppendChild(n);
				n = doc.CreateElement("Criteria");
				n.InnerText =  "1";  
				nsuppl.AppendChild(n);
				for (i=0; i <= model.FBreedingAge; i++)
				{
					n = doc.CreateElement("FemalesAge");
					n.SetAttribute("age", i.ToString());
					n.InnerText = "0";   // set none for all ages btw
					nsuppl.AppendChild(n);
				}
				for (i=0; i <= model.MBreedingAge; i++)
				{
					n = doc.CreateElement("MalesAge");
					n.SetAttribute("age", i.ToString());
					n.InnerText = "0";   // set none for all ages btw
					nsuppl.AppendChild(n);
				}

				XmlElement ngenmgt = doc.CreateElement("GeneticManagement");
				ngenmgt.SetAttribute("pop", mypop.ToString());  
				npop.AppendChild(ngenmgt);
				n = doc.CreateElement("BreedMaintainK");
				n.InnerText =  mytrue;  
				ngenmgt.AppendChild(n);
				n = doc.CreateElement("AvoidInbr");
				n.InnerText =  mytrue;  
				ngenmgt.AppendChild(n);
				n = doc.CreateElement("AvoidInbrF");
				// The inbreeding threshold depends on G.
				n.InnerText =  "2*(1-G/100)";  
				ngenmgt.AppendChild(n);
				n = doc.CreateElement("PairMKdynamic");
				// Dynamic and static MK pairing are written as opposites, so exactly one of them
				// is enabled.
				if (model.MK == MKstrategy.Static)
				{
					n.InnerText = myfalse;
				}
				else 
				{
					n.InnerText = mytrue;  
				}
				ngenmgt.AppendChild(n);
				n = doc.CreateElement("PairMKStatic");
				if (model.MK == MKstrategy.Static)
				{
					n.InnerText = mytrue;
				}
				else 
				{
					n.InnerText = myfalse;  
				}
				ngenmgt.AppendChild(n);
				n = doc.CreateElement("MaxNMates");
				n.InnerText =  "0";  
				ngenmgt.AppendChild(n);
				n = doc.CreateElement("NumTriesFindMate");
				n.InnerText =  "10";  
				ngenmgt.AppendChild(n);

			}   //loop to create managed populations containing all breeding individuals

			//this is the excluded population: by default assumes no new founders and no breeding
			mypop = nPops;
			XmlElement napop = doc.CreateElement("Population");
			napop.SetAttribute("pop", mypop.ToString());   
			npoprates.AppendChild(napop);
			n = doc.CreateElement("Label");
			n.InnerText =  "Excluded";   
			napop.AppendChild(n);

			XmlElement nPopstates = doc.CreateElement("PopStateVariables");
			nPopstates.SetAttribute("pop", mypop.ToString());  
			napop.AppendChild(nPopstates);

			XmlElement naddep = doc.CreateElement("DensityDependence");
			naddep.SetAttribute("pop", mypop.ToString());   
			napop.AppendChild(naddep);

			XmlElement naerepset = doc.CreateElement("ReproductiveRates");
			naerepset.SetAttribute("pop", mypop.ToString());   
			napop.AppendChild(naerepset);
			n = doc.CreateElement("PercentBreed");
			// Excluded animals never breed: PercentBreed is 0 and brood 0 is 100 percent.
			n.InnerText =  "0";  
			naerepset.AppendChild(n);
			n = doc.CreateElement("EVBreed");
			n.InnerText =  "0";  
			naerepset.AppendChild(n);
			n = doc.CreateElement("Brood");
			n.SetAttribute("n", "0");  //only do brood 0 as a computed value (0 chances not allowed), make computed instead? are 0 broods ok?
			n.InnerText =  "100";  
			naerepset.AppendChild(n);
			// Here the zero broods run through MaxBroods inclusive, since there is no "=fn" entry.
			for (i=1; i <= model.MaxBroods; i++)
			{
				n = doc.CreateElement("Brood");
				n.SetAttribute("n", i.ToString());
				n.InnerText =  "0";   
				naerepset.AppendChild(n);
			}
			n = doc.CreateElement("BroodMean");
			n.InnerText =  "0";  
			naerepset.AppendChild(n);
			n = doc.CreateElement("BroodSD");
			n.InnerText =  "0";  
			naerepset.AppendChild(n);
			for (i=1; i < model.MaxBroodSize; i++)
			{
				n = doc.CreateElement("BroodSize");
				n.SetAttribute("size", i.ToString());
				n.InnerText = (100.0*model.BroodSizeDistribution[i-1]).ToString("0.00");   //adjust the LOOKUP
				naerepset.AppendChild(n);
			}

			//mortality information here
			XmlElement namortrates = doc.CreateElement("MortalityRates");
			namortrates.SetAttribute("pop", mypop.ToString());   
			napop.AppendChild(namortrates);

			// Excluded animals die at the same age-specific rates as managed ones, using the same
			// age-0 adjustment.
			x = (1.0-(1.0-model.FMortality[0])/(1.0-model.Day30mortFemales));
			y = (model.FMortality[0] != 0) ? model.EVFMortality[0] * x/ model.FMortality[0] : 0.0;
			n = doc.CreateElement("FemaleMort");
			n.SetAttribute("age", "0");
			pmort = (100.0*model.FMortality[0]).ToString("0.0000");
			tmort = (100.0*x).ToString("0.0000");
			n.InnerText = "=IF(BIRTHYEAR>0;"+pmort+";"+tmort+")";   //not available in PMxCoreData of Demog, so predicted value?
			namortrates.AppendChild(n);	
			n = doc.CreateElement("EVFemaleMort");
			n.SetAttribute("age", "0");
			pmort = (100.0*model.EVFMortality[0]).ToString("0.0000");
			tmort = (100.0*y).ToString("0.0000");
			n.InnerText = "=IF(BIRTHYEAR>0;"+pmort+";"+tmort+")";   //not available in PMxCoreData of Demog, so predicted value?
			namortrates.AppendChild(n);

			for (i=1; i < model.FBreedingAge; i++)
			{
				n = doc.CreateElement("FemaleMort");
				n.SetAttribute("age", i.ToString());
				n.InnerText = (100.0*model.FMortality[i]).ToString("0.00");   //not available in PMxCoreData of Demog, so predicted value?
				namortrates.AppendChild(n);	
				n = doc.CreateElement("EVFemaleMort");
				n.SetAttribute("age", i.ToString());
				n.InnerText = (100.0*model.EVFMortality[i]).ToString("0.00");   //not available in PMxCoreData of Demog, so predicted value?
				namortrates.AppendChild(n);
			}
			n = doc.CreateElement("FemaleMort");
			n.SetAttribute("age", model.FBreedingAge.ToString());
			n.InnerText = "=100*"+fmorts[mod];   //not available in PMxCoreData of Demog, so predicted value?
			namortrates.AppendChild(n);	
			n = doc.CreateElement("EVFemaleMort");
			n.SetAttribute("age", model.FBreedingAge.ToString());
			n.InnerText = "=100*"+evfmorts[mod];   //not available in PMxCoreData of Demog, so predicted value?
			namortrates.AppendChild(n);

			x = (1.0-(1.0-model.MMortality[0])/(1.0-model.Day30mortMales));
			y = (model.MMortality[0] != 0) ? model.EVMMortality[0] * x/ model.MMortality[0] : 0.0;
			n = doc.CreateElement("MaleMort");
			n.SetAttribute("age", "0");
			pmort = (100.0*model.MMortality[0]).ToString("0.0000");
			tmort = (100.0*x).ToString("0.0000");
			n.InnerText = "=IF(BIRTHYEAR>0;"+pmort+";"+tmort+")";   //not available in PMxCoreData of Demog, so predicted value?
			namortrates.AppendChild(n);	
			n = doc.CreateElement("EVMaleMort");
			n.SetAttribute("age", "0");
			pmort = (100.0*model.EVMMortality[0]).ToString("0.0000");
			tmort = (100.0*y).ToString("0.0000");
			n.InnerText = "=IF(BIRTHYEAR>0;"+pmort+";"+tmort+")";   //not available in PMxCoreData of Demog, so predicted value?
			namortrates.AppendChild(n);

			for (i=1; i < model.MBreedingAge; i++)
			{
				n = doc.CreateElement("MaleMort");
				n.SetAttribute("age", i.ToString());
				n.InnerText = (100.0*model.MMortality[i]).ToString("0.00");   //not available in PMxCoreData of Demog, so predicted value?
				namortrates.AppendChild(n);	
				n = doc.CreateElement("EVMaleMort");
				n.SetAttribute("age", i.ToString());
				n.InnerText = (100.0*model.EVMMortality[i]).ToString("0.00");   //not available in PMxCoreData of Demog, so predicted value?
				namortrates.AppendChild(n);
			}
			n = doc.CreateElement("MaleMort");
			n.SetAttribute("age", model.MBreedingAge.ToString());
			n.InnerText = "=100*"+mmorts[mod];   //not available in PMxCoreData of Demog, so predicted value?
			namortrates.AppendChild(n);	
			n = doc.CreateElement("EVMaleMort");
			n.SetAttribute("age", model.MBreedingAge.ToString());
			n.InnerText = "=100*"+evmmorts[mod];   //not available in PMxCoreData of Demog, so predicted value?
			namortrates.AppendChild(n);	

			XmlElement nanmonop = doc.CreateElement("Monopolization");
			nanmonop.SetAttribute("pop", mypop.ToString());  
			napop.AppendChild(nanmonop);
			n = doc.CreateElement("PercentMales");
			n.InnerText =  (100.0*model.MaleBreeders).ToString("0.00");  
			nanmonop.AppendChild(n);

			XmlElement naninitN = doc.CreateElement("InitialPopulationSize");
			naninitN.SetAttribute("pop", mypop.ToString());  
			napop.AppendChild(naninitN);
			n = doc.CreateElement("InitialN");
			// The Excluded population starts empty in the file. Excluded studbook animals arrive
			// through their Pop column.
			n.InnerText =  "0";  
			naninitN.AppendChild(n);

			XmlElement nancc = doc.CreateElement("CarryingCapacity");
			nancc.SetAttribute("pop", mypop.ToString());  
			napop.AppendChild(nancc);
			n = doc.CreateElement("K");
			n.InnerText =  (model.K).ToString();   // to hold excluded population, perhaps?
			nancc.AppendChild(n);
			XmlElement nanharvest = doc.CreateElement("Harvest");
			nanharvest.SetAttribute("pop", mypop.ToString());  
			napop.AppendChild(nanharvest);
			n = doc.CreateElement("Harvest");
			// Excluded animals are never harvested, so they stay to fill SURVEXCL.
			n.InnerText =  myfalse;  
			nanharvest.AppendChild(n);
			n = doc.CreateElement("StartYear");
			n.InnerText =  "0";  
			nanharvest.AppendChild(n);
			n = doc.CreateElement("EndYear");
			n.InnerText =  "0";  
			nanharvest.AppendChild(n);
			n = doc.CreateElement("Interval");
			n.InnerText =  "0";  
			nanharvest.AppendChild(n);
			n = doc.CreateElement("HarvCriteria");
			n.InnerText =  "1";  
			nanharvest.AppendChild(n);
			n = doc.CreateElement("IHarvCriteria");
			n.InnerText =  "1";  
			nanharvest.AppendChild(n);

			for (i=0; i <= model.FBreedingAge; i++)
			{
				n = doc.CreateElement("FemalesAge");
				n.SetAttribute("age", i.ToString());
				n.InnerText = "0";   // set none for all ages btw
				nanharvest.AppendChild(n);
			}
			for (i=0; i <= model.MBreedingAge; i++)
			{
				n = doc.CreateElement("MalesAge");
				n.SetAttribute("age", i.ToString());
				n.InnerText = "0";   // set none for all ages btw
				nanharvest.AppendChild(n);
			}

			XmlElement nansuppl = doc.CreateElement("Supplementation");
			nansuppl.SetAttribute("pop", mypop.ToString());  
			napop.AppendChild(nansuppl);
			n = doc.CreateElement("Supplement");
			n.InnerText =  myfalse;  
			nansuppl.AppendChild(n);
			n = doc.CreateElement("StartYear");
			n.InnerText =  "0";  
			nansuppl.AppendChild(n);
			n = doc.CreateElement("EndYear");
			n.InnerText =  "0";  
			nansuppl.AppendChild(n);
			n = doc.CreateElement("Interval");
			n.InnerText =  "0";  
			nansuppl.AppendChild(n);
			n = doc.CreateElement("Criteria");
			n.InnerText =  "1";  
			nansuppl.AppendChild(n);
			//write 0 for each age
			for (i=0; i <= model.FBreedingAge; i++)
			{
				n = doc.CreateElement("FemalesAge");
				n.SetAttribute("age", i.ToString());
				n.InnerText = "0";   // set none for all ages btw
				nansuppl.AppendChild(n);
			}
			for (i=0; i <= model.MBreedingAge; i++)
			{
				n = doc.CreateElement("MalesAge");
				n.SetAttribute("age", i.ToString());
				n.InnerText = "0";   // set none for all ages btw
				nansuppl.AppendChild(n);
			}

			// set up the pairing algorithm unchanged?
			XmlElement nangenmgt = doc.CreateElement("GeneticManagement");
			nangenmgt.SetAttribute("pop", mypop.ToString());  
			napop.AppendChild(nangenmgt);
			n = doc.CreateElement("BreedMaintainK");
			// The Excluded population is not bred to capacity and uses no MK pairing, since it has
			// no breeding.
			n.InnerText =  myfalse;  
			nangenmgt.AppendChild(n);
			n = doc.CreateElement("AvoidInbr");
			n.InnerText =  myfalse;   // can't work this out in Excluded population so no inbreeding
			nangenmgt.AppendChild(n);
			n = doc.CreateElement("AvoidInbrF");
			n.InnerText =  "1";  
			nangenmgt.AppendChild(n);
			n = doc.CreateElement("PairMKdynamic");
			n.InnerText =  myfalse;   // can't work this out Excluded population so no dynamic inbreeding
			nangenmgt.AppendChild(n);
			n = doc.CreateElement("PairMKStatic");
			n.InnerText =  myfalse;  
			nangenmgt.AppendChild(n);
			n = doc.CreateElement("MaxNMates");
			n.InnerText =  "0";  
			nangenmgt.AppendChild(n);
			n = doc.CreateElement("NumTriesFindMate");
			n.InnerText =  "10";  
			nangenmgt.AppendChild(n);
			return true;
		}
	}
}
