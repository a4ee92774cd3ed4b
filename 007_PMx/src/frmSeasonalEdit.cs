using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Demography;
using PMxCoreData;

namespace PMx
{
    /// <summary>
    /// Edits a copy of a seasonality filter: which events are counted, the sex, the group the
    /// animals are filtered on and the groups chosen, the title and the date options. After OK
    /// the edited copy is in Filter; the filter passed in is never changed.
    /// </summary>
    public class frmSeasonalEdit : Form
    {
        private DemographyType m_Demog;
        private SeasonalityFilter m_Filter;

        private RadioButton rbBirths;
        private RadioButton rbDeaths;
        private ComboBox cboSex;
        private ComboBox cboFilterOn;
        private CheckedListBox lstSelected;
        private TextBox txtTitle;
        private CheckBox cbExactDatesOnly;
        private CheckBox cbExcludeNeonatalDeaths;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// The group kinds offered. Locations is left out because Seasonality does not filter on
        /// it, so choosing it would admit no animal.
        /// </summary>
        private static readonly SeasonalityFilter.FilterType[] filterTypes = {
            SeasonalityFilter.FilterType.None, SeasonalityFilter.FilterType.Associations,
            SeasonalityFilter.FilterType.Regions, SeasonalityFilter.FilterType.Countries };

        public frmSeasonalEdit(DemographyType demog, SeasonalityFilter filter)
        {
            m_Demog = demog;
            m_Filter = filter.Copy();
            PMxStrings s = PMxWarning.StringLibrary;

            Text = s.LookupValueFromKey("Seasonality");
            DialogLayout.Frame(this, true);
            ClientSize = new Size(400, 470);

            GroupBox gbEvents = new GroupBox { Text = s.LookupValueFromKey("Events Shown"), Location = new Point(12, 8), Size = new Size(376, 48) };
            rbBirths = new RadioButton { Text = s.LookupValueFromKey("Births"), Location = new Point(12, 20), AutoSize = true,
                Checked = m_Filter.Event == SeasonalityFilter.Events.Births };
            rbDeaths = new RadioButton { Text = s.LookupValueFromKey("Deaths"), Location = new Point(160, 20), AutoSize = true,
                Checked = m_Filter.Event == SeasonalityFilter.Events.Deaths };
            gbEvents.Controls.AddRange(new Control[] { rbBirths, rbDeaths });

            Controls.Add(new Label { Text = s.LookupValueFromKey("Sex"), Location = new Point(12, 71), AutoSize = true });
            cboSex = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(120, 68), Size = new Size(268, 21) };
            foreach (string sex in Enum.GetNames(typeof(SeasonalityFilter.SexFilter)))
                cboSex.Items.Add(s.LookupValueFromKey(sex));
            cboSex.SelectedIndex = (int)m_Filter.Sex;

            Controls.Add(new Label { Text = s.LookupValueFromKey("Filtered On"), Location = new Point(12, 101), AutoSize = true });
            cboFilterOn = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(120, 98), Size = new Size(268, 21) };
            foreach (SeasonalityFilter.FilterType ft in filterTypes)
                cboFilterOn.Items.Add(s.LookupValueFromKey(ft.ToString()));
            lstSelected = new CheckedListBox { CheckOnClick = true, Location = new Point(12, 128), Size = new Size(376, 180) };
            int filterIndex = Array.IndexOf(filterTypes, m_Filter.FilteredOn);
            cboFilterOn.SelectedIndex = filterIndex >= 0 ? filterIndex : 0;
            fillGroups();
            cboFilterOn.SelectedIndexChanged += delegate (object sender, EventArgs e) { fillGroups(); };

            Controls.Add(new Label { Text = s.LookupValueFromKey("Title"), Location = new Point(12, 323), AutoSize = true });
            txtTitle = new TextBox { Text = m_Filter.Title, Location = new Point(120, 320), Size = new Size(268, 21) };
            cbExactDatesOnly = new CheckBox { Text = s.LookupValueFromKey("Use exact dates only"), Checked = m_Filter.UseExactDatesOnly,
                Location = new Point(12, 352), AutoSize = true };
            cbExcludeNeonatalDeaths = new CheckBox { Text = s.LookupValueFromKey("Exclude neonatal deaths"), Checked = m_Filter.ExcludeNeonatalDeaths,
                Location = new Point(12, 378), AutoSize = true };

            Controls.AddRange(new Control[] { gbEvents, cboSex, cboFilterOn, lstSelected, txtTitle, cbExactDatesOnly, cbExcludeNeonatalDeaths });
            DialogLayout.OkCancel(this, s, 232, 432, false, out btnOK, out btnCancel);
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Click += btnOK_Click;
            AcceptButton = btnOK;
        }

        /// <summary>
        /// The edited filter; it holds the starting values until OK is pressed.
        /// </summary>
        public SeasonalityFilter Filter
        {
            get { return m_Filter; }
        }

        /// <summary>
        /// Lists the groups of the chosen kind found among the demography's animals, ticking those
        /// the filter already holds.
        /// </summary>
        private void fillGroups()
        {
            lstSelected.Items.Clear();
            SeasonalityFilter.FilterType ft = filterTypes[Math.Max(0, cboFilterOn.SelectedIndex)];
            lstSelected.Enabled = ft != SeasonalityFilter.FilterType.None;
            if (ft == SeasonalityFilter.FilterType.None) return;
            SortedSet<string> groups = new SortedSet<string>();
            foreach (Individual ind in m_Demog.Pop.IndividualListDemSelected)
            {
                if (ft == SeasonalityFilter.FilterType.Associations)
                {
                    foreach (string a in ind.Associations)
                        if (!string.IsNullOrEmpty(a)) groups.Add(a);
                }
                else if (ft == SeasonalityFilter.FilterType.Regions)
                {
                    if (!string.IsNullOrEmpty(ind.Region)) groups.Add(ind.Region);
                }
                else if (ft == SeasonalityFilter.FilterType.Countries)
                {
                    if (!string.IsNullOrEmpty(ind.Country)) groups.Add(ind.Country);
                }
            }
            foreach (string g in groups)
                lstSelected.Items.Add(g, ft == m_Filter.FilteredOn && m_Filter.Selected.Contains(g));
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            m_Filter.Event = rbBirths.Checked ? SeasonalityFilter.Events.Births : SeasonalityFilter.Events.Deaths;
            m_Filter.Sex = (SeasonalityFilter.SexFilter)Math.Max(0, cboSex.SelectedIndex);
            m_Filter.FilteredOn = filterTypes[Math.Max(0, cboFilterOn.SelectedIndex)];
            m_Filter.Selected = new List<string>();
            if (m_Filter.FilteredOn != SeasonalityFilter.FilterType.None)
                foreach (object item in lstSelected.CheckedItems)
                    m_Filter.Selected.Add(item.ToString());
            m_Filter.Title = txtTitle.Text.Trim();
            m_Filter.UseExactDatesOnly = cbExactDatesOnly.Checked;
            m_Filter.ExcludeNeonatalDeaths = cbExcludeNeonatalDeaths.Checked;
        }
    }
}
