/*
 * Shows a dialog where new individuals are typed into an eleven-column grid: ID, sire, dam, birth
 * type, sex, selected, living, birth date, death date, location and notes. The constructor sets
 * the header captions from the project's string library and builds drop-down lists for columns 3
 * to 6. If NewAnimals.txt exists in the project working folder, the constructor reloads its rows
 * into the grid. Accept rewrites that file from every row with a non-blank ID and stores those IDs
 * in newIDs. Import appends rows from a delimited text file, and Export saves the grid as comma
 * text or Excel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using C1.Win.C1FlexGrid;
using PMxCoreData;

namespace PMx
{
	public class frmAddAnimals : System.Windows.Forms.Form
	{
		PMxProject m_proj;
		/// <summary>
		/// Null until Accept is pressed. It then holds each non-blank ID, trimmed and upper-cased,
		/// in grid order, with duplicates kept.
		/// </summary>
		public List<string> newIDs;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnAccept;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnImportNew;
		private System.Windows.Forms.Button btnExportNew;
		private C1.Win.C1FlexGrid.C1FlexGrid fgInds;
				
		public frmAddAnimals(PMxProject proj)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			m_proj = proj;
			// Setting the count to zero before eleven drops the columns created in the designer,
			// so all eleven columns start fresh.
			fgInds.Cols.Count = 0;
			fgInds.Cols.Count = 11;
			fgInds.Cols.Frozen = 1;
			// This leaves the header row plus one blank row. The designer had set 51 rows.
			fgInds.Rows.Count = 2;

			fgInds.Cols[0].AllowDragging = false;
			fgInds[0,0] = proj.StringLibrary.LookupValueFromKey("UniqueID");
			fgInds[0,1] = proj.StringLibrary.LookupValueFromKey("Sire");
			fgInds[0,2] = proj.StringLibrary.LookupValueFromKey("Dam");
			fgInds[0,3] = proj.StringLibrary.LookupValueFromKey("BirthType");
			fgInds[0,4] = proj.StringLibrary.LookupValueFromKey("Sex");
			fgInds[0,5] = proj.StringLibrary.LookupValueFromKey("Selected");
			fgInds[0,6] = proj.StringLibrary.LookupValueFromKey("Living");
			fgInds[0,7] = proj.StringLibrary.LookupValueFromKey("BirthDate");
			fgInds[0,8] = proj.StringLibrary.LookupValueFromKey("DeathDate");
			fgInds[0,9] = proj.StringLibrary.LookupValueFromKey("Location");
			fgInds[0,10] = proj.StringLibrary.LookupValueFromKey("Notes");
			string cmbList;
			cmbList = "|";
			// Builds a pipe-separated list of the localized names of BirthType values 0 to 5. The
			// grid keeps whichever localized text is chosen, and Accept writes that text out
			// unchanged.
			for (int i = 0; i <= 5; i++)
			{
				cmbList += "|" + proj.StringLibrary.LookupValueFromKey(((BirthType)i).ToString());
			}
			fgInds.Cols[3].ComboList = cmbList;

			cmbList = "|";
			for (int i = 0; i <= 5; i++)
			{
				cmbList += "|" + proj.StringLibrary.LookupValueFromKey(((SexCode)i).ToString());
			}
			fgInds.Cols[4].ComboList = cmbList;

			// Selected & Living
			cmbList = "|";
			cmbList += "|" + proj.StringLibrary.LookupValueFromKey("True");
			cmbList += "|" + proj.StringLibrary.LookupValueFromKey("False");
			fgInds.Cols[5].ComboList = cmbList;
			fgInds.Cols[6].ComboList = cmbList;

			// Reloads the rows that an earlier Accept wrote.
			if (File.Exists(m_proj.WorkingFolder + @"\NewAnimals.txt"))
			{
				//read
				StreamReader sr = new StreamReader(m_proj.WorkingFolder + @"\NewAnimals.txt");
				string line;
				char[] delimiters = new char[] { ';', ':', '\t' };
				// Skips the two header lines that Accept writes. The line read next is overwritten
				// by the loop condition before it is used.
				sr.ReadLine();
				line = sr.ReadLine();
				string[] values;
				int colNum;
				int rowNum;

				rowNum = 1;
				// Reading stops at the end of the file or at the first blank line.
				while ((line = sr.ReadLine()) != null && line.Trim() != "")
				{
					fgInds.Rows.Add();
					// The limit is twelve pieces, so the "ID" label before the colon lands in
					// values[0] and is dropped. For example, "ID: A1; UNK; ..." puts " A1" in
					// column 0. Values are not trimmed here, but Accept trims them. The last piece
					// keeps any further delimiters, so separators inside Notes survive.
					values = line.Split(delimiters, fgInds.Cols.Count + 1);
					for (colNum = 1; colNum < values.Length; colNum++)
					{
						// The first record goes into the existing blank row 1 while Rows.Add grows
						// the grid. With three records the grid ends with rows 1 to 3 filled and
						// row 4 empty.
						fgInds[rowNum, colNum-1] = values[colNum];
					}
					rowNum++;
				}
				sr.Close();
			}
		}

		private void btnAccept_Click(object sender, System.EventArgs e)
		{
			// FileMode.Create overwrites any earlier file, so rows removed from the grid are gone
			// from it too.
			FileStream fs = new FileStream(m_proj.WorkingFolder + @"\NewAnimals.txt", FileMode.Create, FileAccess.ReadWrite, FileShare.Delete);
			StreamWriter sw = new StreamWriter(fs);
			string uniqID, sire,dam,selected,living, birthDate, deathDate,loc,notes;
			string birthType, sex;
			
			sw.WriteLine("* New animals created within PMx");
			sw.WriteLine("*FIELDS: ID; Sire; Dam; BirthType; Sex; Selected; Living; BirthDate; DeathDate; Location; Notes");
			newIDs = new List<string>();
			for (int i = 1; i < fgInds.Rows.Count; i++)
			{
				// A row with a blank ID is skipped entirely, even if its other cells hold data.
				if (fgInds[i, 0] != null && fgInds[i, 0].ToString().Trim() != "")
				{
					// Only the ID is upper-cased. Sire and dam are kept as typed.
					uniqID = fgInds[i, 0].ToString().ToUpper().Trim();
					newIDs.Add(uniqID);
					sire = "UNK";
					if (fgInds[i, 1] != null && fgInds[i, 1].ToString().Trim() != "")
						sire = fgInds[i, 1].ToString().Trim();
					dam = "UNK";
					if (fgInds[i, 2] != null && fgInds[i, 2].ToString().Trim() != "")
						dam = fgInds[i, 2].ToString().Trim();
					birthType = "Unknown";
					if (fgInds[i, 3] != null && fgInds[i, 3].ToString().Trim() != "")
						birthType = fgInds[i, 3].ToString().Trim();
					sex = "Unknown";
					if (fgInds[i, 4] != null && fgInds[i, 4].ToString().Trim() != "")
						sex = fgInds[i, 4].ToString().Trim();
					selected = "False";
					if (fgInds[i, 5] != null && fgInds[i, 5].ToString().Trim() != "")
						selected = fgInds[i, 5].ToString().Trim();
					living = "False";
					if (fgInds[i, 6] != null && fgInds[i, 6].ToString().Trim() != "")
						living= fgInds[i, 6].ToString().Trim();
					birthDate = "";
					if (fgInds[i, 7] != null && fgInds[i, 7].ToString().Trim() != "")
						birthDate = fgInds[i, 7].ToString().Trim();
					deathDate = "";
					if (fgInds[i, 8] != null && fgInds[i, 8].ToString().Trim() != "")
						deathDate = fgInds[i, 8].ToString().Trim();
					loc = "Unknown";
					if (fgInds[i, 9] != null && fgInds[i, 9].ToString().Trim() != "")
						loc = fgInds[i, 9].ToString().Trim();
					notes = "";
					if (fgInds[i, 10] != null && fgInds[i, 10].ToString().Trim() != "")
						notes = fgInds[i, 10].ToString().Trim();

					// The "ID: " prefix and the "; " separators match the constructor's split, so
					// the next time this dialog opens it reads these lines back.
					sw.WriteLine("ID: " + uniqID + "; " + sire + "; " + dam + "; " + birthType + "; " + sex
						+ "; " + selected + "; " + living + "; " + birthDate + "; " + deathDate + "; " + loc
						+ "; " + notes);
				}
			}
			sw.Close();
			fs.Close();
			// Setting DialogResult afterwards closes the modal dialog with OK.
			MessageBox.Show(m_proj.StringLibrary.LookupValueFromKey("Note that adding individuals will discard any prior changes made to the Selection table unless you do another Update."),
				m_proj.StringLibrary.LookupValueFromKey("Update Selection"));
			this.DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void btnImportNew_Click(object sender, EventArgs e)
		{
			OpenFileDialog theDialog = new OpenFileDialog();
			theDialog.Filter = "TXT " + m_proj.StringLibrary.LookupValueFromKey("Files") + " (*.*)|*.*";
			if (theDialog.ShowDialog() == DialogResult.OK)
			{
				ReadNewAnimals(theDialog.FileName);
			}
		}

		private void ReadNewAnimals(string filename)
		{
			StreamReader sr;
			char[] delimiters = new char[] { ';', ':', '\t', ',' };

			sr = new StreamReader(filename);
			// Treats the first line of the imported file as a header and discards it.
			string line = sr.ReadLine();

			fgInds.AllowAddNew = false;
			// New rows are appended after all existing rows, including any empty ones.
			int rowNum = fgInds.Rows.Count;
			fgInds.Row = rowNum - 1;
			while ((line = sr.ReadLine()) != null)
			{
				if (line.Trim() != "")
				{
					// Comma is also a delimiter here, and the limit is eleven pieces with no "ID:"
					// label expected. For example, "B7,A1,A2" fills columns 0 to 2, and the
					// eleventh piece keeps the rest of the line. Values are trimmed.
					string[] values = line.Split(delimiters, fgInds.Cols.Count);
					// A line whose first field is blank is skipped.
					if (values[0].Trim() != "")
					{
						fgInds.Rows.Add();
						for (int col = 0; col < values.Length; col++)
						{
							fgInds[rowNum, col] = values[col].Trim();
						}
						// Moves the grid's current row to the row just added.
						fgInds.Row = rowNum;
						rowNum++;
					}
				}
			}
			sr.Close();
			fgInds.AllowAddNew = true;
		}

		private void btnExportNew_Click(object sender, EventArgs e)
		{
			SaveFileDialog theDialog = new SaveFileDialog();
			theDialog.Filter = m_proj.StringLibrary.LookupValueFromKey("Text Files") + " (*.*)|*.*";
			if (theDialog.ShowDialog() == DialogResult.OK)
			{
				string outfile = theDialog.FileName;
				// EndsWith is case-sensitive. A name ending in "xlsx" does not end in "xls", so it
				// reaches the third branch. Any other ending falls back to comma text.
				if (theDialog.FileName.EndsWith("txt"))
				{
					outfile = theDialog.FileName;
					fgInds.SaveGrid(outfile, C1.Win.C1FlexGrid.FileFormatEnum.TextComma, C1.Win.C1FlexGrid.FileFlags.VisibleOnly |
						C1.Win.C1FlexGrid.FileFlags.IncludeFixedCells
						);
				}
				else if (theDialog.FileName.EndsWith("xls"))
				{
					fgInds.SaveExcel(outfile, C1.Win.C1FlexGrid.FileFlags.IncludeFixedCells | C1.Win.C1FlexGrid.FileFlags.VisibleOnly
						);
				}
				else if (theDialog.FileName.EndsWith("xlsx"))
				{
					fgInds.SaveExcel(outfile, C1.Win.C1FlexGrid.FileFlags.OpenXml | 
						C1.Win.C1FlexGrid.FileFlags.IncludeFixedCells |
						C1.Win.C1FlexGrid.FileFlags.VisibleOnly);
				}
				else
				{
					fgInds.SaveGrid(outfile, C1.Win.C1FlexGrid.FileFormatEnum.TextComma, C1.Win.C1FlexGrid.FileFlags.VisibleOnly |
						C1.Win.C1FlexGrid.FileFlags.IncludeFixedCells
						);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAddAnimals));
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnAccept = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.btnImportNew = new System.Windows.Forms.Button();
			this.btnExportNew = new System.Windows.Forms.Button();
			this.fgInds = new C1.Win.C1FlexGrid.C1FlexGrid();
			((System.ComponentModel.ISupportInitialize)(this.fgInds)).BeginInit();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(1060, 444);
			this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(65, 30);
			this.btnCancel.TabIndex = 41;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnAccept
			// 
			this.btnAccept.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnAccept.Location = new System.Drawing.Point(944, 444);
			this.btnAccept.Margin = new System.Windows.Forms.Padding(4);
			this.btnAccept.Name = "btnAccept";
			this.btnAccept.Size = new System.Drawing.Size(65, 30);
			this.btnAccept.TabIndex = 40;
			this.btnAccept.Text = "Accept";
			this.btnAccept.UseVisualStyleBackColor = true;
			this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(9, 11);
			this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(924, 48);
			this.label3.TabIndex = 42;
			this.label3.Text = resources.GetString("label3.Text");
			// 
			// btnImportNew
			// 
			this.btnImportNew.Location = new System.Drawing.Point(117, 444);
			this.btnImportNew.Margin = new System.Windows.Forms.Padding(4);
			this.btnImportNew.Name = "btnImportNew";
			this.btnImportNew.Size = new System.Drawing.Size(65, 30);
			this.btnImportNew.TabIndex = 43;
			this.btnImportNew.Text = "Import";
			this.btnImportNew.UseVisualStyleBackColor = true;
			this.btnImportNew.Click += new System.EventHandler(this.btnImportNew_Click);
			// 
			// btnExportNew
			// 
			this.btnExportNew.Location = new System.Drawing.Point(16, 444);
			this.btnExportNew.Margin = new System.Windows.Forms.Padding(4);
			this.btnExportNew.Name = "btnExportNew";
			this.btnExportNew.Size = new System.Drawing.Size(65, 30);
			this.btnExportNew.TabIndex = 44;
			this.btnExportNew.TabStop = false;
			this.btnExportNew.Text = "Export";
			this.btnExportNew.UseVisualStyleBackColor = true;
			this.btnExportNew.Click += new System.EventHandler(this.btnExportNew_Click);
			// 
			// fgInds
			// 
			this.fgInds.AllowAddNew = true;
			this.fgInds.AllowDelete = true;
			this.fgInds.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.fgInds.AutoClipboard = true;
			this.fgInds.AutoResize = true;
			this.fgInds.ColumnInfo = resources.GetString("fgInds.ColumnInfo");
			this.fgInds.ColumnPickerInfo.SearchMode = default(C1.Win.C1FlexGrid.ColumnPickerSearchMode);
			this.fgInds.ColumnPickerInfo.ShowColumnMenuItem = false;
			this.fgInds.ColumnPickerInfo.ShowToolButton = false;
			this.fgInds.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.fgInds.Location = new System.Drawing.Point(13, 63);
			this.fgInds.Margin = new System.Windows.Forms.Padding(4);
			this.fgInds.Name = "fgInds";
			this.fgInds.Rows.Count = 51;
			this.fgInds.Rows.DefaultSize = 23;
			this.fgInds.Size = new System.Drawing.Size(1407, 373);
			this.fgInds.StyleInfo = resources.GetString("fgInds.StyleInfo");
			this.fgInds.TabIndex = 39;
			this.fgInds.TabStop = false;
			this.fgInds.UseCompatibleTextRendering = false;
			// 
			// frmAddAnimals
			// 
			this.AcceptButton = this.btnAccept;
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(1444, 482);
			this.Controls.Add(this.btnExportNew);
			this.Controls.Add(this.btnImportNew);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnAccept);
			this.Controls.Add(this.fgInds);
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "frmAddAnimals";
			this.Text = "Create Individuals";
			((System.ComponentModel.ISupportInitialize)(this.fgInds)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
