/*
 * Applies a TableFilter to individuals in one of two ways: by hiding rows of a C1FlexGrid (and,
 * for two named grids, columns too), or by rebuilding a list from the population's selected
 * individuals. It then reports the visible count on a label. Each filter path gives the explicit
 * add and delete ID lists priority, then tests the conditions as all-true, any-true, or through a
 * postfix rule evaluated by testRule. testRule signals a bad rule through the shared
 * RuleTestFailed flag, which callers read right after the call and reset before leaving their
 * loop. The rest handles the pairing tab: removing pairs, laying out its controls, and limiting
 * which pair-grid cells can be edited.
 */
using C1.Win.C1FlexGrid;
using Genetics;
using MathNet.Numerics.LinearAlgebra;
using PMxCoreData;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


namespace PMx
{
    public partial class frmGenetics : Form
    {
        /// <summary>
        /// Filters grid rows by computed individual properties rather than cell text. Each row's
        /// Individual is read from the last column. For each condition p, InvokeIndFun is called
        /// with enColName[p], and the result is compared with Val[p] by Op[p] through TestByOp. A
        /// null filter shows every row. Always returns true.
        /// </summary>
        private bool FilterTableIndividualData(C1FlexGrid fg, TableFilter filter, Label lbl)
        {
            if (filter == null)
            {
                UnfilterTable(fg, lbl);
                return true;
            }
            // Only rows below the fixed and frozen rows are filtered; header rows keep their
            // visibility.
            for (int r = fg.Rows.Fixed + fg.Rows.Frozen; r < fg.Rows.Count; r++)
            {
                Individual ind = fg[r, fg.Cols.Count - 1] as Individual;
                int k = 0;
                // An ID in IndsAdd forces the row visible and one in IndsDel forces it hidden,
                // before any condition is tested, so IndsAdd wins when an ID is in both lists.
                if (filter.IndsAdd.IndexOf(ind.ID) >= 0)
                {
                    fg.Rows[r].Visible = true;
                }
                else if (filter.IndsDel.IndexOf(ind.ID) >= 0)
                {
                    fg.Rows[r].Visible = false;
                }
                else if (filter.AllMustBeTrue)
                {
                    for (int p = 0; p < filter.ColName.Count; p++)
                    {
                        // Every condition is evaluated even after one fails, because k must count
                        // all the passes.
                        if (TestByOp(InvokeIndFun(ind, filter.enColName[p]), filter.Val[p], filter.Op[p]))
                        {
                            k++;
                        }
                    }
                    // Visible only if every condition passed; with no conditions, k and Count are
                    // both 0, so the row shows.
                    fg.Rows[r].Visible = k == filter.ColName.Count;
                }
                else if (filter.AnyTrue)
                {
                    for (int p = 0; p < filter.ColName.Count; p++)
                    {
                        if (TestByOp(InvokeIndFun(ind, filter.enColName[p]), filter.Val[p], filter.Op[p]))
                        {
                            k++;
                            // One passing condition is enough, so the rest are skipped.
                            break;
                        }
                    }
                    fg.Rows[r].Visible = k > 0;
                }
                else if (filter.CompoundConditions)
                {
                    // CondTest[p] holds condition p's result; the rule refers to it by the 1-based
                    // number p+1.
                    List<bool> CondTest = new List<bool>();
                    for (int p = 0; p < filter.ColName.Count; p++)
                    {
                        if (TestByOp(InvokeIndFun(ind, filter.enColName[p]), filter.Val[p], filter.Op[p]))
                        {
                            CondTest.Add(true);
                        }
                        else
                        {
                            CondTest.Add(false);
                        }
                    }
                    bool check = testRule(filter.PolishRules, CondTest);
                    // A malformed rule fails for every row alike, so the loop stops after the
                    // single warning testRule showed. The flag is cleared for the next call, the
                    // remaining rows keep their previous visibility, and the label is still
                    // updated.
                    if (RuleTestFailed)
                    {
                        RuleTestFailed = false;
                        break;
                    }
                    else
                    {
                        fg.Rows[r].Visible = check;
                    }
                }
                else
                {
                    // No combining mode is set, so the row is shown.
                    fg.Rows[r].Visible = true;
                }
            }
            SetFilterLabel(fg, filter, lbl);
            return true;
        }


        /// <summary>
        /// Applies the filter to all selected individuals, living or not; the result of the
        /// four-argument overload is not used.
        /// </summary>
        private bool FilterListIndividuals(List<Individual> iList, TableFilter filter, Label lbl)
        {
            FilterListIndividuals(iList, filter, lbl, false);
            return true;
        }


