/*
 * Shows the VortexProject's models in an editable grid and copies edits back into them. Rows are
 * fixed parameters in a set order, and model m sits in column m+1. Column 1 holds the read-only
 * PMx estimate (model 0), and columns 2 onward hold the editable models 1..nModels. The accepted
 * flag tracks whether grid edits have been parsed back into the models: any cell change clears it,
 * the Accept handler sets it, and the Export, Close and FormClosing handlers prompt while it is
 * false. On close, models 1..nModels are written to VModels.csv in the working folder. A new
 * project reloads that file in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace PMx
{
    public partial class frmVortexParams : Form
    {
        /// <summary>
        /// Shared project whose vmodels list and nModels count this form edits alongside its own
        /// nModels copy.
        /// </summary>
        private VortexProject m_vproj;

        /// <summary>
        /// False once any grid cell changes; set again by Accept, or when the user declines to
        /// accept in the prompts.
        /// </summary>
        bool accepted;
        /// <summary>
        /// Index of the last model, so the grid has nModels+1 model columns (indices 0..nModels in
        /// vmodels).
        /// </summary>
        int nModels;

        public frmVortexParams(VortexProject vproj, bool newVProj)
        {
            // The designer columns built here are discarded by setVortexGrid, which rebuilds the
            // grid.
            InitializeComponent();
            
            m_vproj = vproj;
            nModels = m_vproj.nModels;

            // Items 0 to 3 are fixed fields; user-defined fields follow in project order. Item 0
            // maps to a null PopUDF in cboPopField_SelectedIndexChanged.
            cboPopField.Items.Add("GenManaged");
            cboPopField.Items.Add("Location");
            cboPopField.Items.Add("Country");
            cboPopField.Items.Add("Region");
            for (int u = 0; u < vproj.m_Project.nUDFs; ++u)
                cboPopField.Items.Add(vproj.m_Project.GenPopulation.UDFvars[u]);
            // Fires SelectedIndexChanged, so PopUDF starts as null.
            cboPopField.SelectedIndex = 0;

            // The grid rows must exist before setToolTips indexes rows 0..17.
            setVortexGrid();
            setToolTips();

            // accepted is assigned only after the grid is filled, because filling fires
            // CellValueChanged, which clears the flag. A new project stays unaccepted unless saved
            // models were read back from VModels.csv.
            if (newVProj)
            {
                accepted = readVortexGrid();
                return;
            }
            accepted = true;
        }

        /// <summary>
        /// Tooltips go on the label column (0), one per parameter row in the order setVortexGrid
        /// creates.
        /// </summary>
        private void setToolTips()
        {
            gridVortexParams[0, 0].ToolTipText = "Enter a label for the Vortex Scenario";
            gridVortexParams[0, 1].ToolTipText = "Enter P (Polygynous), M (Monogamous), LTP (Long-Term Polygyny), or LTM (Long-Term Monogamy)";
            gridVortexParams[0, 2].ToolTipText = "First age at which females produce offspring";
            gridVortexParams[0, 3].ToolTipText = "First age at which males produce offspring";
            gridVortexParams[0, 4].ToolTipText = "Last age at which females produce offspring";
            gridVortexParams[0, 5].ToolTipText = "Last age at which males produce offspring";
            gridVortexParams[0, 6].ToolTipText = "Last age at which males produce offspring";
            gridVortexParams[0, 7].ToolTipText = "Normally leave this at 1; Vortex can consider all annual production to be 1 brood";
            gridVortexParams[0, 8].ToolTipText = "Enter 0 to use mean and SD; otherwise enter largest brood size";
            gridVortexParams[0, 9].ToolTipText = "Mean brood size (annual production); used only if Max Brood Size = 0";
            gridVortexParams[0, 10].ToolTipText = "Variation (as a SD) in broodsize; used only if Max Brood Size = 0";
            gridVortexParams[0, 11].ToolTipText = "Enter relative proportions of each size, separated by semi-colons or spaces (will be re-scaled); used only if Max Brood Size > 0";
            gridVortexParams[0, 12].ToolTipText = "Percent males at birth (0 to 100 scale)";
            gridVortexParams[0, 13].ToolTipText = "Mortality for first 30-days will not be imposed on individuals that start the simulation less than 1 year of age";
            gridVortexParams[0, 14].ToolTipText = "Mortality for first 30-days will not be imposed on individuals that start the simulation less than 1 year of age";
            gridVortexParams[0, 15].ToolTipText = "Proportion of adult males capable of breeding (0 to 1 scale)";
            gridVortexParams[0, 16].ToolTipText = "Carrying capacity or target population size; pairs sufficient to reach K will be made each year";
            gridVortexParams[0, 17].ToolTipText = "D (for Dynamic), S (Static), or P (Predicted Dynamic)";
        }

        /// <summary>
        /// Puts combo-box cells in the Mating System row (1) and the MK strategy row (17) of the
        /// given column. The list entries begin with the letters that readVortexModelParams
        /// matches.
        /// </summary>
        private void addComboBoxes(int col)
        {
            DataGridViewComboBoxCell c = new DataGridViewComboBoxCell();
            c.DataSource = new List<string> { "Polygynous", "Monogamous", "LTPolygyny", "LTMonogamy" };
            c.Value = "Polygyny";
            gridVortexParams[col, 1] = c;

            DataGridViewComboBoxCell e = new DataGridViewComboBoxCell();
            e.DataSource = new List<string> { "PredictedDynamic", "Dynamic", "Static" };
            e.Value = "PredictedDynamic";
            gridVortexParams[col, 17] = e;
        }

        /// <summary>
        /// Rebuilds the grid from scratch: one label column and 18 parameter rows, then one column
        /// per model 0..nModels. Returns false after showing a message if any step throws.
        /// </summary>
        private bool setVortexGrid()
        {
            try
            {
                gridVortexParams.Columns.Clear();
                gridVortexParams.Columns.Add("VParams", "");
                gridVortexParams.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
                gridVortexParams.Rows.Clear();
                // The row count and order here must match the i++ sequence in
                // readVortexModelParams and the 18-row loops elsewhere.
                gridVortexParams.Rows.Add(18);
                gridVortexParams[0, 0].Value = "  Scenario Label";
                gridVortexParams[0, 1].Value = "  Mating System";
                gridVortexParams[0, 2].Value = "  F Breeding Age";
                gridVortexParams[0, 3].Value = "  M Breeding Age";
                gridVortexParams[0, 4].Value = "  Max F Breeding";
                gridVortexParams[0, 5].Value = "  Max M Breeding";
                gridVortexParams[0, 6].Value = "  Maximum Age";
                gridVortexParams[0, 7].Value = "  Broods per Year";
                gridVortexParams[0, 8].Value = "  Max Brood Size";
                gridVortexParams[0, 9].Value = "  Mean Brood Size";
                gridVortexParams[0, 10].Value = "  SD Brood Size";
                gridVortexParams[0, 11].Value = "  Brood Size Distribution";
                gridVortexParams[0, 12].Value = "  Birth Sex Ratio";
                gridVortexParams[0, 13].Value = "  30-day Female Mortality";
                gridVortexParams[0, 14].Value = "  30-day Male Mortality";
                gridVortexParams[0, 15].Value = "  Prop. Male Breeders";
                gridVortexParams[0, 16].Value = "  K";
                gridVortexParams[0, 17].Value = "  MK strategy";
            }
            catch
            {
                MessageBox.Show("Error creating PMx2Vortex data grid.");
                return false;
            }

            // Inclusive bound: model 0 is the PMx estimate, so nModels=2 gives columns
            // PMxEstimate, PMxModel and Scenario3.
            for (int m = 0; m <= nModels; ++m)
            {
                try
                {
                    if (m == 0) gridVortexParams.Columns.Add("PMxEstimate", "PMxEstimate");
                    else if (m == 1) gridVortexParams.Columns.Add("PMxModel", "PMxModel");
                    else gridVortexParams.Columns.Add("VScenario" + m.ToString(), "Scenario" + (m + 1));
                    gridVortexParams.Columns[m + 1].SortMode = DataGridViewColumnSortMode.NotSortable;
                    // Combo cells replace the plain cells before their values are assigned, so the
                    // mating system and MK strategy show as drop-down choices.
                    addComboBoxes(m + 1);

                    VortexModel vmodel;
                    vmodel = m_vproj.vmodels[m];

                    gridVortexParams[m + 1, 0].Value = vmodel.Vscene;
                    gridVortexParams[m + 1, 1].Value = vmodel.MP.ToString();
                    gridVortexParams[m + 1, 2].Value = vmodel.FBreedingAge;
                    gridVortexParams[m + 1, 3].Value = vmodel.MBreedingAge;
                    gridVortexParams[m + 1, 4].Value = vmodel.FMaxBreedAge;
                    gridVortexParams[m + 1, 5].Value = vmodel.MMaxBreedAge;
                    gridVortexParams[m + 1, 6].Value = vmodel.MaxAge;
                    gridVortexParams[m + 1, 7].Value = vmodel.MaxBroods;
                    gridVortexParams[m + 1, 8].Value = vmodel.MaxBroodSize;
                    gridVortexParams[m + 1, 9].Value = vmodel.MeanBroodSize.ToString("0.0000");
                    gridVortexParams[m + 1, 10].Value = vmodel.SDBroodSize.ToString("0.0000");
                    gridVortexParams[m + 1, 11].Value = vmodel.GetBroodSizeDist();
                    gridVortexParams[m + 1, 12].Value = vmodel.SexRatio.ToString("0.00");
                    gridVortexParams[m + 1, 13].Value = vmodel.Day30mortFemales;
                    gridVortexParams[m + 1, 14].Value = vmodel.Day30mortMales;
                    gridVortexParams[m + 1, 15].Value = vmodel.MaleBreeders;
                    gridVortexParams[m + 1, 16].Value = vmodel.K;
                    gridVortexParams[m + 1, 17].Value = vmodel.MK.ToString();

                    // Columns 0 (labels) and 1 (estimate) stay read-only; only the model columns
                    // can be edited.
                    gridVortexParams.Columns[0].ReadOnly = true;
                    gridVortexParams.Columns[1].ReadOnly = true;
                }
                catch
                {
                    MessageBox.Show("Error setting PMx2Vortex grid for Model " + m.ToString());
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Appends a new VortexModel at index nModels and a matching grid column. The column's
        /// values are copied from model 1 (PMxModel), except the label, which becomes "Scenario"
        /// plus the column number minus one.
        /// </summary>
        private bool addVortexModel()
        {
            // Incremented first, because the new index is used for VortexSetMod and the column
            // position. It is undone in the catch block on failure.
            nModels++;
            try
            {
                m_vproj.vmodels.Add(new VortexModel(m_vproj));
                m_vproj.VortexSetMod(nModels, 1);
                gridVortexParams.Columns.Add("VScenario" + nModels.ToString(), "Scenario" + (nModels + 1));
                gridVortexParams.Columns[nModels + 1].SortMode = DataGridViewColumnSortMode.NotSortable;
                addComboBoxes(nModels + 1);

                VortexModel vmodel;
                // Values come from model 1, not from the new model, so a new scenario starts as a
                // copy of PMxModel.
                vmodel = m_vproj.vmodels[1];

                gridVortexParams[nModels + 1, 0].Value = "Scenario" + (nModels + 1);
                gridVortexParams[nModels + 1, 1].Value = vmodel.MP.ToString();
                gridVortexParams[nModels + 1, 2].Value = vmodel.FBreedingAge;
                gridVortexParams[nModels + 1, 3].Value = vmodel.MBreedingAge;
                gridVortexParams[nModels + 1, 4].Value = vmodel.FMaxBreedAge;
                gridVortexParams[nModels + 1, 5].Value = vmodel.MMaxBreedAge;
                gridVortexParams[nModels + 1, 6].Value = vmodel.MaxAge;
                gridVortexParams[nModels + 1, 7].Value = vmodel.MaxBroods;
                gridVortexParams[nModels + 1, 8].Value = vmodel.MaxBroodSize;
                gridVortexParams[nModels + 1, 9].Value = vmodel.MeanBroodSize.ToString("0.0000");
                gridVortexParams[nModels + 1, 10].Value = vmodel.SDBroodSize.ToString("0.0000");
                gridVortexParams[nModels + 1, 11].Value = vmodel.GetBroodSizeDist();
                gridVortexParams[nModels + 1, 12].Value = vmodel.SexRatio.ToString("0.00");
                gridVortexParams[nModels + 1, 13].Value = vmodel.Day30mortFemales;
                gridVortexParams[nModels + 1, 14].Value = vmodel.Day30mortMales;
                gridVortexParams[nModels + 1, 15].Value = vmodel.MaleBreeders;
                gridVortexParams[nModels + 1, 16].Value = vmodel.K;
                gridVortexParams[nModels + 1, 17].Value = vmodel.MK.ToString();
            }
            catch
            {
                nModels--;
                MessageBox.Show("Error adding Model.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Parses one grid column (model+1) into vmodels[model], reading rows in order via i++. Any
        /// conversion error, null cell or unknown code shows a message and returns false. Fields
        /// set before the failure keep their new values.
        /// </summary>
        private bool readVortexModelParams(int model)
        {
            int i = 0, j = 1 + model;
            try
            {
                VortexModel vmodel;
                vmodel = m_vproj.vmodels[model];
                vmodel.Vscene = gridVortexParams[j, i++].Value.ToString();

                string mate = gridVortexParams[j, i++].Value.ToString();
                // Matching is by upper-cased prefix, so "m", "Monogamous" and "MONO" all give
                // Monogamous. "LTMonogamy" does not start with M, so it falls through to the LTM
                // test.
                if (mate.ToUpper().StartsWith("M")) vmodel.MP = MatingSystem.Monogamous;
                else if (mate.ToUpper().StartsWith("P")) vmodel.MP = MatingSystem.Polygynous;
                else if (mate.ToUpper().StartsWith("LTM")) vmodel.MP = MatingSystem.LTMonogamy;
                else if (mate.ToUpper().StartsWith("LTP")) vmodel.MP = MatingSystem.LTPolygyny;
                else
                {
                    MessageBox.Show("Error in Mating System specification. Must start with M, P, LTM, or LTP.");
                    return false;
                }

                vmodel.FBreedingAge = Convert.ToInt32(gridVortexParams[j, i++].Value);
                vmodel.MBreedingAge = Convert.ToInt32(gridVortexParams[j, i++].Value);
                vmodel.FMaxBreedAge = Convert.ToInt32(gridVortexParams[j, i++].Value);
                vmodel.MMaxBreedAge = Convert.ToInt32(gridVortexParams[j, i++].Value);
                vmodel.MaxAge = Convert.ToInt32(gridVortexParams[j, i++].Value);
                vmodel.MaxBroods = Convert.ToInt32(gridVortexParams[j, i++].Value);
                vmodel.MaxBroodSize = Convert.ToInt32(gridVortexParams[j, i++].Value);
                vmodel.MeanBroodSize = Convert.ToDouble(gridVortexParams[j, i++].Value);
                vmodel.SDBroodSize = Convert.ToDouble(gridVortexParams[j, i++].Value);
                // The distribution row is passed as raw text; the tooltip allows semicolon- or
                // space-separated proportions.
                vmodel.SetBroodSizeDist(gridVortexParams[j, i++].Value.ToString());
                // With a fixed maximum brood size, the Mean and SD cells are refreshed from the
                // model after the distribution is set. This write fires CellValueChanged.
                if (vmodel.MaxBroodSize > 0)
                {
                    gridVortexParams[j, 9].Value = vmodel.MeanBroodSize.ToString("0.0000");
                    gridVortexParams[j, 10].Value = vmodel.SDBroodSize.ToString("0.0000");
                }
                vmodel.SexRatio = Convert.ToDouble(gridVortexParams[j, i++].Value);
                vmodel.Day30mortFemales = Convert.ToDouble(gridVortexParams[j, i++].Value);
                vmodel.Day30mortMales = Convert.ToDouble(gridVortexParams[j, i++].Value);
                vmodel.MaleBreeders = Convert.ToDouble(gridVortexParams[j, i++].Value);

                vmodel.K = Convert.ToInt32(gridVortexParams[j, i++].Value);
                string mkstr = gridVortexParams[j, i++].Value.ToString();
                // Prefix rules: S gives Static, P gives PredictedDynamic, and F or D gives
                // Dynamic. "PredictedDynamic" from the combo matches P before the D test is
                // reached.
                if (mkstr.ToUpper().StartsWith("S")) vmodel.MK = MKstrategy.Static;
                else if (mkstr.ToUpper().StartsWith("P")) vmodel.MK = MKstrategy.PredictedDynamic;
                else if (mkstr.ToUpper().StartsWith("F") || mkstr.ToUpper().StartsWith("D")) vmodel.MK = MKstrategy.Dynamic;
                else
                {
                    MessageBox.Show("Error in Breeding Strategy specification. Must start with S, P, or F.");
                    return false;
                }
                // Runs only after every field parsed, so VortexPadMod sees a fully updated model.
                m_vproj.VortexPadMod(model);
            }
            catch
            {
                MessageBox.Show("Error reading Vortex parameter values from grid.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Parses models 1..nModels and leaves accepted false if any one fails. Model 0 is never
        /// read back, since its column is read-only. Every model is attempted even after a failure.
        /// </summary>
        private void btnVortexAccept_Click(object sender, EventArgs e)
        {
            accepted = true;
            for (int mod = 1; mod <= nModels; ++mod)
            {
                if (!readVortexModelParams(mod)) accepted = false;
            }
            return;
        }

        /// <summary>
        /// If the user answers No, accepted is still set to true, and the XML is built from the
        /// models' current values.
        /// </summary>
        private void btnExportModel_Click(object sender, EventArgs e)
        {
            if (!accepted)
            {
                if (MessageBox.Show("Do you want to accept new Model values before exporting?", "Vortex Project", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    btnVortexAccept_Click(null, null);
                accepted = true;
            }
            m_vproj.createVortexXML();
        }

        /// <summary>
        /// Overwrites all 18 rows of every model column (2..nModels+1) with the PMx estimate column
        /// 1, and clears accepted through CellValueChanged.
        /// </summary>
        private void btnVortexCopyToModel_Click(object sender, EventArgs e)
        {
            for (int col = 2; col < nModels + 2; ++col)
                for (int row = 0; row < 18; ++row)
                    gridVortexParams[col, row].Value = gridVortexParams[1, row].Value;
        }

        /// <summary>
        /// Yes parses the grid first; No keeps the models as they were but marks accepted, so
        /// FormClosing does not ask again; Cancel leaves the form open.
        /// </summary>
        private void btnVortexClose_Click(object sender, EventArgs e)
        {
            if (!accepted)
            {
                DialogResult r = MessageBox.Show("Do you want to accept new Model values before closing the form?", "Vortex Project", MessageBoxButtons.YesNoCancel);
                if (r == DialogResult.Cancel)
                    return;
                else
                {
                    if (r == DialogResult.Yes) btnVortexAccept_Click(null, null);
                    else accepted = true;
                }
            }
            this.Close();
        }

        /// <summary>
        /// Any edit, including programmatic writes, marks the grid as needing acceptance.
        /// </summary>
        private void gridVortexParams_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            accepted = false;
        }

        /// <summary>
        /// Handles closing by any route, not just the Close button. A Cancel answer sets e.Cancel,
        /// and the grid is still saved after the prompt whatever the answer.
        /// </summary>
        private void frmVortexParams_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!accepted)
            {
                DialogResult r = MessageBox.Show("Do you want to accept new Model values before leaving the form?", "Vortex Project", MessageBoxButtons.YesNoCancel);
                if (r == DialogResult.Cancel)
                    e.Cancel = true;
                else
                {
                    if (r == DialogResult.Yes) btnVortexAccept_Click(null, null);
                    else accepted = true;
                }
            }
            saveVortexGrid();
        }

        /// <summary>
        /// File layout: the first line is "nModels; rowCount", then one line per model column
        /// 2..nModels+1 with each cell value followed by ";". An existing VModels.csv is
        /// overwritten. A null cell writes as an empty field.
        /// </summary>
        private void saveVortexGrid()
        {
            FileStream fstrm = new FileStream(m_vproj.m_Project.WorkingFolder + "\\VModels.csv", FileMode.Create);
            StreamWriter sio = new StreamWriter(fstrm);
            try
            {
                int nrows = gridVortexParams.RowCount;
                sio.WriteLine(nModels.ToString() + "; " + nrows.ToString());
                for (int mod = 2; mod < nModels + 2; ++mod)
                {
                    string outstr = "";
                    for (int r = 0; r < nrows; ++r)
                        outstr += gridVortexParams[mod, r].Value?.ToString() + ";";
                    sio.WriteLine(outstr);
                }
            }
            catch
            {
                MessageBox.Show("Error saving PMx2Vortex Models.");
            }
            // These writes and the closes run after an exception too, so the streams are released.
            sio.WriteLine();
            sio.Close(); fstrm.Close();
        }

        /// <summary>
        /// Restores saved model columns from VModels.csv and then runs Accept to parse them into
        /// the models. It returns false without reading when the project already has more than one
        /// model or when the file is absent.
        /// </summary>
        private bool readVortexGrid()
        {
            if (nModels > 1)
                return false;
            string instr;
            string filename = m_vproj.m_Project.WorkingFolder + "\\VModels.csv";

            if (!File.Exists(filename)) return false;

            try
            {
                FileStream fstrm = new FileStream(filename, FileMode.Open);
                StreamReader sio = new StreamReader(fstrm);
                instr = sio.ReadLine();
                int nSavedModels = Convert.ToInt32(instr.Substring(0, instr.IndexOf(";")));
                // Skips the ";" and the space that saveVortexGrid writes between the two counts.
                int nSavedRows = Convert.ToInt32(instr.Substring(instr.IndexOf(";") + 2));
                for (int mod = 2; mod < nSavedModels + 2; ++mod)
                {
                    // Column 2 (PMxModel) already exists; each further saved model needs a new
                    // column first.
                    if (mod > 2)
                    {
                        if (!addVortexModel())
                            continue;
                    }

                    instr = sio.ReadLine();
                    string[] sa = instr.Split(';');
                    int start = 0;
                    // A file with fewer than 18 rows has no Scenario Label entry, so the label is
                    // generated and every field index shifts down by one (start=1).
                    if (nSavedRows < 18)
                    {
                        if (mod == 2)
                            gridVortexParams[mod, 0].Value = "ModelLT";
                        else gridVortexParams[mod, 0].Value = "Scenario" + mod;
                        start = 1;
                    }

                    for (int i = start; i < 11; ++i)
                        gridVortexParams[mod, i].Value = sa[i - start];

                    // The brood size distribution itself holds semicolons, so it spans several
                    // split fields. The extras are numpos-nSavedRows, where numpos excludes the
                    // empty piece after the trailing ";". Example: 18 rows with distribution
                    // "0.2;0.5;0.3" gives 21 pieces, numpos=20 and 2 extras.
                    string fillstr = sa[11 - start];
                    int numpos = sa.Length - 1;
                    // There must be at least MaxBroodSize-1 extra fields (row 8). With
                    // MaxBroodSize 3, the 2 extras in the example pass.
                    if ((numpos - nSavedRows) < (Convert.ToInt32(sa[8 - start]) - 1))
                    {
                        MessageBox.Show("Error reading file with saved Vortex parameter values for PMx2Vortex grid. Re-check all entries and correct problems.");
                        sio.Close(); fstrm.Close();
                        return false;
                    }
                    int nfill = 0;
                    // Rejoins the extra fields onto the first distribution piece. nfill then
                    // offsets the read position for rows 12 onward past them.
                    for (; nfill < (numpos - nSavedRows); ++nfill)
                        fillstr += (";" + sa[nfill + 12 - start]);
                    gridVortexParams[mod, 11].Value = fillstr;

                    for (int i = 12; i < nSavedRows; ++i)
                        gridVortexParams[mod, i].Value = sa[nfill + i - start];
                }
                sio.Close(); fstrm.Close();
            }
            catch
            {
                MessageBox.Show("Error reading file with Vortex parameter values for PMx2Vortex grid.");
                return false;
            }

            // Parses the restored columns into the models, which sets the accepted flag.
            btnVortexAccept_Click(null, null);
            return true;
        }

        /// <summary>
        /// addVortexModel has already undone its nModels increment and shown a message when it
        /// returns false.
        /// </summary>
        private void btnVortexAddModel_Click(object sender, EventArgs e)
        {
            if (!addVortexModel())
            {
                nModels--;
                MessageBox.Show("Error adding Model.");
                return;
            }
        }

        /// <summary>
        /// Always removes the last model and its column, so PMxModel (model 1) can never be
        /// deleted.
        /// </summary>
        private void btnVortexDeleteModel_Click(object sender, EventArgs e)
        {
            if (nModels < 2)
            {
                MessageBox.Show("Cannot remove only existing Model.");
                return;
            }
            gridVortexParams.Columns.RemoveAt(nModels + 1);
            m_vproj.vmodels.RemoveAt(nModels);
            m_vproj.nModels--; nModels--;
        }

        /// <summary>
        /// Removing index 2 repeatedly (nModels-1 times) drops every added scenario and keeps
        /// models 0 and 1. The project is then reloaded and the grid rebuilt from it.
        /// </summary>
        private void btnVortexReset_Click(object sender, EventArgs e)
        {
            for (int mod = 2; mod <= nModels; ++mod)
                m_vproj.vmodels.RemoveAt(2);
            nModels = 1; m_vproj.nModels = 1;
            m_vproj.VortexReLoad();
            setVortexGrid();
        }

        /// <summary>
        /// "GenManaged" (index 0) clears PopUDF; any other choice stores the field name.
        /// </summary>
        private void cboPopField_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboPopField.SelectedIndex == 0)
                m_vproj.PopUDF = null;
            else m_vproj.PopUDF = cboPopField.SelectedItem.ToString();
        }
    }
}
