/*
 * Shows one individual and that individual's GRB samples in four read-only grids. When the form
 * loads, it puts the individual's ID in a label, gives each grid a fixed set of columns, refills
 * two binding lists and binds the grids to them. The administrative, quality and quantity grids
 * all share one list of samples and differ only in which sample properties their columns show. The
 * individual grid is bound to a list that holds just that one individual.
 */
using PMxCoreData;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace PMx
{
    public class frmGRBSample : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set by the constructor and read on Load, so it must be non-null before the form is
        /// shown.
        /// </summary>
        private Individual ind;
        private PMxProject proj;
        BindingSource indBindingSource = new BindingSource();
        BindingSource sampleBindingSource = new BindingSource();
        /// <summary>
        /// Shared by three grids, so all of them show the same rows in the same order.
        /// </summary>
        BindingList<GRBSample> sampleList = new BindingList<GRBSample>();
        /// <summary>
        /// Holds exactly one entry, the individual, so its properties can be shown through the same
        /// grid data binding.
        /// </summary>
        BindingList<Individual> individualList = new BindingList<Individual>();
        public frmGRBSample(Individual me, PMxProject project)
        {
            InitializeComponent();
            ind = me;
            proj = project;
        }

        /// <summary>
        /// Columns are added before the data sources are set. With AutoGenerateColumns already off,
        /// only the columns defined here appear.
        /// </summary>
        private void frmGRBSample_Load(object sender, EventArgs e)
        {
            labelSampleID.Text = ind.ID;

            SetUpAdminColumns();
            SetUpIndividualColumns();
            SetUpQualityColumns();
            SetUpQuantityColumns();

            // Clearing first means a repeated Load does not add duplicate rows to the lists.
            ClearLists();
            InitializeLists();

            sampleBindingSource.DataSource = sampleList;
            indBindingSource.DataSource = individualList;

            // The grids are bound straight to the BindingLists, so adding to or removing from a
            // list updates every grid that shares it.
            dataGridViewIndData.DataSource = individualList;
            dataGridViewAdminData.DataSource = sampleList;
            dataGridViewQualData.DataSource = sampleList;
            dataGridViewQuantData.DataSource = sampleList;

        }

        /// <summary>
        /// Disposing the form also closes it if it is open.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Dispose();
        }

        private void InitializeLists()
        {



            // Copies each sample into the list one by one. If myGRBSamples is empty, the three
            // sample grids show no rows.
            foreach (GRBSample grbSample in ind.myGRBSamples)
            {
                sampleList.Add(grbSample);
            }

            individualList.Add(ind);
        }

        private void ClearLists()
        {
            sampleList.Clear();
            individualList.Clear();
        }

        private string GetCurrentGRB()
        {
            // Reads the project's population, its active GRB and that GRB's settings in turn, so
            // each of them must be non-null here.
            string strCurrentGRB = proj.GenPopulation.ActiveGRB.GRBSettings.Name;

            string strIDName = null;

            foreach (string grbName in ind.myGRBs)
            {
                if (grbName == strCurrentGRB) { }
            }

            return strIDName;
        }
        /// <summary>
        /// Each DataPropertyName must match a public property name on GRBSample; a name with no
        /// match leaves that column's cells empty.
        /// </summary>
        private void SetUpAdminColumns()
        {
            // Automatic column generation is turned off so the grid does not add a column for
            // every public property of the bound type.
            dataGridViewAdminData.AutoGenerateColumns = false;
            DataGridViewColumn column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "SampleID";
            column.HeaderText = "Sample ID";
            dataGridViewAdminData.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "SampleOwner";
            column.HeaderText = "Sample Owner";
            dataGridViewAdminData.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "SampleLocation";
            column.HeaderText = "Sample Location";
            dataGridViewAdminData.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "AvailableToUse";
            column.HeaderText = "Available to Use";
            dataGridViewAdminData.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "Notes";
            column.HeaderText = "Notes";
            dataGridViewAdminData.Columns.Add(column);


        }

        /// <summary>
        /// Repeats SampleID as the first column, so rows can be matched across the three sample
        /// grids.
        /// </summary>
        private void SetUpQuantityColumns()
        {
            dataGridViewQuantData.AutoGenerateColumns = false;
            DataGridViewColumn column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "SampleID";
            column.HeaderText = "Sample ID";
            dataGridViewQuantData.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "Quantity";
            column.HeaderText = "Quantity";
            dataGridViewQuantData.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "Doses";
            column.HeaderText = "Doses";
            dataGridViewQuantData.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "Volume";
            column.HeaderText = "Volume";
            dataGridViewQuantData.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "ExpectedOS";
            column.HeaderText = "Expected Offspring";
            dataGridViewQuantData.Columns.Add(column);


        }
        private void SetUpQualityColumns()
        {
            dataGridViewQualData.AutoGenerateColumns = false;
            DataGridViewColumn column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "SampleID";
            column.HeaderText = "Sample ID";
            dataGridViewQualData.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "Quality";
            column.HeaderText = "Quality";
            dataGridViewQualData.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "Concentration";
            column.HeaderText = "Concentration";
            dataGridViewQualData.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "Motility";
            column.HeaderText = "Motility";
            dataGridViewQualData.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "Viability";
            column.HeaderText = "Viability";
            dataGridViewQualData.Columns.Add(column);

        }

        /// <summary>
        /// These names are matched against properties of Individual, not GRBSample.
        /// </summary>
        private void SetUpIndividualColumns()
        {
            dataGridViewIndData.AutoGenerateColumns = false;
            DataGridViewColumn column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "ID";
            column.HeaderText = "ID";
            dataGridViewIndData.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "Sex";
            column.HeaderText = "Sex";
            dataGridViewIndData.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "Location";
            column.HeaderText = "Location";
            dataGridViewIndData.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            // Shown under the short header "MK".
            column.DataPropertyName = "MKCurrentDisp";
            column.HeaderText = "MK";
            dataGridViewIndData.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();

        }


        /// <summary>
        /// Frees the designer container, if there is one, before the base Form frees its controls
        /// and handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Stacks four fixed-size group boxes, each filled by a docked grid. Every grid is
        /// read-only and has no new-row line, so users can view the data but not edit it. The
        /// window border is fixed and has no maximize or minimize box.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGRBSample));
            this.groupBoxIndData = new System.Windows.Forms.GroupBox();
            this.dataGridViewIndData = new System.Windows.Forms.DataGridView();
            this.groupBoxQuantData = new System.Windows.Forms.GroupBox();
            this.dataGridViewQuantData = new System.Windows.Forms.DataGridView();
            this.groupBoxQualData = new System.Windows.Forms.GroupBox();
            this.dataGridViewQualData = new System.Windows.Forms.DataGridView();
            this.groupBoxAdminData = new System.Windows.Forms.GroupBox();
            this.dataGridViewAdminData = new System.Windows.Forms.DataGridView();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelSampleID = new System.Windows.Forms.Label();
            this.labelSample = new System.Windows.Forms.Label();
            this.groupBoxIndData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewIndData)).BeginInit();
            this.groupBoxQuantData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewQuantData)).BeginInit();
            this.groupBoxQualData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewQualData)).BeginInit();
            this.groupBoxAdminData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAdminData)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxIndData
            // 
            this.groupBoxIndData.Controls.Add(this.dataGridViewIndData);
            this.groupBoxIndData.Location = new System.Drawing.Point(28, 22);
            this.groupBoxIndData.Name = "groupBoxIndData";
            this.groupBoxIndData.Size = new System.Drawing.Size(595, 105);
            this.groupBoxIndData.TabIndex = 0;
            this.groupBoxIndData.TabStop = false;
            this.groupBoxIndData.Text = "Individual Data";
            // 
            // dataGridViewIndData
            // 
            this.dataGridViewIndData.AllowUserToAddRows = false;
            this.dataGridViewIndData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewIndData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewIndData.Location = new System.Drawing.Point(3, 16);
            this.dataGridViewIndData.Name = "dataGridViewIndData";
            this.dataGridViewIndData.ReadOnly = true;
            this.dataGridViewIndData.Size = new System.Drawing.Size(589, 86);
            this.dataGridViewIndData.TabIndex = 0;
            // 
            // groupBoxQuantData
            // 
            this.groupBoxQuantData.Controls.Add(this.dataGridViewQuantData);
            this.groupBoxQuantData.Location = new System.Drawing.Point(37, 367);
            this.groupBoxQuantData.Name = "groupBoxQuantData";
            this.groupBoxQuantData.Size = new System.Drawing.Size(595, 105);
            this.groupBoxQuantData.TabIndex = 1;
            this.groupBoxQuantData.TabStop = false;
            this.groupBoxQuantData.Text = "Sample Quantity Data";
            // 
            // dataGridViewQuantData
            // 
            this.dataGridViewQuantData.AllowUserToAddRows = false;
            this.dataGridViewQuantData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewQuantData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewQuantData.Location = new System.Drawing.Point(3, 16);
            this.dataGridViewQuantData.Name = "dataGridViewQuantData";
            this.dataGridViewQuantData.ReadOnly = true;
            this.dataGridViewQuantData.Size = new System.Drawing.Size(589, 86);
            this.dataGridViewQuantData.TabIndex = 0;
            // 
            // groupBoxQualData
            // 
            this.groupBoxQualData.Controls.Add(this.dataGridViewQualData);
            this.groupBoxQualData.Location = new System.Drawing.Point(34, 251);
            this.groupBoxQualData.Name = "groupBoxQualData";
            this.groupBoxQualData.Size = new System.Drawing.Size(595, 105);
            this.groupBoxQualData.TabIndex = 2;
            this.groupBoxQualData.TabStop = false;
            this.groupBoxQualData.Text = "Sample Quality Data";
            // 
            // dataGridViewQualData
            // 
            this.dataGridViewQualData.AllowUserToAddRows = false;
            this.dataGridViewQualData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewQualData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewQualData.Location = new System.Drawing.Point(3, 16);
            this.dataGridViewQualData.Name = "dataGridViewQualData";
            this.dataGridViewQualData.ReadOnly = true;
            this.dataGridViewQualData.Size = new System.Drawing.Size(589, 86);
            this.dataGridViewQualData.TabIndex = 0;
            // 
            // groupBoxAdminData
            // 
            this.groupBoxAdminData.Controls.Add(this.dataGridViewAdminData);
            this.groupBoxAdminData.Location = new System.Drawing.Point(31, 134);
            this.groupBoxAdminData.Name = "groupBoxAdminData";
            this.groupBoxAdminData.Size = new System.Drawing.Size(595, 105);
            this.groupBoxAdminData.TabIndex = 3;
            this.groupBoxAdminData.TabStop = false;
            this.groupBoxAdminData.Text = "Administrative Data";
            // 
            // dataGridViewAdminData
            // 
            this.dataGridViewAdminData.AllowUserToAddRows = false;
            this.dataGridViewAdminData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewAdminData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewAdminData.Location = new System.Drawing.Point(3, 16);
            this.dataGridViewAdminData.Name = "dataGridViewAdminData";
            this.dataGridViewAdminData.ReadOnly = true;
            this.dataGridViewAdminData.Size = new System.Drawing.Size(589, 86);
            this.dataGridViewAdminData.TabIndex = 0;
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(654, 85);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 4;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // labelSampleID
            // 
            this.labelSampleID.AutoSize = true;
            this.labelSampleID.Location = new System.Drawing.Point(651, 56);
            this.labelSampleID.Name = "labelSampleID";
            this.labelSampleID.Size = new System.Drawing.Size(53, 13);
            this.labelSampleID.TabIndex = 5;
            this.labelSampleID.Text = "SampleID";
            // 
            // labelSample
            // 
            this.labelSample.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSample.Location = new System.Drawing.Point(651, 22);
            this.labelSample.Name = "labelSample";
            this.labelSample.Size = new System.Drawing.Size(69, 34);
            this.labelSample.TabIndex = 6;
            this.labelSample.Text = "Sampled Individual:";
            // 
            // frmGRBSample
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(761, 500);
            this.Controls.Add(this.labelSample);
            this.Controls.Add(this.labelSampleID);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.groupBoxAdminData);
            this.Controls.Add(this.groupBoxQualData);
            this.Controls.Add(this.groupBoxQuantData);
            this.Controls.Add(this.groupBoxIndData);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGRBSample";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Individual's GRB Samples";
            this.Load += new System.EventHandler(this.frmGRBSample_Load);
            this.groupBoxIndData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewIndData)).EndInit();
            this.groupBoxQuantData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewQuantData)).EndInit();
            this.groupBoxQualData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewQualData)).EndInit();
            this.groupBoxAdminData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAdminData)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Disposed only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBoxIndData;
        private System.Windows.Forms.GroupBox groupBoxQuantData;
        private System.Windows.Forms.GroupBox groupBoxQualData;
        private System.Windows.Forms.GroupBox groupBoxAdminData;
        private System.Windows.Forms.DataGridView dataGridViewIndData;
        private System.Windows.Forms.DataGridView dataGridViewQuantData;
        private System.Windows.Forms.DataGridView dataGridViewQualData;
        private System.Windows.Forms.DataGridView dataGridViewAdminData;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label labelSampleID;
        private System.Windows.Forms.Label labelSample;
    }
}