        /// <summary>
        /// Rebuilds iList in place from m_Pop.IndividualListSelected, keeping only individuals the
        /// filter accepts. The priority order matches the grid filters: IndsAdd keeps, IndsDel
        /// drops, then the conditions decide. When living is true, individuals that are not both
        /// Alive and GenManaged are skipped before any filter test, even if listed in IndsAdd. The
        /// label shows the final count.
        /// </summary>
        private bool FilterListIndividuals(List<Individual> iList, TableFilter filter, Label lbl, bool living)
        {
            // Cleared first so the caller's list never mixes old and new results.
            iList.Clear();
            if (filter == null)
            {
                foreach (var ind in m_Pop.IndividualListSelected)
                {
                    if (!living || (ind.Alive && ind.GenManaged))
                    {
                        iList.Add(ind);
                    }
                }
                // The null literal selects the TableFilter overload, so the label reads Unfiltered
                // with the count.
                SetFilterLabel(null, lbl, iList.Count);
                return true;
            }
            foreach (var ind in m_Pop.IndividualListSelected)
            {
                if (!living || (ind.Alive && ind.GenManaged))
                {
                    int k = 0;
                    if (filter.IndsAdd.IndexOf(ind.ID) >= 0)
                    {
                        iList.Add(ind);
                    }
                    else if (filter.IndsDel.IndexOf(ind.ID) < 0)
                    {
                        // Reached only for individuals named in neither IndsAdd nor IndsDel.
                        if (filter.AllMustBeTrue)
                        {
                            for (int p = 0; p < filter.ColName.Count; p++)
                            {
                                if (TestByOp(InvokeIndFun(ind, filter.enColName[p]), filter.Val[p], filter.Op[p]))
                                {
                                    k++;
                                }
                            }
                            if (k == filter.ColName.Count)
                            {
                                iList.Add(ind);
                            }
                        }
                        else if (filter.AnyTrue)
                        {
                            for (int p = 0; p < filter.ColName.Count; p++)
                            {
                                if (TestByOp(InvokeIndFun(ind, filter.enColName[p]), filter.Val[p], filter.Op[p]))
                                {
                                    k++;
                                    break;
                                }
                            }
                            if (k > 0)
                            {
                                iList.Add(ind);
                            }
                        }
                        else if (filter.CompoundConditions)
                        {
                            List<bool> CondTest = new List<bool>();
                            for (int p = 0; p < filter.ColName.Count; p++)
                            {
                                if (TestByOp(InvokeIndFun(ind, filter.enColName[p]), filter.Val[p], filter.Op[p]))
                                {
                                    CondTest.Add(true);
                                }
                                else
                                {
                                    CondTest.Add(false);
                                }
                            }
                            // On a bad rule testRule returns false, so nothing is added before the
                            // loop stops; individuals already added stay in iList.
                            bool check = testRule(filter.PolishRules, CondTest);
                            if (check)
                            {
                                iList.Add(ind);
                            }
                            if (RuleTestFailed)
                            {
                                RuleTestFailed = false;
                                break;
                            }
                        }
                        else
                        {
                            iList.Add(ind);
                        }
                    }
                }
            }
            SetFilterLabel(filter, lbl, iList.Count);
            return true;
        }


