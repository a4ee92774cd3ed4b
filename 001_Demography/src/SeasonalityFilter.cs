/*
 * Holds the choices for one seasonality run: the event to tally, an optional match of
 * associations, regions or countries against Selected, a sex restriction, and switches for date
 * handling. Seasonality copies it at construction and reads these fields while filtering
 * individuals, and FilteredOnString gives a short localized label of the active filters.
 */
using System.Collections.Generic;
using System.Linq;
using PMxCoreData;
using System.Windows.Forms;


namespace Demography
{
    public class SeasonalityFilter
    {
        #region Enums

        public enum Events
        {
            Births,
            Deaths
        }

        public enum FilterType
        {
            None,
            Associations,
            Regions,
            Countries,
            Locations
        }

        public enum SexFilter
        {
            Any,
            Male,
            Female,
            Unknown,
            Abnormal,
            Asexual,
            Hermaphrodity,
        }
        public enum StageSexFilter
        {
            All,
            Male,
            Female,
            Unknown
        }
        #endregion
        #region Data Members

        public Events Event;
        public FilterType FilteredOn;
        public string _FilteredOn;
        public SexFilter Sex;
        public string Title;
        public List<string> Selected;
        /// <summary>
        /// When true, every non-exact date is counted as too wide instead of being distributed.
        /// </summary>
        public bool UseExactDatesOnly = false;
        public bool ExcludeNeonatalDeaths = false;
        #endregion
        #region Constructor
        public SeasonalityFilter(string defaultFilter)
        {
            // Any argument other than "A", including null, starts the filter on Deaths.
            if (defaultFilter == "A")
                this.Event = Events.Births;
            else
                this.Event = Events.Deaths;
            this.FilteredOn = FilterType.None;
            this.Sex = SexFilter.Any;
            this.Title = "";
            this.Selected = new List<string>();

            this.UseExactDatesOnly = false;
            this.ExcludeNeonatalDeaths = false;
        }


        public SeasonalityFilter Copy()
        {
            // The argument only sets Event, which is overwritten at once; Selected is passed
            // through Tools.CopyList instead of being shared directly.
            SeasonalityFilter sf = new SeasonalityFilter("A");
            sf.Event = Event;
            sf.FilteredOn = FilteredOn;
            sf.Sex = Sex;
            sf.Title = Title;
            sf.Selected = Tools.CopyList(Selected);
            sf.UseExactDatesOnly = UseExactDatesOnly;
            sf.ExcludeNeonatalDeaths = ExcludeNeonatalDeaths;
            return sf;
        }
        #endregion
        public string FilteredOnString
        {
            get
            {
                string s = "";
                // Example: Sex Male with FilteredOn Regions gives "Sex, Regions" in localized
                // form; with neither set the label is empty.
                if (Sex != SexFilter.Any)
                    s = PMxWarning.StringLibrary.LookupValueFromKey("Sex");
                if (FilteredOn != FilterType.None)
                {
                    if (s != "")
                        s += ", ";
                    s += PMxWarning.StringLibrary.LookupValueFromKey(FilteredOn.ToString());
                }
                return s;
            }
        }
    }
}
