using System.Windows.Forms;

namespace PMx
{
    /// <summary>
    /// Dialog that picks a file of empirical (e.g. molecular) kinships to read and says whether it
    /// holds kinship or relatedness coefficients; relatedness values are halved when read. The
    /// caller reads FileName and KinshipCoefficients after OK.
    /// </summary>
    public class frmReadKinship : frmReadFile
    {
        private RadioButton radioKinship = new RadioButton();
        private RadioButton radioRelatedness = new RadioButton();

        /// <summary>
        /// True when the file holds kinship coefficients, false for relatedness.
        /// </summary>
        public bool KinshipCoefficients
        {
            get { return radioKinship.Checked; }
        }

        public frmReadKinship(PMxProject proj)
            : base(proj)
        {
            DialogLayout.Radio(radioKinship, "radioKinship", "Kinship coefficients", 12, 114);
            radioKinship.Checked = true;
            DialogLayout.Radio(radioRelatedness, "radioRelatedness", "Relatedness coefficients", 200, 114);
            Build("frmReadKinship", "Read Empirical Kinships",
                  "One pair per line: ID1; ID2; value (separated by ; : space or tab). Lines starting with * are filter lines. Values of -1 mark an unknown pair.",
                  "CSV " + m_Project.StringLibrary.LookupValueFromKey("Files") + " (*.csv)|*.csv|" +
                  m_Project.StringLibrary.LookupValueFromKey("Text Files") + " (*.txt)|*.txt|" +
                  m_Project.StringLibrary.LookupValueFromKey("All Files") + " (*.*)|*.*",
                  false, radioKinship, radioRelatedness);
        }
    }
}