        /// <summary>
        /// Filters grid rows by the text shown in cells. Each ColName is first matched against the
        /// header text in row 0 or row 1 to find its column; if any name is missing, returns false
        /// with no visibility or label change. For the grid named fgKinship, hiding or showing row
        /// r also hides or shows column r. For fgPairwise, a second pass filters the columns.
        /// </summary>
        private bool FilterTable(C1FlexGrid fg, TableFilter filter, Label lbl)
        {
            if (filter == null)
            {
                UnfilterTable(fg, lbl);
                return true;
            }
            int r, c;
            List<int> colIndex = new List<int>();
            for (r = 0; r < filter.ColName.Count; r++)
            {
                c = 0;
                bool found = false;
                while (c < fg.Cols.Count && !found)
                {
                    // && binds tighter than ||, so this reads as row 0 matches or row 1 matches;
                    // the first matching column from the left wins.
                    if (fg[0, c] != null && fg[0, c].ToString() == filter.ColName[r] || fg[1, c] != null && fg[1, c].ToString() == filter.ColName[r])
                    {
                        found = true;
                        colIndex.Add(c);
                    }
                    else
                    {
                        c++;
                    }
                }
                if (!found)
                {
                    return (false);
                } 
            }
            for (r = fg.Rows.Fixed + fg.Rows.Frozen; r < fg.Rows.Count; r++)
            {
                int k = 0;
                // Each data row must hold an Individual in its last column; its ID is checked
                // against the add and delete lists.
                if (filter.IndsAdd.IndexOf((fg[r, fg.Cols.Count - 1] as Individual).ID) >= 0)
                {
                    fg.Rows[r].Visible = true;
                }
                else if (filter.IndsDel.IndexOf((fg[r, fg.Cols.Count - 1] as Individual).ID) >= 0)
                {
                    fg.Rows[r].Visible = false;
                }
                else
                {
                    if (filter.AllMustBeTrue)
                    {
                        for (int p = 0; p < filter.ColName.Count; p++)
                        {
                            if (TestByOp(fg[r, colIndex[p]], filter.Val[p], filter.Op[p]))
                            {
                                k++;
                            }
                        }
                        fg.Rows[r].Visible = k == filter.ColName.Count;
                        if (fg.Name == "fgKinship")
                        {
                            // Uses the row index as a column index, which assumes the kinship grid
                            // lists individuals in the same order along both axes.
                            fg.Cols[r].Visible = k == filter.ColName.Count;
                        }
                    }
                    else if (filter.AnyTrue)
                    {
                        for (int p = 0; p < filter.ColName.Count; p++)
                        {
                            if (TestByOp(fg[r, colIndex[p]], filter.Val[p], filter.Op[p]))
                            {
                                k++;
                                break;
                            }
                        }
                        fg.Rows[r].Visible = k > 0;
                        if (fg.Name == "fgKinship")
                        {
                            fg.Cols[r].Visible = k > 0;
                        }
                    }
                    else if (filter.CompoundConditions)
                    {
                        List<bool> Condition = new List<bool>();
                        for (int p = 0; p < filter.ColName.Count; p++)
                        {
                            if (TestByOp(fg[r, colIndex[p]], filter.Val[p], filter.Op[p]))
                            {
                                Condition.Add(true);
                            }
                            else
                            {
                                Condition.Add(false);
                            }
                        }
                        bool check = testRule(filter.PolishRules, Condition);
                        if (RuleTestFailed)
                        {
                            RuleTestFailed = false;
                            break;
                        }
                        else
                        {
                            fg.Rows[r].Visible = check;
                            if (fg.Name == "fgKinship")
                            {
                                fg.Cols[r].Visible = check;
                            }
                        }
                    }
                    else
                    {
                        fg.Rows[r].Visible = true;
                        if (fg.Name == "fgKinship")
                        {
                            fg.Cols[r].Visible = true;
                        }
                    }
                }
            }
            // Pairwise columns are filtered in a separate pass. The ID comes from the trimmed
            // header text in row 0, and the last column is excluded. Each condition reads the cell
            // at row colIndex[p] of this column, swapping the roles that rows and columns had in
            // the row pass.
            if (fg.Name == "fgPairwise")
            {
                for (r = fg.Cols.Fixed + fg.Cols.Frozen; r < fg.Cols.Count - 1; r++)
                {
                    int k = 0;
                    if (filter.IndsAdd.IndexOf(fg[0, r].ToString().Trim()) >= 0)
                    {
                        fg.Cols[r].Visible = true;
                    }
                    else if (filter.IndsDel.IndexOf(fg[0, r].ToString().Trim()) >= 0)
                    {
                        fg.Cols[r].Visible = false;
                    }
                    else if (filter.AllMustBeTrue)
                    {
                        for (int p = 0; p < filter.ColName.Count; p++)
                        {
                            if (TestByOp(fg[colIndex[p], r], filter.Val[p], filter.Op[p]))
                            {
                                k++;
                            }
                        }
                        fg.Cols[r].Visible = (k == filter.ColName.Count);
                    }
                    else if (filter.AnyTrue)
                    {
                        for (int p = 0; p < filter.ColName.Count; p++)
                        {
                            if (TestByOp(fg[colIndex[p], r], filter.Val[p], filter.Op[p]))
                            {
                                k++;
                                break;
                            }
                        }
                        fg.Cols[r].Visible = (k > 0);
                    }
                    else if (filter.CompoundConditions)
                    {
                        List<bool> CondTest = new List<bool>();
                        for (int p = 0; p < filter.ColName.Count; p++)
                        {
                            if (TestByOp(fg[colIndex[p], r], filter.Val[p], filter.Op[p]))
                            {
                                CondTest.Add(true);
                            }
                            else
                            {
                                CondTest.Add(false);
                            }
                        }
                        // Visibility is set before the flag is checked; on a bad rule testRule has
                        // returned false, so this column is hidden before the loop stops.
                        fg.Cols[r].Visible = testRule(filter.PolishRules, CondTest);
                        if (RuleTestFailed)
                        {
                            RuleTestFailed = false;
                            break;
                        }
                    }
                    else
                    {
                        fg.Cols[r].Visible = true;
                    }
                }
            }
            SetFilterLabel(fg, filter, lbl);
            return true;
        }


