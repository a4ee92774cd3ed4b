using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using PMxCoreData;


namespace Demography
{
	/// <summary>
	/// A collection of methods commonly used in this implementation of the demograpy module.
	/// </summary>
	public class Tools
	{
        public Tools()
		{
		}


		/// <summary>
		/// Given two values this method retuns the average of the two.
		/// 
		/// We need to do some special calculations in this implementation of the demography module for which 
		/// thsi method became a necessary function.
		/// </summary>
		/// <param name="p"></param>
		/// <param name="p_2"></param>
		/// <returns></returns>
		public static double Average(double p, double p_2)
		{
			return (p + p_2) / 2.0;
		}

		/// <summary>
		/// Given a list of doubles, this method counts the sum and then returns it.
		/// 
		/// It is used a lot in this implementation of the demography module to average columns in lifetables.
		/// </summary>
		/// <param name="a"></param>
		/// <returns></returns>
        public static double SumOf(List<double> a)
        {
            double sum = 0;

            foreach (double piece in a)
                sum = sum + piece;

            return sum;           
        }

        public static double SumOf( List<int> a)
        {
            double sum = 0;

            foreach (double piece in a)
                sum = sum + piece;

            return sum;
        }

        public static double SumOf(int[] i)
        {
            double sum = 0;

            foreach (int x in i)
                sum += x;

            return sum;
        }

        // added for completness
        public static double SumOf(List<List<Individual>> list)
        {
            double sum = 0;
            foreach (List<Individual> i in list)
                sum += i.Count;

            return sum;
        }

        public static double SumOf(double[] data)
        {
            double result = 0;
            foreach (double d in data)
                result += d;

            return result;
        }

        public static int MaxN(List<List<Individual>> list)
        {
            int max = 0;

            foreach (List<Individual> i in list)
                if (i.Count > max)
                    max = i.Count;

            return max;
        }

        public static List<double> CopyListDouble(List<double> from)
        {
            List<double> result = new List<double>();

            foreach (double d in from)
                result.Add(d);

            return result;
        }

        public static List<int> CopyListInt(List<int> from)
        {
            List<int> result = new List<int>();

            foreach (int d in from)
                result.Add(d);
            // notice how implicit conversion does not work for list casting, awesome.

            return result;
        }

        public static List<double> ConvertIntListToDouble(List<int> from)
        {
            List<double> result = new List<double>();

            foreach (int item in from)
                result.Add(Convert.ToDouble(item));

            return result;
        }

        /// <summary>
        /// Returns the the list with all of the elements from the index specificed.
        /// </summary>
        /// <param name="from"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static List<double> CopyListDouble(List<double> from, int index)
        {
            List<double> result = new List<double>();

            for(int i = index; i < from.Count; i++)
                result.Add(from[i]);

            return result;
        }

        public static List<string> CopyList(List<String> from)
        {
            List<string> result = new List<string>();

            foreach (string d in from)
                result.Add(d);

            return result;
        }

        /// <summary>
        /// This method rounds any double value to the nearest point five.  It is especially 
        /// useful for the graphics trapolating functions.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static double RoundToNearestPointFive(double x)
        {
            // The cast truncates toward zero, so this rounds to the nearest 0.5 only for
            // non-negative x. For example, 1.3 becomes (int)3.1 = 3, giving 1.5, and 1.2 becomes
            // (int)2.9 = 2, giving 1.0.
            return (((int)((x + 0.25) * 2)) * 0.5);
        }

        /// <summary>
        /// Sums the values in two double lists and sends back a list with those values.
        /// Throws an exception if the lists are not the same size.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static List<double> SumDoubleList(List<double> a, List<double> b)
        {
            if (a.Count != b.Count)
                throw new Exception("Demography.ErrorSumDoubleList"); // is used!!

            List<double> result = new List<double>();
            for (int i = 0; i < a.Count; i++)
                result.Add(a[i] + b[i]);
            return result;
        }

        /// <summary>
        /// Calculates a median of there input variables.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        /// <returns></returns>
        public static double Med(double a, double b, double c)
        {
            List<double> med = new List<double>(new double[] { a, b, c });
            med.Sort();
            return (med[1]);
        }


        /// <summary>
        /// A short method to smooth a peice of data.  This is used to smooth y values when creating
        /// control points for the hazard.  10-3-2001
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static List<double> TukeySmooth(List<double> a)
        {
            double temp;
            List<double> average = new List<double>();
            int size = a.Count - 1;

            average.Add(a[0]); //this adds the edge of the piece, meaning we start k =1

            for (int k = 1; k <= size - 1; k++)
                average.Add(Med(a[k - 1], a[k], a[k + 1]));

            // For example, with a[n-2] = 2, a[n-1] = 3 and a[n] = 10, temp is 5, so the last value
            // becomes Med(3, 10, 5) = 5.
            temp = (3 * a[size - 1])-(2 * a[size - 2]);
            average.Add(Med(a[size - 1], a[size], temp));

            return average;
        }

