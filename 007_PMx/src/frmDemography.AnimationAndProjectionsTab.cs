/*
 * Draws the population projections held in m_Demog on the age distribution panel and drives the
 * projection tab. Two animations paint one frame per projection unit straight onto pnlAgeDist and
 * sleep between frames. Each lays out labels and axes once, then every frame clears only the bar
 * area and redraws the baseline and bars. Bars sit left of a center line for males and right of it
 * for females, or run along one side when the demography is monoecious, and they are blue or light
 * blue by breeding status. Grid handlers open the details of an individual listed by ID, and the
 * title prompt and legend export choose age or stage wording. The projection tab copies the chosen
 * sex's projection into fgTotalProject and charts it as stochastic confidence limits or as
 * deterministic curves.
 */
namespace PMx
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Threading;
    using System.Windows.Forms;
    using C1.Win.C1FlexGrid;
    using Demography;
    using Genetics;
    using PMxCoreData;

    /// <summary>
    /// Summary description for frmDemography.
    /// </summary>
    public partial class frmDemography : Form
    {
        #region AgeStructureDistribution

        /// <summary>
        /// Animates the age pyramid one projection unit at a time. Layout comes once from the panel
        /// size, age labels and ticks are drawn once, and each frame repaints only the area right
        /// of justify_left. The bar scale is recomputed per frame from that frame's largest male or
        /// female count, so bar lengths compare within a frame but not across frames. speed sets
        /// the pause before each frame in tenths of a second.
        /// </summary>
        private void AnimateAgeStrusture(bool IsStochastic, int speed)
        {
            // Draws directly on the panel's surface, so each frame stays visible only until the
            // panel is next repainted.
            Graphics g = this.pnlAgeDist.CreateGraphics();
            g.Clear(Color.White);
            int nClasses = m_Demog.AgeStructure.NumberAgeClasses;

            // variables for column layout
            float males_left = 10; // left of label
            float males_right = males_left;
            float other_left = males_left;
            float labeled_bar_width = 14;
            // Despite its name, rect_height is the x of the plot's right edge: the panel width
            // less 10 pixels.
            float rect_height = ((float)pnlAgeDist.Width - 10);
            // uAvailHeight is the y of the baseline, 50 pixels above the panel bottom; bars fill
            // from top1 down to it, so each of nClasses rows gets (uAvailHeight - top1) / nClasses
            // pixels, e.g. a 450-pixel panel with 13 classes gives (400 - 10) / 13 = 30.
            float uAvailHeight = ((float) pnlAgeDist.Height - 50);
            float top1 = 10.0f;
            float full_height = (float)pnlAgeDist.Height;
            float bar_height = (uAvailHeight - top1) / nClasses;

            // compute the width of the class labels
            Font pFont = new System.Drawing.Font("Tahoma", 10);
            // Labels run from 0 to nClasses - 1, so the text of nClasses has at least as many
            // digits as any label and its width bounds the label column.
            float class_label_wd = g.MeasureString(nClasses.ToString(), pFont).Width;

            // The plot area starts after the left margin, the widest label, a double gap and the
            // 14-pixel tick column: 10 + label width + 20 + 14, so a 20-pixel label gives 64.
            float justify_left = (float)(males_left + class_label_wd + 2 * males_right + labeled_bar_width);
            // middle is the center line, with males to its left and females to its right, halfway
            // between justify_left and the right edge; e.g. 64 and 600 give (600 - 64) / 2 + 64 =
            // 332.
            float middle = (float)(((rect_height - justify_left) / 2) + justify_left);

            // Specify a pen.    
            Pen myPen = new System.Drawing.Pen(System.Drawing.Color.DimGray);
            myPen.Width = 2;
            Pen blackPen = new System.Drawing.Pen(System.Drawing.Color.Black);
            blackPen.Width = 1;
            Pen boldblackPen = new System.Drawing.Pen(System.Drawing.Color.Black);
            boldblackPen.Width = 2;
            Pen whitePen = new System.Drawing.Pen(System.Drawing.Color.White);
            Brush lightBlueBrush = new System.Drawing.SolidBrush(System.Drawing.Color.LightBlue);
            Brush yellowBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Yellow);
            Brush blueBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Blue);
            Brush lightgreenBrush = new System.Drawing.SolidBrush(System.Drawing.Color.LightGreen);
            Brush dimgrayBrush = new System.Drawing.SolidBrush(System.Drawing.Color.DimGray);
            Brush blackBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
            Brush whiteBrush = new System.Drawing.SolidBrush(System.Drawing.Color.White);
            Brush othercolorBrush;

            // Specify a pen.    
            Pen clearBorder = new System.Drawing.Pen(System.Drawing.Color.Black);
            clearBorder.Width = 1;
            Pen boldredBorder = new System.Drawing.Pen(System.Drawing.Color.Red);
            boldredBorder.Width = 2;

            // The baseline and center line are drawn here and again in every frame, because each
            // frame's white fill wipes them.
            g.DrawLine(myPen, justify_left, uAvailHeight, rect_height, uAvailHeight);
            g.DrawLine(myPen, middle, top1, middle, uAvailHeight);
            float length, left, ht, breed_wd;
            int x;
            string s = "";
            // tick_pos is the center of the 14-pixel tick column, where the vertical axis runs.
            float tick_pos = males_left + class_label_wd + males_right + labeled_bar_width / 2;

            // Y axis
            g.DrawLine(myPen, tick_pos, top1, tick_pos, uAvailHeight);
            
            // label the ages
            int x_delta = 0;
            // Every age is labeled when there are at most 10 classes, every second age up to 40
            // classes and every fifth age beyond, so labeled rows get sparser as rows get shorter.
            if (nClasses <= 10)
            {
                x_delta = 1;
            }
            else if (nClasses <= 40)
            {
                x_delta = 2;
            }
            else
            {
                x_delta = 5;
            } 
            for (x = 0; x < nClasses; x++)
            {
                // compute the center y value
                float y_value = (float)(uAvailHeight - (((x + 1) * bar_height) - bar_height / 2.0));
                if (x % x_delta != 0)
                {
                    // just a small tick mark
                    float tick_wd = (float)(males_left + class_label_wd + males_right + (labeled_bar_width - other_left) / 2);
                    g.DrawLine(blackPen, tick_wd, y_value, tick_wd + other_left, y_value);
                }
                else
                {
                    s = x.ToString();
                    float textheight = g.MeasureString(s, pFont).Height;
                    // Labeled ages get a bold tick across the full column width, with the age
                    // number left-aligned at males_left and vertically centered on the row.
                    left = (float)(males_left + class_label_wd + males_right);
                    g.DrawLine(boldblackPen, left, y_value, left + labeled_bar_width, y_value);
                    g.DrawString(x.ToString(), pFont, blackBrush, males_left, (float)(y_value - textheight / 2));
                }
            }

            int breedMinC = Math.Min(m_Demog.MaleModelLT.BreedingAges.from, m_Demog.FemaleModelLT.BreedingAges.from);
            int breedMaxC = Math.Max(m_Demog.FemaleModelLT.BreedingAges.to, m_Demog.MaleModelLT.BreedingAges.to);

            List<double> MalesToGraph = new List<double>();
            List<double> FemalesToGraph = new List<double>();

            // One frame is drawn per projection unit, from unit 0 through ProjectNUnits inclusive,
            // so there are ProjectNUnits + 1 frames.
            for (int unit = 0; unit <= m_Demog.DemoAssumptions.ProjectNUnits; unit++)
            {                
                // allows automatic display of each individual year in the animation
                Thread.Sleep((int)(speed * 100));
                // Alive holds one count per age class for this unit; both lists are indexed by
                // class below, so each needs at least nClasses entries.
                MalesToGraph = m_Demog.MaleProjection[unit].Alive;
                FemalesToGraph = m_Demog.FemaleProjection[unit].Alive;

                // maxN is the largest class count of either sex in this frame; agefactor turns a
                // count into pixels so that this count fills the half-width right of middle, e.g.
                // 268 pixels over a maximum of 134 gives 2 pixels per individual.
                double maxN = Math.Max(PMx.PMxChart.ListMax(MalesToGraph), PMx.PMxChart.ListMax(FemalesToGraph));
                double agefactor = ((double)(rect_height - middle) / maxN);

                // clear the rectangle of any painting
                g.FillRectangle(whiteBrush, justify_left - 1, top1 - 5, rect_height, uAvailHeight + 1);
                g.DrawRectangle(whitePen, justify_left - 1, top1 - 5, rect_height, uAvailHeight + 1);

                // Draw the axis
                g.DrawLine(myPen, justify_left, uAvailHeight, rect_height, uAvailHeight);
                g.DrawLine(myPen, middle, top1, middle, uAvailHeight);

                // draw the bars for this x factor
                for (x = 0; x < nClasses; x++)
                {
                    // Rows are drawn top-down while ages count up, so row x shows class nClasses -
                    // x - 1; with 13 classes, row 0 shows age 12 at y = top1.
                    int class_label = nClasses - x - 1; //  interval to label
                    ht = (float)(top1 + (x * bar_height)); // height of the rectanble
                    breed_wd = (float)bar_height;

                    // A zero or negative count draws no bar, which leaves that row empty on this
                    // side.
                    if (FemalesToGraph[class_label] > 0.0)
                    {
                        // to the right of middle
                        left = (float)(middle + 1.0);
                        // The female bar starts one pixel right of the center line and is one
                        // pixel shorter than its scaled count.
                        length = (float)((agefactor * FemalesToGraph[class_label]) - 1);

                        // Ages inside the female BreedingAges range, with both ends inclusive, are
                        // filled blue and all others light blue.
                        if ((class_label < m_Demog.FemaleModelLT.BreedingAges.from) || (class_label > m_Demog.FemaleModelLT.BreedingAges.to))
                        {
                            // age is not in the breeding choices
                            othercolorBrush = lightBlueBrush; // nonbreeding
                        }
                        else
                        {
                            othercolorBrush = blueBrush; // breeding
                        }
                        // draw the female bar
                        g.FillRectangle(othercolorBrush, left, ht, length, breed_wd);
                        g.DrawRectangle(clearBorder, left, ht, length, breed_wd);
                    }
                    if (MalesToGraph[class_label] > 0.0)
                    {
                        // to the left of middle
                        left = (float)(middle - (agefactor * MalesToGraph[class_label]) - 1);
                        length = (float)((agefactor * MalesToGraph[class_label]) - 1);

                        // Applies the same inclusive breeding-range test, using the male life
                        // table's BreedingAges.
                        if ((class_label < m_Demog.MaleModelLT.BreedingAges.from) || (class_label > m_Demog.MaleModelLT.BreedingAges.to))
                        {
                            // not breedingage
                            othercolorBrush = lightBlueBrush;
                        }
                        else
                        {
                            othercolorBrush = blueBrush;
                        }
                        // fill in the male rectangle
                        g.FillRectangle(othercolorBrush, left, ht, length, breed_wd);
                        g.DrawRectangle(clearBorder, left, ht, length, breed_wd);
                    }
                }
            }
            // Only the Graphics object is released here; the two buttons are enabled after the
            // last frame has been drawn.
            g.Dispose();

            this.btnResetAnimate.Enabled = true;
            this.btnAgeDistExport.Enabled = true;
        }

        /// <summary>
        /// Animates the stage distribution one frame per projection unit. Unlike the age animation,
        /// the horizontal scale is fixed for the whole run from the largest count in any unit, and
        /// the count axis with its labels is drawn once. Monoecious demographies draw one set of
        /// bars growing right from graphLeft; otherwise males grow left and females grow right of
        /// justify_left. Frames are one second apart.
        /// </summary>
        private void AnimateStageStrusture()
        {
            // delay is in tenths of a second, so 10 gives 1000 milliseconds between frames.
            int delay = 10; // scale in 1/10th seconds to delay between iterations 
            int fontsize = 9;

            Graphics g = this.pnlAgeDist.CreateGraphics();
            g.Clear(Color.White);
            int numStages = m_Demog.StageStructure.StageDescriptions.Count;

            float labelLeft = 10; // left of label
            float labelRight = 10;
            float maleLeft = 10; // left of label
            float graphLeft = 0;  // left of axis
            float labeled_bar_width = 14;
            // rectHeight is the x of the plot's right edge: the panel width less 10.
            float rectHeight = ((float)pnlAgeDist.Width - 10);
            // plotHeight is the baseline y, 75 pixels above the panel bottom, which leaves room
            // below for the count labels and for the sex captions whose bottom is SSgraphHeight.
            float plotHeight = ((float)pnlAgeDist.Height - 75);
            float topMargin = 20.0f;
            float SSgraphHeight = ((float)pnlAgeDist.Height - 20); // year number
            float pGraphHeight = (plotHeight - topMargin); // usable height
            // Each stage gets an equal share of the height between topMargin and the baseline.
            float barHeight = pGraphHeight / numStages;            
            Font pFont = new System.Drawing.Font("Tahoma", fontsize);

            //	calculate locations of the plots on the screen
            float maxWidth = g.MeasureString(m_Demog.StageStructure.StageDescriptions[0], pFont).Width;
            for (int i = 1; i < m_Demog.StageStructure.StageDescriptions.Count; i++)
            {
                float s = g.MeasureString(m_Demog.StageStructure.StageDescriptions[i], pFont).Width;
                if (s > maxWidth) maxWidth = s;
            }
            // graphLeft is where the bars start: the margin, the widest label, a double gap and
            // the 14-pixel tick column.
            graphLeft = labelLeft + maxWidth + 2 * labelRight + labeled_bar_width;
            // justify_left is the two-sex center line, halfway between graphLeft and the right
            // edge.
            float justify_left = (float)((rectHeight - graphLeft) / 2 + graphLeft);
            // The maximum is searched over every unit and every stage, so one scale holds for the
            // whole animation.
            double maxx = 0;    // will be max number of pigs in any age interval
            if (m_Demog.IsMonoeciousDemography)
            {
                for (int x = 0; x <= m_Demog.DemoAssumptions.ProjectNUnits; x++)
                {
                    maxx = Math.Max(maxx, PMx.PMxChart.ListMax(m_Demog.TotalProjection[x].Alive));
                }
            }
            else
            {
                for (int x = 0; x <= m_Demog.DemoAssumptions.ProjectNUnits; x++)
                {
                    maxx = Math.Max(maxx, PMx.PMxChart.ListMax(m_Demog.MaleProjection[x].Alive));
                }
                for (int x = 0; x <= m_Demog.DemoAssumptions.ProjectNUnits; x++)
                {
                    maxx = Math.Max(maxx, PMx.PMxChart.ListMax(m_Demog.FemaleProjection[x].Alive));
                }
            }
            // dx is pixels per individual: one-sex bars may use the whole width and two-sex bars
            // half of it. E.g. graphLeft 100, right edge 600 and maxx 50 give 500 / 50 = 10 pixels
            // monoecious and (350 - 100) / 50 = 5 pixels two-sex.
            float dx;
            if (m_Demog.IsMonoeciousDemography)
            {
                dx = (float)((rectHeight - graphLeft) / maxx);
            }
            else
            {
                dx = (float)((justify_left - graphLeft) / maxx);
            }

            //Specify a pen.    
            Pen dimgrayPen = new System.Drawing.Pen(System.Drawing.Color.DimGray);
            dimgrayPen.Width = 2;
            Pen blackPen = new System.Drawing.Pen(System.Drawing.Color.Black);
            blackPen.Width = 1;
            Pen boldblackPen = new System.Drawing.Pen(System.Drawing.Color.Black);
            boldblackPen.Width = 2;
            Pen whitePen = new System.Drawing.Pen(System.Drawing.Color.White);
            Brush lightBlueBrush = new System.Drawing.SolidBrush(System.Drawing.Color.LightBlue);
            Brush blueBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Blue);
            Brush dimgrayBrush = new System.Drawing.SolidBrush(System.Drawing.Color.DimGray);
            Brush blackBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
            Brush whiteBrush = new System.Drawing.SolidBrush(System.Drawing.Color.White);
            Brush othercolorBrush;

            //Specify a pen.    
            Pen clearBorder = new System.Drawing.Pen(System.Drawing.Color.Black);
            clearBorder.Width = 1;
            Pen boldredBorder = new System.Drawing.Pen(System.Drawing.Color.Red);
            boldredBorder.Width = 2;

            //	horizontal axis lines
            g.DrawLine(dimgrayPen, graphLeft, plotHeight, rectHeight, plotHeight);
            // The center divider is drawn only when the sexes are shown separately.
            if (!m_Demog.IsMonoeciousDemography)
            {
                g.DrawLine(dimgrayPen, justify_left, topMargin, justify_left, plotHeight);
            }

            // vertical axis
            float middle = labelLeft + maxWidth + labelRight + labeled_bar_width / 2.0f;
            g.DrawLine(dimgrayPen, middle, topMargin, middle, plotHeight);

            // label the ages
            int x_delta;
            // Uses the same labeling density as the age animation: every stage up to 10, every
            // second stage up to 40, else every fifth.
            if (numStages <= 10)
            {
                x_delta = 1;
            }
            else if (numStages <= 40)
            {
                x_delta = 2;
            }
            else
            {
                x_delta = 5;
            }  
            for (int x = 0; x < numStages; x++)
            {
                // compute the center y value
                float y_value = (float)(plotHeight - (((x + 1) * barHeight) - barHeight / 2.0));

                if (x % x_delta != 0)
                {
                    // just a small tick mark
                    float tick_pos = labelLeft + maxWidth + labelRight + (labeled_bar_width - maleLeft) / 2;
                    g.DrawLine(blackPen, tick_pos, y_value, tick_pos + maleLeft, y_value);
                }
                else
                {
                    // Labeled stages show their description text at labelLeft, vertically centered
                    // on the row.
                    string label = m_Demog.StageStructure.StageDescriptions[x];
                    float textheight = g.MeasureString(label, pFont).Height;
                    float left = labelLeft + maxWidth + labelRight;
                    g.DrawLine(boldblackPen, left, y_value, left + labeled_bar_width, y_value);
                    g.DrawString(label, pFont, blackBrush, labelLeft, (float)(y_value - textheight / 2));
                }
            }

            // horizontal axis
            labelRight = 5; // distance to tick marks
            float tick_length_medium = 6;
            float tick_length_small = 3;
            float horizLine = plotHeight + tick_length_medium / 2 + labelRight;
            StringFormat f = new StringFormat();
            f.Alignment = StringAlignment.Center;

            // The label step on the count axis grows with maxx: 1 up to 5, 2 up to 10, 5 up to 40,
            // 10 up to 80, else 20.
            if (maxx <= 5)
            {
                x_delta = 1;
            }
            else if (maxx <= 10)
            {
                x_delta = 2;
            }
            else if (maxx <= 40)
            {
                x_delta = 5;
            }
            else if (maxx <= 80)
            {
                x_delta = 10;
            }
            else
            {
                x_delta = 20;
            }
            if (m_Demog.IsMonoeciousDemography)
            {
                // Draws one tick per whole individual from 0 up to maxx; e.g. maxx 37.5 gives
                // ticks 0 to 37, labeled at 0, 5 and so on up to 35.
                for (int x = 0; x <= maxx; x++)
                {
                    float xpos = (float)(graphLeft + x * dx);
                    if (x % x_delta == 0)
                    {
                        g.DrawLine(boldblackPen, xpos, plotHeight, xpos, plotHeight + tick_length_medium);
                        string s = x.ToString();
                        g.DrawString(s, pFont, blackBrush, xpos, horizLine, f);
                    }
                    else
                    {
                        g.DrawLine(blackPen, xpos, plotHeight, xpos, plotHeight + tick_length_small);
                    }
                }
            }
            else
            {
                // Ticks mirror outward from the center line, one per individual on each side.
                for (int x = 0; x <= maxx; x++)
                {
                    float xpos = (float)(justify_left - x * dx);
                    float xposRight = (float)(justify_left + x * dx);
                    if (x % x_delta == 0)
                    {
                        g.DrawLine(boldblackPen, xpos, plotHeight, xpos, plotHeight + tick_length_medium);
                        g.DrawLine(boldblackPen, xposRight, plotHeight, xposRight, plotHeight + tick_length_medium);
                        string s = x.ToString();
                        g.DrawString(s, pFont, blackBrush, xpos, horizLine, f);
                        // Zero sits on the center line for both sides, so it is labeled only once.
                        if (x > 0) 
                        { 
                            g.DrawString(s, pFont, blackBrush, xposRight, horizLine, f); 
                        }    
                    }
                    else
                    {
                        g.DrawLine(blackPen, xpos, plotHeight, xpos, plotHeight + tick_length_small);
                        g.DrawLine(blackPen, xposRight, plotHeight, xposRight, plotHeight + tick_length_small);
                    }
                }
            }
            Font pFontSex = new System.Drawing.Font("Tahoma", fontsize);

            // Captions go below the count labels: one centered under the whole plot for monoecious
            // data, otherwise one centered under each half.
            if (m_Demog.IsMonoeciousDemography)
            {
                int count_unknowns = (int)Demography.Tools.SumOf(AS_ShowUnks);
                int N_all_unknowns = As_UnkUnkAge.Count;
                if (N_all_unknowns > 0)
                {
                    count_unknowns += N_all_unknowns;
                }
                string s = this.m_Project.StringLibrary.LookupValueFromKey("Individuals");
                float xpos = graphLeft + (rectHeight - graphLeft) / 2 - (g.MeasureString(s, pFontSex).Width / 2);
                float ypos = SSgraphHeight - g.MeasureString(s, pFontSex).Height;
                g.DrawString(s, pFontSex, dimgrayBrush, xpos, ypos);
            }
            else
            {
                float xpos = graphLeft + (justify_left - graphLeft) / 2 - (g.MeasureString(this.m_Project.StringLibrary.LookupValueFromKey("Males"), pFontSex).Width / 2);
                // Both sex captions use the height measured for the male caption, so they sit on
                // one line.
                float ypos = SSgraphHeight - g.MeasureString(this.m_Project.StringLibrary.LookupValueFromKey("Males"), pFontSex).Height;
                g.DrawString(this.m_Project.StringLibrary.LookupValueFromKey("Males"), pFontSex, dimgrayBrush, xpos, ypos);
                xpos = justify_left + (rectHeight - justify_left) / 2 - (g.MeasureString(this.m_Project.StringLibrary.LookupValueFromKey("Females"), pFontSex).Width / 2);
                g.DrawString(this.m_Project.StringLibrary.LookupValueFromKey("Females"), pFontSex, dimgrayBrush, xpos, ypos);
            }
            // One frame is drawn per unit from 0 through ProjectNUnits; the fixed dx keeps bar
            // lengths comparable between frames.
            for (int unit = 0; unit <= m_Demog.DemoAssumptions.ProjectNUnits; unit++)
            {
                // allows automatic display of each individual year in the animation
                Thread.Sleep((int)(delay * 100));
                // Erases only the bars above the baseline; the stage labels to the left and the
                // count ticks below survive.
                g.FillRectangle(whiteBrush, graphLeft, topMargin, rectHeight, (plotHeight - topMargin));
                // Draw the axis
                //Draw horizontal axis line
                g.DrawLine(dimgrayPen, graphLeft, plotHeight, rectHeight, plotHeight); 
                if (!m_Demog.IsMonoeciousDemography)
                {
                    g.DrawLine(dimgrayPen, justify_left, topMargin, justify_left, plotHeight);
                }

                // draw the bars for this x factor
                for (int x = 0; x < numStages; x++)
                {
                    // this is the interval
                    int class_label = numStages - x - 1;
                    // height of the rectanble
                    float ht = (float)(topMargin + (x * barHeight));
                    // breed_wd is the bar thickness of one full row, so bars in adjacent rows
                    // touch.
                    float breed_wd = (float)barHeight;

                    if(m_Demog.IsMonoeciousDemography)
                    {
                        // Bars and breeding status are both indexed by class_label, the reversed
                        // index, so each bar sits beside its own stage label.
                        if (m_Demog.TotalProjection[unit].Alive[class_label] > 0.0)
                        {
                            float left = (float)(graphLeft);
                            // The monoecious length is shortened by one pixel, as in the two-sex
                            // bars.
                            float length = (float)((dx * m_Demog.TotalProjection[unit].Alive[class_label]) - 1);

                            // Age-based stages count as non-breeding when MxPerProjectionInterval
                            // is below 1e-10, and generic stages when StageIsReproductive returns
                            // false; when neither stage flag is set, the bar is blue.
                            if ((m_Demog.IsAgeBasedStages && (Demog.MonoeciousAgeBasedStages.AgeBasedStages[class_label].MxPerProjectionInterval < 0.0000000001)) ||
                                (m_Demog.IsGenericStages && (Demog.MonoeciousGenericStages.StageIsReproductive(class_label) == false)))
                            {
                                othercolorBrush = lightBlueBrush; // nonbreeding
                            }
                            else
                            {
                                othercolorBrush = blueBrush; // breeding
                            }
                            g.FillRectangle(othercolorBrush, left, ht, length, breed_wd);
                            g.DrawRectangle(clearBorder, left, ht, length, breed_wd);
                        }
                    }
                    else
                    {
                        if (m_Demog.FemaleProjection[unit].Alive[class_label] > 0.0)
                        {
                            // to the right of middle
                            float left = (float)(justify_left + 1);
                            float length = (float)((dx * m_Demog.FemaleProjection[unit].Alive[class_label]) - 1);

                            // The breeding test uses the female stage tables here; male bars below
                            // use the male tables.
                            if ((m_Demog.IsAgeBasedStages && (Demog.FemaleAgeBasedStages.AgeBasedStages[class_label].MxPerProjectionInterval < 0.0000000001)) ||
                                (m_Demog.IsGenericStages && (Demog.FemaleGenericStages.StageIsReproductive(class_label) == false)))
                            {
                                othercolorBrush = lightBlueBrush; // nonbreeding
                            }
                            else
                            {
                                othercolorBrush = blueBrush; // breeding
                            }

                            // draw the female bar
                            g.FillRectangle(othercolorBrush, left, ht, length, breed_wd);
                            g.DrawRectangle(clearBorder, left, ht, length, breed_wd);
                        }
                        if (m_Demog.MaleProjection[unit].Alive[class_label] > 0.0)
                        {
                            // to the left of middle
                            float left = (float)(justify_left - (dx * m_Demog.MaleProjection[unit].Alive[class_label]) - 1);
                            float length = (float)((dx * m_Demog.MaleProjection[unit].Alive[class_label]) - 1);

                            if ((m_Demog.IsAgeBasedStages && (Demog.MaleAgeBasedStages.AgeBasedStages[class_label].MxPerProjectionInterval < 0.0000000001)) ||
                                (m_Demog.IsGenericStages && (Demog.MaleGenericStages.StageIsReproductive(class_label) == false)))
                            {
                                othercolorBrush = lightBlueBrush; // nonbreeding
                            }
                            else
                            {
                                othercolorBrush = blueBrush; // breeding
                            }
                            
                            // fill in the male rectangle
                            g.FillRectangle(othercolorBrush, left, ht, length, breed_wd);
                            g.DrawRectangle(clearBorder, left, ht, length, breed_wd);
                        }
                    }
                }
            }
            // Ends as the age animation does: releases the Graphics and enables reset and export.
            g.Dispose();
            this.btnResetAnimate.Enabled = true;
            this.btnAgeDistExport.Enabled = true;
        }
        #endregion // AgeStructureDistribution

        #region AGTable
        // ******************   AGTable   ***************
        // finding and displaying unknown ID ages
        private void fgAgeDist_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Editing serves only to reach the cell button, so it is allowed only while IDs are
            // shown and the cell holds text.
            if (!this.rbAgeDistShowIDs.Checked || this.fgAgeDist[e.Row, e.Col] == null ||
                this.fgAgeDist[e.Row, e.Col].ToString() == "")
            {
                e.Cancel = true;
                return;
            }
            // The male, female and unknown columns are refused.
            if (e.Col == m_maleCol || e.Col == m_femaleCol || e.Col == m_UnkCol)
            {
                e.Cancel = true;
                return;
            }
            // Row 0 and the row just before the last are also refused.
            if (e.Row == 0 || e.Row == this.fgAgeDist.Rows.Count - 2)
            {
                e.Cancel = true;
                return;
            }
            // A ComboList of "..." makes the C1FlexGrid editor show an ellipsis button, and
            // clicking it raises CellButtonClick below.
            this.fgAgeDist.ComboList = "...";
        }
        private void fgAgeDist_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // The cell text is taken as an individual's ID and looked up in the project
            // population.
            PMxCoreData.Individual nextIndiv = m_Project.GenPopulation.GetIndividual((string)this.fgAgeDist[e.Row, e.Col]);

            // Builds one line per field, with every line after the first indented by a tab and its
            // labels looked up in the string library.
            string Br = "\r\n";
            string Tab = "\t";
            string sMessage = "";
            sMessage += m_Project.StringLibrary.LookupValueFromKey("Individual") + ": " + nextIndiv.ID +
                ": " + nextIndiv.Sex.ToString() + Br;
            sMessage += Tab + m_Project.StringLibrary.LookupValueFromKey("Location") + ": " + nextIndiv.Location + Br;
            sMessage += Tab + m_Project.StringLibrary.LookupValueFromKey("Local ID") + ": " +
                nextIndiv._GetLocalID() + Br;
            sMessage += Tab + m_Project.StringLibrary.LookupValueFromKey("House Name") + ": " +
                nextIndiv._GetHouseName() + Br;
            sMessage += Tab + m_Project.StringLibrary.LookupValueFromKey("OtherID") + ": " + nextIndiv.OtherID + Br;
            sMessage += Tab + m_Project.StringLibrary.LookupValueFromKey("BirthDate") + ": " +
                nextIndiv._GetBirthDate() + Br;
            sMessage += Tab + m_Project.StringLibrary.LookupValueFromKey("Inbreeding Coeff") + ": " +
                nextIndiv._GetF() + Br;
            // The details are shown in a PMxWarning dialog with a blank title.
            PMxCoreData.PMxWarning dlg = new PMxCoreData.PMxWarning();
            dlg.Title = "";
            dlg.Message = sMessage;
            dlg.DisplayMessage();
        }
        #endregion // AGTable

        #region AgeStructureDistribution
        private void lblAgeDistTitle_Click(object sender, System.EventArgs e)
        {
            // In string-editing mode the label itself is edited first, and the title prompt still
            // follows.
            if (this.m_Project.edittingPMxStrings && sender != null)
            {
                this.m_Project.editPMxLbl(this.Name, (Label)sender);
            }

            string dialogTitle;
            // Stage-based demographies get the stage wording for the dialog title; all others get
            // the age wording.
            if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
            {
                dialogTitle = this.m_Project.StringLibrary.LookupValueFromKey("Title for Stage Distribution Graph");
            }
            else
            {
                dialogTitle = this.m_Project.StringLibrary.LookupValueFromKey("Title for Age Distribution Graph");
            }
            // The prompt is prefilled with the current title, so the user can amend it.
            frmGetText fGet = new frmGetText(dialogTitle, this.m_Project.StringLibrary.LookupValueFromKey("Enter Title") + ":", this.ageDistTitle);
            if (fGet.ShowDialog(this) == DialogResult.OK)
            {
                ageDistTitle = fGet.TextFromUser;
                // An empty entry clears userSetAgeDistTitle; any other text marks the title as
                // user-set.
                if (this.ageDistTitle == "")
                {
                    this.userSetAgeDistTitle = false;
                }
                else
                {
                    this.userSetAgeDistTitle = true;
                }
                fGet.Dispose();
            }
            // Redraws whether or not the dialog was accepted.
            DrawAgeDist();
        }
        /// <summary>
        /// Writes a PNG legend of colored swatches and captions to filename. Captions are first
        /// measured on a throwaway bitmap to size the image. Swatches are 25 pixels square at x =
        /// 25, with captions at x = 75 and rows 50 pixels apart. Monoecious demographies get two
        /// rows and all others get four.
        /// </summary>
        private void drawLegend(string filename)
        {
            int minMGap = 25;
            Font fntLegend = new System.Drawing.Font("Tahoma", 9);

            Pen Pen_black = new System.Drawing.Pen(System.Drawing.Color.Black);
            Pen_black.Width = 1;
            Brush femaleBreedingBrush = new System.Drawing.SolidBrush(System.Drawing.Color.LightBlue);
            Brush femaleNonbreedingBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Yellow);
            Brush maleBreedingBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Blue);
            Brush maleNonbreedingBrush = new System.Drawing.SolidBrush(System.Drawing.Color.LightGreen);
            Brush Brush_text = new System.Drawing.SolidBrush(System.Drawing.Color.Black);

            // Stage-based monoecious data get two captions; every other case gets four, and the
            // last two of those add a Sex=??? suffix.
            List<string> legendStrings = new List<string>();
            if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
            {
                legendStrings.Add(m_Project.StringLibrary.LookupValueFromKey("Breeding Stage"));
                legendStrings.Add(m_Project.StringLibrary.LookupValueFromKey("Non-breeding Stage"));
                if (!m_Demog.IsMonoeciousDemography)
                {
                    legendStrings.Add(m_Project.StringLibrary.LookupValueFromKey("Breeding Stage") + " " +
                        m_Project.StringLibrary.LookupValueFromKey("Sex") + "=???");
                    legendStrings.Add(m_Project.StringLibrary.LookupValueFromKey("Non-breeding Stage") + " " +
                        m_Project.StringLibrary.LookupValueFromKey("Sex") + "=???");
                }
            }
            else
            {
                legendStrings.Add(m_Project.StringLibrary.LookupValueFromKey("Breeding Age"));
                legendStrings.Add(m_Project.StringLibrary.LookupValueFromKey("Non-breeding Age"));
                legendStrings.Add(m_Project.StringLibrary.LookupValueFromKey("Breeding Age") + " " +
                    m_Project.StringLibrary.LookupValueFromKey("Sex") + "=???");
                legendStrings.Add(m_Project.StringLibrary.LookupValueFromKey("Non-breeding Age") + " " +
                    m_Project.StringLibrary.LookupValueFromKey("Sex") + "=???");
            }
            // The 1000 by 1000 scratch bitmap exists only to supply a Graphics for measuring text.
            Bitmap fnt = new Bitmap(1000, 1000);
            Graphics gfx = System.Drawing.Graphics.FromImage(fnt);
            
            int maxWidthString = 0;
            for (int i = 0; i < legendStrings.Count; i++)
            {
                maxWidthString = Math.Max(maxWidthString, (int)gfx.MeasureString(legendStrings[i], fntLegend).Width);
            }
            fnt.Dispose();
            gfx.Dispose();

            // The swatch margin, swatch, gap and trailing margin add 4 * 25 = 100 pixels to the
            // widest caption; nine 25-pixel bands give 225 pixels of height for four swatches and
            // the gaps around them.
            int widthX = 4 * minMGap + maxWidthString;
            int heightX = 9 * minMGap;
            Bitmap bm = new Bitmap(widthX, heightX);
            Graphics g;
            g = System.Drawing.Graphics.FromImage(bm);
            g.FillRectangle(new SolidBrush(System.Drawing.Color.White), 0, 0, widthX, heightX);


            int stringHeight = (int)g.MeasureString(legendStrings[0], fntLegend).Height;
            // Centers the first caption on its swatch; e.g. a 15-pixel line height gives 25 + (25
            // - 15) / 2 = 30.
            int upperY0Text = minMGap + (minMGap - stringHeight) / 2;

            Rectangle male_breeding;
            Rectangle female_breeding;
            Rectangle male_nonbreeding;
            Rectangle female_nonbreeding;

            // Swatches start at y = 25, 75, 125 and 175, with one empty band between each pair.
            male_breeding = new Rectangle(minMGap, minMGap, minMGap, minMGap);
            female_breeding = new Rectangle(minMGap, minMGap * 3, minMGap, minMGap);
            male_nonbreeding = new Rectangle(minMGap, minMGap * 5, minMGap, minMGap);
            female_nonbreeding = new Rectangle(minMGap, minMGap * 7, minMGap, minMGap);

            g.DrawRectangle(Pen_black, male_breeding);
            g.FillRectangle(maleBreedingBrush, male_breeding);
            // Each caption is placed 2 * 25 pixels below the previous one, matching the swatch
            // spacing.
            g.DrawString(legendStrings[0], fntLegend, Brush_text, minMGap * 3, upperY0Text);

            g.DrawRectangle(Pen_black, female_breeding);
            g.FillRectangle(femaleBreedingBrush, female_breeding);
            g.DrawString(legendStrings[1], fntLegend, Brush_text, minMGap * 3,  upperY0Text + minMGap * 2);

            // The last two rows appear only when the sexes are kept apart, so a monoecious legend
            // shows two swatches.
            if (!m_Demog.IsMonoeciousDemography)
            {
                g.DrawRectangle(Pen_black, male_nonbreeding);
                g.FillRectangle(maleNonbreedingBrush, male_nonbreeding);
                g.DrawString(legendStrings[2], fntLegend, Brush_text, minMGap * 3, upperY0Text + minMGap * 4);

                g.DrawRectangle(Pen_black, female_nonbreeding);
                g.FillRectangle(femaleNonbreedingBrush, female_nonbreeding);
                g.DrawString(legendStrings[3], fntLegend, Brush_text, minMGap * 3, upperY0Text + minMGap * 6);
            }
            g.Dispose();

            // The image is written in PNG format whatever extension the file name has.
            bm.Save(filename, ImageFormat.Png);
            bm.Dispose();
        }
        private void cbAgeDistShowStable_CheckedChanged(object sender, System.EventArgs e)
        {
            // Ignores the change while strings are being edited; otherwise redraws the age
            // distribution.
            if (this.m_Project.edittingPMxStrings)
            {
                return;
            }
            DrawAgeDist();
        }
        private void boxOtherBreed_DoubleClick(object sender, System.EventArgs e)
        {
            // Double-clicking the legend box offers to save the legend as a PNG, with a dialog
            // title that uses the stage or age wording to match the graph.
            SaveFileDialog fileLegend = new SaveFileDialog();
            if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
            {
                fileLegend.Title = m_Project.StringLibrary.LookupValueFromKey("Saving") + " " + 
                    m_Project.StringLibrary.LookupValueFromKey("Stage Distribution") + " " +
                    m_Project.StringLibrary.LookupValueFromKey("Legend");
            }
            else
            {
                fileLegend.Title = m_Project.StringLibrary.LookupValueFromKey("Saving") + " " +
                    m_Project.StringLibrary.LookupValueFromKey("Age Distribution") + " " +
                    m_Project.StringLibrary.LookupValueFromKey("Legend");
            }
            fileLegend.Filter = "PNG " + m_Project.StringLibrary.LookupValueFromKey("Files") + " (*.png)|*.png";
            if (fileLegend.ShowDialog() == DialogResult.OK)
            {
                // Nothing is written if the dialog is cancelled.
                drawLegend(fileLegend.FileName);
            }
        }

        #endregion AgeStructureDistribution

        #region TotalProjections
        // ************************ Total Projections ******************************
        private string countNonCulls(List<PMxCoreData.Individual> iList)
        {
            // Counts the individuals whose Culled flag is false and returns the count as
            // whole-number text, so an empty list gives "0".
            int count = 0;
            foreach (PMxCoreData.Individual i in iList)
            {
                if (!i.Culled) count += 1;
            }
            return count.ToString("0");
        }
        private void SetTabProjections()
        {
            // Does nothing while projectTab is negative.
            if (projectTab < 0) return;
            if (m_Demog.IsMonoeciousDemography)
            {
                // Monoecious data have no sex split, so the list is reduced to a single Total
                // entry.
                this.cboProjections.Items.Clear();
                this.cboProjections.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Total"));
            }
            else
            {
                // For two sexes the first three entries are replaced in place, so the combo box
                // must already hold at least three items.
                this.cboProjections.Items[0] = m_Project.StringLibrary.LookupValueFromKey("Total");
                this.cboProjections.Items[1] = m_Project.StringLibrary.LookupValueFromKey("Males");
                this.cboProjections.Items[2] = m_Project.StringLibrary.LookupValueFromKey("Females");
            }
            // Index 0 is Total in both cases.
            this.cboProjections.SelectedIndex = 0;
            // Copies the no-births assumption into its check box before the grid and chart are
            // refreshed.
            if (m_Demog.DemoAssumptions.IsProjectWithNoBirths)
            {
                this.cbTotalProjectWithNoBirths.Checked = true;
            }
            else
            {
                this.cbTotalProjectWithNoBirths.Checked = false;
            }
            UpdateProjectionsTab();
        }
        private void UpdateProjectionsTab()
        {
            // Selected index 1 shows males, index 2 females, and any other index, including 0 and
            // -1, the total. Each branch fills fgTotalProject from the stage or the age
            // projection. It then charts either the stochastic mean with its confidence limits or
            // the deterministic projection beside its stable-structure projection.
            List<double> totalsByYear = new List<double>();
            if (this.cboProjections.SelectedIndex == 1)
            {
                if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
                {
                    // Stage-based data come from StageStructure; age-based data come from the
                    // demography's own projection lists.
                    WriteProjectionsToGrid(this.fgTotalProject, m_Demog.StageStructure.MaleProjection);
                    // totalsByYear is passed only to the stochastic chart and is not used on the
                    // deterministic path.
                    totalsByYear = m_Demog.StageStructure.GetProjectionTotals(SexCode.Male, false);
                }
                else
                {
                    WriteProjectionsToGrid(this.fgTotalProject, m_Demog.MaleProjection);
                    totalsByYear = m_Demog.AgeStructure.GetProjectionTotals(SexCode.Male);
                }
                // After a stochastic run the chart receives the upper limit, mean and lower limit
                // for males, in that order.
                if (m_Demog.HasStochasticRun)
                {
                    plotMeanCIStochasticProjections(chartTotalProject,
                        m_Demog.ProjectionsSummary.UpperCINMales,
                        m_Demog.ProjectionsSummary.MeanNMales,
                        m_Demog.ProjectionsSummary.LowerCINMales, totalsByYear);
                }
                else
                {
                    // The deterministic chart pairs the male projection with its stable
                    // counterpart under a male title.
                    if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
                    {
                        plotProjections(chartTotalProject, m_Demog.StageStructure.MaleProjection,
                                m_Demog.StageStructure.MaleProjectionStable, m_Project.StringLibrary.LookupValueFromKey(
                                "Male Deterministic Projections"));
                    }
                    else
                    {
                        plotProjections(chartTotalProject, m_Demog.MaleProjection,
                                m_Demog.MaleProjectionStable, m_Project.StringLibrary.LookupValueFromKey(
                                "Male Deterministic Projections"));
                    }
                }
            }
            else if (this.cboProjections.SelectedIndex == 2)
            {
                if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
                {
                    WriteProjectionsToGrid(this.fgTotalProject, m_Demog.StageStructure.FemaleProjection);
                    totalsByYear = m_Demog.StageStructure.GetProjectionTotals(SexCode.Female, false);
                }
                else
                {
                    WriteProjectionsToGrid(this.fgTotalProject, m_Demog.FemaleProjection);
                    totalsByYear = m_Demog.AgeStructure.GetProjectionTotals(SexCode.Female);
                }
                // The female branch repeats the male logic with the female summary series and
                // tables.
                if (m_Demog.HasStochasticRun)
                {
                    plotMeanCIStochasticProjections(this.chartTotalProject,
                        m_Demog.ProjectionsSummary.UpperCINFemales,
                        m_Demog.ProjectionsSummary.MeanNFemales,
                        m_Demog.ProjectionsSummary.LowerCINFemales, totalsByYear);
                }
                else
                {
                    if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
                    {
                        plotProjections(this.chartTotalProject, m_Demog.StageStructure.FemaleProjection,
                                m_Demog.StageStructure.FemaleProjectionStable, m_Project.StringLibrary.LookupValueFromKey(
                                "Female Deterministic Projections"));
                    }
                    else
                    {
                        plotProjections(this.chartTotalProject, m_Demog.FemaleProjection,
                                m_Demog.FemaleProjectionStable, m_Project.StringLibrary.LookupValueFromKey(
                                "Female Deterministic Projections"));
                    }
                }
            }
            else
            {
                if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
                {
                    WriteProjectionsToGrid(this.fgTotalProject, m_Demog.StageStructure.TotalProjection);
                    totalsByYear = m_Demog.StageStructure.GetProjectionTotals(SexCode.Unknown, false);
                }
                else
                {
                    WriteProjectionsToGrid(this.fgTotalProject, m_Demog.TotalProjection);
                    totalsByYear = m_Demog.AgeStructure.GetProjectionTotals(SexCode.Unknown);
                }
                // Stochastic totals use the Total series of the projections summary.
                if (m_Demog.HasStochasticRun)
                {
                    plotMeanCIStochasticProjections(this.chartTotalProject,
                        m_Demog.ProjectionsSummary.UpperCINTotal,
                        m_Demog.ProjectionsSummary.MeanNTotal,
                        m_Demog.ProjectionsSummary.LowerCINTotal, totalsByYear);
                }
                else
                {
                    if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
                    {
                        plotProjections(this.chartTotalProject, m_Demog.StageStructure.TotalProjection,
                                m_Demog.StageStructure.TotalProjectionStable, m_Project.StringLibrary.LookupValueFromKey(
                                "Total Deterministic Projections"));
                    }
                    else
                    {
                        plotProjections(this.chartTotalProject, m_Demog.TotalProjection,
                                m_Demog.TotalProjectionStable, m_Project.StringLibrary.LookupValueFromKey(
                                "Total Deterministic Projections"));
                    }
                }
            }
        }
        #endregion TotalProjections
    }

}
