/*
 * Opens the PDF manual, either at its start or at a page looked up by section name. LoadHelp calls
 * FindReader to store the program associated with ".pdf", then reads PMxHelp.csv from the startup
 * folder into the shared h_allStrings table. The file's first row names languages, and each later
 * row gives a section label and its page in each language. LaunchHelp(sectionName) looks up the
 * page and starts the reader there, opening the manual at its start when the lookup or the launch
 * fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;


namespace PMxCoreData
{
    /// <summary>
    /// Routines that manage a broad API help system.
    /// 
    /// Requires statics:string PMxHelp.HelpFile - location of manual with text labeled by language
    /// 
    /// </summary>
    public static class PMxHelp
    {

        /// <summary>
        /// Maps each section label to its page text for the language chosen in LoadHelp; until
        /// LoadHelp runs it is empty and every section lookup falls back to the plain manual.
        /// </summary>
        static System.Collections.Hashtable h_allStrings = new System.Collections.Hashtable();

        static string m_HelpFile = Path.Combine(Application.StartupPath, "PMxManual.pdf");

        static string m_AcrobatReader = null;

        public static void FindReader()
        {

            try
            {
                // detect where reader exist
                FileAssociation fa = new FileAssociation();

                
                // If the lookup throws, the reader stays null and LaunchHelp(int) cannot start it.
                m_AcrobatReader = fa.Get(".pdf");
            }
            catch
            {
                // no reader if fails
                m_AcrobatReader = null;
                
            }

        }

        public static void LaunchHelp()
        {
            // Mono starts no document itself, so there xdg-open hands the manual to the PDF viewer.
            if (Environment.OSVersion.Platform == PlatformID.Unix) System.Diagnostics.Process.Start("xdg-open", "\"" + m_HelpFile + "\"");
            else System.Diagnostics.Process.Start( m_HelpFile );
        }

        public static void LaunchHelp(string sectionName)
        {
            try
            {
                // A missing label makes the indexer return null, so ToString throws; that, a
                // non-numeric page or a failed page launch all reach the catch.
                int page = Convert.ToInt32(h_allStrings[sectionName].ToString());
                LaunchHelp(page);
            }
            catch
            {
                LaunchHelp();
            }

        }

        public static void LaunchHelp(int pageNumber)
        {

            // For page 12 the arguments read /A "page= 12" "<startup folder>\PMxManual.pdf".
            System.Diagnostics.Process.Start(m_AcrobatReader, @"/A ""page= " + (pageNumber.ToString()) + @""" """ + @m_HelpFile + @"""");

        }


        // load the help page index for the requested language
        public static void LoadHelp(string language)
        {
            FindReader();

            List<string> words = new List<string>();
            List<string> labels = new List<string>();

            // read the help index file
            StreamReader r = new StreamReader(Application.StartupPath + "\\PMxHelp.csv");
            string templine = "";
            List<string> alllines = new List<string>();

            while (templine != null)
            {
                templine = r.ReadLine();
                if (templine != null)
                {
                    if (!(templine == "") && !(templine.Trim() == ""))
                    {
                        alllines.Add(templine);
                    }

                }
            }
            r.Close();

            int n;

            // The header row's column 0 holds the labels; languages are matched case-insensitively
            // from column 1, and an unknown language falls back to column 1.
            string[] items = alllines[0].Split(',');
            n = 1;
            while (n < items.Length)
            {
                if (String.Compare(items[n], language, true) == 0)
                {
                    break;
                }
                n++;
            }
            int column;

            if (n < 1 || n >= items.Length)
            {
                column = 1;
            }
            else
            {
                column = n;
            }

            n = 1;
            while (n < alllines.Count)
            {
                // Rows with an empty first field are skipped, and a blank cell in the chosen
                // column takes column 1: with column 2 chosen, "Intro,5,," stores "5".
                items = alllines[n].Split(',');
                if (!(items[0] == ""))
                {
                    labels.Add(items[0]);
                    templine = items[column];
                    if (templine.Trim() == "")
                    {
                        words.Add(items[1]);
                    }
                    else
                    {
                        words.Add(items[column]);
                    }

                }
                n++;
            }

            try
            {
                // empty entries of the requested language were back-filled from the first column
                n = 0;
                while (n < labels.Count)
                {
                    // Hashtable.Add throws on a duplicate label, so the empty catch stops loading
                    // there and keeps only the entries added before it.
                    h_allStrings.Add(labels[n], words[n]);
                    n++;
                }
            }
            catch
            {
            }
        }
    }
}
