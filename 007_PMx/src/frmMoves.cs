/*
 * Lets the user view and edit move records in a grid and writes the edits back to the individuals.
 * The constructor builds the header row; fillMoves or fillIndMoves then sets the GM mode and adds
 * one row per move from either the genetics list (gMoves) or the demography list (dMoves), with
 * the owning Individual kept in hidden column 9. On Apply, the chosen lists are rebuilt from the
 * grid rows. Individuals whose last move is a death are marked dead. In genetics mode, each
 * individual's last move also sets its managed, lost and lost-to-follow-up state. Apply sets the
 * project's changed flags and then closes the dialog.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Genetics;



namespace PMx
{
    public partial class frmMoves : Form
    {
        /// <summary>
        /// Only row 0 exists after construction. Rows 1 and up are added by the fill methods, one
        /// per move, so a grid row index minus one is the move's position in the order it was
        /// filled.
        /// </summary>
        public frmMoves(PMxProject proj)
        {
            InitializeComponent();
            m_Project = proj;
            m_pop = m_Project.GenPopulation;
            this.fgMoves.Rows.Count = 1;
            // Columns 0 to 8 are the visible fields, and column 9 holds the Individual object that
            // the Apply handler reads back. Column 9 is hidden and cannot be dragged, so it stays
            // at index 9.
            this.fgMoves.Cols.Count = 10;
            this.fgMoves.Cols[0].AllowDragging = false;
            this.fgMoves.Cols[9].AllowDragging = false;
            this.fgMoves.Cols[9].Visible = false;
            // Deleting rows from the grid is turned off; a move is removed by clearing its DateIn,
            // since Apply skips such rows after emptying the lists.
            this.fgMoves.AllowDelete = false;
            this.fgMoves[0, 0] = m_Project.StringLibrary.LookupValueFromKey("UniqueID");
            this.fgMoves[0, 1] = m_Project.StringLibrary.LookupValueFromKey("DateIn");
            this.fgMoves[0, 2] = m_Project.StringLibrary.LookupValueFromKey("DateInEst");
            this.fgMoves[0, 3] = m_Project.StringLibrary.LookupValueFromKey("TypeIn");
            this.fgMoves[0, 4] = m_Project.StringLibrary.LookupValueFromKey("DateOut");
            this.fgMoves[0, 5] = m_Project.StringLibrary.LookupValueFromKey("DateOutEst");
            this.fgMoves[0, 6] = m_Project.StringLibrary.LookupValueFromKey("TypeOut");
            this.fgMoves[0, 7] = m_Project.StringLibrary.LookupValueFromKey("Location");
            this.fgMoves[0, 8] = m_Project.StringLibrary.LookupValueFromKey("Notes");
        }

        private Population m_pop;
        /// <summary>
        /// True means the grid shows gMoves, false means dMoves. It is set by whichever fill method
        /// ran last, and Apply reads it to know which lists to rebuild.
        /// </summary>
        private bool GM = true;
        private PMxProject m_Project;

        private void frmMoves_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                PMxCoreData.PMxHelp.LaunchHelp("Moves");
            }
        }

        /// <summary>
        /// Adds one individual's moves below any rows already present, since the row count is not
        /// reset here. The ID comes from GetIDPad, while fillMoves uses GetIDPadU.
        /// </summary>
        public void fillIndMoves(PMxCoreData.Individual ind,bool gm)
        {
            GM = gm;
            if (gm)
            {
                this.Text = "Genetics Move Records";
                for (int m = 0; m < ind.gMoves.Count; m++)
                {
                    // Cnt is the index of the row about to be added. With only the header row, Cnt
                    // is 1 and the count becomes 2.
                    int Cnt = this.fgMoves.Rows.Count;
                    this.fgMoves.Rows.Count = Cnt + 1;
                    PMxCoreData.move M = ind.gMoves[m];
                    this.fgMoves[Cnt, 0] = ind.GetIDPad();
                    this.fgMoves[Cnt, 1] = M.datein.ToString("yyyy-MM-dd");
                    this.fgMoves[Cnt, 2] = M.dateinEst.AsString();
                    this.fgMoves[Cnt, 3] = M.typein.ToString();
                    this.fgMoves[Cnt, 4] = M.dateout.ToString("yyyy-MM-dd");
                    this.fgMoves[Cnt, 5] = M.dateoutEst.AsString();
                    this.fgMoves[Cnt, 6] = M.typeout.ToString();
                    this.fgMoves[Cnt, 7] = M.location;
                    this.fgMoves[Cnt, 8] = M.notes;
                    this.fgMoves[Cnt, 9] = ind;
                }
            }
            else
            {
                this.Text = "Demography Move Records";
                for (int m = 0; m < ind.dMoves.Count; m++)
                {
                    int Cnt = this.fgMoves.Rows.Count;
                    this.fgMoves.Rows.Count = Cnt + 1;
                    PMxCoreData.move M = ind.dMoves[m];
                    this.fgMoves[Cnt, 0] = ind.GetIDPad();
                    this.fgMoves[Cnt, 1] = M.datein.ToString("yyyy-MM-dd");
                    this.fgMoves[Cnt, 2] = M.dateinEst.AsString();
                    this.fgMoves[Cnt, 3] = M.typein.ToString();
                    this.fgMoves[Cnt, 4] = M.dateout.ToString("yyyy-MM-dd");
                    this.fgMoves[Cnt, 5] = M.dateoutEst.AsString();
                    this.fgMoves[Cnt, 6] = M.typeout.ToString();
                    this.fgMoves[Cnt, 7] = M.location;
                    this.fgMoves[Cnt, 8] = M.notes;
                    this.fgMoves[Cnt, 9] = ind;
                }
            }
            // Only Location and Notes are resized to fit, as they hold free text of varying
            // length.
            this.fgMoves.AutoSizeCol(7);
            this.fgMoves.AutoSizeCol(8);
        }
        /// <summary>
        /// Clears all data rows, then lists the moves of every individual in the population's
        /// selected list, grouped by individual in list order.
        /// </summary>
        public void fillMoves(bool gm)
        {
            this.fgMoves.Rows.Count = 1;
            GM=gm;
            if (gm)
            {
                this.Text = "Genetics Move Records";
                for (int i = 0; i < m_pop.IndividualListSelected.Count; i++)
                {
                    PMxCoreData.Individual Ind = m_pop.IndividualListSelected[i];
                    for (int m = 0; m < Ind.gMoves.Count; m++)
                    {
                        int Cnt = this.fgMoves.Rows.Count;
                        this.fgMoves.Rows.Count = Cnt + 1;
                        PMxCoreData.move M = Ind.gMoves[m];
                        this.fgMoves[Cnt, 0] = Ind.GetIDPadU();
                        this.fgMoves[Cnt, 1] = M.datein.ToString("yyyy-MM-dd");
                        this.fgMoves[Cnt, 2] = M.dateinEst.AsString();
                        this.fgMoves[Cnt, 3] = M.typein.ToString();
                        this.fgMoves[Cnt, 4] = M.dateout.ToString("yyyy-MM-dd");
                        this.fgMoves[Cnt, 5] = M.dateoutEst.AsString();
                        this.fgMoves[Cnt, 6] = M.typeout.ToString();
                        this.fgMoves[Cnt, 7] = M.location;
                        this.fgMoves[Cnt, 8] = M.notes;
                        this.fgMoves[Cnt, 9] = Ind;
                    }
                }
            }
            else
            {
                this.Text = "Demography Move Records";
                for (int i = 0; i < m_pop.IndividualListSelected.Count; i++)
                {
                    PMxCoreData.Individual Ind = m_pop.IndividualListSelected[i];
                    for (int m = 0; m < Ind.dMoves.Count; m++)
                    {
                        int Cnt = this.fgMoves.Rows.Count;
                        this.fgMoves.Rows.Count = Cnt + 1;
                        PMxCoreData.move M = Ind.dMoves[m];
                        this.fgMoves[Cnt, 0] = Ind.GetIDPadU();
                        this.fgMoves[Cnt, 1] = M.datein.ToString("yyyy-MM-dd");
                        this.fgMoves[Cnt, 2] = M.dateinEst.AsString();
                        this.fgMoves[Cnt, 3] = M.typein.ToString();
                        this.fgMoves[Cnt, 4] = M.dateout.ToString("yyyy-MM-dd");
                        this.fgMoves[Cnt, 5] = M.dateoutEst.AsString();
                        this.fgMoves[Cnt, 6] = M.typeout.ToString();
                        this.fgMoves[Cnt, 7] = M.location;
                        this.fgMoves[Cnt, 8] = M.notes;
                        this.fgMoves[Cnt, 9] = Ind;
                    }
                }
            }
        }

        /// <summary>
        /// Setting DialogResult on a modal form closes it. The Apply handler also ends by calling
        /// this method, so the dialog returns Cancel in both cases.
        /// </summary>
        private void btnCancelMoveEdit_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
        private void btnApplyMoveEdits_Click(object sender, EventArgs e)
        {
            // Nothing is changed when there are no data rows or when the first row has no ID.
            if (this.fgMoves.Rows.Count < 2 || this.fgMoves[1, 0] == null || this.fgMoves[1, 0].ToString().Trim() == "")
            {
                return;
            }
            // Each row's move goes to the individual stored in that row's hidden column. A row
            // without one goes to the individual of the row before it.
            PMxCoreData.Individual Ind = (PMxCoreData.Individual)this.fgMoves[1, 9];
            // Collects each distinct Individual found in column 9 across all data rows. Rows with
            // null there, such as rows the user added, are skipped by OfType.
            System.Collections.Generic.List<PMxCoreData.Individual> Inds = Enumerable.Range(1, this.fgMoves.Rows.Count - 1).Select(r => this.fgMoves[r, 9]).OfType<PMxCoreData.Individual>().Distinct().ToList();
            if (GM)
            {
                // The lists are emptied and rebuilt from the grid rows, so any row left out below is
                // deleted from the data.
                foreach (PMxCoreData.Individual I in Inds) I.gMoves.Clear();
            }
            else
            {
                foreach (PMxCoreData.Individual I in Inds) I.dMoves.Clear();
            }
            // Row order decides list order. Moves are appended in grid order, so the last row for
            // an individual becomes its last move in the status pass below.
            for (int m = 1; m < this.fgMoves.Rows.Count; m++) // Don't do this if datein is empty
            {
                if (this.fgMoves[m, 1] != null && this.fgMoves[m, 1].ToString().Trim() != "")
                {
                    // For example, if rows 1 and 2 hold individual A and a user-added row 3 has an
                    // empty column 9, row 3's move is added to A.
                    Ind = (PMxCoreData.Individual)this.fgMoves[m, 9] ?? Ind;
                    PMxCoreData.move M = new PMxCoreData.move();
                    M.dataGood = true;
                    M.datein = PMxCoreData.PMxDates.ParseDate(this.fgMoves[m, 1].ToString());
                    M.dateinEst.fromString(M.datein, Convert.ToString(this.fgMoves[m, 2]));
                    M.setTypeIn(Convert.ToString(this.fgMoves[m, 3]));
                    M.dateout = PMxCoreData.PMxDates.ParseDate(Convert.ToString(this.fgMoves[m, 4]));
                    M.dateoutEst.fromString(M.dateout, Convert.ToString(this.fgMoves[m, 5]));
                    M.setTypeOut(Convert.ToString(this.fgMoves[m, 6]));
                    M.location = Convert.ToString(this.fgMoves[m, 7]);
                    // The marker is appended on every apply. TrimStart removes the leading space
                    // when notes are empty, so "" becomes "(Edited in PMx)".
                    M.notes = (Convert.ToString(this.fgMoves[m, 8]) + " (Edited in PMx)").TrimStart();

                    // Only a living individual is switched to dead here. Removing a death row
                    // later does not bring the individual back to life.
                    if (Ind.Alive)
                    {
                        if (M.typeout == PMxCoreData.MoveType.Death)
                        {
                            Ind.SetAlive("F", m_pop.AnalysisDate);
                            Ind.DeathDate = M.dateout;
                            Ind.DODEst = M.dateoutEst;
                            Ind.SetAge(m_pop.AnalysisDate);
                        }
                    }

                    if (GM)
                    {
                        Ind.gMoves.Add(M);
                        // Genetics edits mark both the genetic and demographic data as changed,
                        // while demography edits mark only the demographic data.
                        m_Project.IndGDataChanged = true;
                        m_Project.IndDDataChanged = true;
                    }
                    else
                    {
                        Ind.dMoves.Add(M);
                        m_Project.IndDDataChanged = true;
                    }
                }
            }

            // This status pass runs only in genetics mode. For each individual, only the last move
            // in gMoves counts. An individual whose list is now empty keeps its current status.
            for (int k = 0; GM && k < Inds.Count; k++)
            {
                Ind = Inds[k];
                if (Ind.gMoves.Count > 0) // Set ind moved to to last move
                {
                    PMxCoreData.move M = Ind.gMoves[Ind.gMoves.Count - 1];
                    // A last move with a real departure type, neither Unknown nor Death, means the
                    // individual has left, and GoneDate is set to its DateOut.
                    if (M.typeout != PMxCoreData.MoveType.Unknown &&
                        M.typeout != PMxCoreData.MoveType.Death)
                    {
                        Ind.GoneDate = M.dateout;
                        DateTime D1 = M.dateout.Date;
                        DateTime D2 = m_pop.AnalysisDate;
                        // The comparison uses whole days. For example, with analysis date
                        // 2020-06-01 and an OutMigrant move out on 2020-05-01, the individual
                        // becomes unmanaged, with Lost false and ltf true. A DateOut of 2020-07-01
                        // would leave it managed.
                        if (D1 <= D2.Date)
                        {
                            Ind.GenManaged = Ind.DemManaged = false;
                            if (M.typeout == PMxCoreData.MoveType.Lost)
                            {
                                Ind.Lost = true;
                            }
                            else
                            {
                                Ind.Lost = false;
                            }

                            // Lost, Snowbird, OutMigrant and FosterCare departures set ltf to
                            // true; any other departure type sets it to false.
                            if (M.typeout == PMxCoreData.MoveType.Lost ||
                                M.typeout == PMxCoreData.MoveType.Snowbird ||
                                M.typeout == PMxCoreData.MoveType.OutMigrant ||
                                M.typeout == PMxCoreData.MoveType.FosterCare)
                            {
                                Ind.ltf = true;
                            }
                            else
                            {
                                Ind.ltf = false;  // Lost to follow up
                            }
                        }
                        else
                        {
                            Ind.GenManaged = Ind.DemManaged = true;
                        }
                    }
                    else
                    {
                        // No departure is recorded, so GoneDate goes back to DateTime's default.
                        // Management is restored only for living individuals.
                        Ind.GoneDate = new DateTime();
                        if (Ind.Alive)
                        {
                            Ind.GenManaged = Ind.DemManaged = true;
                        }
                    }
                }
            }

            this.btnCancelMoveEdit_Click(null, null);
        }

        /// <summary>
        /// ComboList is a property of the whole grid, so it is rebuilt for each edit. It is set to
        /// the move types for the TypeIn and TypeOut columns and cleared for all others, which
        /// gives them plain text editing.
        /// </summary>
        private void fgMoves_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (e.Col == 3 || e.Col == 6)
            {
                String CL = "|";
                // The list is built by casting 0 to 12 to MoveType and translating each name
                // through the string library. Starting from "|" gives a string of the form
                // "||name0|name1…", so the list begins with an empty entry.
                for (int i = 0; i <= 12; i++)
                {
                    CL += "|" + this.m_Project.StringLibrary.LookupValueFromKey(((PMxCoreData.MoveType)i).ToString());
                }
                this.fgMoves.ComboList = CL;
            }
            else
            {
                this.fgMoves.ComboList = "";
            }
        }
    }
}
