using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using PMxCoreData;

namespace PMx
{
    /// <summary>
    /// Dialog that builds a TableFilter: a list of "variable operator value" conditions combined
    /// as all true, any true or a numbered rule such as "(1 OR 2) AND 3", plus IDs that are always
    /// shown or always hidden. OK leaves the new filter in Filter (null when it holds nothing),
    /// Reset returns Retry so the caller can start again from its default filter, and Cancel
    /// leaves the caller's filter as it was. The filter handed in is never changed.
    /// </summary>
    public class frmFilter : Form
    {
        private PMxProject m_Project;
        private TableFilter m_Filter;

        // one entry per condition, in the order the rule numbers them
        private List<string> m_ColName = new List<string>();
        private List<string> m_enColName = new List<string>();
        private List<string> m_Op = new List<string>();
        private List<string> m_Val = new List<string>();

        private Label lblVar;
        private ComboBox cboVar;
        private Label lblOp;
        private ComboBox cboOp;
        private Label lblVal;
        private TextBox txtVal;
        private Button btnAdd;
        private Label lblConditions;
        private ListBox lstConditions;
        private Button btnRemove;
        private GroupBox grpCombine;
        private RadioButton radioAll;
        private RadioButton radioAny;
        private RadioButton radioRule;
        private TextBox txtRule;
        private Label lblIndsAdd;
        private TextBox txtIndsAdd;
        private Label lblIndsDel;
        private TextBox txtIndsDel;
        private Button btnOK;
        private Button btnReset;
        private Button btnCancel;

        /// <summary>
        /// The filter built when the dialog closed with OK.
        /// </summary>
        public TableFilter Filter
        {
            get { return m_Filter; }
        }

        /// <summary>
        /// Conditions are offered on the given variable names (display names, as in
        /// IndividualVarNames); the English key of each is found through the project.
        /// </summary>
        public frmFilter(TableFilter f, List<string> varNames, PMxProject proj)
        {
            m_Project = proj;
            InitializeComponent();
            foreach (string v in varNames)
            {
                if (v != null && v.Trim() != "" && !cboVar.Items.Contains(v)) cboVar.Items.Add(v);
            }
            LoadFilter(f);
        }

        /// <summary>
        /// Conditions are offered on the grid's column headers, the text FilterTable matches.
        /// </summary>
        public frmFilter(C1FlexGrid fg, TableFilter f, PMxProject proj)
        {
            m_Project = proj;
            InitializeComponent();
            for (int c = 0; c < fg.Cols.Count; c++)
            {
                if (!fg.Cols[c].Visible || fg[0, c] == null) continue;
                string v = fg[0, c].ToString();
                if (v.Trim() != "" && !cboVar.Items.Contains(v)) cboVar.Items.Add(v);
            }
            LoadFilter(f);
        }

        /// <summary>
        /// Shows the conditions, combination and ID lists of the filter handed in; a null filter
        /// starts empty with "all must be true".
        /// </summary>
        private void LoadFilter(TableFilter f)
        {
            if (cboVar.Items.Count > 0) cboVar.SelectedIndex = 0;
            cboOp.SelectedIndex = 0;
            radioAll.Checked = true;
            if (f != null)
            {
                for (int i = 0; i < f.ColName.Count; i++)
                {
                    string en = i < f.enColName.Count ? f.enColName[i] : m_Project.findIndVar(f.ColName[i]);
                    AddCondition(f.ColName[i], en, i < f.Op.Count ? f.Op[i] : "=", i < f.Val.Count ? f.Val[i] : "");
                }
                if (f.CompoundConditions && !f.AllMustBeTrue && !f.AnyTrue)
                {
                    radioRule.Checked = true;
                    txtRule.Text = f.FilterRules;
                }
                else if (f.AnyTrue && !f.AllMustBeTrue)
                {
                    radioAny.Checked = true;
                }
                txtIndsAdd.Text = string.Join("; ", f.IndsAdd.ToArray());
                txtIndsDel.Text = string.Join("; ", f.IndsDel.ToArray());
            }
            txtRule.Enabled = radioRule.Checked;
            m_Project.StringLibrary.SetStringsForForm(this);
        }

        private void AddCondition(string colName, string enColName, string op, string val)
        {
            m_ColName.Add(colName);
            m_enColName.Add(enColName);
            m_Op.Add(op);
            m_Val.Add(val);
            lstConditions.Items.Add(m_ColName.Count.ToString() + ": " + colName + " " + op + " " + val);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            if (cboVar.SelectedIndex < 0) return;
            string colName = cboVar.SelectedItem.ToString();
            AddCondition(colName, m_Project.findIndVar(colName), cboOp.SelectedItem.ToString(), txtVal.Text.Trim());
            txtVal.Text = "";
        }

