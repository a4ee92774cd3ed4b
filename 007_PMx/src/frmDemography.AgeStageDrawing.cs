/*
 * Draws the demography form's age and stage distributions as back-to-back horizontal bar charts
 * with GDI+, males to the left of a centre axis and females to the right, and holds the two
 * buttons that redraw or animate them. Both drawing methods work the same way. They clear the
 * surface and lay out margins from the given size and the label widths. They then find the largest
 * bar in animals so that both sides share one pixels-per-animal scale, and draw the axes, ticks,
 * bars coloured by breeding status, an optional red stable-distribution line, and the captions.
 * The bars come from the per-class lists AS_ShowMales, AS_ShowFemales and AS_ShowUnks, and
 * breeding status comes from m_Demog. Drawing also rewrites the legend labels, and DrawAgeDist can
 * change checkbox states, so each call has UI side effects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Demography;
using PMx;
using PMxCoreData;
namespace PMx
{
	public partial class frmDemography : Form
	{
		/// <summary>
		/// Renders the age pyramid onto g, with one row per age class and the oldest class at the
		/// top. Width and Height give the drawing area in pixels and fontsize sets every label.
		/// isExport moves the bottom captions and the title for saved images, and showStable
		/// overlays the stable age distribution.
		/// </summary>
		public void DrawAgeDist(Graphics g, int Width, int Height, int fontsize, bool isExport, bool showStable)
		{
			// With a life table missing for either sex, or no births, colour and stable options
			// are forced off and locked. This must run before the brushes are built, because they
			// read cbShowBlackAndWhile.
			if (!this.m_Demog.IsMaleLifeTable || !this.m_Demog.IsFemaleLifeTable || !this.m_Demog.AreThereBirths)
			{
				this.cbShowBlackAndWhile.Checked = true;
				this.cbAgeDistShowStable.Checked = false;
				this.cbAgeDistShowStable.Enabled = false;
				this.cbShowBlackAndWhile.Enabled = false;
			}
			// The stable option also needs births of both sexes. When either is missing, only that
			// option is turned off and the colour choice is left alone.
			if (!this.m_Demog.FemaleBirths || !this.m_Demog.MaleBirths)
			{
				this.cbAgeDistShowStable.Checked = false;
				this.cbAgeDistShowStable.Enabled = false;
			}
			g.Clear(Color.White);
			// These stable lists are read only in the showStable block, indexed by age class.
			List<double> malesStable = this.m_Demog.AgeStructure.MalesStable;
			List<double> femalesStable = this.m_Demog.AgeStructure.FemalesStable;
			int numberAgeClasses = ((AgeClassType)this.m_Demog.AgeStructure).NumberAgeClasses;
			// Layout in pixels: left margin, gap between labels and ticks, minor tick length and
			// major tick length. x is the right edge, num5 is the y of the horizontal axis
			// (leaving 75 px below for tick labels and captions), and num6 is the top of the plot.
			float num = 10f;
			float num2 = 10f;
			float num3 = 10f;
			float num4 = 14f;
			float x = (float)(Width - 10);
			float num5 = (float)(Height - 75);
			float num6 = 20f;
			float num7;
			// num7 is the baseline for the bottom captions, 10 px above the bottom edge for export
			// and 20 px on screen.
			if (isExport)
			{
				num7 = (float)(Height - 10);
			}
			else
			{
				num7 = (float)(Height - 20);
			}
			// Row height per age class. For example, Height 400 with 20 classes gives (325 - 20) /
			// 20 = 15.25 px per row.
			float num8 = (num5 - num6) / (float)numberAgeClasses;
			Font font = new Font("Tahoma", (float)fontsize);
			// The label column is sized to the class count written as text, not to the
			// DisplayAgeClassAs labels drawn later.
			SizeF sizeF = g.MeasureString(numberAgeClasses.ToString(), font);
			float width = sizeF.Width;
			// num9 is the left edge of the plot and num10 the centre axis halfway to x. For
			// example, Width 600 and a label width of 14 give num9 = 10 + 14 + 20 + 14 = 58, x =
			// 590 and num10 = 324.
			float num9 = num + width + 2f * num2 + num4;
			float num10 = (x - num9) / 2f + num9;
			// val4 collects the longest bar in animals over both sexes. It takes the largest alive
			// count with half the unknown-sex animals added, the largest stable value (NaN counted
			// as 0) and the size of the largest per-class list of individuals.
			double val = PMxChart.ListMax(AgeStructureType.Add50PerOtherSex(this.m_Demog.AgeStructure.MalesAlive, this.m_Demog.AgeStructure.OthersAlive));
			double val2 = 0.0;
			double val3 = 0.0;
			val2 = PMxChart.ListMax(this.m_Demog.AgeStructure.MalesStable);
			if (double.IsNaN(val2))
			{
				val2 = 0.0;
			}
			foreach (List<Individual> current in this.m_Demog.AgeStructure.WhichMales)
			{
				val3 = Math.Max(val3, (double)current.Count);
			}
			double val4 = Math.Max(val, val2);
			val4 = Math.Max(val4, val3);
			// The same three maxima for females, reusing val, val2 and val3, are folded into val4.
			val = PMxChart.ListMax(AgeStructureType.Add50PerOtherSex(this.m_Demog.AgeStructure.FemalesAlive, this.m_Demog.AgeStructure.OthersAlive));
			val3 = 0.0;
			val2 = PMxChart.ListMax(this.m_Demog.AgeStructure.FemalesStable);
			if (double.IsNaN(val2))
			{
				val2 = 0.0;
			}
			foreach (List<Individual> current2 in this.m_Demog.AgeStructure.WhichFemales)
			{
				val3 = Math.Max(val3, (double)current2.Count);
			}
			val4 = Math.Max(Math.Max(Math.Max(val, val2), val3), val4);
			// With only one life table, that side carries every unknown-sex animal.
			if (this.m_Demog.IsFemaleLifeTable != this.m_Demog.IsMaleLifeTable)
			{
				// On the single-table side each bar holds that sex plus every unknown, which can
				// exceed the half-split maxima taken above.
				for (int c = 0; c < numberAgeClasses; c++)
				{
					val4 = Math.Max(val4, (double)((this.m_Demog.IsFemaleLifeTable ? this.AS_ShowFemales[c] : this.AS_ShowMales[c]).Count + this.AS_ShowUnks[c].Count));
				}
			}
			// Pixels per animal on each side. With num10 at 324, x at 590 and a maximum of 20,
			// each animal is 13.3 px wide.
			double num11 = ((double)x - (double)num10) / val4;
			// pen draws the axes, pen2 the minor ticks and pen3 the major ticks. pen4 outlines the
			// bars, and pen5 is the red stable line.
			Pen pen = new Pen(Color.DimGray);
			pen.Width = 2f;
			Pen pen2 = new Pen(Color.Black);
			pen2.Width = 1f;
			Pen pen3 = new Pen(Color.Black);
			pen3.Width = 2f;
			Brush brush;
			// brush is for known-sex non-breeding bars and brush3 for known-sex breeding bars.
			// brush2 and brush4 do the same for unknown sex. In black-and-white mode all four are
			// black, so only the outlines separate the bars.
			if (this.cbShowBlackAndWhile.Checked)
			{
				brush = new SolidBrush(Color.Black);
			}
			else
			{
				brush = new SolidBrush(Color.LightBlue);
			}
			Brush brush2;
			if (this.cbShowBlackAndWhile.Checked)
			{
				brush2 = new SolidBrush(Color.Black);
			}
			else
			{
				brush2 = new SolidBrush(Color.Yellow);
			}
			Brush brush3;
			if (this.cbShowBlackAndWhile.Checked)
			{
				brush3 = new SolidBrush(Color.Black);
			}
			else
			{
				brush3 = new SolidBrush(Color.Blue);
			}
			Brush brush4;
			if (this.cbShowBlackAndWhile.Checked)
			{
				brush4 = new SolidBrush(Color.Black);
			}
			else
			{
				brush4 = new SolidBrush(Color.LightGreen);
			}
			Brush brush5 = new SolidBrush(Color.DimGray);
			Brush brush6 = new SolidBrush(Color.Black);
			Pen pen4 = new Pen(Color.Black);
			pen4.Width = 1f;
			Pen pen5 = new Pen(Color.Red);
			pen5.Width = 2f;
			// The horizontal axis runs from the plot's left edge to x, followed by the centre
			// axis. The vertical line after them sits beside the age labels, at the middle of the
			// major ticks.
			g.DrawLine(pen, num9, num5, x, num5);
			g.DrawLine(pen, num10, num6, num10, num5);
			string text = "";
			float num12 = num + width + num2 + num4 / 2f;
			g.DrawLine(pen, num12, num6, num12, num5);
			int num13;
			// Every class is labelled when there are up to 10, every second one up to 40 and every
			// fifth beyond that. The rest get a short minor tick.
			if (numberAgeClasses <= 10)
			{
				num13 = 1;
			}
			else
			{
				if (numberAgeClasses <= 40)
				{
					num13 = 2;
				}
				else
				{
					num13 = 5;
				}
			}
			int num14 = 0;
			while (num14 < numberAgeClasses)
			{
				// This is the centre of row num14 counted from the bottom, so class 0 sits just
				// above the axis. With 15.25 px rows it lands at num5 - 7.625.
				float num15 = num5 - (float)((num14 + 1) * num8 - num8 / 2f);
				if (num14 % num13 != 0)
				{
					float num16 = num + width + num2 + (num4 - num3) / 2f;
					g.DrawLine(pen2, num16, num15, num16 + num3, num15);
				}
				else
				{
					text = ((AgeClassType)this.m_Demog.AgeStructure).DisplayAgeClassAs[num14].ToString();
					sizeF = g.MeasureString(text, font);
					float height = sizeF.Height;
					float num17 = num + width + num2;
					g.DrawLine(pen3, num17, num15, num17 + num4, num15);
					// The label starts at the left margin and is centred vertically on its tick.
					g.DrawString(text, font, brush6, num, num15 - height / 2f);
				}
				num14++;
			}
			// num2 is reused as a 5 px gap below the count-axis ticks, and num20 is the top of
			// their labels.
			num2 = 5f;
			float num18 = 6f;
			float num19 = 3f;
			float num20 = num5 + num18 / 2f + num2;
			int num21;
			// Count-axis label spacing follows the maximum: every animal up to 5, every 2 up to
			// 10, every 5 up to 40, every 10 up to 80 and every 20 beyond.
			if (val4 <= 5.0)
			{
				num21 = 1;
			}
			else
			{
				if (val4 <= 10.0)
				{
					num21 = 2;
				}
				else
				{
					if (val4 <= 40.0)
					{
						num21 = 5;
					}
					else
					{
						if (val4 <= 80.0)
						{
							num21 = 10;
						}
						else
						{
							num21 = 20;
						}
					}
				}
			}
			// Ticks are mirrored about the centre for each whole count up to val4. A fractional
			// maximum such as 12.5 stops at 12.
			for (int i = 0; (double)i <= val4; i++)
			{
				float num22 = num10 - (float)((double)i * num11);
				float num23 = num10 + (float)((double)i * num11);
				if (i % num21 == 0)
				{
					g.DrawLine(pen3, num22, num5, num22, num5 + num18);
					g.DrawLine(pen3, num23, num5, num23, num5 + num18);
					text = i.ToString();
					// Labels start half a unit left of their tick. Zero is written only once
					// because both sides share it.
					g.DrawString(text, font, brush6, num22 - (float)(num11 / 2.0), num20);
					if (i > 0)
					{
						g.DrawString(text, font, brush6, num23 - (float)(num11 / 2.0), num20);
					}
				}
				else
				{
					g.DrawLine(pen2, num22, num5, num22, num5 + num19);
					g.DrawLine(pen2, num23, num5, num23, num5 + num19);
				}
			}
			// Rows are drawn from the top down, and num24 is the age class shown in row j. With 20
			// classes, j = 0 shows class 19.
			for (int j = 0; j < numberAgeClasses; j++)
			{
				int num24 = numberAgeClasses - j - 1;
				float num15 = num6 + (float)((double)j * (double)num8);
				float height2 = (float)num8;
				float num25;
				float width2;
				Brush brush7;
				// With both life tables, the unknowns are split in half. This block draws the
				// right half just right of the axis, coloured by the female breeding range, and
				// the block for the same condition below draws the left half by the male range.
				if (this.m_Demog.IsFemaleLifeTable && this.m_Demog.IsMaleLifeTable && this.AS_ShowUnks[numberAgeClasses - j - 1].Count > 0)
				{
					num25 = (float)((double)num10 + 1.0);
					width2 = (float)((double)num11 / 2.0 * (double)this.AS_ShowUnks[numberAgeClasses - j - 1].Count - 1.0);
					int from = this.m_Demog.FemaleModelLT.BreedingAges.from;
					int to = this.m_Demog.FemaleModelLT.BreedingAges.to;
					// A class counts as breeding when its index lies within the inclusive from..to
					// range of that life table's BreedingAges. The same test recurs for every bar
					// below.
					if (num24 < from || num24 > to)
					{
						brush7 = brush2;
					}
					else
					{
						brush7 = brush4;
					}
					g.FillRectangle(brush7, num25, num15, width2, height2);
					g.DrawRectangle(pen4, num25, num15, width2, height2);
				}
				// With only a female life table, every unknown goes to the right side at full
				// width.
				if (this.m_Demog.IsFemaleLifeTable && !this.m_Demog.IsMaleLifeTable && this.AS_ShowUnks[numberAgeClasses - j - 1].Count > 0)
				{
					num25 = (float)((double)num10 + 1.0);
					width2 = (float)((double)num11 * (double)this.AS_ShowUnks[numberAgeClasses - j - 1].Count - 1.0);
					int from2 = this.m_Demog.FemaleModelLT.BreedingAges.from;
					int to2 = this.m_Demog.FemaleModelLT.BreedingAges.to;
					if (num24 < from2 || num24 > to2)
					{
						brush7 = brush2;
					}
					else
					{
						brush7 = brush4;
					}
					g.FillRectangle(brush7, num25, num15, width2, height2);
					g.DrawRectangle(pen4, num25, num15, width2, height2);
				}
				// Mirror of the right half: it spans half the unknowns, ending about two pixels
				// left of the axis.
				if (this.m_Demog.IsMaleLifeTable && this.m_Demog.IsFemaleLifeTable && this.AS_ShowUnks[numberAgeClasses - j - 1].Count > 0)
				{
					num25 = (float)((double)num10 - (double)num11 / 2.0 * (double)this.AS_ShowUnks[numberAgeClasses - j - 1].Count - 1.0);
					width2 = (float)((double)num11 / 2.0 * (double)this.AS_ShowUnks[numberAgeClasses - j - 1].Count - 1.0);
					int from3 = this.m_Demog.MaleModelLT.BreedingAges.from;
					int to3 = this.m_Demog.MaleModelLT.BreedingAges.to;
					if (num24 < from3 || num24 > to3)
					{
						brush7 = brush2;
					}
					else
					{
						brush7 = brush4;
					}
					g.FillRectangle(brush7, num25, num15, width2, height2);
					g.DrawRectangle(pen4, num25, num15, width2, height2);
				}
				// With only a male life table, every unknown goes to the left side at full width.
				if (this.m_Demog.IsMaleLifeTable && !this.m_Demog.IsFemaleLifeTable && this.AS_ShowUnks[numberAgeClasses - j - 1].Count > 0)
				{
					num25 = (float)((double)num10 - (double)num11 * (double)this.AS_ShowUnks[numberAgeClasses - j - 1].Count - 1.0);
					width2 = (float)((double)num11 * (double)this.AS_ShowUnks[numberAgeClasses - j - 1].Count - 1.0);
					int from4 = this.m_Demog.MaleModelLT.BreedingAges.from;
					int to4 = this.m_Demog.MaleModelLT.BreedingAges.to;
					if (num24 < from4 || num24 > to4)
					{
						brush7 = brush2;
					}
					else
					{
						brush7 = brush4;
					}
					g.FillRectangle(brush7, num25, num15, width2, height2);
					g.DrawRectangle(pen4, num25, num15, width2, height2);
				}
				// Known-sex bars use brush3 inside the breeding range and brush outside it. Each
				// width is the count times the scale less one pixel.
				if (this.m_Demog.IsFemaleLifeTable && this.AS_ShowFemales[numberAgeClasses - j - 1].Count > 0)
				{
					// The female bar starts after the unknowns drawn on this side (half of them when
					// both life tables exist) so the two do not overlap. For example, with 4 unknowns
					// split and 10 pixels per animal it starts 20 pixels right of the axis.
					num25 = (float)((double)num10 + 1.0) + (float)((double)num11 * (double)this.AS_ShowUnks[numberAgeClasses - j - 1].Count / (this.m_Demog.IsMaleLifeTable ? 2.0 : 1.0));
					width2 = (float)((double)num11 * (double)this.AS_ShowFemales[numberAgeClasses - j - 1].Count - 1.0);
					int from5 = this.m_Demog.FemaleModelLT.BreedingAges.from;
					int to5 = this.m_Demog.FemaleModelLT.BreedingAges.to;
					if (num24 < from5 || num24 > to5)
					{
						brush7 = brush;
					}
					else
					{
						brush7 = brush3;
					}
					g.FillRectangle(brush7, num25, num15, width2, height2);
					g.DrawRectangle(pen4, num25, num15, width2, height2);
				}
				if (this.m_Demog.IsMaleLifeTable && this.AS_ShowMales[numberAgeClasses - j - 1].Count > 0)
				{
					// The male bar ends where the unknowns drawn on this side begin (half of them
					// when both life tables exist), mirroring the female offset.
					num25 = (float)((double)num10 - (double)num11 * (double)this.AS_ShowMales[numberAgeClasses - j - 1].Count - 1.0) - (float)((double)num11 / (this.m_Demog.IsFemaleLifeTable ? 2.0 : 1.0) * (double)this.AS_ShowUnks[numberAgeClasses - j - 1].Count);
					width2 = (float)((double)num11 * (double)this.AS_ShowMales[numberAgeClasses - j - 1].Count - 1.0);
					int from6 = this.m_Demog.MaleModelLT.BreedingAges.from;
					int to6 = this.m_Demog.MaleModelLT.BreedingAges.to;
					if (num24 < from6 || num24 > to6)
					{
						brush7 = brush;
					}
					else
					{
						brush7 = brush3;
					}
					g.FillRectangle(brush7, num25, num15, width2, height2);
					g.DrawRectangle(pen4, num25, num15, width2, height2);
				}
			}
			// The legend text is rewritten on every draw. The unknown-sex entries are marked with
			// "Sex=???".
			this.lblMFBreed.Text = this.m_Project.StringLibrary.LookupValueFromKey("Breeding Age");
			this.lblMFNonBreed.Text = this.m_Project.StringLibrary.LookupValueFromKey("Non-breeding Age");
			this.lblOtherBreed.Text = this.m_Project.StringLibrary.LookupValueFromKey("Breeding Age") + " " + this.m_Project.StringLibrary.LookupValueFromKey("Sex") + "=???";
			this.lblOtherNonBreed.Text = this.m_Project.StringLibrary.LookupValueFromKey("Non-breeding Age") + " " + this.m_Project.StringLibrary.LookupValueFromKey("Sex") + "=???";
			// Each class's stable value is placed at the bottom edge of its row and joined to the
			// next younger class. For 3 classes, class 2 sits at num6 + num8, class 1 at num6 +
			// 2·num8 and class 0 at num5.
			if (showStable)
			{
				for (int k = 1; k < numberAgeClasses; k++)
				{
					// The female line goes right of the axis, and the male line below mirrors it
					// to the left with the same row positions.
					float num25 = (float)((double)num10 + (double)num11 * femalesStable[numberAgeClasses - k]);
					float num15 = (float)((double)num6 + (double)((float)k * num8));
					float x2 = (float)((double)num10 + (double)num11 * femalesStable[numberAgeClasses - k - 1]);
					float num26 = (float)num8 + num15;
					g.DrawLine(pen5, num25, num15, x2, num26);
					num25 = (float)((double)num10 - (double)num11 * malesStable[numberAgeClasses - k]);
					num15 = (float)((double)num6 + (double)((float)k * num8));
					x2 = (float)((double)num10 - (double)num11 * malesStable[numberAgeClasses - k - 1]);
					num26 = (float)num8 + num15;
					g.DrawLine(pen5, num25, num15, x2, num26);
				}
			}
			// The sex captions are centred under each half of the plot, ending at baseline num7.
			Font font2 = new Font("Tahoma", (float)fontsize);
			float num27 = num9 + (num10 - num9) / 2f;
			sizeF = g.MeasureString(this.m_Project.StringLibrary.LookupValueFromKey("Males"), font2);
			float num28 = num27 - sizeF.Width / 2f;
			float num29 = num7;
			sizeF = g.MeasureString(this.m_Project.StringLibrary.LookupValueFromKey("Males"), font2);
			float num30 = num29 - sizeF.Height;
			g.DrawString(this.m_Project.StringLibrary.LookupValueFromKey("Males"), font2, brush5, num28, num30);
			float num31 = num10 + (x - num10) / 2f;
			sizeF = g.MeasureString(this.m_Project.StringLibrary.LookupValueFromKey("Females"), font2);
			num28 = num31 - sizeF.Width / 2f;
			g.DrawString(this.m_Project.StringLibrary.LookupValueFromKey("Females"), font2, brush5, num28, num30);
			num28 = num9 + 30f;
			num30 = num6 + 40f;
			// Each N is the total shown across age classes plus that sex's animals of unknown age,
			// which have no bar. The female figure is right-aligned to x, and both sit 40 px below
			// the plot top.
			double num32 = Tools.SumOf(this.AS_ShowMales) + (double)this.AS_MalesUNKAge.Count;
			g.DrawString("N = " + num32.ToString("0"), font2, brush5, num28, num30);
			double num33 = Tools.SumOf(this.AS_ShowFemales) + (double)this.AS_FemalesUNKAge.Count;
			text = "N = " + num33.ToString("0");
			float num34 = x;
			sizeF = g.MeasureString(text, font2);
			num28 = num34 - sizeF.Width;
			g.DrawString(text, font2, brush5, num28, num30);
			// The age-unit caption comes from the demographic assumptions, is title-cased and goes
			// under the label column at the bottom left.
			text = this.m_Project.StringLibrary.LookupValueFromKey(this.m_Demog.DemoAssumptions.UDACUnit.ToString());
			text = Tools.ToTitleCase(text);
			num28 = num + width + num2;
			float num35 = num7;
			sizeF = g.MeasureString(this.m_Project.StringLibrary.LookupValueFromKey(text), font2);
			num30 = num35 - sizeF.Height;
			g.DrawString(text, font2, brush5, num28, num30);
			// The title is centred on the axis and ends just above the plot top. Export places it
			// 4 px lower than the screen version.
			if (this.ageDistTitle != "")
			{
				float num36 = num10;
				sizeF = g.MeasureString(this.ageDistTitle, font2);
				num28 = num36 - sizeF.Width / 2f;
				if (isExport)
				{
					num7 = num6 + 2f;
					sizeF = g.MeasureString(this.ageDistTitle, font2);
					num30 = num7 - sizeF.Height;
				}
				else
				{
					float num37 = num6 - 2f;
					sizeF = g.MeasureString(this.ageDistTitle, font2);
					num30 = num37 - sizeF.Height;
				}
				g.DrawString(this.ageDistTitle, font2, brush5, num28, num30);
			}
		}
		/// <summary>
		/// Draws the same chart with one row per stage, labelled by the stage descriptions. For
		/// monoecious demography it is one-sided, starting at num9 with no centre axis. It leaves
		/// the checkboxes as they are and reads the current black-and-white state.
		/// </summary>
		public void DrawStageDist(Graphics g, int Width, int Height, int fontsize, bool isExport, bool showStable)
		{
			g.Clear(Color.White);
			int count = this.m_Demog.StageStructure.StageDescriptions.Count;
			float num = 10f;
			float num2 = 10f;
			float num3 = 10f;
			float num4 = 14f;
			float x = (float)(Width - 10);
			float num5 = (float)(Height - 75);
			float num6 = 20f;
			// The bottom caption baseline starts at the screen value, and export lowers it to 10
			// px from the edge.
			float num7 = (float)(Height - 20);
			if (isExport)
			{
				num7 = (float)(Height - 10);
			}
			float num8 = (num5 - num6) / (float)count;
			Font font = new Font("Tahoma", (float)fontsize);
			// The label column takes the widest stage description, which requires at least one
			// stage because index 0 is read first.
			float width = g.MeasureString(this.m_Demog.StageStructure.StageDescriptions[0], font).Width;
			for (int i = 1; i < this.m_Demog.StageStructure.StageDescriptions.Count; i++)
			{
				float width2 = g.MeasureString(this.m_Demog.StageStructure.StageDescriptions[i], font).Width;
				if (width2 > width)
				{
					width = width2;
				}
			}
			float num9 = num + width + 2f * num2 + num4;
			float num10 = (x - num9) / 2f + num9;
			double num11 = 0.0;
			// The monoecious maximum is the largest unsexed count per stage, with no stable values
			// in it. The two-sex maximum covers alive counts with half the unknowns added and the
			// stable totals, but not the list sizes used in DrawAgeDist.
			if (this.m_Demog.IsMonoeciousDemography)
			{
				num11 = 0.0;
				foreach (StageLiving current in this.m_Demog.StageStructure.LivingStructure)
				{
					num11 = Math.Max(num11, (double)current.WhichOthers.Count);
				}
			}
			else
			{
				double val = PMxChart.ListMax(this.m_Demog.StageStructure.Add50PerOtherSex(SexCode.Male));
				double num12 = 0.0;
				num12 = PMxChart.ListMax(this.m_Demog.StageStructure.StableStructure.MalesTotal);
				if (double.IsNaN(num12))
				{
					num12 = 0.0;
				}
				num11 = Math.Max(val, num12);
				val = PMxChart.ListMax(this.m_Demog.StageStructure.Add50PerOtherSex(SexCode.Female));
				num12 = PMxChart.ListMax(this.m_Demog.StageStructure.StableStructure.FemalesTotal);
				if (double.IsNaN(num12))
				{
					num12 = 0.0;
				}
				num11 = Math.Max(num11, val);
				num11 = Math.Max(num11, num12);
			}
			double num13;
			// Monoecious bars span the full width from num9, while two-sex bars have half the
			// width on each side.
			if (this.m_Demog.IsMonoeciousDemography)
			{
				num13 = ((double)x - (double)num9) / num11;
			}
			else
			{
				num13 = ((double)x - (double)num10) / num11;
			}
			Pen pen = new Pen(Color.DimGray);
			pen.Width = 2f;
			Pen pen2 = new Pen(Color.Black);
			pen2.Width = 1f;
			Pen pen3 = new Pen(Color.Black);
			pen3.Width = 2f;
			Brush brush;
			if (this.cbShowBlackAndWhile.Checked)
			{
				brush = new SolidBrush(Color.Black);
			}
			else
			{
				brush = new SolidBrush(Color.LightBlue);
			}
			Brush brush2;
			if (this.cbShowBlackAndWhile.Checked)
			{
				brush2 = new SolidBrush(Color.Black);
			}
			else
			{
				brush2 = new SolidBrush(Color.Yellow);
			}
			Brush brush3;
			if (this.cbShowBlackAndWhile.Checked)
			{
				brush3 = new SolidBrush(Color.Black);
			}
			else
			{
				brush3 = new SolidBrush(Color.Blue);
			}
			Brush brush4;
			if (this.cbShowBlackAndWhile.Checked)
			{
				brush4 = new SolidBrush(Color.Black);
			}
			else
			{
				brush4 = new SolidBrush(Color.LightGreen);
			}
			Brush brush5 = new SolidBrush(Color.DimGray);
			Brush brush6 = new SolidBrush(Color.Black);
			Pen pen4 = new Pen(Color.Black);
			pen4.Width = 1f;
			Pen pen5 = new Pen(Color.Red);
			pen5.Width = 2f;
			g.DrawLine(pen, num9, num5, x, num5);
			// The centre axis is drawn only for the two-sided chart.
			if (!this.m_Demog.IsMonoeciousDemography)
			{
				g.DrawLine(pen, num10, num6, num10, num5);
			}
			string text = "";
			float num14 = num + width + num2 + num4 / 2f;
			g.DrawLine(pen, num14, num6, num14, num5);
			int num15;
			if (count <= 10)
			{
				num15 = 1;
			}
			else
			{
				if (count <= 40)
				{
					num15 = 2;
				}
				else
				{
					num15 = 5;
				}
			}
			for (int i = 0; i < count; i++)
			{
				float num16 = num5 - (float)((i + 1) * num8 - num8 / 2f);
				if (i % num15 != 0)
				{
					float num17 = num + width + num2 + (num4 - num3) / 2f;
					g.DrawLine(pen2, num17, num16, num17 + num3, num16);
				}
				else
				{
					text = this.m_Demog.StageStructure.StageDescriptions[i];
					float height = g.MeasureString(text, font).Height;
					float num18 = num + width + num2;
					g.DrawLine(pen3, num18, num16, num18 + num4, num16);
					g.DrawString(text, font, brush6, num, num16 - height / 2f);
				}
			}
			num2 = 5f;
			float num19 = 6f;
			float num20 = 3f;
			float num21 = num5 + num19 / 2f + num2;
			// Count labels here are centred on their tick by StringFormat, rather than offset by
			// half a unit as in DrawAgeDist.
			StringFormat stringFormat = new StringFormat();
			stringFormat.Alignment = StringAlignment.Center;
			int num22;
			if (num11 <= 5.0)
			{
				num22 = 1;
			}
			else
			{
				if (num11 <= 10.0)
				{
					num22 = 2;
				}
				else
				{
					if (num11 <= 40.0)
					{
						num22 = 5;
					}
					else
					{
						if (num11 <= 80.0)
						{
							num22 = 10;
						}
						else
						{
							num22 = 20;
						}
					}
				}
			}
			// The one-sided chart takes its ticks from the left edge only, with no mirror.
			if (this.m_Demog.IsMonoeciousDemography)
			{
				for (int i = 0; (double)i <= num11; i++)
				{
					float num23 = num9 + (float)((double)i * num13);
					if (i % num22 == 0)
					{
						g.DrawLine(pen3, num23, num5, num23, num5 + num19);
						text = i.ToString();
						g.DrawString(text, font, brush6, num23, num21, stringFormat);
					}
					else
					{
						g.DrawLine(pen2, num23, num5, num23, num5 + num20);
					}
				}
			}
			else
			{
				for (int i = 0; (double)i <= num11; i++)
				{
					float num24 = num10 - (float)((double)i * num13);
					float num25 = num10 + (float)((double)i * num13);
					if (i % num22 == 0)
					{
						g.DrawLine(pen3, num24, num5, num24, num5 + num19);
						g.DrawLine(pen3, num25, num5, num25, num5 + num19);
						text = i.ToString();
						g.DrawString(text, font, brush6, num24, num21, stringFormat);
						if (i > 0)
						{
							g.DrawString(text, font, brush6, num25, num21, stringFormat);
						}
					}
					else
					{
						g.DrawLine(pen2, num24, num5, num24, num5 + num20);
						g.DrawLine(pen2, num25, num5, num25, num5 + num20);
					}
				}
			}
			// Rows are drawn from the top down, and num26 is the stage index of row i. The shared
			// AS_Show lists must have at least count entries.
			for (int i = 0; i < count; i++)
			{
				int num26 = count - i - 1;
				float num27 = num6 + (float)((double)i * (double)num8);
				float height2 = (float)num8;
				if (this.AS_ShowUnks[num26].Count > 0)
				{
					float num28;
					float width2;
					Brush brush7;
					// In monoecious demography the unknowns are the only bars, and they use the
					// known-sex colours. A stage is non-breeding when an age-based stage's
					// MxPerProjectionInterval is below 1E-10 or a generic stage is not
					// reproductive.
					if (this.m_Demog.IsMonoeciousDemography)
					{
						num28 = (float)num9;
						width2 = (float)((double)num13 * (double)this.AS_ShowUnks[num26].Count - 1.0);
						if ((this.m_Demog.IsAgeBasedStages && this.Demog.MonoeciousAgeBasedStages.AgeBasedStages[num26].MxPerProjectionInterval < 1E-10) || (this.m_Demog.IsGenericStages && !this.Demog.MonoeciousGenericStages.StageIsReproductive(num26)))
						{
							brush7 = brush;
						}
						else
						{
							brush7 = brush3;
						}
						g.FillRectangle(brush7, num28, num27, width2, height2);
						g.DrawRectangle(pen4, num28, num27, width2, height2);
					}
					else
					{
						// With two sexes the unknowns are always split half and half. The right
						// half uses the female stage rules and the left half the male rules.
						num28 = (float)((double)num10 + 1.0);
						width2 = (float)((double)num13 / 2.0 * (double)this.AS_ShowUnks[num26].Count - 1.0);
						if ((this.m_Demog.IsAgeBasedStages && this.Demog.FemaleAgeBasedStages.AgeBasedStages[num26].MxPerProjectionInterval < 1E-10) || (this.m_Demog.IsGenericStages && !this.Demog.FemaleGenericStages.StageIsReproductive(num26)))
						{
							brush7 = brush2;
						}
						else
						{
							brush7 = brush4;
						}
						g.FillRectangle(brush7, num28, num27, width2, height2);
						g.DrawRectangle(pen4, num28, num27, width2, height2);
						num28 = (float)((double)num10 - (double)num13 / 2.0 * (double)this.AS_ShowUnks[num26].Count - 1.0);
						width2 = (float)((double)num13 / 2.0 * (double)this.AS_ShowUnks[num26].Count - 1.0);
						if ((this.m_Demog.IsAgeBasedStages && this.Demog.MaleAgeBasedStages.AgeBasedStages[num26].MxPerProjectionInterval < 1E-10) || (this.m_Demog.IsGenericStages && !this.Demog.MaleGenericStages.StageIsReproductive(num26)))
						{
							brush7 = brush2;
						}
						else
						{
							brush7 = brush4;
						}
						g.FillRectangle(brush7, num28, num27, width2, height2);
						g.DrawRectangle(pen4, num28, num27, width2, height2);
					}
				}
				if (!this.m_Demog.IsMonoeciousDemography)
				{
					if (this.AS_ShowFemales[num26].Count > 0)
					{
						// The female bar starts after half the unknowns, because here they are
						// always split.
						float num28 = (float)((double)num10 + 1.0) + (float)((double)num13 * (double)this.AS_ShowUnks[num26].Count / 2.0);
						float width2 = (float)((double)num13 * (double)this.AS_ShowFemales[num26].Count - 1.0);
						Brush brush7;
						if ((this.m_Demog.IsAgeBasedStages && this.Demog.FemaleAgeBasedStages.AgeBasedStages[num26].MxPerProjectionInterval < 1E-10) || (this.m_Demog.IsGenericStages && !this.Demog.FemaleGenericStages.StageIsReproductive(num26)))
						{
							brush7 = brush;
						}
						else
						{
							brush7 = brush3;
						}
						g.FillRectangle(brush7, num28, num27, width2, height2);
						g.DrawRectangle(pen4, num28, num27, width2, height2);
					}
					if (this.AS_ShowMales[num26].Count > 0)
					{
						// The male bar ends where the left half of the unknowns begins.
						float num28 = (float)((double)num10 - (double)num13 * (double)this.AS_ShowMales[num26].Count - 1.0) - (float)((double)num13 / 2.0 * (double)this.AS_ShowUnks[num26].Count);
						float width2 = (float)((double)num13 * (double)this.AS_ShowMales[num26].Count - 1.0);
						Brush brush7;
						if ((this.m_Demog.IsAgeBasedStages && this.Demog.MaleAgeBasedStages.AgeBasedStages[num26].MxPerProjectionInterval < 1E-10) || (this.m_Demog.IsGenericStages && !this.Demog.MaleGenericStages.StageIsReproductive(num26)))
						{
							brush7 = brush;
						}
						else
						{
							brush7 = brush3;
						}
						g.FillRectangle(brush7, num28, num27, width2, height2);
						g.DrawRectangle(pen4, num28, num27, width2, height2);
					}
				}
			}
			this.lblMFBreed.Text = this.m_Project.StringLibrary.LookupValueFromKey("Breeding Stage");
			this.lblMFNonBreed.Text = this.m_Project.StringLibrary.LookupValueFromKey("Non-breeding Stage");
			// The unknown-sex legend boxes and labels are hidden for monoecious demography.
			if (this.m_Demog.IsMonoeciousDemography)
			{
				this.boxOtherNonBreed.Visible = false;
				this.lblOtherBreed.Visible = false;
				this.boxOtherBreed.Visible = false;
				this.lblOtherNonBreed.Visible = false;
			}
			else
			{
				this.lblOtherBreed.Text = this.m_Project.StringLibrary.LookupValueFromKey("Breeding Stage") + " " + this.m_Project.StringLibrary.LookupValueFromKey("Sex") + "=???";
				this.lblOtherNonBreed.Text = this.m_Project.StringLibrary.LookupValueFromKey("Non-breeding Stage") + " " + this.m_Project.StringLibrary.LookupValueFromKey("Sex") + "=???";
			}
			// The stable line follows the same row-edge scheme as DrawAgeDist. Monoecious uses
			// othersTotal measured from num9.
			if (showStable)
			{
				List<double> malesTotal = this.m_Demog.StageStructure.StableStructure.MalesTotal;
				List<double> femalesTotal = this.m_Demog.StageStructure.StableStructure.FemalesTotal;
				List<double> othersTotal = this.m_Demog.StageStructure.StableStructure.OthersTotal;
				for (int i = 1; i < count; i++)
				{
					float num27 = (float)((double)num6 + (double)((float)i * num8));
					float y = (float)num8 + num27;
					if (this.m_Demog.IsMonoeciousDemography)
					{
						float num28 = (float)((double)num9 + num13 * othersTotal[count - i]);
						float x2 = (float)((double)num9 + num13 * othersTotal[count - i - 1]);
						g.DrawLine(pen5, num28, num27, x2, y);
					}
					else
					{
						float num28 = (float)((double)num10 + num13 * femalesTotal[count - i]);
						float x2 = (float)((double)num10 + num13 * femalesTotal[count - i - 1]);
						g.DrawLine(pen5, num28, num27, x2, y);
						num28 = (float)((double)num10 - num13 * malesTotal[count - i]);
						x2 = (float)((double)num10 - num13 * malesTotal[count - i - 1]);
						g.DrawLine(pen5, num28, num27, x2, y);
					}
				}
			}
			Font font2 = new Font("Tahoma", (float)fontsize);
			if (this.m_Demog.IsMonoeciousDemography)
			{
				// The single caption counts the shown unsexed individuals plus As_UnkUnkAge and is
				// centred over the whole plot.
				double num29 = Tools.SumOf(this.AS_ShowUnks) + (double)this.As_UnkUnkAge.Count;
				string s = this.m_Project.StringLibrary.LookupValueFromKey("Individuals") + " (N = " + num29.ToString("0") + ")";
				float num28 = num9 + (x - num9) / 2f - g.MeasureString(s, font2).Width / 2f;
				float num30 = num7 - g.MeasureString(s, font2).Height;
				g.DrawString(s, font2, brush5, num28, num30);
			}
			else
			{
				// Generic and age-based stage models put N inside each caption. The other branch
				// writes it separately near the plot top, as DrawAgeDist does.
				if (this.m_Demog.IsGenericStages || this.m_Demog.IsAgeBasedStages)
				{
					double num29 = Tools.SumOf(this.AS_ShowMales) + (double)this.AS_MalesUNKAge.Count;
					string s = this.m_Project.StringLibrary.LookupValueFromKey("Males") + " (N = " + num29.ToString("0") + ")";
					float num28 = num9 + (num10 - num9) / 2f - g.MeasureString(s, font2).Width / 2f;
					float num30 = num7 - g.MeasureString(s, font2).Height;
					g.DrawString(s, font2, brush5, num28, num30);
					num29 = Tools.SumOf(this.AS_ShowFemales) + (double)this.AS_FemalesUNKAge.Count;
					s = this.m_Project.StringLibrary.LookupValueFromKey("Females") + " (N = " + num29.ToString("0") + ")";
					num28 = num10 + (x - num10) / 2f - g.MeasureString(s, font2).Width / 2f;
					g.DrawString(s, font2, brush5, num28, num30);
				}
				else
				{
					float num28 = num9 + (num10 - num9) / 2f - g.MeasureString(this.m_Project.StringLibrary.LookupValueFromKey("Males"), font2).Width / 2f;
					float num30 = num7 - g.MeasureString(this.m_Project.StringLibrary.LookupValueFromKey("Males"), font2).Height;
					g.DrawString(this.m_Project.StringLibrary.LookupValueFromKey("Males"), font2, brush5, num28, num30);
					num28 = num10 + (x - num10) / 2f - g.MeasureString(this.m_Project.StringLibrary.LookupValueFromKey("Females"), font2).Width / 2f;
					g.DrawString(this.m_Project.StringLibrary.LookupValueFromKey("Females"), font2, brush5, num28, num30);
					num28 = num9 + 30f;
					num30 = num6 + 40f;
					double num31 = Tools.SumOf(this.AS_ShowMales) + (double)this.AS_MalesUNKAge.Count;
					g.DrawString("N = " + num31.ToString("0"), font2, brush5, num28, num30);
					double num32 = Tools.SumOf(this.AS_ShowFemales) + (double)this.AS_FemalesUNKAge.Count;
					text = "N = " + num32.ToString("0");
					num28 = x - g.MeasureString(text, font2).Width;
					g.DrawString(text, font2, brush5, num28, num30);
				}
			}
			// The title is placed as in DrawAgeDist.
			if (this.ageDistTitle != "")
			{
				float num28 = num10 - g.MeasureString(this.ageDistTitle, font2).Width / 2f;
				float num30;
				if (isExport)
				{
					num30 = num6 + 2f - g.MeasureString(this.ageDistTitle, font2).Height;
				}
				else
				{
					num30 = num6 - 2f - g.MeasureString(this.ageDistTitle, font2).Height;
				}
				g.DrawString(this.ageDistTitle, font2, brush5, num28, num30);
			}
		}
		/// <summary>
		/// In string-editing mode the click first goes to editPMxBtn, and the handler returns when
		/// that reports it handled. Otherwise stage-based demography runs the stage animation and
		/// the rest run the age animation.
		/// </summary>
		private void btnAnimateAgeStructure_Click(object sender, EventArgs e)
		{
			if (this.m_Project.edittingPMxStrings && sender != null && this.m_Project.editPMxBtn(base.Name, (Button)sender))
			{
				return;
			}
			if (this.m_Demog.IsGenericStages || this.m_Demog.IsAgeBasedStages)
			{
				this.AnimateStageStrusture();
				return;
			}
			this.AnimateAgeStrusture(false, 10);
		}
		private void btnResetAnimate_Click(object sender, EventArgs e)
		{
			if (this.m_Project.edittingPMxStrings && sender != null && this.m_Project.editPMxBtn(base.Name, (Button)sender))
			{
				return;
			}
			// The static chart is redrawn straight onto pnlAgeDist with font size 9 for screen,
			// following the stable checkbox. The graphics are then disposed and the reset button
			// is disabled.
			Graphics graphics = this.pnlAgeDist.CreateGraphics();
			if (this.m_Demog.IsGenericStages || this.m_Demog.IsAgeBasedStages)
			{
				this.DrawStageDist(graphics, this.pnlAgeDist.Width, this.pnlAgeDist.Height, 9, false, this.cbAgeDistShowStable.Checked);
			}
			else
			{
				this.DrawAgeDist(graphics, this.pnlAgeDist.Width, this.pnlAgeDist.Height, 9, false, this.cbAgeDistShowStable.Checked);
			}
			graphics.Dispose();
			this.btnResetAnimate.Enabled = false;
		}
	}
}
