/*
 * Looks up, through the Windows Shlwapi AssocQueryString call, the Executable string associated
 * with a document type such as ".pdf"; Get queries the needed size first, then fills a buffer of
 * that size.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace PMxCoreData
{
    public class FileAssociation
    {
        [DllImport("Shlwapi.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern uint AssocQueryString(
               AssocF flags,
               AssocStr str,
               string pszAssoc,
               string pszExtra,
               [Out] StringBuilder pszOut,
               [In][Out] ref uint pcchOut
            );
        public FileAssociation()
        {            
        }

        public string Get(string doctype)
        {

            uint pcchOut = 0;
            // With a null buffer the call only writes the needed length, in characters, into
            // pcchOut, and that count sizes the StringBuilder for the second call.
            AssocQueryString(AssocF.Verify, AssocStr.Executable, doctype, null, null, ref pcchOut);
            StringBuilder pszOut = new StringBuilder((int) pcchOut);
            AssocQueryString(AssocF.Verify, AssocStr.Executable, doctype, null, pszOut, ref pcchOut);
            return pszOut.ToString();
          
        }

    }
}
