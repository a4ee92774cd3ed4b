namespace PMx
{
    /// <summary>
    /// Dialog that picks a file of pairs to read into the pairing tab. The caller reads FileName
    /// after OK and makes each pair listed in it.
    /// </summary>
    public class frmReadPairs : frmReadFile
    {
        public frmReadPairs(PMxProject proj)
            : base(proj)
        {
            Build("frmReadPairs", "Read Pair File",
                  "A header line, then one pair per line: Dam ID; Sire ID; probability of success; number of offspring; location; notes (separated by ; : or tab). A file exported from the selected pairs can be read back.",
                  "TXT " + m_Project.StringLibrary.LookupValueFromKey("Files") + " (*.txt)|*.txt|CSV " + m_Project.StringLibrary.LookupValueFromKey("Files") + " (*.csv)|*.csv|" + m_Project.StringLibrary.LookupValueFromKey("All Files") + " (*.*)|*.*",
                  true);
        }
    }
}
