/*
 * Holds the settings of one population model: mating system, breeding ages, brood limits, sex
 * ratio, mortality and per-age distribution lists, with -1 marking values not given. The
 * constructor adds one to the owning project's model count. A brood size distribution is read from
 * a delimited string of weights, normalised to proportions, and used to set the mean and SD of
 * brood size. It can be written back as a semicolon-separated string.
 */
using System;
using System.Collections.Generic;
using System.Drawing; 
using System.Windows.Forms; 
using System.Linq;
using C1.Win.C1FlexGrid;

namespace PMx {
public enum MatingSystem
  {
  Monogamous, Polygynous, Hermaphroditic, LTMonogamy, LTPolygyny
  };

public enum MKstrategy
  {
  Dynamic, PredictedDynamic, Static
  };

public class VortexModel {
  VortexProject m_VProject = null;
  // model parameters
  public string Vscene = "";
  public MatingSystem  MP = MatingSystem.Monogamous;
  public int FBreedingAge = -1;    // number of years
  public int MBreedingAge = 1;     // number of years
  public int FMaxBreedAge = -1;    // number of years
  public int MMaxBreedAge = -1;    // number of years
  public int MaxAge = 20;
  public int MaxBroods = 1;
  public int MaxBroodSize = 1;
  public double MeanBroodSize = -1;    // -1 for not specified
  public double SDBroodSize = -1;     // -1 for not specified
  public double SexRatio = 0.5;
  public double Day30mortFemales = -1.0;
  public double Day30mortMales = -1.0;
  public double MaleBreeders = 0.0;
  public int K = 0;
  public MKstrategy  MK = MKstrategy.Dynamic;

  // optional settings
  // dynamic distributions:
  public List<double> FemalesBreeding = null;
  public List<double> EVBreed  = null;
  public List<double> BroodDistribution = null;
  public List<double> BroodSizeDistribution = null;
  public List<double> FMortality  = null;    // female mortality by age
  public List<double> MMortality  = null;    // male mortality by age
  public List<double> EVFMortality  = null;    // female mortality by age - environmental variation
  public List<double> EVMMortality  = null;    // male mortality by age - environmental variation

   /// <summary>
   /// Each new model adds one to the project's count, so proj must not be null.
   /// </summary>
   public VortexModel(VortexProject proj) {
    m_VProject = proj;
    m_VProject.nModels = m_VProject.nModels + 1;
   }

 public bool SetBroodSizeDist(string sdist)
  {
  // Null, blank or "NA" input returns false and leaves the current distribution unchanged.
  if(sdist == null || sdist.Trim() == "" || sdist.Trim() == "NA")
    return false; // not assigned

  char[] seps = { ';', ':', '\t', ' ' };
  double val, sum = 0, expect = 0, expect2 = 0;
  List<double> bdist = new List<double>();
  try {
   String[] ssidist = sdist.Split(seps);
   int i, n = ssidist.Length;
   for(i = 0; i < n; i++)
    {
    // Entry i is weighted as brood size i+1.
    int x = i+1;
    val = Convert.ToDouble(ssidist[i]);
    bdist.Add(val);
    sum = sum+val;
    expect += x*val;
    expect2 += x*x*val;
    }
   // Example: "1;1" gives sum 2, expect 3 and expect2 5, so the mean is 1.5, the variance is
   // (5-4.5)/2 = 0.25 and the SD is 0.5.
   double mean = expect/sum;
   double var  = (expect2-mean*mean*sum)/sum;
   BroodSizeDistribution = new List<double>();
   for(i = 0; i < n; i++)
    {
    bdist[i] = bdist[i]/sum;
    BroodSizeDistribution.Add(bdist[i]);
    }
   // MaxBroodSize becomes the entry count only if it is already positive.
   if(MaxBroodSize > 0)
    MaxBroodSize = n;
   MeanBroodSize = mean;
   SDBroodSize = Math.Sqrt(var);
   }
  catch  {
   MessageBox.Show("Error in Brood Size Distribution.");
   return false;
   }
  return true;
  }

 public string GetBroodSizeDist()
  {
  string sizedist;
  if(BroodSizeDistribution == null || BroodSizeDistribution.Count < 1)
    return "NA";

  // Values are stored as proportions, so "1;1" comes back as "0.5000;0.5000", which
  // SetBroodSizeDist can read again.
  sizedist = BroodSizeDistribution[0].ToString("0.0000");
  for(int i = 1; i < BroodSizeDistribution.Count; i++)
    sizedist = sizedist +";"+BroodSizeDistribution[i].ToString("0.0000");
  return sizedist;
  }

    
} // end class VortexModel
} // end namespace
