/*
 * Reads animal records from a semicolon-delimited pedigree text file, and move (location history)
 * records from a comma-delimited export file, into the population. ReadPedigreePMI loads every
 * non-blank line and reads an optional version line and a header whose field names switch optional
 * columns on. It then splits each data line with specialSplit so bracketed lists stay whole, and
 * fills one animal per line by walking a running column index. The Parse helpers turn bracketed
 * sub-fields into parent lists, probabilities, user-defined values, date estimates and moves.
 * ReadMovesCSV detects the export's source from its first line, finds the field header, and
 * attaches each record's move to the matching individual's genetic and/or demographic list as
 * gdType selects. It then recomputes lost and managed status and calls ResetLists, while fields
 * such as hasGone, hasVx, indxed, pmxversion and fieldplace carry state between these steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PMxCoreData;
using System.Windows.Forms;
using System.Drawing;

namespace Genetics
{
    public partial class Population
    {
        #region Read Files

        #region Special Methods

        /// <summary>
        /// Splits s on any of delims, but keeps a run from '[' to its matching ']' as one field,
        /// brackets included; nesting is counted, so inner delimiters and brackets stay inside.
        /// Adjacent delimiters give an empty string, and a trailing delimiter adds no empty field.
        /// Example: "a;;[b;c];d" gives "a", "", "[b;c]", "d".
        /// </summary>
        private List<string> specialSplit(string s, char[] delims)
        {
            List<string> col = new List<string>();
            // Current bracket nesting depth; delimiters are honoured only at depth zero.
            int bracketcount = 0;
            // Start index of the field being collected.
            int startp = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '[')
                {
                    if (bracketcount == 0)
                    {
                        // Only the outermost '[' sets the start, so the whole bracketed text, with
                        // its brackets, becomes the field.
                        startp = i;
                    }
                    bracketcount++;
                }
                else if (s[i] == ']')
                {
                    bracketcount--;
                    // Depth below one closes the field; an unmatched ']' outside brackets also
                    // lands here, and the depth is reset to zero so parsing goes on.
                    if (bracketcount < 1)
                    {
                        col.Add(s.Substring(startp, 1 + i - startp));
                        // The character after a closing bracket is taken to be its delimiter and
                        // skipped, so the next field starts past it; without this, the delimiter
                        // would add an extra empty field.
                        i++;
                        startp = i + 1;
                        bracketcount = 0;
                    }
                }
                else if (bracketcount == 0)
                {
                    foreach (char c in delims)
                    {
                        if (c == s[i])
                        {
                            // A delimiter right after another (or at the start) yields "", keeping
                            // later column positions fixed.
                            if (startp < i) col.Add(s.Substring(startp, i - startp));
                            else col.Add("");
                            startp = i + 1;
                            break;
                        }
                    }
                }
            }
            // Adds the final field after the last delimiter, if any text remains.
            if (startp < s.Length) col.Add(s.Substring(startp, s.Length - startp));
            return col;
        }

        #endregion

        #region PMI Pedigree Input

        /// <summary>
        /// Fills animals from a pedigree file and returns false only when the file cannot be opened
        /// (after GenAbort); otherwise it returns true. The expected layout is an optional version
        /// line, a header line whose text turns optional columns on, further '#' or '*' lines, an
        /// optional "UDFs:" line, then one data line per animal. Conversion errors from malformed
        /// numeric fields are not caught here.
        /// </summary>
        private bool ReadPedigreePMI(List<animal> animals, string fileName)
        {
            StreamReader pedfile;
            try
            {
                pedfile = new StreamReader(fileName);
            }
            catch
            {
                GenAbort("PedigreeReadFailed");
                return false;
            }
            string s;
            string readtext = "";
            List<string> pedi = new List<string>();

            // read the whole file
            while (readtext != null)
            {
                // Blank and whitespace-only lines are dropped, so later checks such as pedi[i][0]
                // always look at a non-empty string.
                readtext = pedfile.ReadLine();
                if (readtext != null)
                {
                    if (readtext != "")
                    {
                        if (readtext.Trim() != "")
                        {
                            pedi.Add(readtext);
                        }
                    }
                }
            }
            pedfile.Close();
            int i, j;
            char[] delims = { ';', ':' };
            animal indiv = DefaultAnimal();

            i = 0;
            // The version is the text after the last '.', or else after the last space; a first
            // line ending "1.2.345" gives "345", which is later compared as an integer.
            if (pedi[0].StartsWith("*PMx version"))
            {
                i++;
                if (pedi[0].Contains("."))
                {
                    pmxversion = pedi[0].Substring(pedi[0].LastIndexOf('.') + 1);
                }
                else
                {
                    pmxversion = pedi[0].Substring(pedi[0].LastIndexOf(' ') + 1);
                }
            }
            else pmxversion = "";

            // Each flag comes from a case-sensitive substring test on the header line, which is
            // the first line, or the second when a version line is present.
            if (pedi[i].Contains("Gone;")) hasGone = true;
            else hasGone = false;
            if (pedi[i].Contains("Vx")) hasVx = true;
            else hasVx = false;

            // These local flags only mark columns that this method skips or reads itself; the
            // class-level flags set alongside them stay set for other code.
            bool hasrearing = false;
            if (pedi[i].Contains("Rearing")) hasrearing = true;
            bool hasdeathcode = false;
            if (pedi[i].Contains("DeathCode")) hasdeathcode = true;
            bool haslocation = false;
            if (pedi[i].Contains("BirthLocation")) haslocation = true;
            bool hasartype = false;
            if (pedi[i].Contains("AsstRepro")) hasartype = true;
            bool hasardam = false;
            if (pedi[i].Contains("ARDams")) hasardam = true;
            bool hasarsire = false;
            if (pedi[i].Contains("ARSires")) hasarsire = true;
            bool hasnbroods = false;
            if (pedi[i].Contains("NBroods")) hasnbroods = true;
            bool hasreprogoal = false;
            if (pedi[i].Contains("ReproGoals")) hasreprogoal = true;
            if (pedi[i].Contains("prOffspring(Omit")) hasprOffspring = true;
            else hasprOffspring = false;
            if (pedi[i].Contains("NOffspring(Omit")) hasNOffspring = true;
            else hasNOffspring = false;

            if (pedi[i].Contains("DemSelected")) PMIhasDemSel = true; // has demographic selected field
            else PMIhasDemSel = false;
            bool hasGenHist = false;
            if (pedi[i].Contains("GenHist")) hasGenHist = true; // has GenHist field
            if (pedi[i].Contains("Gen(Omit")) hasGen = true;
            else hasGen = false;
            if (pedi[i].Contains("K(Omit")) hasKnown = true;
            else hasKnown = false;
            if (pedi[i].Contains("Fk(Omit")) hasFknown = true;
            else hasFknown = false;

            // indxed is only ever set true here, never cleared.
            if (pedi[i].StartsWith("*Individual Data Format: Index;")) // has indexed individual
                indxed = true;
            // Skips every remaining header and comment line up to the first UDF or data line.
            while (pedi[i][0] == '#' || pedi[i][0] == '*')
            {
                i++;
            }

            // The UDF names replace any earlier list; the line is split on ';' and ':', and the
            // first piece (the "UDFs" tag) is skipped.
            if (pedi[i].StartsWith("UDFs:"))
            {
                m_UDFvars.Clear();
                string[] substring = pedi[i].Split(delims);
                for (j = 1; j < substring.GetLength(0); j++)
                {
                    m_UDFvars.Add(substring[j].Trim());
                }
                i++;
            }

            // Data lines split on ';' only, so ':' inside a field stays in that field.
            delims = new char[] { ';' };

            for (; i < pedi.Count; i++)  // go through pedigree in pedi[] , separate fields, and assign them to animals
            {
                // '#' and '*' lines among the data are ignored.
                if (pedi[i][0] != '#' && pedi[i][0] != '*')
                {
                    indiv = DefaultAnimal();
                    int q = 0;
                    List<string> sortcol = specialSplit(pedi[i], delims);

                    // The leading index column is removed, so the fixed positions below line up
                    // with unindexed files.
                    if (indxed)
                    {
                        indiv.iMatrix = Convert.ToInt32(sortcol[0]);
                        sortcol.RemoveAt(0);
                    }

                    for (j = 0; j < sortcol.Count; j++) sortcol[j] = sortcol[j].Trim();  // remove leading and trailing spaces from fields

                    // Columns 0 to 11 are fixed: ID, founder flag, entity, size, mating type,
                    // birth type, sires and their probabilities, dams and their probabilities,
                    // sire code, dam code.
                    indiv.ID = sortcol[0];

                    // A true founder column marks the animal by setting Dam to "FOUNDER".
                    if (PedFileBoolParse(sortcol[1])) indiv.Dam = "FOUNDER";

                    if (sortcol[2].StartsWith("G")) indiv.entity = Entity.Group;  // entity type of individual 
                    indiv.size = Convert.ToDouble(sortcol[3]);                                          // ramets

                    // An empty column keeps the DefaultAnimal value; unrecognised text becomes
                    // Unknown.
                    if (sortcol[4] != "")
                    {
                        switch (sortcol[4])
                        {
                            case "Sexual": indiv.matetype = MatingType.Sexual; break;
                            case "Clonal": indiv.matetype = MatingType.Clonal; break;
                            case "Selfing": indiv.matetype = MatingType.Selfing; break;
                            case "Merge": indiv.matetype = MatingType.Merge; break;
                            case "Split": indiv.matetype = MatingType.Split; break;
                            case "Haploid": indiv.matetype = MatingType.Haploid; break;
                            default: indiv.matetype = MatingType.Unknown; break;
                        }
                    }

                    if (sortcol[5] != "")
                    {
                        s = sortcol[5].ToLower();
                        // Only the lower-cased prefix is tested, so "Captive" and "capt." both
                        // give CaptiveBorn.
                        if (s.StartsWith("capt")) indiv.birthType = BirthType.CaptiveBorn;
                        else if (s.StartsWith("wild")) indiv.birthType = BirthType.WildBorn;
                        else if (s.StartsWith("conc")) indiv.birthType = BirthType.ConceivedWild;
                        else if (s.StartsWith("unkn")) indiv.birthType = BirthType.Unknown;
                        else if (s.StartsWith("oth")) indiv.birthType = BirthType.Other;
                        else indiv.birthType = BirthType.Missing;
                    }

                    // A wild or unknown marker becomes the single possible sire with probability
                    // 1, and column 7 is ignored; otherwise both lists are parsed. The IDs come
                    // from the upper-cased text.
                    s = sortcol[6].ToUpper();
                    if (s.StartsWith("WILD") || s.StartsWith("WLD") || s.StartsWith("UNK"))
                    {
                        indiv.possSires.Add(s);
                        indiv.probSires.Add(1.0);
                    }
                    else
                    {
                        indiv.possSires = ParseParents(s);
                        indiv.probSires = ParseParentProbs(sortcol[7]);
                    }
                    s = sortcol[8].ToUpper();
                    if (s.StartsWith("WILD") || s.StartsWith("WLD") || s.StartsWith("UNK"))
                    {
                        indiv.possDams.Add(s);
                        indiv.probDams.Add(1.0);
                    }
                    else
                    {
                        indiv.possDams = ParseParents(s);
                        indiv.probDams = ParseParentProbs(sortcol[9]);
                    }

                    // "None" derives the code from the parsed sire list: two IDs give Multiple,
                    // one "WLD12" gives WILD, one ordinary ID gives Single. Unmatched text leaves
                    // the default code.
                    if (sortcol[10] != "")
                    {
                        switch (sortcol[10])
                        {
                            case "Single": indiv.sirecode = ParentCode.Single; break;
                            case "Multiple": indiv.sirecode = ParentCode.Multiple; break;
                            case "UNKNOWN":
                            case "UNK": indiv.sirecode = ParentCode.UNK; break;
                            case "WILD": indiv.sirecode = ParentCode.WILD; break;
                            case "None":
                                if (indiv.possSires == null || indiv.possSires.Count == 0)
                                    indiv.sirecode = ParentCode.None;
                                else if (indiv.possSires.Count > 1)
                                    indiv.sirecode = ParentCode.Multiple;
                                else if (indiv.possSires[0].StartsWith("WILD") || indiv.possSires[0].StartsWith("WLD")) indiv.sirecode = ParentCode.WILD;
                                else if (indiv.possSires[0].StartsWith("UNK")) indiv.sirecode = ParentCode.UNK;
                                else indiv.sirecode = ParentCode.Single;
                                break;
                        }
                    }
                    // Same rules as the sire code, applied to the dam list.
                    if (sortcol[11] != "")
                    {
                        switch (sortcol[11])
                        {
                            case "Single": indiv.damcode = ParentCode.Single; break;
                            case "Multiple": indiv.damcode = ParentCode.Multiple; break;
                            case "UNK":
                            case "UNKNOWN": indiv.damcode = ParentCode.UNK; break;
                            case "WILD": indiv.damcode = ParentCode.WILD; break;
                            case "None":
                                if (indiv.possDams == null || indiv.possDams.Count == 0)
                                    indiv.damcode = ParentCode.None;
                                else if (indiv.possDams.Count > 1)
                                    indiv.damcode = ParentCode.Multiple;
                                else if (indiv.possDams[0].StartsWith("WILD") || indiv.possDams[0].StartsWith("WLD")) indiv.damcode = ParentCode.WILD;
                                else if (indiv.possDams[0].StartsWith("UNK")) indiv.damcode = ParentCode.UNK;
                                else indiv.damcode = ParentCode.Single;
                                break;
                        }
                    }

                    // From column 12 on, q is a running cursor: each optional column named in the
                    // header consumes one slot. The reads below must follow the file's column
                    // order exactly, and adding or moving a column needs its header flag checked
                    // at the same point.
                    q = 12;
                    if (hasarsire) indiv.ARSires = ParseParents(sortcol[q++]);
                    if (hasardam) indiv.ARDams = ParseParents(sortcol[q++]);

                    // Sex is matched upper-cased; "BOTH" and "HERMAPHRODITE" both give
                    // Hermaphrodite, and anything else, empty included, gives Unknown.
                    s = sortcol[q++].ToUpper();
                    switch (s)
                    {
                        case "FEMALE": indiv.sx = SexCode.Female; break;
                        case "MALE": indiv.sx = SexCode.Male; break;
                        case "BOTH":
                        case "HERMAPHRODITE": indiv.sx = SexCode.Hermaphrodite; break;
                        case "ABNORMAL": indiv.sx = SexCode.Abnormal; break;
                        case "ASEXUAL": indiv.sx = SexCode.Asexual; break;
                        default: indiv.sx = SexCode.Unknown; break;
                    }

                    s = sortcol[q++].ToUpper();
                    // An empty reproductive status keeps the default; unmatched text gives
                    // Unknown.
                    if (s != "")
                    {
                        switch (s)
                        {
                            case "FERTILE": indiv.repro = ReproductiveStatus.Fertile; break;
                            case "CONTRACEPTED": indiv.repro = ReproductiveStatus.Contracepted; break;
                            case "STERILE": indiv.repro = ReproductiveStatus.Sterile; break;
                            case "POSTREPRODUCTIVE": indiv.repro = ReproductiveStatus.PostReproductive; break;
                            default: indiv.repro = ReproductiveStatus.Unknown; break;
                        }
                    }

                    indiv.Selected = PedFileBoolParse(sortcol[q++]);

                    // The demographic-selected column exists only when the header names it.
                    if (PMIhasDemSel)
                        indiv.DemSelected = PedFileBoolParse(sortcol[q++]);

                    indiv.Alive = PedFileBoolParse(sortcol[q++]);

                    // Each date is followed by its estimate column, which ParseDateEst reads
                    // against the parsed date.
                    indiv.BDate = PMxDates.ParseDate(sortcol[q++]);
                    indiv.DOBEst = ParseDateEst(indiv.BDate, sortcol[q++]);
                    indiv.DDate = PMxDates.ParseDate(sortcol[q++]);
                    indiv.DODEst = ParseDateEst(indiv.DDate, sortcol[q++]);
                    // The death code column is skipped, not stored.
                    if (hasdeathcode) q++;
                    indiv.location = sortcol[q++];
                    indiv.PID = sortcol[q++];
                    indiv.HouseName = sortcol[q++];
                    indiv.OtherID = sortcol[q++];
                    indiv.Assocs = ParseParents(sortcol[q++]);
                    indiv.Country = sortcol[q++];
                    indiv.Region = sortcol[q++];
                    indiv.Program = sortcol[q++];
                    // The three birth-location columns are skipped.
                    if (haslocation) q += 3;
                    if (hasartype) indiv.AsstRepro = sortcol[q++];
                    indiv.SocialGroup = sortcol[q++];
                    // An empty flag gives white; otherwise the integer is read as an ARGB colour.
                    if (sortcol[q] == "") indiv.Flag = Color.White;
                    else indiv.Flag = Color.FromArgb(Convert.ToInt32(sortcol[q]));
                    q++;
                    // Brood count and rearing columns are skipped when present.
                    if (hasnbroods) q++;
                    if (hasrearing) q++;
                    if (hasreprogoal) indiv.ReproGoals = Convert.ToInt32(sortcol[q++]);

                    if (hasVx)
                    {
                        // Vx is read only for indexed files or versions dated 20170717 or later.
                        // A file without a version line counts as older.
                        if (indiv.iMatrix > -1 || (pmxversion != "" && Convert.ToInt32(pmxversion) >= 20170717))
                            indiv.Vx = Convert.ToDouble(sortcol[q++]);
                    }
                    // Three offspring values are read when present; NOffspring columns are only
                    // skipped, and only when prOffspring columns are absent.
                    if (hasprOffspring)
                    {
                        for (j = 0; j < 3; j++)
                        {
                            indiv.prOffspring[j] = Convert.ToDouble(sortcol[q++]);
                        }
                    }
                    else if (hasNOffspring)
                    {
                        q += 3;
                    }

                    // Stored values are rescaled by one millionth, so 750000 becomes 0.75; the
                    // same holds for Fknown and Gen.
                    if (hasKnown)
                    {
                        for (j = 0; j < 3; j++)
                        {
                            indiv.PedKnown[j] = Convert.ToDouble(sortcol[q++]);
                            indiv.PedKnown[j] *= .000001;
                        }
                    }

                    if (hasFknown)
                    {
                        for (j = 0; j < 3; j++)
                        {
                            indiv.Fknown[j] = Convert.ToDouble(sortcol[q++]);
                            indiv.Fknown[j] *= .000001;
                        }
                    }

                    if (hasGen)
                    {
                        for (j = 0; j < 6; j++)
                        {
                            indiv.Gen[j] = Convert.ToDouble(sortcol[q++]);
                            indiv.Gen[j] *= .000001;
                        }
                    }

                    // The six F columns are always present; only values outside [-2, 2] are
                    // rescaled, so 125000 becomes 0.125 while 0.0625 is kept.
                    for (j = 0; j < 6; j++)
                    {
                        indiv.F[j] = Convert.ToDouble(sortcol[q++]);
                        if (indiv.F[j] > 2.0 || indiv.F[j] < -2.0) indiv.F[j] *= .000001;
                    }

                    // Three always-present columns follow: UDF values, then the genetic and the
                    // demographic move lists.
                    indiv.UDFs = ParseUDFs(sortcol[q++]);
                    indiv.Moves = ParsePMIMoves(sortcol[q++]);
                    indiv.dMoves = ParsePMIMoves(sortcol[q++]);
                    // With a "Gone;" header these columns hold gone flags, so they are inverted
                    // into managed flags. Without it, files at or above a version threshold hold
                    // managed flags directly, and older files have no such columns.
                    if (hasGone)
                    {
                        indiv.GenManaged = !PedFileBoolParse(sortcol[q++]);
                        indiv.DemManaged = !PedFileBoolParse(sortcol[q++]);
                        indiv.GoneDate = PMxDates.ParseDate(sortcol[q++]);
                    }
                    else if (pmxversion != "" && Convert.ToInt32(pmxversion) >= 20180310)
                    {
                        indiv.GenManaged = PedFileBoolParse(sortcol[q++]);
                        indiv.DemManaged = PedFileBoolParse(sortcol[q++]);
                        indiv.GoneDate = PMxDates.ParseDate(sortcol[q++]);
                    }
                    // Without a GenHist column, GenHist copies Selected.
                    if (hasGenHist)
                        indiv.GenHist = PedFileBoolParse(sortcol[q++]);
                    else indiv.GenHist = indiv.Selected;

                    // Any remaining columns are notes that were split at their own semicolons;
                    // they are rejoined with "; ".
                    if (sortcol.Count > q)
                    {
                        indiv.Notes = sortcol[q++].Trim();
                        while (q < sortcol.Count)
                        {
                            indiv.Notes += "; " + sortcol[q++].Trim();
                            j++;
                        }
                    }

                    animals.Add(indiv);
                }
            }
            return true;
        }

        /// <summary>
        /// Splits on brackets, parentheses and colons, dropping empty pieces. When exactly one
        /// piece remains, known source tags are removed from it; the first piece, trimmed, is then
        /// applied to tdate through SetDateEst.
        /// </summary>
        private DateEstType ParseDateEst(DateTime tdate, string sdateest)
        {
            char[] delims = { '(', ')', ':', '[', ']' };
            DateEstType typeest = new DateEstType();
            string[] substr = sdateest.Split(delims, StringSplitOptions.RemoveEmptyEntries);
            if (substr.Length == 1)
            {
                substr[0] = substr[0].Replace("SPARKS", "");
                substr[0] = substr[0].Replace("POPLINK", "");
                substr[0] = substr[0].Replace("PopLink", "");
                substr[0] = substr[0].Replace("ZIMS", "");
            }

            typeest.SetDateEst(tdate, substr[0].Trim());
            return typeest;
        }

        /// <summary>
        /// An empty string yields UdfCount empty values, so every animal has one entry per UDF.
        /// Otherwise the non-empty pieces are returned trimmed, and a whitespace-only piece becomes
        /// "".
        /// </summary>
        private List<string> ParseUDFs(string s)
        {
            List<string> slist = new List<string>();
            char[] delims = { ';', ':', '|', '[', ']' };
            s = s.Trim();
            if (s == "")
            {
                for (int i = 0; i < UdfCount; i++)
                    slist.Add("");
            }
            else
            {
                string[] substr = s.Split(delims);
                foreach (string str in substr)
                {
                    if (str != "")
                        slist.Add(str.Trim());
                }
            }
            return slist;
        }

        /// <summary>
        /// Splits on brackets and list separators and keeps the non-blank trimmed IDs, so "[A12,
        /// B7]" gives "A12" and "B7".
        /// </summary>
        public List<string> ParseParents(string s)
        {
            List<string> slist = new List<string>();
            char[] delims = { ';', ':', '|', '[', ']', ',' };
            string[] substr = s.Split(delims);
            foreach (string str in substr)
            {
                if (str.Trim() != "")
                    slist.Add(str.Trim());
            }
            return slist;
        }

        /// <summary>
        /// A value above 1 written with no '.' or ',' is taken as scaled by a million: "500000"
        /// gives 0.5, while "0.5" stays 0.5. Unlike ParseParents, ',' is not a separator here.
        /// </summary>
        private List<double> ParseParentProbs(string s)
        {
            List<double> slist = new List<double>();
            double d;
            char[] delims = { ';', ':', '|', '[', ']' };
            string[] substr = s.Split(delims);
            foreach (string str in substr)
            {
                if (str.Trim() != "")
                {
                    d = Convert.ToDouble(str.Trim());
                    if (d > 1.0 && !str.Contains(".") && !str.Contains(","))
                    {
                        d *= .000001;
                    }
                    slist.Add(d);
                }
            }
            return slist;
        }

        /// <summary>
        /// Each '['-separated piece is prefixed "MOVE:" and parsed by ProcessMove; moves whose
        /// notes start with "Incomplete" are dropped.
        /// </summary>
        private List<move> ParseMoves(string s)
        {
            List<move> moves = new List<move>();
            char[] delims = { '[' };
            string[] substr = s.Split(delims, StringSplitOptions.RemoveEmptyEntries);
            foreach (string str in substr)
            {
                move newmove = ProcessMove("MOVE:" + str);
                if (!newmove.notes.StartsWith("Incomplete"))
                    moves.Add(newmove);
            }
            return moves;
        }

        /// <summary>
        /// Like ParseMoves, but pieces are split on brackets and '|' and parsed by ProcessMoveText
        /// without a prefix.
        /// </summary>
        private List<move> ParsePMIMoves(string s)
        {
            List<move> moves = new List<move>();
            char[] delims = { '[', ']', '|' };
            string[] substr = s.Split(delims, StringSplitOptions.RemoveEmptyEntries);
            foreach (string str in substr)
            {
                move newmove = ProcessMoveText(str);
                if (!newmove.notes.StartsWith("Incomplete"))
                    moves.Add(newmove);
            }
            return moves;
        }

        #endregion

        /// <summary>
        /// Adds moves from a CSV export to existing individuals. gdType 'g' or 'G' fills gMoves,
        /// 'd' or 'D' fills dMoves, and 'B' or 'b' fills both; only lowercase 'g' and 'd' set a
        /// file source. With add false, existing non-default moves are cleared first. It returns
        /// false when the file cannot be opened or a found header is incomplete.
        /// </summary>
        public bool ReadMovesCSV(string fileName, char gdType, bool add)
        {
            StreamReader movesfile;
            try
            {
                movesfile = new StreamReader(fileName);
            }
            catch
            {
                GenAbort("MovesCSVReadFailed");
                return false;
            }

            string s, header;
            List<string> mvs = new List<string>();
            // The first line decides the export source.
            s = movesfile.ReadLine();

            // Two source markers, or a leading "Studbook ID" heading, hand the whole file to
            // ReadMovesPopLinkCSV after closing it here, and return its result.
            if (s.Contains("ZIMS"))
            {
                movesfile.Close();
                if (gdType == 'g') GenCSVFileSource = FileSource.ZIMS;
                else if (gdType == 'd') DemogCSVFileSource = FileSource.ZIMS;
                return ReadMovesPopLinkCSV(fileName, gdType, add);
            }
            else if (s.Contains("PopLink") || s.StartsWith("\"Studbook ID") || s.StartsWith("Studbook ID"))
            {
                movesfile.Close();
                if (gdType == 'g') GenCSVFileSource = FileSource.PopLink;
                else if (gdType == 'd') DemogCSVFileSource = FileSource.PopLink;
                return ReadMovesPopLinkCSV(fileName, gdType, add);
            }
            else
            {
                // Any other first line is read by the code below as the default source.
                if (gdType == 'g') GenCSVFileSource = FileSource.SPARKS;
                else if (gdType == 'd') DemogCSVFileSource = FileSource.SPARKS;

            }
            // Any gdType other than 'g' uses the demographic source.
            if (gdType == 'g') CurrentCSVFileSource = GenCSVFileSource;
            else CurrentCSVFileSource = DemogCSVFileSource;

            mvs.Add(s);
            // Lines starting with '*' also carry filter information, passed with commas and spaces
            // trimmed from both ends.
            int filtstartplace = makeFilterInfo(fileName, SourceType.Moves);
            char[] delims = { ',', ' ' };
            while ((s = movesfile.ReadLine()) != null)
            {
                if (s.Trim() != "")
                {
                    mvs.Add(s);
                    if (s[0] == '*') readFilterInfo(filtstartplace, s.Trim(delims));
                }
            }
            movesfile.Close();
            int i;
            // Searches only the first 31 lines for the field header. readFieldPlaces fills
            // fieldplace from it; if no header is found, reading continues with fieldplace as it
            // stands.
            for (i = 0; i < mvs.Count; i++)
            {
                if (mvs[i].StartsWith("* ID") || mvs[i].StartsWith("STUD_ID") || mvs[i].StartsWith("*FIELDS:") || mvs[i].StartsWith("* FIELDS:"))
                {
                    header = mvs[i];
                    if (!readFieldPlaces(header, false))
                    {
                        GenAbort("File header is missing or incomplete.");
                        return false;
                    }
                    else
                    {
                        break;
                    }
                }
                else if (i > 30) break;
            }
            // When replacing, a lone "Default" move survives and every other move is cleared.
            // DemSelected is reset unless demographic selection was read from the pedigree or the
            // notes mention it.
            if (!add)
            {
                if (gdType == 'B' || gdType == 'b' || gdType == 'd' || gdType == 'D')
                {
                    foreach (Individual ind in m_ilMaster)
                    {
                        if (!hasDemSel && !ind.Notes.Contains(PMxWarning.StringLibrary.LookupValueFromKey("DemSelected")))
                        {
                            ind.DemSelected = false;
                        }
                        if ((ind.dMoves.Count != 1) || (ind.dMoves[0].notes == null) || (!ind.dMoves[0].notes.StartsWith("Default")))
                            ind.dMoves.Clear();
                    }
                }
                if (gdType == 'B' || gdType == 'b' || gdType == 'g' || gdType == 'G')
                {
                    foreach (Individual ind in m_ilMaster)
                    {
                        if ((ind.gMoves.Count != 1) || (ind.gMoves[0].notes == null) || (!ind.gMoves[0].notes.StartsWith("Default")))
                            ind.gMoves.Clear();
                    }
                }
            }
            // Records split on ';', ':', ',' and tab, so a value containing any of these shifts
            // the later field positions.
            delims = new char[] { ';', ':', ',', '\t' };
            i = 0;
            Individual matchedind = null;
            // A leading header line and a UDF line are skipped only when they sit at the very
            // start of the file.
            if (mvs[i].StartsWith("STUD_ID")) i++;
            if (mvs[i].StartsWith("UDFs:")) i++;
            while (i < mvs.Count)
            {
                s = mvs[i].ToUpper();
                string[] substring = mvs[i].Split(delims);
                move newmove = new move();
                // An "ID:" record builds one move spanning birth to death, with typein Birth.
                if (s.StartsWith("ID:"))
                {
                    try
                    {
                        // A lookup that throws gives a warning and skips the record; a null result
                        // skips it silently.
                        matchedind = GetIndividual(substring[fieldplace.UniqueID].Trim());
                    }
                    catch
                    {
                        GenWarning("CannotFindMoveIndividual");
                        i++;
                        continue;
                    }
                    if (matchedind == null)
                    {
                        i++;
                        continue;
                    }

                    newmove.notes = "Default created from birth and death dates";
                    if (fieldplace.DateIn >= 0) newmove.datein = PMxDates.ParseDate(substring[fieldplace.DateIn]);
                    newmove.typein = MoveType.Birth;

                    // The estimate comes from its own column if there is one; otherwise a
                    // four-character date is taken as year-only ("Y"), and anything else gets no
                    // estimate.
                    if (fieldplace.InEst >= 0)
                    {
                        newmove.dateinEst.SetDateEst(newmove.datein, substring[fieldplace.InEst].Trim());
                    }
                    else if (fieldplace.DateIn >= 0 && substring[fieldplace.DateIn].Length == 4)
                    {
                        newmove.dateinEst.SetDateEst(newmove.datein, "Y");
                    }
                    else newmove.dateinEst.SetDateEst(newmove.datein, "");

                    // A missing out date becomes the analysis date and is noted in the move; a
                    // living animal then leaves as AliveOut.
                    if (fieldplace.DateOut < 0 || substring[fieldplace.DateOut].Trim() == "")
                    {
                        newmove.dateout = m_AnalysisDate;
                        newmove.notes += " missing dateout";
                        if (matchedind.Alive) newmove.typeout = MoveType.AliveOut;
                        else newmove.typeout = MoveType.Unknown;
                    }
                    else
                    {
                        newmove.dateout = PMxDates.ParseDate(substring[fieldplace.DateOut]);
                        newmove.typeout = MoveType.Death;
                    }

                    if (fieldplace.OutEst >= 0)
                    {
                        newmove.dateoutEst.SetDateEst(newmove.dateout, substring[fieldplace.OutEst].Trim());
                    }
                    else if (fieldplace.DateOut >= 0 && substring[fieldplace.DateOut].Length == 4)
                    {
                        newmove.dateoutEst.SetDateEst(newmove.dateout, "Y");
                    }
                    else newmove.dateoutEst.SetDateEst(newmove.dateout, "");

                    if (fieldplace.Location >= 0) newmove.location = substring[fieldplace.Location].Trim();
                }
                else if (s.StartsWith("MOVE:") || s.StartsWith("*MOVE") || s.StartsWith("IMOVE:") || s.StartsWith("*IMOVE"))
                {
                    // Move records are parsed from the raw line by ProcessNewMove; only the
                    // individual lookup uses the split fields.
                    try
                    {
                        matchedind = GetIndividual(substring[fieldplace.UniqueID].Trim());
                    }
                    catch
                    {
                        GenWarning("CannotFindMoveIndividual");
                        i++;
                        continue;
                    }
                    if (matchedind == null)
                    {
                        i++;
                        continue;
                    }

                    newmove = ProcessNewMove(mvs[i]);

                    // An open-ended move of a living animal is marked AliveOut.
                    if (matchedind.Alive && newmove.typeout == MoveType.Unknown)
                        newmove.typeout = MoveType.AliveOut;
                }
                else if (s[0] == '#' || s[0] == '*' || substring.GetUpperBound(0) < 3 ||
                        s.StartsWith("SIRE") || s.StartsWith("DAM") || s.StartsWith("ISIRE") ||
                        s.StartsWith("IDAM") || s.StartsWith("IUNK") || s.StartsWith("UNK"))
                {
                    // Comment lines, lines with fewer than four fields, and parent lines are
                    // skipped.
                    i++;
                    continue;
                }
                else
                {
                    try
                    {
                        matchedind = GetIndividual(substring[fieldplace.UniqueID].Trim());
                    }
                    catch
                    {
                        GenWarning("CannotFindMoveIndividual");
                        i++;
                        continue;
                    }
                    if (matchedind == null)
                    {
                        i++;
                        continue;
                    }

                    // A plain exchange record counts as a birth when it starts on or before the
                    // birth date, and as a death when it ends on or after the death date. Its
                    // out-date estimate is set only for year-only dates.
                    newmove.notes = "From exchange data set";
                    if (fieldplace.DateIn >= 0) newmove.datein = PMxDates.ParseDate(substring[fieldplace.DateIn]);

                    if (newmove.datein <= matchedind.BirthDate) newmove.typein = MoveType.Birth;
                    else newmove.typein = MoveType.Unknown;

                    if (fieldplace.InEst >= 0)
                    {
                        newmove.dateinEst.SetDateEst(newmove.datein, substring[fieldplace.InEst].Trim());
                    }
                    else if (fieldplace.DateIn >= 0 && substring[fieldplace.DateIn].Length == 4)
                    {
                        newmove.dateinEst.SetDateEst(newmove.datein, "Y");
                    }
                    else newmove.dateinEst.SetDateEst(newmove.datein, "");

                    if (fieldplace.DateOut < 0 || substring[fieldplace.DateOut].Trim() == "")
                    {
                        newmove.dateout = m_AnalysisDate;
                        newmove.notes += " missing dateout";
                        if (matchedind.Alive) newmove.typeout = MoveType.AliveOut;
                        else newmove.typeout = MoveType.Unknown;
                    }
                    else
                    {
                        newmove.dateout = PMxDates.ParseDate(substring[fieldplace.DateOut]);
                        if (newmove.dateout >= matchedind.DeathDate) newmove.typeout = MoveType.Death;
                        else newmove.typeout = MoveType.Unknown;
                    }

                    if (fieldplace.DateOut >= 0 && substring[fieldplace.DateOut].Length == 4)
                    {
                        newmove.dateoutEst.SetDateEst(newmove.dateout, "Y");
                    }

                    if (fieldplace.Location >= 0) newmove.location = substring[fieldplace.Location].Trim();
                }
                if (gdType == 'g' || gdType == 'G' || gdType == 'B' || gdType == 'b')
                {
                    // A lone "Default" move is replaced by the first real move instead of being
                    // kept beside it.
                    if ((matchedind.gMoves.Count == 1) && (matchedind.gMoves[0].notes != null) && (matchedind.gMoves[0].notes.StartsWith("Default")))
                        matchedind.gMoves.Clear();
                    matchedind.gMoves.Add(newmove);
                }
                if (gdType == 'd' || gdType == 'D' || gdType == 'B' || gdType == 'b')
                {
                    if ((matchedind.dMoves.Count == 1) && (matchedind.dMoves[0].notes != null) && (matchedind.dMoves[0].notes.StartsWith("Default")))
                        matchedind.dMoves.Clear();
                    if (newmove.notes.Contains("missing dateout")) newmove.dateout = m_AnalysisDate;
                    matchedind.dMoves.Add(newmove);
                    // Any individual that gains a demographic move becomes DemSelected, unless
                    // demographic selection came from the pedigree or the notes mention it.
                    if (!hasDemSel && !matchedind.Notes.Contains(PMxWarning.StringLibrary.LookupValueFromKey("DemSelected")))
                    {
                        matchedind.DemSelected = true;
                    }
                }

                i++;
            }

            // Recomputes lost, left-to-follow and managed status from each individual's last
            // genetic move.
            if (gdType == 'g' || gdType == 'G' || gdType == 'B' || gdType == 'b')
            {
                foreach (Individual ind in m_ilMaster)
                {
                    bool genMove = true;
                    bool demMove = true;
                    string t, notes;
                    notes = ind.Notes;
                    // Notes containing these looked-up texts mark genetic status as set by hand,
                    // so genMove false leaves it unchanged; the two checks below do the same for
                    // demographic status.
                    t = " " + PMxWarning.StringLibrary.LookupValueFromKey("Gone");
                    if (notes.Contains(t)) genMove = false;
                    t = " " + PMxWarning.StringLibrary.LookupValueFromKey("GenManaged");
                    if (notes.Contains(t)) genMove = false;
                    t = PMxWarning.StringLibrary.LookupValueFromKey("GoneDate");
                    if (notes.Contains(t))
                        genMove = false;
                    if (notes.Contains(PMxWarning.StringLibrary.LookupValueFromKey("DemGone")))
                        demMove = false;
                    if (notes.Contains(PMxWarning.StringLibrary.LookupValueFromKey("DemManaged")))
                        demMove = false;
                    if (ind.gMoves.Count > 0)
                    {
                        move lastmove = ind.gMoves[ind.gMoves.Count - 1];
                        // Lost and ltf are updated only when the last move ended on or before the
                        // analysis date; otherwise they keep their values.
                        if (lastmove.dateout.Date <= m_AnalysisDate.Date)
                        { // move ended
                            if (lastmove.typeout == MoveType.Lost)
                                ind.Lost = true;
                            else ind.Lost = false;
                            if (lastmove.typeout == MoveType.Lost || lastmove.typeout == MoveType.RightExit ||
                                lastmove.typeout == MoveType.Lost || lastmove.typeout == MoveType.RightExit)
                                ind.ltf = true;
                            else ind.ltf = false;
                        }
                    }
                    if (genMove || demMove)
                    {
                        // Managed status starts from Selected and is then cleared below.
                        if (genMove)
                        {
                            if (ind.Selected) ind.GenManaged = true;
                            else ind.GenManaged = false;
                        }
                        if (demMove)
                        {
                            if (ind.Selected) ind.DemManaged = true;
                            else ind.DemManaged = false;
                        }
                        if (ind.gMoves.Count > 0)
                        {
                            move lastmove = ind.gMoves[ind.gMoves.Count - 1];
                            // A last move not ending AliveOut sets GoneDate to its out date, even
                            // a future one. Example: Selected, alive, last move ending Unknown
                            // after the analysis date keeps GenManaged true but gets that
                            // GoneDate.
                            if (lastmove.typeout != MoveType.AliveOut)
                            {
                                if (genMove)
                                    ind.GoneDate = lastmove.dateout;
                                if (lastmove.dateout.Date <= m_AnalysisDate.Date)
                                { // move ended
                                    if (genMove)
                                        ind.GenManaged = false;
                                    if (demMove)
                                        ind.DemManaged = false;
                                }
                            }
                        }
                        // A dead individual is never left managed.
                        if (!ind.Alive)
                        {
                            if (genMove) ind.GenManaged = false;
                            if (demMove) ind.DemManaged = false;
                        }
                    }
                }
            }
            // Runs once, after every individual's moves and statuses are updated.
            ResetLists(true);
            return true;
        }

        #endregion
    }
}
