namespace PMx {
  partial class frmIndividual {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmIndividual));
      this.lblID = new System.Windows.Forms.Label();
      this.txtID = new System.Windows.Forms.TextBox();
      this.btnCloseThis = new System.Windows.Forms.Button();
      this.cbAlive = new System.Windows.Forms.CheckBox();
      this.cbGenManaged = new System.Windows.Forms.CheckBox();
      this.cbDemogSelected = new System.Windows.Forms.CheckBox();
      this.cbGenSelected = new System.Windows.Forms.CheckBox();
      this.lblSex = new System.Windows.Forms.Label();
      this.lblName = new System.Windows.Forms.Label();
      this.lblDOB = new System.Windows.Forms.Label();
      this.lblDOD = new System.Windows.Forms.Label();
      this.lblAge = new System.Windows.Forms.Label();
      this.gbGenealogy = new System.Windows.Forms.GroupBox();
      this.lbParents = new System.Windows.Forms.ListBox();
      this.lblGeneration = new System.Windows.Forms.Label();
      this.lblDamProbs = new System.Windows.Forms.Label();
      this.lblSireProbs = new System.Windows.Forms.Label();
      this.lblF = new System.Windows.Forms.Label();
      this.lblMK = new System.Windows.Forms.Label();
      this.lblCertain = new System.Windows.Forms.Label();
      this.lblKnown = new System.Windows.Forms.Label();
      this.lblDams = new System.Windows.Forms.Label();
      this.lblSire = new System.Windows.Forms.Label();
      this.gbLocation = new System.Windows.Forms.GroupBox();
      this.lblMgmtSets = new System.Windows.Forms.Label();
      this.lblAssociation = new System.Windows.Forms.Label();
      this.lblCountry = new System.Windows.Forms.Label();
      this.lblRegion = new System.Windows.Forms.Label();
      this.lblLocation = new System.Windows.Forms.Label();
      this.gbRepro = new System.Windows.Forms.GroupBox();
      this.lbPriorMates = new System.Windows.Forms.ListBox();
      this.lblVx = new System.Windows.Forms.Label();
      this.lblNLitters = new System.Windows.Forms.Label();
      this.lblPrioMates = new System.Windows.Forms.Label();
      this.lblLastReproDate = new System.Windows.Forms.Label();
      this.lbNLivingOffspring = new System.Windows.Forms.ListBox();
      this.lbNOffspring = new System.Windows.Forms.ListBox();
      this.lblNLivingOffspring = new System.Windows.Forms.Label();
      this.lblNOffspring = new System.Windows.Forms.Label();
      this.lblReproStatus = new System.Windows.Forms.Label();
      this.gbCore = new System.Windows.Forms.GroupBox();
      this.lblrearing = new System.Windows.Forms.Label();
      this.lblBirthType = new System.Windows.Forms.Label();
      this.gbUDFs = new System.Windows.Forms.GroupBox();
      this.fgUDFs = new C1.Win.C1FlexGrid.C1FlexGrid();
      this.btnCloseAll = new System.Windows.Forms.Button();
      this.btnCloseOthers = new System.Windows.Forms.Button();
      this.btnDetails = new System.Windows.Forms.Button();
      this.btnPin = new System.Windows.Forms.Button();
      this.cbDemManaged = new System.Windows.Forms.CheckBox();
      this.gbGenealogy.SuspendLayout();
      this.gbLocation.SuspendLayout();
      this.gbRepro.SuspendLayout();
      this.gbCore.SuspendLayout();
      this.gbUDFs.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.fgUDFs)).BeginInit();
      this.SuspendLayout();
      // 
      // lblID
      // 
      this.lblID.AutoSize = true;
      this.lblID.Location = new System.Drawing.Point(16, 23);
      this.lblID.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblID.Name = "lblID";
      this.lblID.Size = new System.Drawing.Size(25, 17);
      this.lblID.TabIndex = 0;
      this.lblID.Text = "ID:";
      // 
      // txtID
      // 
      this.txtID.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtID.Location = new System.Drawing.Point(52, 17);
      this.txtID.Margin = new System.Windows.Forms.Padding(4);
      this.txtID.Name = "txtID";
      this.txtID.Size = new System.Drawing.Size(91, 26);
      this.txtID.TabIndex = 1;
      this.txtID.Text = "335";
      this.txtID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtID_KeyDown);
      // 
      // btnCloseThis
      // 
      this.btnCloseThis.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.btnCloseThis.Location = new System.Drawing.Point(827, 598);
      this.btnCloseThis.Margin = new System.Windows.Forms.Padding(4);
      this.btnCloseThis.Name = "btnCloseThis";
      this.btnCloseThis.Size = new System.Drawing.Size(157, 30);
      this.btnCloseThis.TabIndex = 3;
      this.btnCloseThis.Text = "CloseThis";
      this.btnCloseThis.UseVisualStyleBackColor = true;
      this.btnCloseThis.Click += new System.EventHandler(this.btnClose_Click);
      // 
      // cbAlive
      // 
      this.cbAlive.AutoCheck = false;
      this.cbAlive.AutoSize = true;
      this.cbAlive.Location = new System.Drawing.Point(167, 23);
      this.cbAlive.Margin = new System.Windows.Forms.Padding(4);
      this.cbAlive.Name = "cbAlive";
      this.cbAlive.Size = new System.Drawing.Size(60, 21);
      this.cbAlive.TabIndex = 5;
      this.cbAlive.Text = "Alive";
      this.cbAlive.UseVisualStyleBackColor = true;
      this.cbAlive.Click += new System.EventHandler(this.chk_Click);
      // 
      // cbGenManaged
      // 
      this.cbGenManaged.AutoCheck = false;
      this.cbGenManaged.AutoSize = true;
      this.cbGenManaged.Location = new System.Drawing.Point(251, 23);
      this.cbGenManaged.Margin = new System.Windows.Forms.Padding(4);
      this.cbGenManaged.Name = "cbGenManaged";
      this.cbGenManaged.Size = new System.Drawing.Size(116, 21);
      this.cbGenManaged.TabIndex = 6;
      this.cbGenManaged.Text = "GenManaged";
      this.cbGenManaged.UseVisualStyleBackColor = true;
      this.cbGenManaged.Click += new System.EventHandler(this.chk_Click);
      // 
      // cbDemogSelected
      // 
      this.cbDemogSelected.AutoCheck = false;
      this.cbDemogSelected.AutoSize = true;
      this.cbDemogSelected.Location = new System.Drawing.Point(553, 22);
      this.cbDemogSelected.Margin = new System.Windows.Forms.Padding(4);
      this.cbDemogSelected.Name = "cbDemogSelected";
      this.cbDemogSelected.Size = new System.Drawing.Size(134, 21);
      this.cbDemogSelected.TabIndex = 7;
      this.cbDemogSelected.Text = "Demog Selected";
      this.cbDemogSelected.UseVisualStyleBackColor = true;
      this.cbDemogSelected.Click += new System.EventHandler(this.chk_Click);
      // 
      // cbGenSelected
      // 
      this.cbGenSelected.AutoCheck = false;
      this.cbGenSelected.AutoSize = true;
      this.cbGenSelected.Location = new System.Drawing.Point(711, 22);
      this.cbGenSelected.Margin = new System.Windows.Forms.Padding(4);
      this.cbGenSelected.Name = "cbGenSelected";
      this.cbGenSelected.Size = new System.Drawing.Size(145, 21);
      this.cbGenSelected.TabIndex = 8;
      this.cbGenSelected.Text = "Genetics Selected";
      this.cbGenSelected.UseVisualStyleBackColor = true;
      this.cbGenSelected.Visible = false;
      this.cbGenSelected.Click += new System.EventHandler(this.chk_Click);
      // 
      // lblSex
      // 
      this.lblSex.AutoSize = true;
      this.lblSex.Location = new System.Drawing.Point(16, 25);
      this.lblSex.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblSex.Name = "lblSex";
      this.lblSex.Size = new System.Drawing.Size(35, 17);
      this.lblSex.TabIndex = 9;
      this.lblSex.Text = "Sex:";
      // 
      // lblName
      // 
      this.lblName.AutoSize = true;
      this.lblName.Location = new System.Drawing.Point(16, 52);
      this.lblName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblName.Name = "lblName";
      this.lblName.Size = new System.Drawing.Size(49, 17);
      this.lblName.TabIndex = 10;
      this.lblName.Text = "Name:";
      // 
      // lblDOB
      // 
      this.lblDOB.AutoSize = true;
      this.lblDOB.Location = new System.Drawing.Point(16, 79);
      this.lblDOB.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblDOB.Name = "lblDOB";
      this.lblDOB.Size = new System.Drawing.Size(42, 17);
      this.lblDOB.TabIndex = 11;
      this.lblDOB.Text = "DOB:";
      this.lblDOB.Click += new System.EventHandler(this.lbl_Click);
      // 
      // lblDOD
      // 
      this.lblDOD.AutoSize = true;
      this.lblDOD.Location = new System.Drawing.Point(16, 106);
      this.lblDOD.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblDOD.Name = "lblDOD";
      this.lblDOD.Size = new System.Drawing.Size(43, 17);
      this.lblDOD.TabIndex = 12;
      this.lblDOD.Text = "DOD:";
      this.lblDOD.Click += new System.EventHandler(this.lbl_Click);
      // 
      // lblAge
      // 
      this.lblAge.AutoSize = true;
      this.lblAge.Location = new System.Drawing.Point(16, 133);
      this.lblAge.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblAge.Name = "lblAge";
      this.lblAge.Size = new System.Drawing.Size(56, 17);
      this.lblAge.TabIndex = 13;
      this.lblAge.Text = "Age/Ex:";
      this.lblAge.Click += new System.EventHandler(this.lbl_Click);
      // 
      // gbGenealogy
      // 
      this.gbGenealogy.Controls.Add(this.lbParents);
      this.gbGenealogy.Controls.Add(this.lblGeneration);
      this.gbGenealogy.Controls.Add(this.lblDamProbs);
      this.gbGenealogy.Controls.Add(this.lblSireProbs);
      this.gbGenealogy.Controls.Add(this.lblF);
      this.gbGenealogy.Controls.Add(this.lblMK);
      this.gbGenealogy.Controls.Add(this.lblCertain);
      this.gbGenealogy.Controls.Add(this.lblKnown);
      this.gbGenealogy.Controls.Add(this.lblDams);
      this.gbGenealogy.Controls.Add(this.lblSire);
      this.gbGenealogy.Location = new System.Drawing.Point(24, 306);
      this.gbGenealogy.Margin = new System.Windows.Forms.Padding(4);
      this.gbGenealogy.Name = "gbGenealogy";
      this.gbGenealogy.Padding = new System.Windows.Forms.Padding(4);
      this.gbGenealogy.Size = new System.Drawing.Size(272, 270);
      this.gbGenealogy.TabIndex = 14;
      this.gbGenealogy.TabStop = false;
      this.gbGenealogy.Text = "Genealogy";
      this.gbGenealogy.Enter += new System.EventHandler(this.group_Click);
      // 
      // lbParents
      // 
      this.lbParents.FormattingEnabled = true;
      this.lbParents.ItemHeight = 16;
      this.lbParents.Location = new System.Drawing.Point(175, 17);
      this.lbParents.Margin = new System.Windows.Forms.Padding(4);
      this.lbParents.Name = "lbParents";
      this.lbParents.Size = new System.Drawing.Size(88, 84);
      this.lbParents.TabIndex = 9;
      this.lbParents.Click += new System.EventHandler(this.listbox_Click);
      this.lbParents.SelectedIndexChanged += new System.EventHandler(this.lbParents_SelectedIndexChanged);
      // 
      // lblGeneration
      // 
      this.lblGeneration.AutoSize = true;
      this.lblGeneration.Location = new System.Drawing.Point(24, 231);
      this.lblGeneration.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblGeneration.Name = "lblGeneration";
      this.lblGeneration.Size = new System.Drawing.Size(83, 17);
      this.lblGeneration.TabIndex = 8;
      this.lblGeneration.Text = "Generation:";
      this.lblGeneration.Click += new System.EventHandler(this.lbl_Click);
      // 
      // lblDamProbs
      // 
      this.lblDamProbs.AutoSize = true;
      this.lblDamProbs.Location = new System.Drawing.Point(37, 102);
      this.lblDamProbs.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblDamProbs.Name = "lblDamProbs";
      this.lblDamProbs.Size = new System.Drawing.Size(38, 17);
      this.lblDamProbs.TabIndex = 7;
      this.lblDamProbs.Text = "Prob";
      this.lblDamProbs.Click += new System.EventHandler(this.lbl_Click);
      // 
      // lblSireProbs
      // 
      this.lblSireProbs.AutoSize = true;
      this.lblSireProbs.Location = new System.Drawing.Point(37, 50);
      this.lblSireProbs.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblSireProbs.Name = "lblSireProbs";
      this.lblSireProbs.Size = new System.Drawing.Size(38, 17);
      this.lblSireProbs.TabIndex = 6;
      this.lblSireProbs.Text = "Prob";
      this.lblSireProbs.Click += new System.EventHandler(this.lbl_Click);
      // 
      // lblF
      // 
      this.lblF.AutoSize = true;
      this.lblF.Location = new System.Drawing.Point(24, 206);
      this.lblF.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblF.Name = "lblF";
      this.lblF.Size = new System.Drawing.Size(16, 17);
      this.lblF.TabIndex = 5;
      this.lblF.Text = "F";
      this.lblF.Click += new System.EventHandler(this.lbl_Click);
      // 
      // lblMK
      // 
      this.lblMK.AutoSize = true;
      this.lblMK.Location = new System.Drawing.Point(24, 180);
      this.lblMK.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblMK.Name = "lblMK";
      this.lblMK.Size = new System.Drawing.Size(28, 17);
      this.lblMK.TabIndex = 4;
      this.lblMK.Text = "MK";
      this.lblMK.Click += new System.EventHandler(this.lbl_Click);
      // 
      // lblCertain
      // 
      this.lblCertain.AutoSize = true;
      this.lblCertain.Location = new System.Drawing.Point(24, 154);
      this.lblCertain.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblCertain.Name = "lblCertain";
      this.lblCertain.Size = new System.Drawing.Size(69, 17);
      this.lblCertain.TabIndex = 3;
      this.lblCertain.Text = "% Certain";
      this.lblCertain.Click += new System.EventHandler(this.lbl_Click);
      // 
      // lblKnown
      // 
      this.lblKnown.AutoSize = true;
      this.lblKnown.Location = new System.Drawing.Point(24, 128);
      this.lblKnown.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblKnown.Name = "lblKnown";
      this.lblKnown.Size = new System.Drawing.Size(66, 17);
      this.lblKnown.TabIndex = 2;
      this.lblKnown.Text = "% Known";
      this.lblKnown.Click += new System.EventHandler(this.lbl_Click);
      // 
      // lblDams
      // 
      this.lblDams.AutoSize = true;
      this.lblDams.Location = new System.Drawing.Point(24, 76);
      this.lblDams.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblDams.Name = "lblDams";
      this.lblDams.Size = new System.Drawing.Size(58, 17);
      this.lblDams.TabIndex = 1;
      this.lblDams.Text = "Dam(s):";
      this.lblDams.Click += new System.EventHandler(this.lblDams_Click);
      this.lblDams.DoubleClick += new System.EventHandler(this.lblDams_Click);
      // 
      // lblSire
      // 
      this.lblSire.AutoSize = true;
      this.lblSire.Location = new System.Drawing.Point(24, 25);
      this.lblSire.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblSire.Name = "lblSire";
      this.lblSire.Size = new System.Drawing.Size(54, 17);
      this.lblSire.TabIndex = 0;
      this.lblSire.Text = "Sire(s):";
      this.lblSire.Click += new System.EventHandler(this.lblSire_Click);
      this.lblSire.DoubleClick += new System.EventHandler(this.lblSire_Click);
      // 
      // gbLocation
      // 
      this.gbLocation.Controls.Add(this.lblMgmtSets);
      this.gbLocation.Controls.Add(this.lblAssociation);
      this.gbLocation.Controls.Add(this.lblCountry);
      this.gbLocation.Controls.Add(this.lblRegion);
      this.gbLocation.Controls.Add(this.lblLocation);
      this.gbLocation.Location = new System.Drawing.Point(260, 66);
      this.gbLocation.Margin = new System.Windows.Forms.Padding(4);
      this.gbLocation.Name = "gbLocation";
      this.gbLocation.Padding = new System.Windows.Forms.Padding(4);
      this.gbLocation.Size = new System.Drawing.Size(364, 169);
      this.gbLocation.TabIndex = 15;
      this.gbLocation.TabStop = false;
      this.gbLocation.Text = "Geography";
      this.gbLocation.Enter += new System.EventHandler(this.group_Click);
      // 
      // lblMgmtSets
      // 
      this.lblMgmtSets.AutoSize = true;
      this.lblMgmtSets.Location = new System.Drawing.Point(19, 133);
      this.lblMgmtSets.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblMgmtSets.Name = "lblMgmtSets";
      this.lblMgmtSets.Size = new System.Drawing.Size(74, 17);
      this.lblMgmtSets.TabIndex = 4;
      this.lblMgmtSets.Text = "Mgmt Sets";
      this.lblMgmtSets.Click += new System.EventHandler(this.lbl_Click);
      // 
      // lblAssociation
      // 
      this.lblAssociation.AutoSize = true;
      this.lblAssociation.Location = new System.Drawing.Point(19, 106);
      this.lblAssociation.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblAssociation.Name = "lblAssociation";
      this.lblAssociation.Size = new System.Drawing.Size(80, 17);
      this.lblAssociation.TabIndex = 3;
      this.lblAssociation.Text = "Association";
      this.lblAssociation.Click += new System.EventHandler(this.lbl_Click);
      // 
      // lblCountry
      // 
      this.lblCountry.AutoSize = true;
      this.lblCountry.Location = new System.Drawing.Point(19, 52);
      this.lblCountry.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblCountry.Name = "lblCountry";
      this.lblCountry.Size = new System.Drawing.Size(57, 17);
      this.lblCountry.TabIndex = 2;
      this.lblCountry.Text = "Country";
      this.lblCountry.Click += new System.EventHandler(this.lbl_Click);
      // 
      // lblRegion
      // 
      this.lblRegion.AutoSize = true;
      this.lblRegion.Location = new System.Drawing.Point(19, 79);
      this.lblRegion.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblRegion.Name = "lblRegion";
      this.lblRegion.Size = new System.Drawing.Size(53, 17);
      this.lblRegion.TabIndex = 1;
      this.lblRegion.Text = "Region";
      this.lblRegion.Click += new System.EventHandler(this.lbl_Click);
      // 
      // lblLocation
      // 
      this.lblLocation.AutoSize = true;
      this.lblLocation.Location = new System.Drawing.Point(19, 25);
      this.lblLocation.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblLocation.Name = "lblLocation";
      this.lblLocation.Size = new System.Drawing.Size(62, 17);
      this.lblLocation.TabIndex = 0;
      this.lblLocation.Text = "Location";
      this.lblLocation.Click += new System.EventHandler(this.lbl_Click);
      // 
      // gbRepro
      // 
      this.gbRepro.Controls.Add(this.lbPriorMates);
      this.gbRepro.Controls.Add(this.lblVx);
      this.gbRepro.Controls.Add(this.lblNLitters);
      this.gbRepro.Controls.Add(this.lblPrioMates);
      this.gbRepro.Controls.Add(this.lblLastReproDate);
      this.gbRepro.Controls.Add(this.lbNLivingOffspring);
      this.gbRepro.Controls.Add(this.lbNOffspring);
      this.gbRepro.Controls.Add(this.lblNLivingOffspring);
      this.gbRepro.Controls.Add(this.lblNOffspring);
      this.gbRepro.Controls.Add(this.lblReproStatus);
      this.gbRepro.Location = new System.Drawing.Point(323, 254);
      this.gbRepro.Margin = new System.Windows.Forms.Padding(4);
      this.gbRepro.Name = "gbRepro";
      this.gbRepro.Padding = new System.Windows.Forms.Padding(4);
      this.gbRepro.Size = new System.Drawing.Size(301, 322);
      this.gbRepro.TabIndex = 16;
      this.gbRepro.TabStop = false;
      this.gbRepro.Text = "Reproduction";
      this.gbRepro.Enter += new System.EventHandler(this.group_Click);
      // 
      // lbPriorMates
      // 
      this.lbPriorMates.FormattingEnabled = true;
      this.lbPriorMates.ItemHeight = 16;
      this.lbPriorMates.Location = new System.Drawing.Point(181, 256);
      this.lbPriorMates.Margin = new System.Windows.Forms.Padding(4);
      this.lbPriorMates.Name = "lbPriorMates";
      this.lbPriorMates.Size = new System.Drawing.Size(88, 52);
      this.lbPriorMates.TabIndex = 9;
      this.lbPriorMates.Click += new System.EventHandler(this.listbox_Click);
      this.lbPriorMates.SelectedIndexChanged += new System.EventHandler(this.lbNOffspring_SelectedIndexChanged);
      // 
      // lblVx
      // 
      this.lblVx.AutoSize = true;
      this.lblVx.Location = new System.Drawing.Point(17, 231);
      this.lblVx.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblVx.Name = "lblVx";
      this.lblVx.Size = new System.Drawing.Size(27, 17);
      this.lblVx.TabIndex = 8;
      this.lblVx.Text = "Vx:";
      this.lblVx.Click += new System.EventHandler(this.lbl_Click);
      // 
      // lblNLitters
      // 
      this.lblNLitters.AutoSize = true;
      this.lblNLitters.Location = new System.Drawing.Point(17, 182);
      this.lblNLitters.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblNLitters.Name = "lblNLitters";
      this.lblNLitters.Size = new System.Drawing.Size(63, 17);
      this.lblNLitters.TabIndex = 7;
      this.lblNLitters.Text = "# Litters:";
      this.lblNLitters.Click += new System.EventHandler(this.lbl_Click);
      // 
      // lblPrioMates
      // 
      this.lblPrioMates.AutoSize = true;
      this.lblPrioMates.Location = new System.Drawing.Point(17, 256);
      this.lblPrioMates.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblPrioMates.Name = "lblPrioMates";
      this.lblPrioMates.Size = new System.Drawing.Size(84, 17);
      this.lblPrioMates.TabIndex = 6;
      this.lblPrioMates.Text = "Prior Mates:";
      this.lblPrioMates.Click += new System.EventHandler(this.lbl_Click);
      // 
      // lblLastReproDate
      // 
      this.lblLastReproDate.AutoSize = true;
      this.lblLastReproDate.Location = new System.Drawing.Point(17, 207);
      this.lblLastReproDate.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblLastReproDate.Name = "lblLastReproDate";
      this.lblLastReproDate.Size = new System.Drawing.Size(116, 17);
      this.lblLastReproDate.TabIndex = 5;
      this.lblLastReproDate.Text = "Last Repro Date:";
      this.lblLastReproDate.Click += new System.EventHandler(this.lbl_Click);
      // 
      // lbNLivingOffspring
      // 
      this.lbNLivingOffspring.FormattingEnabled = true;
      this.lbNLivingOffspring.ItemHeight = 16;
      this.lbNLivingOffspring.Location = new System.Drawing.Point(181, 122);
      this.lbNLivingOffspring.Margin = new System.Windows.Forms.Padding(4);
      this.lbNLivingOffspring.Name = "lbNLivingOffspring";
      this.lbNLivingOffspring.Size = new System.Drawing.Size(88, 52);
      this.lbNLivingOffspring.TabIndex = 4;
      this.lbNLivingOffspring.Click += new System.EventHandler(this.listbox_Click);
      this.lbNLivingOffspring.SelectedIndexChanged += new System.EventHandler(this.lbNOffspring_SelectedIndexChanged);
      // 
      // lbNOffspring
      // 
      this.lbNOffspring.FormattingEnabled = true;
      this.lbNOffspring.ItemHeight = 16;
      this.lbNOffspring.Location = new System.Drawing.Point(181, 53);
      this.lbNOffspring.Margin = new System.Windows.Forms.Padding(4);
      this.lbNOffspring.Name = "lbNOffspring";
      this.lbNOffspring.Size = new System.Drawing.Size(88, 52);
      this.lbNOffspring.TabIndex = 3;
      this.lbNOffspring.Click += new System.EventHandler(this.listbox_Click);
      this.lbNOffspring.SelectedIndexChanged += new System.EventHandler(this.lbNOffspring_SelectedIndexChanged);
      // 
      // lblNLivingOffspring
      // 
      this.lblNLivingOffspring.AutoSize = true;
      this.lblNLivingOffspring.Location = new System.Drawing.Point(17, 122);
      this.lblNLivingOffspring.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblNLivingOffspring.Name = "lblNLivingOffspring";
      this.lblNLivingOffspring.Size = new System.Drawing.Size(121, 17);
      this.lblNLivingOffspring.TabIndex = 2;
      this.lblNLivingOffspring.Text = "N Living Offspring";
      this.lblNLivingOffspring.Click += new System.EventHandler(this.lbl_Click);
      // 
      // lblNOffspring
      // 
      this.lblNOffspring.AutoSize = true;
      this.lblNOffspring.Location = new System.Drawing.Point(17, 53);
      this.lblNOffspring.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblNOffspring.Name = "lblNOffspring";
      this.lblNOffspring.Size = new System.Drawing.Size(80, 17);
      this.lblNOffspring.TabIndex = 1;
      this.lblNOffspring.Text = "N Offspring";
      this.lblNOffspring.Click += new System.EventHandler(this.lbl_Click);
      // 
      // lblReproStatus
      // 
      this.lblReproStatus.AutoSize = true;
      this.lblReproStatus.Location = new System.Drawing.Point(17, 25);
      this.lblReproStatus.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblReproStatus.Name = "lblReproStatus";
      this.lblReproStatus.Size = new System.Drawing.Size(52, 17);
      this.lblReproStatus.TabIndex = 0;
      this.lblReproStatus.Text = "Status:";
      this.lblReproStatus.Click += new System.EventHandler(this.lbl_Click);
      // 
      // gbCore
      // 
      this.gbCore.Controls.Add(this.lblrearing);
      this.gbCore.Controls.Add(this.lblBirthType);
      this.gbCore.Controls.Add(this.lblName);
      this.gbCore.Controls.Add(this.lblSex);
      this.gbCore.Controls.Add(this.lblDOB);
      this.gbCore.Controls.Add(this.lblDOD);
      this.gbCore.Controls.Add(this.lblAge);
      this.gbCore.Location = new System.Drawing.Point(24, 66);
      this.gbCore.Margin = new System.Windows.Forms.Padding(4);
      this.gbCore.Name = "gbCore";
      this.gbCore.Padding = new System.Windows.Forms.Padding(4);
      this.gbCore.Size = new System.Drawing.Size(212, 214);
      this.gbCore.TabIndex = 17;
      this.gbCore.TabStop = false;
      this.gbCore.Text = "Core Data";
      this.gbCore.Enter += new System.EventHandler(this.group_Click);
      // 
      // lblrearing
      // 
      this.lblrearing.AutoSize = true;
      this.lblrearing.Location = new System.Drawing.Point(16, 187);
      this.lblrearing.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblrearing.Name = "lblrearing";
      this.lblrearing.Size = new System.Drawing.Size(62, 17);
      this.lblrearing.TabIndex = 15;
      this.lblrearing.Text = "Rearing:";
      this.lblrearing.Click += new System.EventHandler(this.lbl_Click);
      // 
      // lblBirthType
      // 
      this.lblBirthType.AutoSize = true;
      this.lblBirthType.Location = new System.Drawing.Point(16, 160);
      this.lblBirthType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblBirthType.Name = "lblBirthType";
      this.lblBirthType.Size = new System.Drawing.Size(77, 17);
      this.lblBirthType.TabIndex = 14;
      this.lblBirthType.Text = "Birth Type:";
      this.lblBirthType.Click += new System.EventHandler(this.lbl_Click);
      // 
      // gbUDFs
      // 
      this.gbUDFs.Controls.Add(this.fgUDFs);
      this.gbUDFs.Location = new System.Drawing.Point(723, 66);
      this.gbUDFs.Margin = new System.Windows.Forms.Padding(4);
      this.gbUDFs.Name = "gbUDFs";
      this.gbUDFs.Padding = new System.Windows.Forms.Padding(4);
      this.gbUDFs.Size = new System.Drawing.Size(253, 510);
      this.gbUDFs.TabIndex = 18;
      this.gbUDFs.TabStop = false;
      this.gbUDFs.Text = "UDFs";
      // 
      // fgUDFs
      // 
      this.fgUDFs.AllowEditing = false;
      this.fgUDFs.AutoResize = true;
      this.fgUDFs.ColumnInfo = "10,1,0,0,0,95,Columns:0{Width:56;}\t";
      this.fgUDFs.Dock = System.Windows.Forms.DockStyle.Fill;
      this.fgUDFs.Location = new System.Drawing.Point(4, 19);
      this.fgUDFs.Margin = new System.Windows.Forms.Padding(4);
      this.fgUDFs.Name = "fgUDFs";
      this.fgUDFs.Rows.DefaultSize = 19;
      this.fgUDFs.Size = new System.Drawing.Size(245, 487);
      this.fgUDFs.TabIndex = 0;
      this.fgUDFs.Click += new System.EventHandler(this.fg_Click);
      // 
      // btnCloseAll
      // 
      this.btnCloseAll.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.btnCloseAll.Location = new System.Drawing.Point(477, 598);
      this.btnCloseAll.Margin = new System.Windows.Forms.Padding(4);
      this.btnCloseAll.Name = "btnCloseAll";
      this.btnCloseAll.Size = new System.Drawing.Size(157, 30);
      this.btnCloseAll.TabIndex = 23;
      this.btnCloseAll.Text = "CloseAll";
      this.btnCloseAll.UseVisualStyleBackColor = true;
      this.btnCloseAll.Click += new System.EventHandler(this.btnCloseAll_Click);
      // 
      // btnCloseOthers
      // 
      this.btnCloseOthers.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.btnCloseOthers.Location = new System.Drawing.Point(652, 598);
      this.btnCloseOthers.Margin = new System.Windows.Forms.Padding(4);
      this.btnCloseOthers.Name = "btnCloseOthers";
      this.btnCloseOthers.Size = new System.Drawing.Size(157, 30);
      this.btnCloseOthers.TabIndex = 24;
      this.btnCloseOthers.Text = "CloseOthers";
      this.btnCloseOthers.UseVisualStyleBackColor = true;
      this.btnCloseOthers.Click += new System.EventHandler(this.btnCloseOthers_Click);
      // 
      // btnDetails
      // 
      this.btnDetails.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnDetails.ForeColor = System.Drawing.SystemColors.Control;
      this.btnDetails.Image = ((System.Drawing.Image)(resources.GetObject("btnDetails.Image")));
      this.btnDetails.Location = new System.Drawing.Point(635, 254);
      this.btnDetails.Margin = new System.Windows.Forms.Padding(4);
      this.btnDetails.Name = "btnDetails";
      this.btnDetails.Size = new System.Drawing.Size(71, 75);
      this.btnDetails.TabIndex = 22;
      this.btnDetails.UseVisualStyleBackColor = true;
      this.btnDetails.Click += new System.EventHandler(this.btnDetail_Click);
      // 
      // btnPin
      // 
      this.btnPin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnPin.ForeColor = System.Drawing.SystemColors.ButtonFace;
      this.btnPin.Image = global::PMx.Properties.Resources.Unpinned;
      this.btnPin.Location = new System.Drawing.Point(913, 16);
      this.btnPin.Margin = new System.Windows.Forms.Padding(4);
      this.btnPin.Name = "btnPin";
      this.btnPin.Size = new System.Drawing.Size(33, 27);
      this.btnPin.TabIndex = 20;
      this.btnPin.UseVisualStyleBackColor = true;
      this.btnPin.Click += new System.EventHandler(this.btnPin_Click);
      // 
      // cbDemManaged
      // 
      this.cbDemManaged.AutoCheck = false;
      this.cbDemManaged.AutoSize = true;
      this.cbDemManaged.Location = new System.Drawing.Point(393, 22);
      this.cbDemManaged.Margin = new System.Windows.Forms.Padding(4);
      this.cbDemManaged.Name = "cbDemManaged";
      this.cbDemManaged.Size = new System.Drawing.Size(118, 21);
      this.cbDemManaged.TabIndex = 25;
      this.cbDemManaged.Text = "DemManaged";
      this.cbDemManaged.UseVisualStyleBackColor = true;
      this.cbDemManaged.Click += new System.EventHandler(this.chk_Click);
      // 
      // frmIndividual
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1016, 647);
      this.Controls.Add(this.cbDemManaged);
      this.Controls.Add(this.btnCloseOthers);
      this.Controls.Add(this.btnCloseAll);
      this.Controls.Add(this.btnDetails);
      this.Controls.Add(this.btnPin);
      this.Controls.Add(this.gbUDFs);
      this.Controls.Add(this.gbCore);
      this.Controls.Add(this.gbRepro);
      this.Controls.Add(this.gbLocation);
      this.Controls.Add(this.gbGenealogy);
      this.Controls.Add(this.cbGenSelected);
      this.Controls.Add(this.cbDemogSelected);
      this.Controls.Add(this.cbGenManaged);
      this.Controls.Add(this.cbAlive);
      this.Controls.Add(this.btnCloseThis);
      this.Controls.Add(this.txtID);
      this.Controls.Add(this.lblID);
      this.KeyPreview = true;
      this.Margin = new System.Windows.Forms.Padding(4);
      this.Name = "frmIndividual";
      this.Text = "Individual: XXX";
      this.gbGenealogy.ResumeLayout(false);
      this.gbGenealogy.PerformLayout();
      this.gbLocation.ResumeLayout(false);
      this.gbLocation.PerformLayout();
      this.gbRepro.ResumeLayout(false);
      this.gbRepro.PerformLayout();
      this.gbCore.ResumeLayout(false);
      this.gbCore.PerformLayout();
      this.gbUDFs.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.fgUDFs)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Label lblID;
    private System.Windows.Forms.TextBox txtID;
    private System.Windows.Forms.Button btnCloseThis;
    private System.Windows.Forms.CheckBox cbAlive;
    private System.Windows.Forms.CheckBox cbGenManaged;
    private System.Windows.Forms.CheckBox cbDemogSelected;
    private System.Windows.Forms.CheckBox cbGenSelected;
    private System.Windows.Forms.Label lblSex;
    private System.Windows.Forms.Label lblName;
    private System.Windows.Forms.Label lblDOB;
    private System.Windows.Forms.Label lblDOD;
    private System.Windows.Forms.Label lblAge;
    private System.Windows.Forms.GroupBox gbGenealogy;
    private System.Windows.Forms.Label lblDams;
    private System.Windows.Forms.Label lblSire;
    private System.Windows.Forms.GroupBox gbLocation;
    private System.Windows.Forms.Label lblMgmtSets;
    private System.Windows.Forms.Label lblAssociation;
    private System.Windows.Forms.Label lblCountry;
    private System.Windows.Forms.Label lblRegion;
    private System.Windows.Forms.Label lblLocation;
    private System.Windows.Forms.GroupBox gbRepro;
    private System.Windows.Forms.ListBox lbNLivingOffspring;
    private System.Windows.Forms.ListBox lbNOffspring;
    private System.Windows.Forms.Label lblNLivingOffspring;
    private System.Windows.Forms.Label lblNOffspring;
    private System.Windows.Forms.Label lblReproStatus;
    private System.Windows.Forms.Label lblMK;
    private System.Windows.Forms.Label lblCertain;
    private System.Windows.Forms.Label lblKnown;
    private System.Windows.Forms.Label lblF;
    private System.Windows.Forms.Label lblDamProbs;
    private System.Windows.Forms.Label lblSireProbs;
    private System.Windows.Forms.GroupBox gbCore;
    private System.Windows.Forms.Label lblPrioMates;
    private System.Windows.Forms.Label lblLastReproDate;
    private System.Windows.Forms.Label lblrearing;
    private System.Windows.Forms.Label lblBirthType;
    private System.Windows.Forms.Label lblNLitters;
    private System.Windows.Forms.Label lblVx;
    private System.Windows.Forms.Label lblGeneration;
    private System.Windows.Forms.ListBox lbPriorMates;
    private System.Windows.Forms.GroupBox gbUDFs;
    private C1.Win.C1FlexGrid.C1FlexGrid fgUDFs;
    private System.Windows.Forms.Button btnPin;
    private System.Windows.Forms.Button btnDetails;
    private System.Windows.Forms.Button btnCloseAll;
    private System.Windows.Forms.Button btnCloseOthers;
    private System.Windows.Forms.ListBox lbParents;
    private System.Windows.Forms.CheckBox cbDemManaged;
  }
}
