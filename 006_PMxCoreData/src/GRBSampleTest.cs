using System;
using System.Windows.Forms;

using CsvHelper;
using CsvHelper.Configuration.Attributes;
using static PMxCoreData.GRBSample;
using C1.Win.C1Chart;

namespace PMxCoreData
{
	/// <summary>
	/// OBJECT USED IN TESTS ONLY
	/// </summary>
	public class GRBSampleTest
	{
		#region Properties

		/// <summary>
		/// The Ignore attribute on a private field has no effect on CSV mapping, because CsvHelper
		/// maps the public SampleLocation property.
		/// </summary>
		[Ignore]
		private string sampleLocation;

		#endregion

		#region Constructors and Methods

		/// <summary>
		/// Only this constructor sets ProcedureString and IndividualID; the Individual overload
		/// leaves them null.
		/// </summary>
		public GRBSampleTest()
		{
			ProcedureString = "none";
			IndividualID = "CHICKEN";
		}

		public GRBSampleTest(Individual indy)
		{
			this.SampledInd = indy;
		}

		#endregion

		#region Getters and Setters

		/// <summary>
		/// NEW OBJECT USED ONLY IN ONE TEST
		/// </summary>
		[Ignore]
		public Individual SampledInd { get; set; }

		/// <summary>
		/// NEW OBJECT USED ONLY IN ONE TEST
		/// </summary>
		[Name("Procedure", "procedure", "Procedure Type", "ProcedureType", "proceduretype")]
		public string ProcedureString { get; set; }

		/// <summary>
		/// NEW PROPERTY CREATED ONLY FOR TEST 1
		/// also maps csvs that use 'location'
		/// </summary>
		[Name("Location", "location", "Sample Location", "SampleLocation", "samplelocation")]
		public string SampleLocation
		{
			get
			{
				return sampleLocation;
			}
			set
			{
				sampleLocation = value;
			}
		}

		/// <summary>
		/// NEW PROPERTY CREATED ONLY FOR TEST 1
		/// </summary>
		public string IndividualID { get; set; }

		/// <summary>
		/// NEW PROPERTY CREATED ONLY FOR TEST 1
		/// All tests that USE ANY OF THE TEST 1 METHODS uses this object
		/// </summary>
		public string SampleID { get; set; }

		/// <summary>
		/// NEW PROPERTY CREATED ONLY FOR TEST 1
		/// All tests that USE ANY OF THE TEST 1 METHODS uses this object
		/// </summary>
		public string SampleOwner { get; set; }

		/// <summary>
		/// NEW PROPERTY CREATED ONLY FOR TEST 1
		/// All tests that USE ANY OF THE TEST 1 METHODS uses this object
		/// </summary>
		public string Doses { get; set; }

		/// <summary>
		/// NEW PROPERTY CREATED ONLY FOR TEST 1
		/// All tests that USE ANY OF THE TEST 1 METHODS uses this object
		/// </summary>
		public string ExpectedOS { get; set; }

		/// <summary>
		/// NEW PROPERTY CREATED ONLY FOR TEST 1
		/// All tests that USE ANY OF THE TEST 1 METHODS uses this object
		/// </summary>
		public string Concentration { get; set; }

		/// <summary>
		/// NEW PROPERTY CREATED ONLY FOR TEST 1
		/// All tests that USE ANY OF THE TEST 1 METHODS uses this object
		/// </summary>
		public string Volume { get; set; }

		/// <summary>
		/// NEW PROPERTY CREATED ONLY FOR TEST 1
		/// All tests that USE ANY OF THE TEST 1 METHODS uses this object
		/// </summary>
		public string Viability { get; set; }

		/// <summary>
		/// NEW PROPERTY CREATED ONLY FOR TEST 1
		/// All tests that USE ANY OF THE TEST 1 METHODS uses this object
		/// </summary>
		public string Motility { get; set; }

		#endregion

		/// <summary>
		/// The doses from Doses (0 where blank or not a whole number), matching GRBSample.DosesOfSample.
		/// </summary>
		public int DosesOfSample()
		{
			int doses;
			return int.TryParse(this.Doses, out doses) ? doses : 0;
		}
	}
}
