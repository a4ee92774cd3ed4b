using System;
using System.Collections.Generic;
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

            DialogLayout.Caption(lblVar, "lblVar", "Variable", 12, 12);
            DialogLayout.DropDown(cboVar, "cboVar", 12, 30, 170);
            DialogLayout.Caption(lblOp, "lblOp", "Condition", 190, 12);
            DialogLayout.DropDown(cboOp, "cboOp", 190, 30, 110);
            // The text operators are stored as their looked-up labels, the form TestByOp compares.
            cboOp.Items.AddRange(new object[] { "=", "!=", "<", "<=", ">", ">=",
                m_Project.StringLibrary.LookupValueFromKey("Contains"),
                m_Project.StringLibrary.LookupValueFromKey("NotContains"),
                m_Project.StringLibrary.LookupValueFromKey("StartsWith"),
                m_Project.StringLibrary.LookupValueFromKey("EndsWith") });
            DialogLayout.Caption(lblVal, "lblVal", "Value", 308, 12);
            DialogLayout.Box(txtVal, "txtVal", 308, 30, 110, false);
            DialogLayout.Button(btnAdd, "btnAdd", "Add", 426, 28, btnAdd_Click, 75, 28);

            DialogLayout.Caption(lblConditions, "lblConditions", "Conditions", 12, 64);
            DialogLayout.Place(lstConditions, "lstConditions", 12, 82, 406, 124);
            DialogLayout.Button(btnRemove, "btnRemove", "Remove", 426, 82, btnRemove_Click, 75, 28);

            grpCombine.Controls.Add(radioAll);
            grpCombine.Controls.Add(radioAny);
            grpCombine.Controls.Add(radioRule);
            grpCombine.Controls.Add(txtRule);
            DialogLayout.Place(grpCombine, "grpCombine", 12, 214, 489, 78);
            grpCombine.Text = "Show a row when";
            EventHandler changed = new EventHandler(radio_CheckedChanged);
            DialogLayout.Radio(radioAll, "radioAll", "All conditions are true", 10, 20, changed);
            DialogLayout.Radio(radioAny, "radioAny", "Any condition is true", 240, 20, changed);
            DialogLayout.Radio(radioRule, "radioRule", "Rule, e.g. (1 OR 2) AND 3:", 10, 48, changed);
            DialogLayout.Box(txtRule, "txtRule", 240, 46, 236, false);

            DialogLayout.Row(lblIndsAdd, "lblIndsAdd", "Always show IDs:", txtIndsAdd, "txtIndsAdd", 150, 299, 351, false);
            DialogLayout.Row(lblIndsDel, "lblIndsDel", "Always hide IDs:", txtIndsDel, "txtIndsDel", 150, 329, 351, false);

            DialogLayout.Button(btnReset, "btnReset", "Reset", 12, 368, DialogLayout.CloseWith(this, m_Project, DialogResult.Retry));
            DialogLayout.OkCancel(btnOK, "OK", btnOK_Click, btnCancel, DialogLayout.CloseWith(this, m_Project, DialogResult.Cancel), 513, 368);

            DialogLayout.FixedDialog(this, "frmFilter", "Filter", 513, 410, btnOK, btnCancel,
                lblVar, cboVar, lblOp, cboOp, lblVal, txtVal, btnAdd, lblConditions, lstConditions, btnRemove, grpCombine,
                lblIndsAdd, txtIndsAdd, lblIndsDel, txtIndsDel, btnReset, btnOK, btnCancel);
            grpCombine.ResumeLayout(false);
            grpCombine.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
