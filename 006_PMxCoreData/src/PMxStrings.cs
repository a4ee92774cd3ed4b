/*
 * Builds a per-language table of interface strings from a spreadsheet and applies it to Windows
 * Forms. LoadStrings, run by every constructor, reads the sheet into a grid, picks the requested
 * language column and fills a private hashtable with plain keys holding display text, Tip. keys
 * holding tooltip text and Enable. keys holding a disable or DISABLED flag. SetStringsForForm
 * walks a form's controls, recursing through SetStringForAllSubItems into menus, tab pages and
 * nested controls, replacing text and font where a key exists and choosing visibility from the
 * Enable. key together with the static Enabled and ShowAll switches. GetValueFromKey and
 * LookupValueFromKey serve other callers, the latter also recording keys it cannot find.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WinDrawing = System.Drawing;
using CsvHelper;
using C1.Win.C1FlexGrid.Util;
using static C1.Win.C1FlexGrid.C1FlexGrid;
using C1.Win.C1FlexGrid;
using System.Collections;
using C1.Win.C1Chart;

namespace PMxCoreData
{
    public class PMxStrings
    {
        /// <summary>
        /// Used when the chosen language column leaves its font-size cell in row 2 blank; LoadFont
        /// overwrites it, and since it is static the change reaches every instance.
        /// </summary>
        public static float myFontSize = 8.25f;
        public static string myFontName = "Tahoma";
        /// <summary>
        /// Static switches shared by all instances and read on each visibility decision: with
        /// Enabled false a disable entry hides its control, with ShowAll also true the control
        /// stays visible but turns red, and with Enabled true disable entries are shown normally.
        /// </summary>
        public static bool Enabled = false;
        public static bool ShowAll = false;

        public WinDrawing.Font myFont;
        public List<string> disabledStrings; // keys whose feature is marked disable in PMxStrings.xls
        public bool IsCatchMissingStrings = true; // this instructs the calling app to catch missing string error messages
        public List<string> MissingStrings = new List<string>(); // and put them in this list

        /// <summary>
        /// Keys compare case-sensitively under the default Hashtable comparer, so frmMain.btnOK and
        /// frmmain.btnOK would be separate entries.
        /// </summary>
        private Hashtable hAllStrings = new Hashtable();

        public PMxStrings() // load string list for English
        {
            LoadStrings("English", false);
        }

        public PMxStrings(string language) // load string list for language
        {
            LoadStrings(language, false);
        }

        public PMxStrings(bool newfont) // load string list for English
        {
            LoadStrings("English",newfont);
        }

        public PMxStrings(string language, bool newfont) // load string list for language
        {
            LoadStrings(language, newfont);
        }

        /// <summary>
        /// Changes the static name and size and this instance's font; controls that already
        /// received the old font keep it until SetStringsForForm runs again.
        /// </summary>
        public void LoadFont(string name, float size)
        {
            myFontName = name;
            myFontSize = size;

            myFont = new System.Drawing.Font(name, size);
        }

        /// <summary>
        /// Expected sheet layout: row 0 has language names from column 1 on, rows 1 and 2 the font
        /// name and size per language, and from row 3 down column 0 is the key, column 1 the
        /// fallback text, column 2 the tooltip and column 3 the enable flag. Keys and texts go
        /// first into two lists that are always appended in pairs, so index i in one matches index
        /// i in the other, and are then copied into the hashtable.
        /// </summary>
        private void LoadStrings(string language, bool newFont)
        {
            var csvKeys = new List<string>();
            var csvStrings = new List<string>();

            var myC1Flex = new C1FlexGrid();
            var appLocalDataPath = Application.LocalUserAppDataPath;
            // Drops the last directory of the per-user local data path and appends PMxStrings.xls,
            // so the file is sought one folder above that path.
            appLocalDataPath = appLocalDataPath.Remove(appLocalDataPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar)) + "\\PMxStrings.xls";
            try
            {
                // A missing or unreadable file here is not fatal: the catch loads a copy beside
                // the executable, PMxLite.xls when the product name is PMxLite and PMxStrings.xls
                // otherwise. A failure of that second load is not caught and leaves the
                // constructor with the exception.
                myC1Flex.LoadExcel(appLocalDataPath, FileFlags.IncludeFixedCells);
            }
            catch
            {
                if (Application.ProductName == "PMxLite")
                {
                    myC1Flex.LoadExcel(Application.StartupPath + "\\PMxLite.xls", FileFlags.IncludeFixedCells);
                }
                else
                {
                    myC1Flex.LoadExcel(Application.StartupPath + "\\PMxStrings.xls", FileFlags.IncludeFixedCells);
                }
            }

            // find column with required language
            int col = 1;
            // Scans the header row from column 1 for a case-insensitive match on the language
            // name, skipping empty header cells; col ends at Cols.Count when nothing matches.
            while (col < myC1Flex.Cols.Count && (myC1Flex[0, col] == null || string.Compare(myC1Flex[0, col].ToString(), language, true) != 0))
            {
                col++;
            }
            var colIndex = col;
            // An unmatched language falls back to column 1, so asking for a language absent from
            // the header loads column 1's texts and font.
            if (colIndex < 1 || col >= myC1Flex.Cols.Count) { colIndex = 1; }
            
            // The font name always comes from row 1 of the chosen column; the size comes from row
            // 2 when it holds non-blank text and otherwise from the static myFontSize, and
            // Convert.ToSingle throws if that text is not a number.
            var fontSize = myFontSize;
            var fontName = myC1Flex[1, colIndex].ToString();
            if (myC1Flex[2, colIndex] != null && myC1Flex[2, colIndex].ToString().Trim() != "")
            {
                fontSize = Convert.ToSingle(myC1Flex[2, colIndex].ToString());
            }
            myFont = new System.Drawing.Font(fontName, fontSize);

            // add the enable/disable all features string
            csvKeys.Add("Enable." + "frmMain" + "." + "toolStripMenuEnblFxns");
            // Seeds the master switch key with disable before any row is read; it flips to enable
            // only if some row carries a switchable disable flag.
            csvStrings.Add("disable");
            // Data rows start at 3 because rows 0 to 2 hold the language header, font name and
            // font size.
            for (int i = 3; i < myC1Flex.Rows.Count; i++)
            {
                if (myC1Flex[i, 0] != null)
                {
                    var csvKey = myC1Flex[i, 0].ToString().Trim();
                    if (csvKey != "")
                    {
                        // On a duplicate key the first row wins: the repeat is logged to
                        // MissingStrings with a Duplicate Key prefix and its text, tooltip and
                        // flag are all ignored.
                        if (csvKeys.Contains(csvKey))
                        {
                            this.MissingStrings.Add("Duplicate Key: " + csvKey); // duplicate key found
                        }
                        else
                        {
                            csvKeys.Add(csvKey);
                            // Text is the chosen language cell if non-blank, otherwise column 1,
                            // otherwise an empty string, always trimmed; when the language is
                            // column 1 both tests read the same cell.
                            if (myC1Flex[i, colIndex] == null || myC1Flex[i, colIndex].ToString().Trim() == "")
                            {
                                if (myC1Flex[i, 1] == null || myC1Flex[i, 1].ToString().Trim() == "") { csvStrings.Add(""); }
                                else { csvStrings.Add(myC1Flex[i, 1].ToString().Trim()); }
                            }
                            else
                            {
                                csvStrings.Add(myC1Flex[i, colIndex].ToString().Trim());
                            }
                            // A non-blank column 2 adds a second pair keyed Tip. plus the row key;
                            // tooltips are read from column 2 whatever language is chosen.
                            if (myC1Flex[i, 2] != null && myC1Flex[i, 2].ToString().Trim() != "")
                            {
                                csvKeys.Add("Tip." + myC1Flex[i, 0].ToString().Trim());
                                csvStrings.Add(myC1Flex[i, 2].ToString().Trim());
                            }
                            // read the enable/disable string in column D; the enable/disable all features
                            // switch is worked out here, so a row the customization saved for it is passed over
                            if (myC1Flex[i, 3] != null && myC1Flex[i, 3].ToString().ToLower().StartsWith("disable")
                                && !csvKeys.Contains("Enable." + myC1Flex[i, 0].ToString().Trim()))
                            {
                                // The flag is stored trimmed with its original case, though the
                                // test above lower-cases it; later checks against disable and
                                // DISABLED are case-sensitive, so only those exact texts change
                                // visibility.
                                csvKeys.Add("Enable." + myC1Flex[i, 0].ToString().Trim());
                                string tmpDisActive = myC1Flex[i, 3].ToString().Trim();
                                csvStrings.Add(tmpDisActive);
                                // a feature that can be switched on enables the enable/disable all features menu item
                                if (tmpDisActive != "DISABLED")
                                {
                                    // Any flag other than exactly DISABLED counts as switchable
                                    // and turns the seeded master key to enable; a sheet whose
                                    // only flags are DISABLED leaves it at disable.
                                    var ind = csvKeys.IndexOf("Enable." + "frmMain" + "." + "toolStripMenuEnblFxns");
                                    if (ind >= 0)
                                    {
                                        csvStrings[ind] = "enable";
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Rebuilt on every load and holds the Enable. keys whose value is exactly disable,
            // with the prefix stripped.
            disabledStrings = new List<string>();
            // Hashtable.Add throws when a generated "Tip." key matches a sheet key.
            // The empty catch then silently stops loading every key after it.
            try
            {
                for (int i = 0; i < csvKeys.Count; i++)
                {
                    this.hAllStrings.Add(csvKeys[i], csvStrings[i]);
                    // Example: Enable.frmMain.btnRun with value disable adds frmMain.btnRun; the
                    // seeded master key also lands here while it still reads disable.
                    if (csvStrings[i] == "disable")
                    {
                        if (csvKeys[i].StartsWith("Enable."))
                        {
                            disabledStrings.Add(csvKeys[i].Replace("Enable.", ""));
                        }
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Overwrites or adds one entry at run time and keeps disabledStrings in step: the stripped
        /// key is first removed, then re-added only when the new value is exactly disable and the
        /// key has the Enable. prefix, so setting an Enable. key to enable or DISABLED takes it off
        /// the list.
        /// </summary>
        public void replaceString(string key, string newString)
        {
            if (hAllStrings.Contains(key)) { hAllStrings.Remove(key); }
            hAllStrings.Add(key, newString);

            // remove key from disabled strings if it is there
            disabledStrings.Remove(key.Replace("Enable.",""));
            if (newString == "disable")
            {
                if (key.StartsWith("Enable."))
                {
                    // add key to disabled string if it is not already there
                    disabledStrings.Add(key.Replace("Enable.", ""));
                }
            }
        }

        /// <summary>
        /// A missing key makes the Hashtable indexer return null, ToString then throws, and the
        /// catch returns an empty string. A stored _blank_ becomes a single space, which callers
        /// treat as found text, so the sheet can blank out a control's designer text.
        /// </summary>
        public string GetValueFromKey(string key)
        {
            try
            {
                string val = hAllStrings[key].ToString();
                if(val.Trim() == "_blank_") { return " "; }
                return val;
            }
            catch { return ""; }
        }

        /// <summary>
        /// On a missing key this returns the key itself, so an entry-less msgFileOpen is shown as
        /// msgFileOpen, and records it in MissingStrings once while IsCatchMissingStrings is set. A
        /// present key with blank text returns an empty string, and _blank_ becomes one space.
        /// </summary>
        public string LookupValueFromKey(string key)
        {
            try
            {
                string val = hAllStrings[key].ToString();
                if (val.Trim() == "_blank_") { return " "; }
                if (val.Trim() != "")
                {
                    return val;
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                if (IsCatchMissingStrings)
                {
                    if (!MissingStrings.Contains(key))
                    {
                        MissingStrings.Add(key);
                    }
                }
                return key;
            }
        }

        /// <summary>
        /// Uses the exception message as a lookup key; with no entry the indexer yields null,
        /// ToString throws, and the generic text with the raw message is shown instead.
        /// </summary>
        public void CatchException(Exception ex)
        {
            try
            {
                MessageBox.Show(hAllStrings[ex.Message].ToString());
            }
            catch
            {
                MessageBox.Show("Unhandled Exception in PMx: " + ex.Message);
            }
        }

        /// <summary>
        /// Keys are the form name plus the control name, e.g. frmMain.btnRun for text and
        /// Enable.frmMain.btnRun for the flag; the same form-level prefix is used at every nesting
        /// depth, so control names must differ within a form to get separate entries.
        /// </summary>
        public void SetStringsForForm(Form frm)
        {
            string val = GetValueFromKey(frm.Name);
            if (val != "")
            {
                frm.Text = val;
                frm.Font = myFont;
            }

            // Font is replaced only where a text entry exists, so controls without one keep their
            // designer font.
            for (var i = 0; i < frm.Controls.Count; i++)
            {
                val = GetValueFromKey(frm.Name + "." + frm.Controls[i].Name);
                if (val != "")
                {
                    frm.Controls[i].Text = val;
                    frm.Controls[i].Font = myFont;
                }
                // now decide whether to display it as disabled or without functionality
                val = GetValueFromKey("Enable." + frm.Name + "." + frm.Controls[i].Name);
                // Order of tests: disable with ShowAll and not Enabled shows the control in red;
                // DISABLED always hides it; disable with Enabled false hides it; anything else,
                // including no entry, shows it. Example: Enabled true and flag disable fail the
                // first test on !Enabled and the second because Enabled is true, so the control is
                // shown normally.
                if (val == "disable" && ShowAll && !Enabled)
                {
                    frm.Controls[i].Visible = true;
                    frm.Controls[i].ForeColor = WinDrawing.Color.Red;
                }
                else if (val == "DISABLED" || (Enabled == false && "disable" == val))
                {
                    frm.Controls[i].Visible = false;
                    // Exact type checks, so subclasses of these three types are not tagged; at
                    // this level the tag is only ever set to disable, never reset.
                    if (frm.Controls[i].GetType() == typeof(TabControl) || frm.Controls[i].GetType() == typeof(C1Chart) || frm.Controls[i].GetType() == typeof(GroupBox))
                    {
                        frm.Controls[i].Tag = "disable";
                    }
                }
                else
                {
                    // Showing is the default, so a control hidden in the designer with no disable
                    // or DISABLED entry becomes visible here.
                    frm.Controls[i].Visible = true;
                }

                SetStringForAllSubItems(frm.Controls[i], frm.Name);
            }
        }

        /// <summary>
        /// Same pass as the single-argument overload plus tooltips from Tip. keys; a control
        /// without a tip entry keeps whatever tooltip the ToolTip already had for it.
        /// </summary>
        public void SetStringsForForm(Form frm, ToolTip ttip)
        {
            string val = GetValueFromKey(frm.Name);
            if (val != "")
            {
                frm.Text = val;
                frm.Font = myFont;
            }

            string tip = "";
            for (var i = 0; i < frm.Controls.Count; i++)
            {
                string name = frm.Controls[i].Name;
                val = GetValueFromKey(frm.Name + "." + name);
                if (val != "")
                {
                    frm.Controls[i].Text = val;
                    frm.Controls[i].Font = myFont;
                }
                // Tip keys use the same form-plus-control name as text keys with a Tip. prefix,
                // matching how LoadStrings builds them from column 2.
                val = "Tip." + frm.Name + "." + name;
                tip = GetValueFromKey(val);
                if (tip != "" && tip != val)
                {
                    ttip.SetToolTip(frm.Controls[i], tip);
                }
                // now decide whether to display it as disabled or without functionality
                val = GetValueFromKey("Enable." + frm.Name + "." + frm.Controls[i].Name);
                if (val == "disable" && ShowAll && !Enabled)
                {
                    frm.Controls[i].Visible = true;
                    frm.Controls[i].ForeColor = WinDrawing.Color.Red;
                }
                else if (val == "DISABLED" || (Enabled == false && "disable" == val))
                {
                    frm.Controls[i].Visible = false;
                    if (frm.Controls[i].GetType() == typeof(TabControl) || frm.Controls[i].GetType() == typeof(C1Chart) || frm.Controls[i].GetType() == typeof(GroupBox))
                    {
                        frm.Controls[i].Tag = "disable";
                    }
                }
                else
                {
                    frm.Controls[i].Visible = true;
                }
                SetStringForAllSubItems(frm.Controls[i], frm.Name, ttip);
            }
        }

        /// <summary>
        /// Handles the level below one control, dispatched on exact runtime type: menu strips
        /// iterate Items, menu items DropDownItems, tab controls TabPages, and anything else is
        /// cast to Control and iterates Controls. Subclasses of these types fail the GetType
        /// equality and take the Control path.
        /// </summary>
        private void SetStringForAllSubItems(object ctl, string formName)
        {
            // if in a menu, set for each of the menu items
            if (ctl.GetType() == typeof(MenuStrip))
            {
                // Menu items follow the same text, font and visibility rules as controls and then
                // recurse, reaching drop-down menus at any depth.
                for (var i = 0; i < ((MenuStrip)ctl).Items.Count; i++)
                {
                    var val = GetValueFromKey(formName + "." + ((MenuStrip)ctl).Items[i].Name);
                    if (val != "")
                    {
                        ((MenuStrip)ctl).Items[i].Text = val;
                        ((MenuStrip)ctl).Items[i].Font = myFont;
                    }
                    val = GetValueFromKey("Enable." + formName + "." + ((MenuStrip)ctl).Items[i].Name);
                    if (val == "disable" && ShowAll && !Enabled)
                    {
                        ((MenuStrip)ctl).Items[i].Visible = true;
                        ((MenuStrip)ctl).Items[i].ForeColor = WinDrawing.Color.Red;
                    }
                    else if (val == "DISABLED" || (Enabled == false && "disable" == val))
                    {
                        ((MenuStrip)ctl).Items[i].Visible = false;
                    }
                    else
                    {
                        ((MenuStrip)ctl).Items[i].Visible = true;
                    }
                    // An item that is not exactly a ToolStripMenuItem, such as a separator, falls
                    // through to the Control cast below, which throws and is swallowed, so that
                    // branch simply ends.
                    SetStringForAllSubItems(((MenuStrip)ctl).Items[i], formName);
                }
                return;
            }

            // if this is an item in a menu set string for all the dropdown items
            if (ctl.GetType() == typeof(ToolStripMenuItem))
            {
                for (var i = 0; i < ((ToolStripMenuItem)ctl).DropDownItems.Count; i++)
                {
                    var val = GetValueFromKey(formName + "." + ((ToolStripMenuItem)ctl).DropDownItems[i].Name);
                    if (val != "")
                    {
                        ((ToolStripMenuItem)ctl).DropDownItems[i].Text = val;
                        ((ToolStripMenuItem)ctl).DropDownItems[i].Font = myFont;
                    }
                    val = GetValueFromKey("Enable." + formName + "." + ((ToolStripMenuItem)ctl).DropDownItems[i].Name);
                    if (val == "disable" && ShowAll && !Enabled)
                    {
                        ((ToolStripMenuItem)ctl).DropDownItems[i].Visible = true;
                        ((ToolStripMenuItem)ctl).DropDownItems[i].ForeColor = WinDrawing.Color.Red;
                    }
                    else if (val == "DISABLED" || (Enabled == false && "disable" == val))
                    {
                        ((ToolStripMenuItem)ctl).DropDownItems[i].Visible = false;
                    }
                    else
                    {
                        ((ToolStripMenuItem)ctl).DropDownItems[i].Visible = true;
                    }
                    SetStringForAllSubItems(((ToolStripMenuItem)ctl).DropDownItems[i], formName);
                }
                return;
            }
            // if this is a tab control set string for all the tabs
            if (ctl.GetType() == typeof(TabControl))
            {
                // Tab pages are never hidden: a flagged page gets a red fore colour or a disable
                // tag, others an enable tag, and in the red case the tag is left as it was.
                for (var i = 0; i < ((TabControl)ctl).TabPages.Count; i++)
                {
                    var val = GetValueFromKey(formName + "." + ((TabControl)ctl).TabPages[i].Name);
                    if (val != "")
                    {
                        ((TabControl)ctl).TabPages[i].Text = val;
                        ((TabControl)ctl).TabPages[i].Font = myFont;
                    }
                    val = GetValueFromKey("Enable." + formName + "." + ((TabControl)ctl).TabPages[i].Name);
                    if (val == "disable" && ShowAll && !Enabled)
                    {
                        ((TabControl)ctl).TabPages[i].ForeColor = WinDrawing.Color.Red;
                    }
                    else if (val == "DISABLED" || (Enabled == false && "disable" == val))
                    {
                        ((TabControl)ctl).TabPages[i].Tag = "disable";
                    }
                    else
                    {
                        ((TabControl)ctl).TabPages[i].Tag = "enable";
                    }
                    SetStringForAllSubItems(((TabControl)ctl).TabPages[i], formName);
                }
                return;
            }
            // each control has a hierarchy of child controls
            // some can be nested several levels deep
            try
            {
                // An exception anywhere in this loop, including a failed cast, is swallowed and
                // also skips the remaining siblings at this level.
                for (var j = 0; j < ((Control)ctl).Controls.Count; j++)
                {
                    Control c = (Control)((Control)ctl).Controls[j];
                    var k = GetValueFromKey(formName + "." + c.Name);
                    // A DateTimePicker keeps its own text even when a key matches, but still gets
                    // the visibility rules below.
                    if (k != "" && c.GetType() != typeof(DateTimePicker))
                    {
                        c.Text = k;
                        c.Font = myFont;
                    }
                    // now decide whether to display it as disabled or without functionality
                    k = GetValueFromKey("Enable." + formName + "." + c.Name);
                    if (k == "disable" && ShowAll && !Enabled)
                    {
                        c.Visible = true;
                        c.ForeColor = WinDrawing.Color.Red;
                    }
                    else if (k == "DISABLED" || (Enabled == false && "disable" == k))
                    {
                        c.Visible = false;
                        // Nested group boxes and charts get a disable or enable tag that follows
                        // each call, unlike the top level; nested tab controls get no tag here.
                        if (c.GetType() == typeof(GroupBox) || c.GetType() == typeof(C1Chart))
                        {
                            c.Tag = "disable";
                        }
                    }
                    else
                    {
                        c.Visible = true;
                        if (c.GetType() == typeof(GroupBox) || c.GetType() == typeof(C1Chart))
                        {
                            c.Tag = "enable";
                        }
                    }
                    SetStringForAllSubItems(c, formName);
                }
            }
            catch { }
        }

        /// <summary>
        /// Tooltip-aware twin of the walker above with the same dispatch and visibility rules; only
        /// the generic Control branch assigns tooltips, so menu items and tab pages never get one.
        /// </summary>
        private void SetStringForAllSubItems(object ctl, string formName, ToolTip ttip)
        {
            // if in a menu, set for each of the menu items
            if (ctl.GetType() == typeof(MenuStrip))
            {
                for (var i = 0; i < ((MenuStrip)ctl).Items.Count; i++)
                {
                    var val = GetValueFromKey(formName + "." + ((MenuStrip)ctl).Items[i].Name);
                    if (val != "")
                    {
                        ((MenuStrip)ctl).Items[i].Text = val;
                        ((MenuStrip)ctl).Items[i].Font = myFont;
                    }
                    val = GetValueFromKey("Enable." + formName + "." + ((MenuStrip)ctl).Items[i].Name);
                    if (val == "disable" && ShowAll && !Enabled)
                    {
                        ((MenuStrip)ctl).Items[i].Visible = true;
                        ((MenuStrip)ctl).Items[i].ForeColor = WinDrawing.Color.Red;
                    }
                    else if (val == "DISABLED" || (Enabled == false && "disable" == val))
                    {
                        ((MenuStrip)ctl).Items[i].Visible = false;
                    }
                    else
                    {
                        ((MenuStrip)ctl).Items[i].Visible = true;
                    }
                    SetStringForAllSubItems(((MenuStrip)ctl).Items[i], formName, ttip);
                }
                return;
            }

            // if this is an item in a menu set string for all the dropdown items
            if (ctl.GetType() == typeof(ToolStripMenuItem))
            {
                for (var i = 0; i < ((ToolStripMenuItem)ctl).DropDownItems.Count; i++)
                {
                    var val = GetValueFromKey(formName + "." + ((ToolStripMenuItem)ctl).DropDownItems[i].Name);
                    if (val != "")
                    {
                        ((ToolStripMenuItem)ctl).DropDownItems[i].Text = val;
                        ((ToolStripMenuItem)ctl).DropDownItems[i].Font = myFont;
                    }
                    val = GetValueFromKey("Enable." + formName + "." + ((ToolStripMenuItem)ctl).DropDownItems[i].Name);
                    if (val == "disable" && ShowAll && !Enabled)
                    {
                        ((ToolStripMenuItem)ctl).DropDownItems[i].Visible = true;
                        ((ToolStripMenuItem)ctl).DropDownItems[i].ForeColor = WinDrawing.Color.Red;
                    }
                    else if (val == "DISABLED" || (Enabled == false && "disable" == val))
                    {
                        ((ToolStripMenuItem)ctl).DropDownItems[i].Visible = false;
                    }
                    else
                    {
                        ((ToolStripMenuItem)ctl).DropDownItems[i].Visible = true;
                    }
                    SetStringForAllSubItems(((ToolStripMenuItem)ctl).DropDownItems[i], formName, ttip);
                }
                return;
            }
            // if this is a tab control set string for all the tabs
            if (ctl.GetType() == typeof(TabControl))
            {
                for (var i = 0; i < ((TabControl)ctl).TabPages.Count; i++)
                {
                    var val = GetValueFromKey(formName + "." + ((TabControl)ctl).TabPages[i].Name);
                    if (val != "")
                    {
                        ((TabControl)ctl).TabPages[i].Text = val;
                        ((TabControl)ctl).TabPages[i].Font = myFont;
                    }
                    val = GetValueFromKey("Enable." + formName + "." + ((TabControl)ctl).TabPages[i].Name);
                    if (val == "disable" && ShowAll && !Enabled)
                    {
                        ((TabControl)ctl).TabPages[i].ForeColor = WinDrawing.Color.Red;
                    }
                    else if (val == "DISABLED" || (Enabled == false && "disable" == val))
                    {
                        ((TabControl)ctl).TabPages[i].Tag = "disable";
                    }
                    else
                    {
                        ((TabControl)ctl).TabPages[i].Tag = "enable";
                    }
                    SetStringForAllSubItems(((TabControl)ctl).TabPages[i], formName, ttip);
                }
                return;
            }
            // each control has a hierarchy of child controls
            // some can be nested several levels deep
            try
            {
                for (var j = 0; j < ((Control)ctl).Controls.Count; j++)
                {
                    Control c = (Control)((Control)ctl).Controls[j];
                    string name = c.Name;
                    var k = GetValueFromKey(formName + "." + name);
                    if (k != "" && c.GetType() != typeof(DateTimePicker))
                    {
                        c.Text = k;
                        c.Font = myFont;
                    }
                    // Nested tooltips are keyed by form name and control name only, like the text
                    // keys.
                    string tip = "Tip." + formName + "." + name;
                    var tipVal = GetValueFromKey(tip);
                    if (tipVal != "" && tipVal != tip)
                    {
                        ttip.SetToolTip(c, tipVal);
                    }
                    // now decide whether to display it as disabled or without functionality
                    k = GetValueFromKey("Enable." + formName + "." + c.Name);
                    if (k == "disable" && ShowAll && !Enabled)
                    {
                        c.Visible = true;
                        c.ForeColor = WinDrawing.Color.Red;
                    }
                    else if (k == "DISABLED" || (Enabled == false && "disable" == k))
                    {
                        c.Visible = false;
                        if (c.GetType() == typeof(GroupBox) || c.GetType() == typeof(C1Chart))
                        {
                            c.Tag = "disable";
                        }
                    }
                    else
                    {
                        c.Visible = true;
                        if (c.GetType() == typeof(GroupBox) || c.GetType() == typeof(C1Chart))
                        {
                            c.Tag = "enable";
                        }
                    }
                    SetStringForAllSubItems(c, formName, ttip);
                }
            }
            catch { }
        }
    }
}