        /// <summary>
        /// Evaluates a postfix (reverse Polish) rule over the condition results using a stack.
        /// Tokens are split on single spaces. A token starting with a digit is a 1-based condition
        /// number, NOT negates the top value, and AND, OR, NAND, NOR and XOR pop two values and
        /// push one. Example: rule "1 2 AND 3 OR" with conditions [true, false, true] pushes true
        /// and false, AND gives false, 3 pushes true, and OR gives true. The top value after the
        /// last token is the result; any values left beneath it are ignored.
        /// </summary>
        private bool testRule(string rule, List<bool> conditions)
        {
            Stack<bool> logic = new Stack<bool>();
            string nums = "0123456789";
            try
            {
                string[] args = rule.Split(' ');
                foreach (var arg in args)
                {
                    string passOn = arg.Trim();
                    if (passOn.Length >= 1)
                    {
                        // Only the first character is checked. A token that starts with a digit
                        // but is not fully numeric throws in Convert.ToInt32, and 0 or a number
                        // above the condition count throws on the index; both land in the catch.
                        if (nums.Contains(passOn[0].ToString()))
                        {
                            logic.Push(conditions[Convert.ToInt32(passOn) - 1]);
                        }
                        else if (passOn == "NOT")
                        {
                            logic.Push(!logic.Pop());
                        }
                        else
                        {
                            // Both operands are popped before the operator is matched, so a token
                            // matching none of the cases below consumes two values and pushes
                            // nothing.
                            bool a = logic.Pop();
                            bool b = logic.Pop();
                            switch (passOn)
                            {
                                case "AND":
                                    logic.Push(a && b);
                                    break;
                                case "OR":
                                    logic.Push(a || b);
                                    break;
                                case "NAND":
                                    logic.Push(!(a && b));
                                    break;
                                case "NOR":
                                    logic.Push(!(a || b));
                                    break;
                                case "XOR":
                                    // True exactly when a and b differ.
                                    logic.Push(a == !b || !a == b);
                                    break;
                            }
                        }
                    }
                }
                // Throws into the catch if the rule left the stack empty, for example an empty or
                // all-space rule.
                return logic.Pop();
            }
            catch
            {
                // Any failure, such as popping an empty stack or an index outside conditions, sets
                // the shared flag that the filter loops check right after the call, shows a
                // warning, and yields false.
                RuleTestFailed = true;
                new PMxWarning("Error evaluating Filter Rules; check Rule syntax, or consider reverting to the default rule.").DisplayMessage();
                return false;
            }
        }


        /// <summary>
        /// Shows all non-header rows, the matching columns of fgKinship, and every pairwise column
        /// except the last, then labels the grid as unfiltered.
        /// </summary>
        private void UnfilterTable(C1FlexGrid fg, Label lbl)
        {
            for (int r = fg.Rows.Fixed + fg.Rows.Frozen; r < fg.Rows.Count; r++)
            {
                fg.Rows[r].Visible = true;
                if (fg.Name == "fgKinship")
                {
                    fg.Cols[r].Visible = true;
                }
            }
            if (fg.Name == "fgPairwise")
            {
                for (int r = fg.Cols.Fixed + fg.Cols.Frozen; r < fg.Cols.Count - 1; r++)
                {
                    fg.Cols[r].Visible = true;
                }
            }
            SetFilterLabel(fg, null, lbl);
        }


