/*
 * Keeps an ordered list of errors, each with a type, the process it came from and a message.
 * Callers can add to the list, clear it, check whether any or any fatal entry exists, and format
 * every entry into one text report. Add appends entries in call order, and Report keeps that
 * order.
 */
using System;
using System.Collections.Generic;

namespace Demography
{
    public class ErrorType
    {
        public struct ErrorStru
        {
            public DemoEnums.ErrorType Type;
            public string Process;
            public string Message;
        }
        private ErrorStru m_Error;
        private List<ErrorStru> m_Errors;
        private bool m_errors;

        public ErrorType()
        {
            m_Errors = new List<ErrorStru>();
            m_Error = new ErrorStru();
        }

        public ErrorStru Error
        {
            get { return m_Error; }
            set { m_Error = value; }
        }

        public List<ErrorStru> Errors
        {
            get { return m_Errors; }
            set { m_Errors = value; }
        }

        public bool MyProperty
        {
            get { return m_errors; }
            set { m_errors = value; }
        }

        public void Clear()
        {
            m_Errors.Clear();
        }

        /// <summary>
        /// Returns true at the first entry whose type is Fatal, or false when none matches or the
        /// list is empty.
        /// </summary>
        public bool IsFatalError()
        {
           foreach(ErrorStru e in m_Errors)
            {
               if(e.Type == DemoEnums.ErrorType.Fatal)
               {
                   return true;
               }
           }
            return false;
        }

        public void Add(DemoEnums.ErrorType type, String process, String mess)
        {
            ErrorStru em = new ErrorStru();
            em.Type = type;
            em.Process = process;
            em.Message = mess;
            m_Errors.Add(em);
        }

        /// <summary>
        /// Writes one line per entry. For example, type Fatal, process "Load" and message "x" give
        /// "Fatal Error in Load: x" followed by CRLF. An empty list gives an empty string.
        /// </summary>
        public String Report()
        {
            String report;
            String newline;
            ErrorStru x;

            if (m_Errors.Count == 0)
            {
                return "";
            }

            report = "";
            newline = "\r\n";
            foreach(ErrorStru q in m_Errors)
            {
                x = q;
                report = report + x.Type.ToString() + " Error in " + x.Process + ": " + x.Message + newline;
            }

            return report;
        }

        /// <summary>
        /// True when at least one entry of any type was added since construction or the last Clear.
        /// </summary>
        public bool Exist()
        {
            if(m_Errors.Count > 0)
            {
                return true;
            }

            return false;
        }
    }
}
