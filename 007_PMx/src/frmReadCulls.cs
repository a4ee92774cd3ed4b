namespace PMx
{
    /// <summary>
    /// Dialog that picks a file of animals to cull. The caller reads FileName after OK and culls each
    /// animal listed in it.
    /// </summary>
    public class frmReadCulls : frmReadFile
    {
        public frmReadCulls(PMxProject proj)
            : base(proj)
        {
            Build("frmReadCulls", "Read Cull File",
                  "One animal per line: UniqueID, Location, Notes (separated by , ; : or tab); only the ID is needed and notes are kept with the cull. A file exported from the selected culls can be read back.",
                  "CSV " + m_Project.StringLibrary.LookupValueFromKey("Files") + " (*.csv)|*.csv|TXT " + m_Project.StringLibrary.LookupValueFromKey("Files") + " (*.txt)|*.txt|" + m_Project.StringLibrary.LookupValueFromKey("All Files") + " (*.*)|*.*",
                  true);
        }
    }
}
