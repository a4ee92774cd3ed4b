/*
 * Declares two nested types for the form: a class pairing an individual with an age interval and a
 * contribution value, and a struct bundling references to labels, a text box, buttons, a chart and
 * a grid.
 */
using PMx;
using PMxCoreData;
using System.Windows.Forms;

namespace PMx
{
	public partial class frmDemography : System.Windows.Forms.Form
	{
		#region Class Definitions
		public class whoRiskforAgeClass
		{
			public Individual who = null;
			public double ageIn;
			public double ageOut;
			public double contribution = 0.0;
			public whoRiskforAgeClass() { }
			/// <summary>
			/// Treats the stored age as days and divides by 365.25 to give years, so 730.5 becomes
			/// 2.0.
			/// </summary>
			public double YearsAgeIn { get { return ageIn / 365.25; } }
			public double YearsAgeOut { get { return ageOut / 365.25; } }
		}
		/// <summary>
		/// As a struct, a copy refers to the same controls, but reassigning a field on a copy
		/// leaves the original unchanged.
		/// </summary>
		public struct SeasonControls
		{
			public Label lblEvents;
			public Label lblFilteredOn;
			public Label lblTitle;
			public TextBox txtAbout;
			public Button btnEdit;
			public Button btnClear;
			public C1.Win.C1Chart.C1Chart chart;
			public C1.Win.C1FlexGrid.C1FlexGrid fg;
		}
		#endregion
	}
}