        /// <summary>
        /// Removing a condition renumbers the ones after it, so a rule may need editing.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            int k = lstConditions.SelectedIndex;
            if (k < 0) return;
            m_ColName.RemoveAt(k);
            m_enColName.RemoveAt(k);
            m_Op.RemoveAt(k);
            m_Val.RemoveAt(k);
            lstConditions.Items.Clear();
            for (int i = 0; i < m_ColName.Count; i++)
            {
                lstConditions.Items.Add((i + 1).ToString() + ": " + m_ColName[i] + " " + m_Op[i] + " " + m_Val[i]);
            }
        }

        private void radio_CheckedChanged(object sender, EventArgs e)
        {
            txtRule.Enabled = radioRule.Checked;
        }

        /// <summary>
        /// Builds the filter from what the dialog shows. It is null when there is no condition and
        /// no listed ID, so the table shows as unfiltered. A rule that cannot be read throws.
        /// </summary>
        private TableFilter BuildFilter()
        {
            List<string> adds = SplitIDs(txtIndsAdd.Text);
            List<string> dels = SplitIDs(txtIndsDel.Text);
            if (m_ColName.Count == 0 && adds.Count == 0 && dels.Count == 0) return null;

            TableFilter f = new TableFilter();
            f.ColName.AddRange(m_ColName);
            f.enColName.AddRange(m_enColName);
            f.Op.AddRange(m_Op);
            f.Val.AddRange(m_Val);
            f.IndsAdd = adds;
            f.IndsDel = dels;
            f.AllMustBeTrue = radioAll.Checked;
            f.AnyTrue = radioAny.Checked;
            f.CompoundConditions = radioRule.Checked;
            if (radioRule.Checked)
            {
                f.FilterRules = txtRule.Text.Trim().ToUpper();
                f.PolishRules = f.toPolish(f.FilterRules);
            }
            return f;
        }

