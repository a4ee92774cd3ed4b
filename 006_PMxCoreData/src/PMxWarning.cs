/*
 * Builds a warning's title and message, translating pieces through the shared static PMxStrings,
 * and either shows it in a frmWarning dialog or appends it to a shared rich-text report.
 * StringLibrary must be assigned before any constructor taking a message and before keyed Message
 * or Add calls, and RTFReport before either SendMessage method, because both statics are used
 * without a null check. Keyed methods pass text through LookupValueFromKey, so an unknown key
 * becomes the text itself; the Uncoded methods store text as given.
 */
using System.Windows.Forms;

using WinDrawing = System.Drawing;

namespace PMxCoreData
{
    public class PMxWarning
    {
        public static PMxStrings StringLibrary;
        public static RichTextBox RTFReport;

        public bool CancelOption;
        public bool AbortOption;
        public bool AbortOnly;
        public bool ReturnDialogResult;

        /// <summary>
        /// May hold a key or plain text, since DisplayMessage translates it only when showing.
        /// </summary>
        public string Title = "Warning";

        private string m_Message = "";

        public PMxWarning()
        { }

        public PMxWarning(string message)
        {
            m_Message = StringLibrary.LookupValueFromKey(message);
        }

        public PMxWarning(string title, string message)
        {
            Title = title;
            m_Message = StringLibrary.LookupValueFromKey(message);
        }

        public PMxWarning(string title, string message, bool cancelOption, bool abortOption)
        {
            Title = title;
            m_Message = StringLibrary.LookupValueFromKey(message);
            CancelOption = cancelOption;
            AbortOption = abortOption;
        }

        public PMxWarning(string title, string message, bool cancelOption, bool abortOption, bool returnDialogResult)
        {
            Title = title;
            m_Message = StringLibrary.LookupValueFromKey(message);
            CancelOption = cancelOption;
            AbortOption = abortOption;
            ReturnDialogResult = returnDialogResult;
        }

        public PMxWarning(string title, string message, bool abortOnly)
        {
            Title = title;
            m_Message = StringLibrary.LookupValueFromKey(message);
            AbortOnly = abortOnly;
        }

        public string Message
        {
            get
            {
                return m_Message;
            }
            set
            {
                m_Message = StringLibrary.LookupValueFromKey(value);
            }
        }

        public void AddToMessage(string s)
        {
            m_Message = m_Message + StringLibrary.LookupValueFromKey(s);
        }

        /// <summary>
        /// A blank-line separator is added only when a message already exists, so the first line
        /// has no leading break.
        /// </summary>
        public void AddLineToMessage(string s)
        {
            if (m_Message == "")
            {
                m_Message = StringLibrary.LookupValueFromKey(s);
            }
            else
            {
                m_Message = m_Message + "\r\n\r\n" + StringLibrary.LookupValueFromKey(s);
            }
        }

        public void SetMessageUncoded(string s)
        {
            m_Message = s;
        }

        public void AddToMessageUncoded(string s)
        {
            m_Message = m_Message + s;
        }

        /// <summary>
        /// Always adds the separator, so on an empty message the text starts with two line breaks:
        /// empty plus Hi gives \r\n\r\nHi.
        /// </summary>
        public void AddLineToMessageUncoded(string s)
        {
            m_Message = m_Message + "\r\n\r\n" + s;
        }

        public void SendMessageToReportUncoded()
        {
            RTFReport.Text = RTFReport.Text + "\r\n\r\n" + m_Message;
        }

        /// <summary>
        /// Passes the whole current message through LookupValueFromKey again; text that is not
        /// itself a key comes back unchanged and, while IsCatchMissingStrings is set, is also added
        /// to MissingStrings.
        /// </summary>
        public void SendMessageToReport()
        {
            RTFReport.Text = RTFReport.Text + "\r\n\r\n" + StringLibrary.LookupValueFromKey(m_Message);
        }

        /// <summary>
        /// Overwrites Title with its looked-up text, then builds the dialog from this instance;
        /// returns true only for DialogResult.OK.
        /// </summary>
        public bool DisplayMessage()
        {
            Title = StringLibrary.LookupValueFromKey(Title);

            frmWarning frm = new frmWarning(this);
            DialogResult dr = frm.ShowDialog();
            return (dr == DialogResult.OK);
        }

        /// <summary>
        /// Same as DisplayMessage but returns the raw DialogResult, so callers can tell Cancel from
        /// Abort and other results.
        /// </summary>
        public DialogResult DisplayMessageReturnDialogResult()
        {
            Title = StringLibrary.LookupValueFromKey(Title);

            frmWarning frm = new frmWarning(this);
            return frm.ShowDialog();
        }
    }
}
