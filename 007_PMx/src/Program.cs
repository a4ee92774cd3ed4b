using System;
using System.Windows.Forms;
using PMxCoreData;

namespace PMx
{
    static class Program
    {
        /// <summary>
        /// Opens the project named on the command line, or one chosen from the recent projects,
        /// or a new one made with the new-project wizard, then shows the main window with it.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            PMxStrings strings = new PMxStrings();
            PMxWarning.StringLibrary = strings;
            PMxHelp.LoadHelp("English");

            PMxProject project;
            if (args.Length > 0)
            {
                project = new PMxProject(args[0], "", strings);
            }
            else
            {
                frmRecentProjects recent = new frmRecentProjects(strings);
                if (recent.ShowDialog() != DialogResult.OK)
                    return;
                if (recent.FileName == "")
                {
                    frmNewProject newProj = new frmNewProject(strings);
                    if (newProj.ShowDialog() != DialogResult.OK)
                        return;
                    project = newProj.Project;
                }
                else
                {
                    project = new PMxProject(recent.FileName, "", strings);
                }
            }
            Application.Run(new frmMain(project));
        }
    }
}