        /// <summary>
        /// This is used to validate a double value.  If the value cannot be converted
        /// to a double returns 0, unless it ends with an end-of-file character, which is
        /// then stripped before trying again.
        /// </summary>
        /// <param name="s">A string to be converted or tested.</param>
        /// <returns></returns>
        public static double isdouble(string s)
        {
            double temp = 0;

            try
            {
                temp =  Convert.ToDouble(s);
            }
            catch
            {
                // Character 26 is the end-of-file marker (Ctrl+Z) that may trail text read from
                // files.
                if (s.Length > 0 && s[s.Length - 1] == 26)
                {
                    s = s.Substring(0, s.Length - 1);
                    try
                    {
                        temp = Convert.ToDouble(s);
                    }
                    catch
                    {
                        throw new Exception("");
                    }
                }
            }

            return temp;
        }

        /// <summary>
        /// This method returns the average of the values in a list.
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static double AverageList(List<double> d)
        {
            double result = 0;
            // An empty list returns 0 rather than NaN from 0/0.
            if (d.Count == 0)
                result = 0;
            else
                result = SumOf(d) / d.Count;

            return result;
        }

        public static double AverageList(List<int> s)
        {
            double result = 0;

            if (s.Count == 0)
                result = 0;
            else
                result = SumOf(s) / s.Count;

            return result;
        }

        /// <summary>
        /// This method puts zeros in every entry in the given list.  This may seem rather useless
        /// however C# does not do this by any constructor, and the data types used in this implementation
        /// of the Demography module often need to be zeroed explicitly.  :/-
        /// </summary>
        /// <param name="l"></param>
        public static void Zero(List<double> l)
        {
            for (int i = 0; i < l.Count; i++)
                l[i] = 0;
        }

        public static void Zero(double[] l)
        {
            for (int i = 0; i < l.Length; i++)
                l[i] = 0;
        }

        public static void Zero(List<int> l)
        {
            for (int i = 0; i < l.Count; i++)
                l[i] = 0;
        }

        /// <summary>
        /// This method will return a list of the Gans names only, which is often useful
        /// to look at when we do not want to see lots of extraneous information about
        /// individuals.
        /// 
        /// This method was added as a necessity for comparing lists of recruits who recent
        /// changed ownership.
        /// </summary>
        /// <param name="iList"></param>
        /// <returns></returns>
        public static List<string> ShowOnlyGans(List<Individual> iList)
        {
            List<string> ganList = new List<string>();
            foreach (Individual i in iList)
                ganList.Add(i.ID);

            return ganList;
        }

        /// <summary>
        /// Given a value this method will tell us if it is outside the range determined by x and tol.
        /// We use this method to validate the values that come from the actor agree percentage stuff on the
        /// attrition tab.  Notice it is general enough, though that it need not be used for agree percentages
        /// alone.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="x"></param>
        /// <param name="tol"></param>
        public static bool IsOutOfRange(double value, double x, double tol)
        {
            bool result = false;

            // The bounds are inclusive, so a value of exactly x ± tol counts as in range.
            if (value < x - tol || value > x + tol)
                result = true; // it's out of the accepted range

            return result;
        }

        /// <summary>
        /// This method replaces a dying string method.  It will take a string and return a 
        /// captialized version of it.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string ToTitleCase(string text)
        {
            return Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(text);
        }

        /// <summary>
        /// Returns the double squared.
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static double Squared(double d)
        {
            return Math.Pow(d, 2);
        }

        /// <summary>
        /// This method finds the chisquare value with a sent list of values which are counted and then
        /// compared to the average.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static double GetChiSquare(List<double> data)
        {
            double sum = SumOf(data);
            double chisq = 0;

            // count the summary statistics.
            foreach (double d in data)
                chisq += Tools.Squared((sum / data.Count) - d) / (sum / data.Count);

            return chisq;
        }

        /// <summary>
        /// This method is used when counting the chi square value between two lists.
        /// Like the amount of time that the bison lived, the hunting seasons they lived through, and the conditions
        /// they faced.
        /// </summary>
        /// <param name="d1"></param>
        /// <param name="d2"></param>
        /// <returns></returns>
        public static double GetChiSquare(List<double> d1, List<double> d2)	
        {
            double chisq = 0;
            List<double> s1_s2 = new List<double>();
            List<double> d1_d2 = new List<double>();
            double TOTt = 0;

            /***finding the chi square from the data***/
            s1_s2.Add(SumOf(d1));
            s1_s2.Add(SumOf(d2));

            // Loops over d2.Count while the loops below use d1.Count, so unequal lengths throw.
            for (int i = 0; i < d2.Count; i++)
                d1_d2.Add(d1[i] + d2[i]);

            TOTt = SumOf(d1) + SumOf(d2);

            if (TOTt == 0)
                return 0;

            double o;  // observed value
            double e;  //expected value

            // summary statistics 1
            for (int i = 0; i < d1.Count; i++)
            {
                o = d1[i];
                e = s1_s2[0] * d1_d2[i] / TOTt;
                if (e > 0)
                    chisq += Tools.Squared(o - e) / e;
            }

            // summary statistics 2
            for (int j = 0; j < d1.Count; j++)
            {
                o = d2[j];
                e = s1_s2[1] * d1_d2[j] / TOTt;
                if (e > 0)
                    chisq += Tools.Squared(o - e) / e;
            }

            return chisq;
        }

