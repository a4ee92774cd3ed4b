using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using PMxCoreData;

namespace PMx
{
    /// <summary>
    /// The start window: the projects opened or saved last, most recent first, to open one of
    /// them, another project file, or a new project. The list is a text file in the user's data
    /// folder, one project file a line.
    /// </summary>
    public class frmRecentProjects : Form
    {
        /// <summary>
        /// UpdateFileList trims the list to this many, dropping the oldest entries.
        /// </summary>
        private const int MaxFiles = 10;

        private PMxStrings m_Strings;
        /// <summary>
        /// The project file to open; empty when a new project was asked for.
        /// </summary>
        public string FileName = "";

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblRecent;
        private System.Windows.Forms.ListBox lstFiles;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Button btnNewProject;
        private System.Windows.Forms.Button btnCancel;

        public frmRecentProjects(PMxStrings strings)
        {
            InitializeComponent();
            m_Strings = strings;
            m_Strings.SetStringsForForm(this);
            foreach (string file in FileList())
                lstFiles.Items.Add(file);
            // Selects the most recent file so Open or Enter opens it at once. With an empty list,
            // Open is disabled.
            if (lstFiles.Items.Count > 0)
                lstFiles.SelectedIndex = 0;
            btnOpen.Enabled = lstFiles.Items.Count > 0;
        }

        private static string ListFile
        {
            get
            {
                // LocalUserAppDataPath ends in a folder named for the application's version.
                // Dropping that folder keeps one list for every version.
                string folder = Application.LocalUserAppDataPath;
                folder = folder.Remove(folder.LastIndexOf(Path.DirectorySeparatorChar));
                return Path.Combine(folder, "RecentProjects.txt");
            }
        }

        /// <summary>
        /// The recent project files that still exist, most recent first.
        /// </summary>
        public static List<string> FileList()
        {
            List<string> files = new List<string>();
            try
            {
                // Each line is trimmed. Blank lines, files no longer on disk and repeated lines
                // are skipped, so only existing files are offered.
                if (File.Exists(ListFile))
                    foreach (string line in File.ReadAllLines(ListFile))
                        if (line.Trim() != "" && File.Exists(line.Trim()) && !files.Contains(line.Trim()))
                            files.Add(line.Trim());
            }
            catch
            {
                // an unreadable list is an empty one
            }
            return files;
        }

        /// <summary>
        /// Puts a project file at the top of the list. A name without a folder is taken to be in
        /// PMxProject.ProjectFolder.
        /// </summary>
        public static void UpdateFileList(string file)
        {
            if (file == null || file.Trim() == "")
                return;
            // A bare name such as "a.pmxproj" becomes a full path inside PMxProject.ProjectFolder,
            // so the same file is always stored the same way.
            string full = Path.GetFullPath(Path.IsPathRooted(file) ? file : Path.Combine(PMxProject.ProjectFolder, file));
            List<string> files = FileList();
            // Compared ignoring case, so a path that differs only in case replaces the old entry
            // instead of being listed twice.
            files.RemoveAll(delegate (string f) { return string.Compare(f, full, true) == 0; });
            files.Insert(0, full);
            // With 11 entries after the insert, the 11th, which is the oldest, is removed.
            if (files.Count > MaxFiles)
                files.RemoveRange(MaxFiles, files.Count - MaxFiles);
            try
            {
                // The whole file is rewritten from FileList, so files gone from disk leave the
                // list on the next update.
                File.WriteAllLines(ListFile, files.ToArray());
            }
            catch
            {
                // the list is only a convenience: a project opens without it
            }
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            // Also reached by double-clicking the list with nothing selected.
            if (lstFiles.SelectedItem == null)
                return;
            FileName = lstFiles.SelectedItem.ToString();
            DialogResult = DialogResult.OK;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = m_Strings.LookupValueFromKey("PMx Project Files") + " (*.pmxproj)|*.pmxproj";
            if (Directory.Exists(PMxProject.ProjectFolder))
                ofd.InitialDirectory = PMxProject.ProjectFolder;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                FileName = ofd.FileName;
                DialogResult = DialogResult.OK;
            }
        }

        private void btnNewProject_Click(object sender, EventArgs e)
        {
            // OK with an empty FileName tells the caller to start a new project. Cancel returns
            // Cancel instead.
            FileName = "";
            DialogResult = DialogResult.OK;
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
            this.lblRecent = new System.Windows.Forms.Label();
            this.lstFiles = new System.Windows.Forms.ListBox();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnNewProject = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblRecent
            // 
            this.lblRecent.AutoSize = true;
            this.lblRecent.Location = new System.Drawing.Point(12, 12);
            this.lblRecent.Name = "lblRecent";
            this.lblRecent.Text = "Recent projects";
            // 
            // lstFiles
            // 
            this.lstFiles.HorizontalScrollbar = true;
            this.lstFiles.Location = new System.Drawing.Point(12, 32);
            this.lstFiles.Name = "lstFiles";
            this.lstFiles.Size = new System.Drawing.Size(456, 160);
            this.lstFiles.TabIndex = 0;
            this.lstFiles.DoubleClick += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(12, 204);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(105, 27);
            this.btnOpen.TabIndex = 1;
            this.btnOpen.Text = "Open";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(129, 204);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(105, 27);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "Open other...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnNewProject
            // 
            this.btnNewProject.Location = new System.Drawing.Point(246, 204);
            this.btnNewProject.Name = "btnNewProject";
            this.btnNewProject.Size = new System.Drawing.Size(105, 27);
            this.btnNewProject.TabIndex = 3;
            this.btnNewProject.Text = "New project...";
            this.btnNewProject.Click += new System.EventHandler(this.btnNewProject_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(363, 204);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(105, 27);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            // 
            // frmRecentProjects
            // 
            this.AcceptButton = this.btnOpen;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(480, 243);
            this.Controls.Add(this.lblRecent);
            this.Controls.Add(this.lstFiles);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnNewProject);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRecentProjects";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PMx";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