        /// <summary>
        /// Counts visible rows from row 1 on, subtracts one for fgKinship and fgPairwise, and for
        /// fgPairwise adds the visible columns from column 2 on. Writes Filtered in red or
        /// Unfiltered in black with that count, depending on whether f is null. Label words come
        /// from the project's string library.
        /// </summary>
        private void SetFilterLabel(C1FlexGrid fg, TableFilter f, Label lbl)
        {
            int c = 0;
            for (int r = 1; r < fg.Rows.Count; r++)
            {
                c += Convert.ToInt32(fg.Rows[r].Visible);
            }
            if (fg == fgKinship || fg == fgPairwise)
            {
                c--;
            }
            if (fg == fgPairwise)
            {
                for (int r = 2; r < fg.Cols.Count; r++)
                {
                    c += Convert.ToInt32(fg.Cols[r].Visible);
                }
            }
            if (f == null)
            {
                lbl.Text = m_Project.StringLibrary.LookupValueFromKey("Unfiltered") + " (" + m_Project.StringLibrary.LookupValueFromKey("showing") + " " + c.ToString() + ")";
                lbl.ForeColor = Color.Black;
            }
            else
            {
                lbl.Text = m_Project.StringLibrary.LookupValueFromKey("Filtered") + " (" + m_Project.StringLibrary.LookupValueFromKey("showing") + " " + c.ToString() + ")";
                lbl.ForeColor = Color.Red;
            }
        }


        /// <summary>
        /// Same count as the overload above, but always labelled Hiding in orange-red, whatever
        /// filter state the grid has.
        /// </summary>
        private void SetFilterLabel(C1FlexGrid fg, Label lbl)
        {
            int showing = 0;
            for (int r = 1; r < fg.Rows.Count; r++)
            {
                showing += Convert.ToInt32(fg.Rows[r].Visible);
            }
            if (fg == fgKinship || fg == fgPairwise)
            {
                showing--;
            }
            if (fg == fgPairwise)
            {
                for (int r = 2; r < fg.Cols.Count; r++)
                {
                    showing += Convert.ToInt32(fg.Cols[r].Visible);
                }
            }
            lbl.Text = m_Project.StringLibrary.LookupValueFromKey("Hiding") + " (" + m_Project.StringLibrary.LookupValueFromKey("showing") + " " + showing.ToString() + ")";
            lbl.ForeColor = Color.OrangeRed;
        }


        /// <summary>
        /// Label for list-based filtering, where the caller already knows the count; a negative
        /// count leaves the showing part out.
        /// </summary>
        private void SetFilterLabel(TableFilter f, Label lbl, int count)
        {
            if (f == null)
            {
                lbl.Text = m_Project.StringLibrary.LookupValueFromKey("Unfiltered");
                if (count >= 0)
                {
                    lbl.Text += " (" + m_Project.StringLibrary.LookupValueFromKey("showing") + " " + count.ToString() + ")";
                }
                lbl.ForeColor = Color.Black;
            }
            else
            {
                lbl.Text = m_Project.StringLibrary.LookupValueFromKey("Filtered");
                if (count >= 0)
                {
                    lbl.Text += " (" + m_Project.StringLibrary.LookupValueFromKey("showing") + " " + count.ToString() + ")";
                }
                lbl.ForeColor = Color.Red;
            }
        }


        /// <summary>
        /// Same as the overload above, with a flag in place of the filter object to choose between
        /// Filtered and Unfiltered.
        /// </summary>
        private void SetFilterLabel(bool fltr, Label lbl, int count)
        {
            if (!fltr)
            {
                lbl.Text = m_Project.StringLibrary.LookupValueFromKey("Unfiltered");
                if (count >= 0)
                {
                    lbl.Text += " (" + m_Project.StringLibrary.LookupValueFromKey("showing") + " " + count.ToString() + ")";
                }
                lbl.ForeColor = Color.Black;
            }
            else
            {
                lbl.Text = m_Project.StringLibrary.LookupValueFromKey("Filtered");
                if (count >= 0)
                {
                    lbl.Text += " (" + m_Project.StringLibrary.LookupValueFromKey("showing") + " " + count.ToString() + ")";
                }
                lbl.ForeColor = Color.Red;
            }
        }


        private void btnPairRemove_Click(object sender, EventArgs e)
        {
            // In string-editing mode, the click is handed to editPMxBtn; if that returns true, the
            // button does nothing more.
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(Name, (Button)sender))
            {
                return;
            }
            // Row 0 is the header, so a value above 0 means a pair row is current; its Pair is
            // stored in the last column.
            if (fgPairSelected.Row > 0)
            {
                m_Pop.UnPair(fgPairSelected[fgPairSelected.Row, fgPairSelected.Cols.Count - 1] as Pair);
                // Rebuilds the pair views after the population's pairing changed.
                resetPairs();
            }
        }


