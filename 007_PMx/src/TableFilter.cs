using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace PMx
{
    /// <summary>
    /// Class to hold filtered table columns, which can be copied to a GridTable (or read/write from/to string)
    /// </summary>
    public class TableFilter
    {
        //for each index i, define a filter, where col(i) op(i) val(i)
        //op must be one of =,<>,<,>,<=,>=
        // and either combine with and (all tru) or or (any true)
        public bool AnyTrue = false;
        //Additions for Boolean indexing
        public bool CompoundConditions = false;
        public List<string> ColName = new List<string>();
        public List<string> enColName = new List<string>();
        public List<string> Op = new List<string>();
        public List<string> Val = new List<string>();
        //additions (or deletions) to the founds
        public List<string> IndsAdd = new List<string>();
        public List<string> IndsDel = new List<string>();
        //filter determines which index rows we copy into the data table
        // either all true or any true
        public bool AllMustBeTrue = true;
        //Boolean Logic Brains
        public string FilterRules = "";
        public string PolishRules = "";

        /// <summary>
        /// Convert Filter to string for saving to xml file
        /// </summary>
        public string FilterToString()
        {
            //:   AllTrue:  AnyTrue: CompoundConditions: FilterRules)
            return string.Concat(ListToSCString(ColName), ":", ListToSCString(enColName), ":", ListToSCString(Op), ":", ListToSCString(Val), ":", ListToSCString(IndsAdd), ":", ListToSCString(IndsDel), ":", AllMustBeTrue.ToString(), ":", AnyTrue.ToString(), ":", CompoundConditions.ToString(), ":", FilterRules);
        }

        /// <summary>
        /// Convert from String to Filter for opening saved xml files
        /// </summary>
        public void FilterFromString(string s)
        {
            try
            {
                // Fields are separated by ':' and list items by ';'. ListToSCString writes either
                // character inside an item as %3A or %3B (and '%' as %25), so no field shifts.
                string[] stmp = s.Split(':');
                ColName = ListFromSCString(stmp[0]);
                enColName = ListFromSCString(stmp[1]);
                Op = ListFromSCString(stmp[2]);
                Val = ListFromSCString(stmp[3]);
                IndsAdd = ListFromSCString(stmp[4]);
                IndsDel= ListFromSCString(stmp[5]);
                AllMustBeTrue = Convert.ToBoolean(stmp[6]);
                // this condition catches older file formats
                if (stmp.Length > 8)  
                {
                    AnyTrue = Convert.ToBoolean(stmp[7]);
                    CompoundConditions = Convert.ToBoolean(stmp[8]);
                }
                else
                {
                    AnyTrue = !AllMustBeTrue;
                    CompoundConditions = false;
                }
                FilterRules = "";
                // this condition catches older file formats
                if (stmp.Length > 9)
                {
                    // Rules are upper-cased so that "and" and "AND" give the same operator token.
                    FilterRules = stmp[9].ToUpper();
                }
                // PolishRules is not saved; it is always rebuilt from FilterRules on load.
                PolishRules = toPolish(FilterRules);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Concatenates string list parameters into a single (optimized) string
        /// </summary>
        #region string list to/from String
        private string ListToSCString(List<string> l)
        {
            // An empty list becomes "", which ListFromSCString reads back as an empty list. A list
            // holding one empty string, such as a blank condition value, becomes "%", which no
            // escaped item gives on its own.
            if (l.Count == 0) return "";
            if (l.Count == 1 && l[0] == "") return "%";
            string s = Escaped(l[0]);
            for (int i = 1; i < l.Count; i++)
            {
                s = s + ";" + Escaped(l[i]);
            }
            return s;
        }

        /// <summary>
        /// One list item with '%', ':' and ';' written as %25, %3A and %3B, which ListFromSCString reads back
        /// </summary>
        private static string Escaped(string item)
        {
            return item.Replace("%", "%25").Replace(":", "%3A").Replace(";", "%3B");
        }

        /// <summary>
        /// converts string of list elts to a List
        /// </summary>
        private List<string> ListFromSCString(string s)
        {
            // Splitting "" would give a list with one empty item. Blank text must instead give an
            // empty list, so that it round-trips with ListToSCString.
            if (s.Trim() == "") return new List<string>();
            if (s == "%") return new List<string> { "" };
            List<string> l = new List<string>();
            string[] stmp = s.Split(';');
            for (int i = 0; i < stmp.Length; i++)
            {
                l.Add(stmp[i].Replace("%3A", ":").Replace("%3B", ";").Replace("%25", "%"));
            }
            return l;
        }
        #endregion

        #region Boolean Logic to Polish notation functions
        /// <summary>
        /// Pop Stack and return string with new ending
        /// </summary>
        /// <param name="strstack">Stack object to pop string</param>
        /// <returns>string</returns>
        private string popstring(Stack<string> strstack)
        {
            string temp = strstack.Pop();
            // Parentheses only group the expression and never appear in the result.
            if (temp == "(")
                return "";
            else
                return temp + " ";
        }
        /// <summary>
        /// Chech for char in string
        /// </summary>
        /// <param name="s">search string</param>
        /// <param name="c">char to find</param>
        /// <returns>true if found otherwise false</returns>
        private bool inString(string s, char c)
        {
            string tmp = s;
            for (int i = 0; i < tmp.Length; i++)
            {
                if (tmp[i] == c) return true;
            }
            return false;
        }
        /// <summary>
        /// Change a boolean function written in infix notation to Polish notation
        /// </summary>
        /// <param name="funcstr">infix boolean expression</param>
        /// <returns></returns>
        public string toPolish(string funcstr)
        {
            Stack<string> stack;
            string output = "";
            //determine our token by the following list
            string ltoks = " {}[]()";
            char[] toksc = new char[] { ' ', '{', '}', '[', ']', '(', ')' };
            try
            {
                int pos = 0;
                stack = new Stack<string>();
                output = "";
                if (funcstr.Length > 0)
                {
                    // Square and curly brackets are turned into parentheses so all three kinds
                    // nest as one kind; a "[" can therefore be closed by ")" or "}".
                    funcstr = funcstr.Replace("[", "(");
                    funcstr = funcstr.Replace("{", "(");
                    funcstr = funcstr.Replace("]", ")");
                    funcstr = funcstr.Replace("}", ")");
                }
               
                List<int> nest = new List<int>();
                List<int> nestpar = new List<int>();

                while (pos < funcstr.Length)
                {
                    // Spaces only separate tokens and never reach the output.
                    if (funcstr[pos] == ' ')
                    {
                        pos++;
                        continue;
                    }
                    // On a closing bracket, pop operators to the output up to the matching "(",
                    // drop the "(" itself, then also flush operators that were waiting outside the
                    // group, such as a NOT or AND placed before it.
                    if (funcstr[pos] == ')')
                    {
                        while ((stack.Count > 0) && (stack.Peek()[0] != '('))
                        {
                            output += popstring(stack);
                        }
                        if (stack.Count > 0)
                        {
                            output += popstring(stack);
                            while ((stack.Count > 0) && (stack.Peek()[0] != '('))
                            {
                                output += popstring(stack);
                            }
                        }
                        pos++;
                        continue;
                    }

                    if (funcstr[pos] == '(')
                    {
                        for (int i = 0; i < nestpar.Count; i++)
                        {
                            nest[i] += 1;
                        }
                        stack.Push("(");
                        pos++;
                        continue;
                    }
                    string sub = funcstr.Substring(pos);
                    if (inString(ltoks, sub[0]))
                    {
                        sub = sub.Substring(0, 1); 
                        stack.Push(sub);
                        pos++;
                        continue;
                    }
                    // A token ends at the next space or bracket, so "AND(" gives "AND".
                    sub = sub.Split(toksc)[0];   //this is the token we picked off

                    pos += sub.Length;

                    // A one-character token is an operand such as a condition letter. It is
                    // written out at once, followed by any pending operators down to the nearest
                    // "(". For example, "A AND B" gives "A B AND ".
                    if (sub.Length == 1)
                    {
                        output += sub + " ";
                        while ((stack.Count > 0) && (stack.Peek()[0] != '('))
                        {
                            output += popstring(stack);
                        }
                        continue;
                    }
                    // Longer tokens such as AND, OR or NOT are held on the stack until the operand
                    // after them has been written.
                    stack.Push(sub);
                    continue;
                }

                // Operators still on the stack at the end are appended in last-in, first-out
                // order.
                while (stack.Count > 0)
                {
                    output += popstring(stack);
                }

            }
            catch
            {
                // Any failure, such as a malformed rule, is reported with one fixed message. The
                // original exception is not kept.
                throw new Exception("Error in Filter Rule: Failure to convert boolean function to Polish notation");
            }
            return output;
        }
        #endregion
    }
}
