/*
 * Collects a project name, description and primary file, and on Next builds a PMxProject from that
 * file, rejecting it when no animals were read. The project then goes to the second wizard step:
 * OK there runs Project.Initialize and closes this form with OK, Abort discards the project and
 * closes with Cancel, and any other result keeps this step open with the project still held. Every
 * path that abandons a project (a repeated Next, an empty read, Abort or Cancel) deletes its
 * working folder through discardProject.
 */
using System;
using System.IO;
using System.Windows.Forms;
using PMxCoreData;

namespace PMx
{
    /// <summary>
    /// The first step of the new-project wizard: the project's name and description and the
    /// primary input file (the studbook or pedigree export). Next reads the primary file into a
    /// new project and opens the second step, frmNewProject2Xceptional, for the optional
    /// demographic files; Back there returns here, Cancel there ends the wizard.
    /// </summary>
    public class frmNewProject : Form
    {
        private PMxStrings m_Strings;
        /// <summary>
        /// The project made by the wizard, complete once this form closes with OK.
        /// </summary>
        public PMxProject Project;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label lblPrimaryFile;
        private System.Windows.Forms.TextBox txtPrimaryFile;
        private System.Windows.Forms.Button btnPrimaryFile;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnCancel;

        public frmNewProject(PMxStrings strings)
        {
            InitializeComponent();
            // A null library is replaced so the lookups below always have strings to use.
            if (strings == null) strings = new PMxStrings();
            m_Strings = strings;
            m_Strings.SetStringsForForm(this);
        }

        private void btnPrimaryFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlog = new OpenFileDialog();
            dlog.Filter = m_Strings.LookupValueFromKey("Pedigree Files") + " (*.csv;*.zims;*.txt;*.ped;*.pmi;*.lineage)|*.csv;*.zims;*.txt;*.ped;*.pmi;*.lineage|" +
                m_Strings.LookupValueFromKey("All Files") + " (*.*)|*.*";
            if (dlog.ShowDialog() == DialogResult.OK)
            {
                txtPrimaryFile.Text = dlog.FileName;
                // A typed name is kept; only a blank name takes the file's name without extension,
                // so okapi.csv gives okapi.
                if (txtName.Text.Trim() == "")
                    txtName.Text = Path.GetFileNameWithoutExtension(dlog.FileName);
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            string file = txtPrimaryFile.Text.Trim();
            // A blank path or a path to no existing file stops here before any project is built.
            if (file == "" || !File.Exists(file))
            {
                MessageBox.Show(m_Strings.LookupValueFromKey("Please choose the primary input file."), m_Strings.LookupValueFromKey("Warning"), MessageBoxButtons.OK);
                return;
            }
            string name = txtName.Text.Trim();
            if (name == "")
                name = Path.GetFileNameWithoutExtension(file);

            Cursor.Current = Cursors.WaitCursor;
            // A project from an earlier Next, kept after Back, is deleted before the new one
            // replaces it.
            discardProject();
            Project = new PMxProject(name, txtDescription.Text.Trim(), file, m_Strings);
            Cursor.Current = Cursors.Default;
            // The project is built even when the read finds nothing, so its folder must be
            // discarded here too.
            if (Project.GenPopulation.IndividualListMaster.Count == 0)
            {
                MessageBox.Show(m_Strings.LookupValueFromKey("No animals could be read from the primary input file."), m_Strings.LookupValueFromKey("Warning"), MessageBoxButtons.OK);
                discardProject();
                return;
            }

            frmNewProject2Xceptional step2 = new frmNewProject2Xceptional(Project);
            DialogResult result = step2.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                Cursor.Current = Cursors.WaitCursor;
                Project.Initialize();
                Cursor.Current = Cursors.Default;
                DialogResult = DialogResult.OK;
            }
            else if (result == DialogResult.Abort)
            {
                discardProject();
                DialogResult = DialogResult.Cancel;
            }
            // Back (Cancel) stays on this step.
        }

        /// <summary>
        /// btnCancel's DialogResult of Cancel closes the form after this handler, which only
        /// removes the project.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            discardProject();
        }

        /// <summary>
        /// Deletes the working folder of a project the wizard made and then left.
        /// </summary>
        private void discardProject()
        {
            if (Project == null)
                return;
            try
            {
                // Deletes the folder and everything in it.
                Directory.Delete(Project.WorkingFolder, true);
            }
            catch
            {
                // a folder left in the temporary folder does no harm
            }
            // Cleared even when the delete failed, so a later discard does not try again.
            Project = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblPrimaryFile = new System.Windows.Forms.Label();
            this.txtPrimaryFile = new System.Windows.Forms.TextBox();
            this.btnPrimaryFile = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 15);
            this.lblName.Name = "lblName";
            this.lblName.Text = "Project name";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(150, 12);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(318, 20);
            this.txtName.TabIndex = 0;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(12, 44);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Text = "Description";
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(150, 41);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(318, 60);
            this.txtDescription.TabIndex = 1;
            // 
            // lblPrimaryFile
            // 
            this.lblPrimaryFile.AutoSize = true;
            this.lblPrimaryFile.Location = new System.Drawing.Point(12, 113);
            this.lblPrimaryFile.Name = "lblPrimaryFile";
            this.lblPrimaryFile.Text = "Primary input file";
            // 
            // txtPrimaryFile
            // 
            this.txtPrimaryFile.Location = new System.Drawing.Point(150, 110);
            this.txtPrimaryFile.Name = "txtPrimaryFile";
            this.txtPrimaryFile.Size = new System.Drawing.Size(237, 20);
            this.txtPrimaryFile.TabIndex = 2;
            // 
            // btnPrimaryFile
            // 
            this.btnPrimaryFile.Location = new System.Drawing.Point(393, 108);
            this.btnPrimaryFile.Name = "btnPrimaryFile";
            this.btnPrimaryFile.Size = new System.Drawing.Size(75, 24);
            this.btnPrimaryFile.TabIndex = 3;
            this.btnPrimaryFile.Text = "Browse...";
            this.btnPrimaryFile.Click += new System.EventHandler(this.btnPrimaryFile_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(282, 150);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(90, 27);
            this.btnNext.TabIndex = 4;
            this.btnNext.Text = "Next >";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(378, 150);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 27);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmNewProject
            // 
            this.AcceptButton = this.btnNext;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(480, 189);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.lblPrimaryFile);
            this.Controls.Add(this.txtPrimaryFile);
            this.Controls.Add(this.btnPrimaryFile);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNewProject";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PMx :: Create a new project";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