        private void btnPairRemoveAll_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(Name, (Button)sender))
            {
                return;
            }
            // Unpairs every listed pair first and resets only once, so the grid being read is not
            // rebuilt mid-loop.
            for (int r = 1; r < fgPairSelected.Rows.Count; r++)
            {
                m_Pop.UnPair(fgPairSelected[r, fgPairSelected.Cols.Count - 1] as Pair);
            }
            resetPairs();
        }


        /// <summary>
        /// Keeps the remove, export and result controls anchored 28 pixels above the panel bottom,
        /// and stretches fgPairSelected down to 8 pixels above them.
        /// </summary>
        private void pnlPairRight_Layout(object sender, LayoutEventArgs e)
        {
            btnPairRemove.Top = pnlPairRight.Height - btnPairRemove.Height - 28;
            btnExportPairList.Top = btnPairRemove.Top;
            btnPairRemoveAll.Top = btnPairRemove.Top + 28;
            lblPairResults2.Top = btnPairRemove.Top + 8;
            lblPairResults.Top = btnPairRemove.Top + 26;
            fgPairSelected.Height = btnPairRemove.Top - fgPairSelected.Top - 8;
        }


        /// <summary>
        /// Recomputes the pairing tab layout. The right panel hugs the right edge, the female grid
        /// takes half of the width left of it, the male grid fills the rest, and the filter and
        /// export controls sit 8 pixels below the grids. Order matters, since later positions read
        /// earlier results such as fgPairFemales.Left and fgPairMales.Right.
        /// </summary>
        private void tbpPairing_Layout(object sender, LayoutEventArgs e)
        {
            fgPairMales.Height = tbpPairing.Height - fgPairMales.Top - btnPairMalesFilter.Height - 16;
            fgPairFemales.Height = fgPairMales.Height;
            pnlPairRight.Left = tbpPairing.Width - pnlPairRight.Width - 8;
            fgPairFemales.Width = (pnlPairRight.Left - 24) / 2;
            fgPairFemales.Left = pnlPairRight.Left - fgPairFemales.Width - 8;
            lblPairFemales.Left = fgPairFemales.Left;
            cboPairs.Left = fgPairFemales.Right - cboPairs.Width;
            label31.Left = cboPairs.Left - label31.Width - 3;
            fgPairMales.Width = fgPairFemales.Left - fgPairMales.Left - 8;
            btnPairMalesFilter.Left = fgPairMales.Right - btnPairMalesFilter.Width;
            btnPairMalesFilter.Top = fgPairMales.Bottom + 8;
            lblPairMalesFilter.Top = btnPairMalesFilter.Top + 4;
            lblPairMalesFilter.Left = btnPairMalesFilter.Left - lblPairMalesFilter.Width - 8;
            btnPairReproGoals.Left = fgPairMales.Right- btnPairReproGoals.Width;
            btnReadPairs.Left = btnPairReproGoals.Left - (btnReadPairs.Width + 2);
            btnSpecifyPairs.Left = btnReadPairs.Left - (btnSpecifyPairs.Width + 2);
            btnFemalesExport.Top = btnPairMalesFilter.Top;
            btnMalesExport.Top = btnPairMalesFilter.Top;
            btnFemalesExport.Left = fgPairFemales.Left;
            btnMalesExport.Left = fgPairMales.Left;
            btnPairFemalesFilter.Left = fgPairFemales.Right - btnPairFemalesFilter.Width;
            btnPairFemalesFilter.Top = fgPairFemales.Bottom + 8;
            lblPairFemalesFilter.Top = btnPairFemalesFilter.Top + 4;
            lblPairFemalesFilter.Left = btnPairFemalesFilter.Left - lblPairFemalesFilter.Width - 8;
            txtPairsNOffspring.Left = lblPairOffspring.Right + 2;
        }


        /// <summary>
        /// Outside loading, cancels editing in columns 0, 1 and 4 through 7, so only columns 2, 3
        /// and 8 onward can be edited; while IsLoading is true, nothing is cancelled.
        /// </summary>
        private void fgPairSelected_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (!IsLoading)
            {
                e.Cancel = fgPairSelected.Col < 2 || fgPairSelected.Col == 4 || fgPairSelected.Col == 5 || fgPairSelected.Col == 6 || fgPairSelected.Col == 7;
            }
        }
    }
}
