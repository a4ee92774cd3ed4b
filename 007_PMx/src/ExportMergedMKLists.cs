/*
 * Builds one grid that lays out the MK lists for males, females and pregnant females side by side,
 * then passes it to frmGenetics.ExportXLSTable. The constructor sizes the grid from the source
 * grids' column counts and per-sex row counts, and loads the paired IDs before writing any data.
 * It then calls writeData once per group at increasing column offsets. Each source row's
 * Individual is read from that grid's last column.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using PMxCoreData;
using static PMxCoreData.PMxWarning;

namespace PMx
{
	public class ExportMergedMKLists
	{
		private C1FlexGrid fgPaired;
		private C1FlexGrid fgMKList = new C1FlexGrid();
		private List<string> pairedIndividuals = new List<string>();

		public ExportMergedMKLists(C1FlexGrid fgMales, C1FlexGrid fgFemales, C1FlexGrid fgPairSelected)
		{
			this.fgPaired = fgPairSelected;

			int mls = fgMales.Cols.Count - 7;
			int fls = fgFemales.Cols.Count - 7;
			// Each block has 3 fixed columns plus that source's user-defined columns (column count
			// minus 7), with one spacer between blocks; mls=3 and fls=2 give 3+3+1+3+2+1+3+2 = 18.
			fgMKList.Cols.Count = 3 + mls + 1 + 3 + fls + 1 + 3 + fls;
			for (int c = 0; c < fgMKList.Cols.Count; ++c)
				fgMKList.Cols[c].TextAlign = TextAlignEnum.CenterCenter;

			int males = countSex(fgMales, SexCode.Male);
			int fem = countSex(fgFemales, SexCode.Female);
			int preg = countSex(fgFemales, SexCode.Pregnant);
			fgMKList.Rows.Count = Math.Max(males, Math.Max(fem, preg)) + 5;

			int n = 0;
			fgMKList[0, 0] = StringLibrary.LookupValueFromKey("Males");
			fgMKList[1, n++] = "Stbk#";
			fgMKList[1, n++] = "MK";
			fgMKList[1, n++] = "MK Rank";
			for (int c = 4; c < 4 + mls; ++c)
			{
				fgMKList[1, n++] = fgMales[0, c];
			}

			getPairedIndividuals();

			writeData(fgMales, SexCode.Male, 0, mls);
			// The female block starts after the male block's 3+mls columns and one spacer.
			n = 4 + mls;
			writeData(fgFemales, SexCode.Female, n, fls);
			n += 4 + fls;
			writeData(fgFemales, SexCode.Pregnant, n, fls);

			frmGenetics.ExportXLSTable(fgMKList);
		}

		private void getPairedIndividuals()
		{
			for (int r = 1; r < fgPaired.Rows.Count; ++r)
			{
				// Both columns of each pair row are collected, so an ID in either column counts as
				// paired.
				pairedIndividuals.Add((string)fgPaired[r, 0]);
				pairedIndividuals.Add((string)fgPaired[r, 1]);
			}
		}

		private void writeData(C1FlexGrid fg, SexCode sex, int col, int nUserDefinedColumns)
		{
			CellStyle shaded = fgMKList.Styles.Add("shaded");
			shaded.BackColor = System.Drawing.Color.LightGray;

			int rr = col;
			fgMKList[0, col] = StringLibrary.LookupValueFromKey(sex.ToString());
			fgMKList[1, rr++] = "Stbk#";
			fgMKList[1, rr++] = "MK";
			fgMKList[1, rr++] = "MK Rank";
			for (int c = 4; c < 4 + nUserDefinedColumns; ++c)
			{
				fgMKList[1, rr++] = fg[0, c];
			}
			int rg = 2, cl = 0;
			rr = col;
			// Matching rows are packed from row 2, below the group and column titles, so rows of
			// other sexes leave no gaps.
			for (int r = 1; r < fg.Rows.Count; ++r)
			{

				if (((Individual)fg[r, fg.Cols.Count - 1]).AssignedSex == sex)
				{
					cl = 0;
					rr = col;
					try
					{
						int sb = Convert.ToInt32(fg[r, cl]);
						fgMKList[rg, rr] = sb;
					}
					catch (Exception)
					{
						fgMKList[rg, rr] = fg[r, cl];
					}
					++rr;
					++cl;

					string orig = ((Individual)fg[r, fg.Cols.Count - 1]).ID;
					if (pairedIndividuals.Contains(orig))
					{
						// rr has already advanced, so rr - 1 is the studbook cell just written.
						fgMKList.SetCellStyle(rg, rr - 1, shaded);
					}
					double mk;
					if (fg[r, cl].ToString() == "???")
					{
						mk = -1d; // for sorting, make '-1' instead of "???"
					}
					else
					{
						mk = Math.Round(Convert.ToDouble(fg[r, cl]), 4);
					}
					++cl;
					fgMKList[rg, rr++] = mk;
					fgMKList[rg, rr++] = fg[r, cl++];
					for (int u = 0; u < nUserDefinedColumns; ++u)
					{
						try
						{
							// User-defined values are stored as numbers where they convert,
							// otherwise as the original value.
							object ud = fg[r, u + 4] == null ? null : (object)Convert.ToDouble(fg[r, u + 4]);
							fgMKList[rg, rr++] = ud;
						}
						catch (Exception)
						{
							fgMKList[rg, rr++] = fg[r, u + 4];
						}
					}
					++rg;
				}
			}
		}

		private int countSex(C1FlexGrid fg, SexCode sex)
		{
			int n = 0;
			for (int r = 1; r < fg.Rows.Count; ++r) // r=0 is header
			{
				// This uses the same test as writeData, so the count matches the rows it writes.
				if (((Individual)fg[r, fg.Cols.Count - 1]).AssignedSex == sex)
				{
					++n;
				}
			}
			return n;
		}
	}
}
