/*
 * Holds one stored sample row tied to an Individual, filled either by CsvHelper from a CSV row,
 * whose header may be any alias listed in each Name attribute, or by a constructor that writes
 * placeholder text. CsvHelper skips properties marked Ignore; the read-only ones pass straight
 * through to SampledInd, and Procedure is worked out from ProcedureString only inside the
 * constructors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using CsvHelper;
using CsvHelper.Configuration.Attributes;


namespace PMxCoreData
{
	public class GRBSample
	{
		public enum ProcedureType { ICSI, IVF, unspecificed };

		/// <summary>
		/// Copies the ID and Location of indy into IndividualID, SampleOwner and SampleLocation, so
		/// indy must not be null; text fields get placeholders such as "undetermined", and Volume
		/// and Doses get "0".
		/// </summary>
		public GRBSample(Individual indy)
		{
			this.ProcedureString = "none";
			// ProcedureString has to be set first, because setProcedureType reads it.
			this.setProcedureType();
			this.SampledInd = indy;
			this.IndividualID = indy.ID;
			this.SampleID = "none";
			this.SampleOwner = indy.Location;
			this.SampleLocation = indy.Location; // default to currently held location
			this.Quantity = "undetermined";
			this.Quality = "undetermined";
			this.Concentration = "undetermined";
			this.Motility = "undetermined";
			this.Viability = "undetermined";
			this.Volume = "0";
			this.Notes = "";
			this.Doses = "0";
			this.ExpectedOS = "undetermined";
		}

		/// <summary>
		/// Used where no individual is known yet, such as a CSV read; SampledInd stays null until
		/// assigned, and the pass-through properties below need it set.
		/// </summary>
		public GRBSample()
		{
			this.ProcedureString = "none";
			this.setProcedureType();
			this.SampleID = "none";
			this.SampleOwner = "unknown";
			this.SampleLocation = "unknown"; // default to currently held location
			this.Quantity = "undetermined";
			this.Quality = "undetermined";
			this.Concentration = "undetermined";
			this.Motility = "undetermined";
			this.Viability = "undetermined";
			this.Volume = "0";
			this.Notes = "";
			this.Doses = "0";
			this.ExpectedOS = "undetermined";
		}

		[Ignore]
		public string GRB { get; set; }

		[Name("id", "ID", "IndividualID", "Individual ID", "individualid")]
		public string IndividualID { get; set; }

		[Name("SampleID", "Sample ID", "sampleid", "sample ID", "sample id")]
		public string SampleID { get; set; }

		[Name("Sample Owner", "SampleOwner", "sample owner", "sampleowner", "owner", "Owner")]
		public string SampleOwner { get; set; }

		[Name("Procedure", "procedure", "Procedure Type", "ProcedureType", "proceduretype")]
		public string ProcedureString { get; set; }

		[Ignore]
		public ProcedureType Procedure { get; set; }

		[Name("Location", "location", "Sample Location", "SampleLocation", "samplelocation")]
		public string SampleLocation { get; set; }

		/// <summary>
		/// Neither constructor sets this, so it is false unless the CSV or a caller sets it.
		/// </summary>
		[Name("Available", "available")]
		public bool AvailableToUse { get; set; }

		[Name("Quantity", "quantity")]
		public string Quantity { get; set; }

		[Name("Quality", "quality")]
		public string Quality { get; set; }

		[Name("Concentration", "concentration")]
		public string Concentration { get; set; }

		[Name("motility", "Motility")]
		public string Motility { get; set; }

		[Name("Viability", "viability")]
		public string Viability { get; set; }

		[Name("Volume", "volume")]
		public string Volume { get; set; }

		[Name("Notes", "notes")]
		public string Notes { get; set; }

		[Name("Doses", "doses")]
		public string Doses { get; set; }

		[Name("ExpectedOS", "expectedos", "Expected OS", "expected os", "offspring", "Offspring")]
		public string ExpectedOS { get; set; }

		[Ignore]
		public Individual SampledInd { get; set; }

		[Ignore]
		public SexCode Sex { get { return this.SampledInd.Sex; } }

		[Ignore]
		public string GetMKProp { get { return this.SampledInd.GetMKProp; } }

		[Ignore]
		public string AgeClass { get { return this.SampledInd._GetAgeClass(); } }

		[Ignore]
		public string GetVxProp { get { return this.SampledInd.GetVxProp; } }

		[Ignore]
		public string SireIDString { get { return this.SampledInd.SireIDString; } }

		[Ignore]
		public string DamIDString { get { return this.SampledInd.DamIDString; } }

		[Ignore]
		public List<String> UDFs { get; set; }

		/// <summary>
		/// Parses Doses as a whole number: "12" gives 12, while "", "2.5" or null give 0.
		/// </summary>
		public int DosesOfSample()
		{
			int doses;
			return int.TryParse(this.Doses, out doses) ? doses : 0;
		}

		public double ExpectedOffspring()
		{
			return 1.0;
		}

		/// <summary>
		/// For ID A1 and sample S9 with bad true, the text is the "could not be matched" sentence
		/// followed by "Individual ID: A1 Sample ID: S9".
		/// </summary>
		public string WriteSampleInfo( bool bad)
        {
			string info = "Individual ID: " + this.IndividualID + " Sample ID: " + this.SampleID;

			if (bad)
            {
				info = "This sample could not be matched to an individual in the population. " + info;
			}

			return info;
		}

		/// <summary>
		/// Contains is case-sensitive, so the default "none" matches neither letter and ends as
		/// unspecificed, while any string holding an uppercase C ends as ICSI; changing
		/// ProcedureString later does not update Procedure.
		/// </summary>
		private void setProcedureType()
        {
			if (this.ProcedureString.Contains("V"))
            {
				this.Procedure = ProcedureType.IVF;
			}
			if (this.ProcedureString.Contains("C"))
			{
				this.Procedure = ProcedureType.ICSI;
				return;
			}
			this.Procedure = ProcedureType.unspecificed;

		}
	}
}