        /// <summary>
        /// This method simply returns the names of the months in a list.
        /// </summary>
        /// <returns>The Months as a List</returns>
        public static List<String> GetMonthNames()
        {
            List<string> ret = new List<string>();
            // The parse follows the current culture, and the names come out in the current
            // culture's language.
            DateTime date1 = Convert.ToDateTime("1/1/2000");

            for (int i = 0; i < 12; i++)
            {
                DateTime date = date1.AddMonths(i);
                ret.Add(date.ToString("MMMM"));
            }

            return ret;
        }

        /// <summary>
        /// Takes a list of strings and creates a comma seperated string of it.
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static String ListCSString(List<string> list) 
        {
            string ret = "";
            foreach (string s in list)
                ret = ret + s + ",";

            return ret;
        }


        /// <summary>
        /// This algorithm is used to return an x minimum value from a list
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static double XMin(List<double> list) 
        {
            if (list.Count == 0)
                return 0.0;

            double min = list[0];

            for(int i = 1; i < list.Count; i++ )
                if (list[i] < min)
                    min = list[i];

            return min;

        }


        /// <summary>
        /// This algorithm takes a list and returns the maximum x of that list. 
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static double xMax(List<double> list) 
        {
            if (list.Count == 0)
                return 0.0;

            double max = list[0];

            for(int i = 1; i < list.Count; i++ )
                if (list[i] > max)
                    max = list[i];

            return max;
        }

        ///<summary>
        /// A method writes the states of every animal in a list.
        /// </summary>
        /// <param name="list"></param>
        public static void ListIndividualToFile(List<Individual> list, string workingFolder, String filename) 
        {
            // The folder and file name are joined with no separator, so workingFolder must end
            // with one.
            filename = workingFolder + filename;
            TextWriter writeAfter = new StreamWriter(filename);
            string line = "";
            string sep = ";";
            writeAfter.WriteLine("ID; Sex; Sire; Dam; DOB; DOD; Alive; GenManaged; Location");
            foreach (Individual ind in list)
            {
                line = (ind.ID + sep + ind.Sex.ToString() + sep + ind._GetSire() + sep + ind._GetDam() 
                    + sep + ind.BirthDate.ToShortDateString()  + sep + ind.DeathDate.ToShortDateString() 
                    + sep + ind.Alive.ToString() + sep + ind.GenManaged.ToString() + sep + ind.Location      );

                writeAfter.WriteLine(line);
            }

            writeAfter.Close();
        }

        /// <summary>
        /// This method converts a list of int's to a list of Double's since there is no implicit converson.
        /// This is used in graph the results of the evaluation replay.
        /// </summary>
        /// <param name="iL"></param>
        /// <returns></returns>
        public static List<Double> ConvertToDoubleList(List<int> iL) 
        {
            // Implicit int to double conversion, one element at a time.
            return iL.ConvertAll<double>(x=>x);
        }


        /// <summary>
        /// A utility method that writes the contents of a 2-d array for you.  It is useful for 
        /// debugging and looking at covariance matrixes which were all I used it for.
        /// </summary>
        /// <param name="a"></param>
        public static void ExportIntArray(int[,] a)
        {
            TextWriter tw = new System.IO.StreamWriter(@"c:Data.txt");

            string row;
            for (int i = 0; i < a.GetLength(0); i++)
            {
                row = "";
                for (int j = 0; j < a.GetLength(1); j++)
                    row += a[i, j].ToString() + ",";

                tw.WriteLine(row);
            }
            tw.Close();
        }

        /// <summary>
        /// Utility method that opens a filename in notepad.  This is useful for writing out data for 
        /// users.
        /// </summary>
        /// <param name="filename"></param>
        public static void OpenInNotebook(string filename)
        {
            System.Diagnostics.Process.Start("notepad.exe", filename);
        }

        /// <summary>
        /// Two-sided standard normal critical values. Any interval not listed falls back to 95%.
        /// </summary>
        public static double ZValue(DemoEnums.ConfidenceInterval CI)
        {
            if (CI == DemoEnums.ConfidenceInterval.is68)
                return 1.0;
            else if (CI == DemoEnums.ConfidenceInterval.is75)
                return 1.15034938;
            else if (CI == DemoEnums.ConfidenceInterval.is90)
                return 1.644853627;
            else
                return 1.959963985;
        }

    }
}
