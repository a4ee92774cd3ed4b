/*
 * Builds a fixed dialog in code for one Quality's Criteria, with one row per band: a colour list,
 * a points box and, for every band but the last, a break box. The band controls sit in parallel
 * lists indexed by band, and the OK handler reads them back in that same order. OK and Default
 * both end the same way: they put back Modifier and Show, call GetRating on the indicator, then
 * call UpdateScores and UpdateCriteriaList on the collection, set UpdateData and close with OK.
 * Cancel closes without touching the criteria.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Demography;
using Overview;
using PMxCoreData;

namespace PMx
{
    /// <summary>
    /// Edits the criteria of one overview indicator: for each band its colour and points, the
    /// breaks between the bands, and whether low or high values fall in the first band. Breaks
    /// are shown and entered as compared, times the criteria's modifier (a multiple of the
    /// generation length T for the indicators measured in T). OK puts the edited criteria on the
    /// indicator and rates it again; Default puts back the default criteria. UpdateData tells the
    /// caller whether the indicator changed.
    /// </summary>
    public class frmDataQualityEdit : Form
    {
        /// <summary>
        /// All three are set in the constructor before InitializeComponent, which reads them to
        /// build the rows.
        /// </summary>
        private DemographyType m_Demog;
        private QualityCollection m_Overview;
        private Quality m_Quality;
        private ComboBox cboDirection;
        /// <summary>
        /// Parallel lists indexed by band; txtBreaks holds one entry fewer, since the last band has
        /// no break.
        /// </summary>
        private List<ComboBox> cboColors = new List<ComboBox>();
        private List<TextBox> txtPoints = new List<TextBox>();
        private List<TextBox> txtBreaks = new List<TextBox>();
        private Button btnOK;
        private Button btnDefault;
        private Button btnCancel;

        /// <summary>
        /// A colour list's index maps to a rating through this array. A rating not in it falls back
        /// to the band's position, capped at the last entry.
        /// </summary>
        private static readonly Rate.RatingType[] bandColors =
            { Rate.RatingType.Green, Rate.RatingType.Yellow, Rate.RatingType.Orange, Rate.RatingType.Red };

        public frmDataQualityEdit(DemographyType demog, QualityCollection overview, Quality quality)
        {
            m_Demog = demog;
            m_Overview = overview;
            m_Quality = quality;
            // Must come after the fields are set, because it reads m_Quality.Criteria and m_Demog.
            InitializeComponent();
        }

        public bool UpdateData { get; private set; }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Criteria old = m_Quality.Criteria;
            int nBins = old.NBins;
            // Index 0 is the "Value ≤ break" item, which InitializeComponent adds first.
            bool isLessThan = cboDirection.SelectedIndex == 0;
            double[] breaks = new double[nBins - 1];
            for (int i = 0; i < nBins - 1; i++)
            {
                double shown;
                if (!double.TryParse(txtBreaks[i].Text, NumberStyles.Float, CultureInfo.CurrentCulture, out shown))
                {
                    new PMxWarning("Criteria", "Please enter a number for each break.").DisplayMessage();
                    return;
                }
                // Divides the entry back out of the shown scale: with a modifier of 12, an entry
                // of 24 is stored as 2.
                breaks[i] = shown / old.Modifier;
                // The bands are tested from the first break on, so the breaks must rise for
                // "less than" and fall for "greater than".
                if (i > 0 && (isLessThan ? breaks[i] <= breaks[i - 1] : breaks[i] >= breaks[i - 1]))
                {
                    new PMxWarning("Criteria", isLessThan ? "The breaks must increase from band to band." : "The breaks must decrease from band to band.").DisplayMessage();
                    return;
                }
            }
            Rate[] rates = new Rate[nBins];
            for (int i = 0; i < nBins; i++)
            {
                int points;
                if (!int.TryParse(txtPoints[i].Text, out points))
                {
                    new PMxWarning("Criteria", "Please enter a whole number of points for each band.").DisplayMessage();
                    return;
                }
                // Each colour list is a DropDownList given a selection when built, so
                // SelectedIndex indexes bandColors directly.
                rates[i] = new Rate(bandColors[cboColors[i].SelectedIndex], points);
            }

            // New arrays, because Criteria.Copy shares its arrays with the criteria copied.
            Criteria edited = old.Copy();
            edited.IsLessThan = isLessThan;
            edited.Breaks = breaks;
            edited.Rates = rates;
            if (old.TextPlus != null)
            {
                edited.TextPlus = (string[])old.TextPlus.Clone();
                // Breaks measured in T are labelled with their multiple of T, which a new break
                // changes.
                for (int i = 0; i < breaks.Length && i < edited.TextPlus.Length; i++)
                    if (old.Modifier != 1.0 && breaks[i] != old.Breaks[i])
                        edited.TextPlus[i] = "(" + breaks[i].ToString("0.##") + " T)";
            }
            double modifier = old.Modifier;
            bool show = old.Show;
            // The steps below work on m_Quality.Criteria as the collection leaves it, not on the
            // local edited.
            m_Overview.UpdateQualitiesFromCriteria(edited);
            // Criteria.Copy keeps neither the modifier nor the shown flag, so both are put back
            // and the indicator rated again with them.
            m_Quality.Criteria.Modifier = modifier;
            m_Quality.Criteria.Show = show;
            m_Quality.GetRating();
            m_Overview.UpdateScores();
            m_Overview.UpdateCriteriaList(m_Overview.Qualities);
            // Stays false after Cancel, so the caller refreshes only after OK or Default.
            UpdateData = true;
            DialogResult = DialogResult.OK;
        }

        private void btnDefault_Click(object sender, EventArgs e)
        {
            // Saved before the reset and set again after it, so the default criteria keep this
            // indicator's modifier and shown flag.
            double modifier = m_Quality.Criteria.Modifier;
            bool show = m_Quality.Criteria.Show;
            m_Overview.ResetCriteriaToItsDefault(m_Quality.Criteria);
            m_Quality.Criteria.Modifier = modifier;
            m_Quality.Criteria.Show = show;
            m_Quality.GetRating();
            m_Overview.UpdateScores();
            m_Overview.UpdateCriteriaList(m_Overview.Qualities);
            UpdateData = true;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Every control is built from the current criteria, and the form's height grows by 28 for
        /// each band.
        /// </summary>
        private void InitializeComponent()
        {
            Criteria c = m_Quality.Criteria;
            string fmt = Quality.getStringFormat(c.NDecForBreaks);
            SuspendLayout();

            Label lblName = new Label();
            lblName.Text = m_Quality.Name + ": " + m_Quality.ValueToString;
            lblName.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            lblName.SetBounds(12, 12, 420, 20);
            Controls.Add(lblName);

            int y = 36;
            if (c.Modifier != 1.0)
            {
                Label lblUnit = new Label();
                lblUnit.Text = PMxWarning.StringLibrary.LookupValueFromKey("Breaks are multiples of T") + " (T = " + c.Modifier.ToString("0.00") + " " +
                    PMxWarning.StringLibrary.LookupValueFromKey(m_Demog.DemoAssumptions.UDACUnit.ToString()) + ")";
                lblUnit.SetBounds(12, y, 420, 20);
                Controls.Add(lblUnit);
                y += 24;
            }

            cboDirection = new ComboBox();
            cboDirection.DropDownStyle = ComboBoxStyle.DropDownList;
            cboDirection.Items.Add(PMxWarning.StringLibrary.LookupValueFromKey("Value ≤ break: first band"));
            cboDirection.Items.Add(PMxWarning.StringLibrary.LookupValueFromKey("Value ≥ break: first band"));
            cboDirection.SelectedIndex = c.IsLessThan ? 0 : 1;
            cboDirection.SetBounds(12, y, 300, 22);
            Controls.Add(cboDirection);
            y += 32;

            string[] heads = { "Rating", "Points", "Break", "" };
            int[] xs = { 12, 130, 200, 290 };
            for (int k = 0; k < heads.Length; k++)
            {
                Label head = new Label();
                head.Text = heads[k] == "" ? "" : PMxWarning.StringLibrary.LookupValueFromKey(heads[k]);
                head.SetBounds(xs[k], y, 100, 18);
                Controls.Add(head);
            }
            y += 20;

            for (int i = 0; i < c.NBins; i++)
            {
                ComboBox color = new ComboBox();
                color.DropDownStyle = ComboBoxStyle.DropDownList;
                foreach (Rate.RatingType rt in bandColors)
                    color.Items.Add(Rate.GetColorTxt(rt));
                int at = Array.IndexOf(bandColors, c.Rates[i].Rating);
                color.SelectedIndex = at >= 0 ? at : Math.Min(i, bandColors.Length - 1);
                color.SetBounds(xs[0], y, 110, 22);
                cboColors.Add(color);
                Controls.Add(color);

                TextBox points = new TextBox();
                points.Text = c.Rates[i].Points.ToString();
                points.SetBounds(xs[1], y, 60, 22);
                txtPoints.Add(points);
                Controls.Add(points);

                // A band's break separates it from the next one, so the last band has none.
                if (i < c.NBins - 1)
                {
                    TextBox brk = new TextBox();
                    brk.Text = (c.Breaks[i] * c.Modifier).ToString(fmt);
                    brk.SetBounds(xs[2], y, 80, 22);
                    txtBreaks.Add(brk);
                    Controls.Add(brk);
                    if (c.TextPlus != null && i < c.TextPlus.Length)
                    {
                        Label plus = new Label();
                        plus.Text = c.TextPlus[i];
                        plus.SetBounds(xs[3], y + 3, 140, 20);
                        Controls.Add(plus);
                    }
                }
                y += 28;
            }

            y += 8;
            btnOK = new Button();
            btnOK.Text = PMxWarning.StringLibrary.LookupValueFromKey("OK");
            btnOK.SetBounds(12, y, 75, 26);
            btnOK.Click += btnOK_Click;
            btnDefault = new Button();
            btnDefault.Text = PMxWarning.StringLibrary.LookupValueFromKey("Default");
            btnDefault.SetBounds(93, y, 75, 26);
            btnDefault.Click += btnDefault_Click;
            btnCancel = new Button();
            btnCancel.Text = PMxWarning.StringLibrary.LookupValueFromKey("Cancel");
            btnCancel.SetBounds(174, y, 75, 26);
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { btnOK, btnDefault, btnCancel });

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(444, y + 38);
            Font = new Font("Tahoma", 8.25F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            Name = "frmDataQualityEdit";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = PMxWarning.StringLibrary.LookupValueFromKey("Edit Criteria");
            ResumeLayout(false);
        }
    }
}