        private static List<string> SplitIDs(string s)
        {
            List<string> ids = new List<string>();
            foreach (string id in s.Split(new char[] { ',', ';', ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                ids.Add(id.Trim());
            }
            return ids;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            try
            {
                m_Filter = BuildFilter();
            }
            catch (Exception ex)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey(ex.Message));
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            DialogResult = DialogResult.Retry;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            DialogResult = DialogResult.Cancel;
        }

        private void InitializeComponent()
        {
            lblVar = new Label();
            cboVar = new ComboBox();
            lblOp = new Label();
            cboOp = new ComboBox();
            lblVal = new Label();
            txtVal = new TextBox();
            btnAdd = new Button();
            lblConditions = new Label();
            lstConditions = new ListBox();
            btnRemove = new Button();
            grpCombine = new GroupBox();
            radioAll = new RadioButton();
            radioAny = new RadioButton();
            radioRule = new RadioButton();
            txtRule = new TextBox();
            lblIndsAdd = new Label();
            txtIndsAdd = new TextBox();
            lblIndsDel = new Label();
            txtIndsDel = new TextBox();
            btnOK = new Button();
            btnReset = new Button();
            btnCancel = new Button();
            grpCombine.SuspendLayout();
            SuspendLayout();

            lblVar.AutoSize = true;
            lblVar.Location = new Point(12, 12);
            lblVar.Name = "lblVar";
            lblVar.Text = "Variable";
            cboVar.DropDownStyle = ComboBoxStyle.DropDownList;
            cboVar.Location = new Point(12, 30);
            cboVar.Name = "cboVar";
            cboVar.Size = new Size(170, 24);
            lblOp.AutoSize = true;
            lblOp.Location = new Point(190, 12);
            lblOp.Name = "lblOp";
            lblOp.Text = "Condition";
            cboOp.DropDownStyle = ComboBoxStyle.DropDownList;
            cboOp.Location = new Point(190, 30);
            cboOp.Name = "cboOp";
            cboOp.Size = new Size(110, 24);
            // The text operators are stored as their looked-up labels, the form TestByOp compares.
            cboOp.Items.AddRange(new object[] { "=", "!=", "<", "<=", ">", ">=",
                m_Project.StringLibrary.LookupValueFromKey("Contains"),
                m_Project.StringLibrary.LookupValueFromKey("NotContains"),
                m_Project.StringLibrary.LookupValueFromKey("StartsWith"),
                m_Project.StringLibrary.LookupValueFromKey("EndsWith") });
            lblVal.AutoSize = true;
            lblVal.Location = new Point(308, 12);
            lblVal.Name = "lblVal";
            lblVal.Text = "Value";
            txtVal.Location = new Point(308, 30);
            txtVal.Name = "txtVal";
            txtVal.Size = new Size(110, 24);
            btnAdd.Location = new Point(426, 28);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new Size(75, 28);
            btnAdd.Text = "Add";
            btnAdd.Click += new EventHandler(btnAdd_Click);

            lblConditions.AutoSize = true;
            lblConditions.Location = new Point(12, 64);
            lblConditions.Name = "lblConditions";
            lblConditions.Text = "Conditions";
            lstConditions.Location = new Point(12, 82);
            lstConditions.Name = "lstConditions";
            lstConditions.Size = new Size(406, 124);
            btnRemove.Location = new Point(426, 82);
            btnRemove.Name = "btnRemove";
            btnRemove.Size = new Size(75, 28);
            btnRemove.Text = "Remove";
            btnRemove.Click += new EventHandler(btnRemove_Click);

            grpCombine.Controls.Add(radioAll);
            grpCombine.Controls.Add(radioAny);
            grpCombine.Controls.Add(radioRule);
            grpCombine.Controls.Add(txtRule);
            grpCombine.Location = new Point(12, 214);
            grpCombine.Name = "grpCombine";
            grpCombine.Size = new Size(489, 78);
            grpCombine.Text = "Show a row when";
            radioAll.AutoSize = true;
            radioAll.Location = new Point(10, 20);
            radioAll.Name = "radioAll";
            radioAll.Text = "All conditions are true";
            radioAll.CheckedChanged += new EventHandler(radio_CheckedChanged);
            radioAny.AutoSize = true;
            radioAny.Location = new Point(240, 20);
            radioAny.Name = "radioAny";
            radioAny.Text = "Any condition is true";
            radioAny.CheckedChanged += new EventHandler(radio_CheckedChanged);
            radioRule.AutoSize = true;
            radioRule.Location = new Point(10, 48);
            radioRule.Name = "radioRule";
            radioRule.Text = "Rule, e.g. (1 OR 2) AND 3:";
            radioRule.CheckedChanged += new EventHandler(radio_CheckedChanged);
            txtRule.Location = new Point(240, 46);
            txtRule.Name = "txtRule";
            txtRule.Size = new Size(236, 24);

            lblIndsAdd.AutoSize = true;
            lblIndsAdd.Location = new Point(12, 302);
            lblIndsAdd.Name = "lblIndsAdd";
            lblIndsAdd.Text = "Always show IDs:";
            txtIndsAdd.Location = new Point(150, 299);
            txtIndsAdd.Name = "txtIndsAdd";
            txtIndsAdd.Size = new Size(351, 24);
            lblIndsDel.AutoSize = true;
            lblIndsDel.Location = new Point(12, 332);
            lblIndsDel.Name = "lblIndsDel";
            lblIndsDel.Text = "Always hide IDs:";
            txtIndsDel.Location = new Point(150, 329);
            txtIndsDel.Name = "txtIndsDel";
            txtIndsDel.Size = new Size(351, 24);

            btnReset.Location = new Point(12, 368);
            btnReset.Name = "btnReset";
            btnReset.Size = new Size(75, 30);
            btnReset.Text = "Reset";
            btnReset.Click += new EventHandler(btnReset_Click);
            btnOK.Location = new Point(345, 368);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 30);
            btnOK.Text = "OK";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Location = new Point(426, 368);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 30);
            btnCancel.Text = "Cancel";
            btnCancel.Click += new EventHandler(btnCancel_Click);

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(513, 410);
            Controls.Add(lblVar);
            Controls.Add(cboVar);
            Controls.Add(lblOp);
            Controls.Add(cboOp);
            Controls.Add(lblVal);
            Controls.Add(txtVal);
            Controls.Add(btnAdd);
            Controls.Add(lblConditions);
            Controls.Add(lstConditions);
            Controls.Add(btnRemove);
            Controls.Add(grpCombine);
            Controls.Add(lblIndsAdd);
            Controls.Add(txtIndsAdd);
            Controls.Add(lblIndsDel);
            Controls.Add(txtIndsDel);
            Controls.Add(btnReset);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmFilter";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Filter";
            grpCombine.ResumeLayout(false);
            grpCombine.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
