/*
 * Refreshes every tab of the genetics form from the current population (m_Pop) and project
 * (m_Project) settings. SetAllTabs is the entry point: it builds a one-line summary of the genetic
 * assumptions, applies the project table font to every grid, optionally clears filters, redraws
 * each tab still present in tabMain, and enables or disables pairing, kinship and MateRx controls
 * by project flags. SetIndividualVars and resetIndividualFields decide which columns each table
 * shows and check the matching context-menu items. SetMateRx builds the MateRx object from saved
 * or fresh assumptions, and resetIndividualFields reads those assumptions, so SetMateRx must run
 * first. ClearFiltersNoTableUpdates and defaultFilters reset the active filters and rebuild the
 * default filter for each table.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1Chart;
using System.Drawing;
using PMxCoreData;
using Goals;
using MateRxApp;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Single;
using System.Security.Cryptography;
using System.Security.Claims;
using System.Linq;
using System.Xml.Serialization;
using System.Dynamic;

namespace PMx
{
	partial class frmGenetics
	{
        // Set labels and columns on each tab.
        public void SetAllTabs(bool resetFilters)
        {
            // IsLoading stays true until the last line. While it is set, SetMateRx reloads its
            // assumptions from the settings file instead of keeping the ones it already holds.
            IsLoading = true;

            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            // The assumptions text always starts with the founders choice. Each later check
            // appends a "; "-separated segment, so the order of these checks is the order shown to
            // the user. For example, founders included and SomeUNK with KinshipWt 0.5 gives
            // "<Include Founders>; <Unknown Value> = 0.50", with both labels taken from the string
            // library.
            if (m_Pop.InclFounders)
            {
                textBoxGenAssump.Text = m_Project.StringLibrary.LookupValueFromKey("Include Founders");
            }
            else
            {
                textBoxGenAssump.Text = m_Project.StringLibrary.LookupValueFromKey("Do Not Include Founders");
            }

            // The active parentage assumption is shown by its ToString value, not through the
            // string library.
            if (m_Pop.SomeUncertainty)               // assumptions could be changed for KIV, Coancestry, etc..
            {
                textBoxGenAssump.Text = textBoxGenAssump.Text + "; " + m_Project.StringLibrary.LookupValueFromKey("Parentage Assumptions") + " = " + m_Pop.ActiveProbAssumption.ToString();
            }

            // The "0.00" format always shows two decimals, so a weight of 0.125 appears as 0.13.
            if (m_Pop.SomeUNK)
            {
                textBoxGenAssump.Text = textBoxGenAssump.Text + "; " + m_Project.StringLibrary.LookupValueFromKey("Unknown Value") + " = " + m_Pop.KinshipWt.ToString("0.00");
            }
            
            if (m_Pop.hasFixedKinships)
            {
                textBoxGenAssump.Text = textBoxGenAssump.Text + "; " + m_Project.StringLibrary.LookupValueFromKey("Fixed Kinship Weight") + " = " + m_Pop.FixedKinshipWt.ToString("0.00");
            }

            // Group weighting is mentioned only when at least one group exists. With zero groups,
            // neither the weight nor the no-weight phrase is added.
            if (m_Pop.NGroupsCurrent > 0)
            {
                if (m_Pop.WtGroups)
                {
                    textBoxGenAssump.Text = textBoxGenAssump.Text + "; " + m_Project.StringLibrary.LookupValueFromKey("Weight Groups");
                }
                else
                {
                    textBoxGenAssump.Text = textBoxGenAssump.Text + "; " + m_Project.StringLibrary.LookupValueFromKey("Do Not Weight Groups");
                }
            }

            if (m_Pop.UniquePP)
            {
                textBoxGenAssump.Text = textBoxGenAssump.Text + "; " + m_Project.StringLibrary.LookupValueFromKey("Unique Pseudo-founders");
            }

            // Autosomal mode adds nothing. Any other mode uses its enum name as a string-library
            // key, so each mode name needs an entry in the library.
            if (m_Pop.inheritMode != InheritanceMode.Autosomal)
            {
                textBoxGenAssump.Text = textBoxGenAssump.Text + "; " + m_Project.StringLibrary.LookupValueFromKey("Inheritance Mode") + "=" + m_Project.StringLibrary.LookupValueFromKey(m_Pop.inheritMode.ToString());
            }


            // All fourteen grids share the project table font, so a font change in the project
            // shows on every tab at the next refresh.
            fgIndividuals.Font = m_Project.TableFont;
            fgFounders.Font = m_Project.TableFont;
            fgKinship.Font = m_Project.TableFont;
            fgSummary.Font = m_Project.TableFont;
            fgPairFemales.Font = m_Project.TableFont;
            fgPairMales.Font = m_Project.TableFont;
            fgPairwise.Font = m_Project.TableFont;
            fgPairSelected.Font = m_Project.TableFont;
            fgCullPop.Font = m_Project.TableFont;
            fgCullResults.Font = m_Project.TableFont;
            fgCullSelected.Font = m_Project.TableFont;
            fgMetaInds.Font = m_Project.TableFont;
            fgMetaPopList.Font = m_Project.TableFont;
            fgPairResults.Font = m_Project.TableFont;

            // Filters are cleared before any tab is redrawn, so every SetTab call below builds its
            // table with the cleared filters and the rebuilt defaults.
            if (resetFilters)
            {
                ClearFiltersNoTableUpdates();
            }

            // Each tab is redrawn only if its page is still in tabMain. A page taken out of the
            // tab control is skipped, and its grid keeps its old contents.
            if (tabMain.TabPages.Contains(tbpSummary))
            {
                SetTabSummary();
            }

            if (tabMain.TabPages.Contains(tbpFounders))
            { 
                SetTabFounders();
            }

            if (tabMain.TabPages.Contains(tbpIndividuals))
            { 
                SetTabIndividuals();
            }

            // SetTabPairing runs whenever the tab is present. The pairing flag only decides
            // whether its controls can be used, and label48 is shown exactly when they cannot.
            if (tabMain.TabPages.Contains(tbpPairing))
            {
                SetTabPairing();

                // cboPairs gets its Enabled state here, but its Visible state is set later from
                // the MateRx state, so both flags together decide whether it can be used.
                if (m_Project.UsingPairings)
                {
                    btnSpecifyPairs.Enabled = true;
                    btnReadPairs.Enabled = true;
                    btnPairAccept.Enabled = true;
                    btnPairAuto.Enabled = true;
                    btnPairRemove.Enabled = true;
                    btnPairRemoveAll.Enabled = true;
                    btnPairReproGoals.Enabled = true;
                    btnFemalesExport.Enabled = true;
                    btnMalesExport.Enabled = true;
                    btnPairFemalesFilter.Enabled = true;
                    btnPairMalesFilter.Enabled = true;
                    cboPairs.Enabled = true;
                    btnExportPairList.Enabled = true;
                    label48.Visible = false;
                }
                else
                {
                    btnSpecifyPairs.Enabled = false;
                    btnReadPairs.Enabled = false;
                    btnPairAccept.Enabled = false;
                    btnPairAuto.Enabled = false;
                    btnPairRemove.Enabled = false;
                    btnPairRemoveAll.Enabled = false;
                    btnPairReproGoals.Enabled = false;
                    btnFemalesExport.Enabled = false;
                    btnMalesExport.Enabled = false;
                    btnPairFemalesFilter.Enabled = false;
                    btnPairMalesFilter.Enabled = false;
                    cboPairs.Enabled = false;
                    btnExportPairList.Enabled = false;
                    label48.Visible = true;
                }
            }

            // Kinship differs from the other tabs: it is redrawn based on the project's
            // kinship-table flag, not on whether tbpKinship is in tabMain. When the flag is off,
            // the grid is left as it was and only its controls are disabled.
            if (tabMain.TabPages.Contains(tbpCulling))
            {
                SetTabCulls();
            }

            if (m_Project.UsingKinshipTable)
            {
                SetTabKinship();
                cboKinshipAddlCol.Enabled = true;
                cboKinshipSort.Enabled = true;
                btnKinshipFilter.Enabled = true;
                btnKinshipExport.Enabled = true;
                cboKinshipDisplay.Enabled = true;
                label47.Visible = false;
            }
            else
            {
                cboKinshipAddlCol.Enabled = false;
                cboKinshipSort.Enabled = false;
                btnKinshipFilter.Enabled = false;
                btnKinshipExport.Enabled = false;
                cboKinshipDisplay.Enabled = false;
                label47.Visible = true;
            }

            // SetTabPairwiseInfo runs whenever MateRx is in use, even if m_MateRx reports
            // MateRxFail. The controls below are enabled only when MateRx is in use and has not
            // failed.
            if (m_Project.UsingMateRx)
            {
                SetTabPairwiseInfo();
            }

            if (m_Project.UsingMateRx && !m_MateRx.MateRxFail)
            {
                cboPairwise.Enabled = true;
                fgPairwise.Enabled = true;
                txtPairwiseID1.Enabled = true;
                txtPairwiseID2.Enabled = true;
                lblViewDetailsMateRx.Enabled = true;
                cboPairwiseAddlData.Enabled = true;
                btnPairwiseCalc.Enabled = true;
                btnPairwiseExport.Enabled = true;
                btnPairwiseFilter.Enabled = true;
                label31.Visible = true;
                cboPairs.Visible = true;
                cboPairwiseColsSort.Enabled = true;
                cboPairwiseRowsSort.Enabled = true;
                btnMateRxUpdate.Enabled = true;
                label46.Visible = false;
            }
            else
            {
                cboPairwise.Enabled = false;
                fgPairwise.Enabled = false;
                txtPairwiseID1.Enabled = false;
                txtPairwiseID2.Enabled = false;
                lblViewDetailsMateRx.Enabled = false;
                cboPairwiseAddlData.Enabled = false;
                btnPairwiseCalc.Enabled = false;
                btnPairwiseExport.Enabled = false;
                btnPairwiseFilter.Enabled = false;
                cboPairwiseColsSort.Enabled = false;
                cboPairwiseRowsSort.Enabled = false;
                btnMateRxUpdate.Enabled = false;
                label31.Visible = false;
                cboPairs.Visible = false;
                label46.Visible = true;             // show MateRx license not obtained message..
            }

            // SetTabMeta is called with the fixed arguments false and true on every full refresh.
            if (tabMain.TabPages.Contains(tbpMetaPops))
            {
                SetTabMeta(false, true);
            }

            if (tabMain.TabPages.Contains(tbpSettings))
            { 
                SetTabSettings();
            }

            // update graph tab..
            if (tabMain.TabPages.Contains(tbpGraphs))
            { 
                SetTabGraphs();
            }

            // The population statistics label is updated whether or not any tab was redrawn.
            SetCurrentPopStatsLabel();

            // Both change flags are reset because the tabs now reflect the current settings. A
            // flag set inside one of the SetTab calls above is cleared here as well.
            GAsettingsChanged = false;
            MateRxChanged = false;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            IsLoading = false;
        }

        /// <summary>
        /// Builds m_MateRx from the population and the current assumptions, then keeps the
        /// assumptions object the new MateRxType exposes, so later reads of m_MateRxAssumptions see
        /// what MateRx uses.
        /// </summary>
        public void SetMateRx()
        {
            // Assumptions are rebuilt only while the form is loading. Otherwise the assumptions
            // already held, which may have been edited, are passed to the new MateRxType
            // unchanged.
            if (IsLoading)
            {
                // The path is joined by plain string concatenation, so WorkFolder must already end
                // with a directory separator for the saved "MSI.Settings" file to be found.
                if (File.Exists(m_Pop.WorkFolder + "MSI.Settings"))
                {
                    m_MateRxAssumptions = MateRxType.ReadMSISettingFromFile(m_Pop);

                    // A null result from reading the file falls back to default assumptions for
                    // the population, the same as when the file does not exist.
                    if (m_MateRxAssumptions == null)
                    {
                        m_MateRxAssumptions = new MateRxAssumptions(m_Pop);
                    }
                }
                else
                {
                    m_MateRxAssumptions = new MateRxAssumptions(m_Pop);
                }
            }

            // This line runs on every call, loading or not, and needs m_MateRxAssumptions to be
            // set already. If the form is not loading, an earlier call must have set it.
            m_MateRx = new MateRxType(m_Pop, m_MateRxAssumptions, true);
            m_MateRxAssumptions = m_MateRx.MateRx_Assumptions;
        }

        /// <summary>
        /// Calls a public parameterless method of Individual by name and returns its result as
        /// text. For funName "X" the method looked up is "_GetX". If no such method exists, it
        /// returns the text "ERROR" instead of throwing.
        /// </summary>
        private string InvokeIndFun(Individual ind,string funName)
        {
            // GetMethod with only a name matches public methods. It throws AmbiguousMatchException
            // if the name has overloads, so each looked-up name must be unique on Individual.
            System.Reflection.MethodInfo meth = typeof(Individual).GetMethod("_Get" + funName);
            if (meth == null)
                return "ERROR";
            else
            {
                object[] parms = null;
                // A null argument array invokes the method with no arguments. The instance passed
                // as ind is the object the method runs on.
                return meth.Invoke(ind, parms).ToString();
            }
        }

        /// <summary>
        /// Same lookup as InvokeIndFun, but with the prefix "Get" without the underscore. It
        /// returns -9.999 when the method is missing. A found result is rounded to dec decimal
        /// places.
        /// </summary>
        private double InvokeIndFunDbl(Individual ind, string funName, int dec)
        {
            System.Reflection.MethodInfo meth = typeof(Individual).GetMethod("Get" + funName);
            if (meth == null)
                return -9.999;
            object[] parms = null;
            // The unboxing cast needs the method to return exactly double; a float or int result
            // would throw InvalidCastException. Math.Round uses banker's rounding, so with dec 2,
            // 0.125 becomes 0.12 and 0.135 becomes 0.14. dec must be 0 to 15.
            return Math.Round((double)meth.Invoke(ind, parms),dec);

        }

        /// <summary>
        /// Integer version of the same "Get" lookup. It returns -1 for a missing method, so a real
        /// result of -1 cannot be told apart from a missing method.
        /// </summary>
        private int InvokeIndFunInt(Individual ind, string funName)
        {
            System.Reflection.MethodInfo meth = typeof(Individual).GetMethod("Get" + funName);
            if (meth == null)
                return -1;
            else
            {
                object[] parms = null;
                // The cast unboxes, so the method must return int itself; a long or short result
                // would throw InvalidCastException.
                return (int)meth.Invoke(ind, parms);
            }
        }

        /// <summary>
        /// Replaces the contents of lTo with the elements of lFrom in the same order. lTo keeps its
        /// identity, so anything holding a reference to it sees the new contents.
        /// </summary>
        private void CopyStringList(List<string> lFrom,List<string> lTo)
        {
            // Clearing first means lFrom and lTo must be different lists; if both are the same
            // list, it ends up empty.
            lTo.Clear();
            for (int i = 0; i < lFrom.Count; i++)
                lTo.Add(lFrom[i]);
        }

        /// <summary>
        /// Loads the column list of each genetics table from the project, or falls back to a
        /// default, then rebuilds the six column-picker context menus and checks the columns each
        /// table shows.
        /// </summary>
        public void SetIndividualVars()
        {
            if (m_Project.GenTableVarsIndividuals.Count>0)
            {
                // The name "Known" is rewritten to "PedigreeKnown" in the project's own list, not
                // in a copy, so the project keeps the new name after this call. The same step
                // repeats for founders, pair males, pair females and the cull list.
                int x = m_Project.GenTableVarsIndividuals.IndexOf("Known");
                if (x > 0)
                {
                    m_Project.GenTableVarsIndividuals[x] = "PedigreeKnown";
                }
                CopyStringList(m_Project.GenTableVarsIndividuals, this.tableVarsIndividuals);
            }
            else
            {
                // With no saved individual columns, the default set comes from
                // resetIndividualFields, which reads m_MateRxAssumptions and m_Pop.
                resetIndividualFields();
            }

            if (m_Project.GenTableVarsFounders.Count > 0)
            {
                int x = m_Project.GenTableVarsFounders.IndexOf("Known");
                if (x > 0)
                {
                    m_Project.GenTableVarsFounders[x] = "PedigreeKnown";
                }
                CopyStringList(m_Project.GenTableVarsFounders, this.tableVarsFounders);
            }
            else
            {
                // Founders and meta-individual tables have no default columns here, so an empty
                // project list leaves them empty.
                this.tableVarsFounders.Clear();
            }

            if (m_Project.GenTableVarsPairMales.Count > 0)
            {
                int x = m_Project.GenTableVarsPairMales.IndexOf("Known");
                if (x > 0)
                {
                    m_Project.GenTableVarsPairMales[x] = "PedigreeKnown";
                }

                CopyStringList(m_Project.GenTableVarsPairMales, this.tableVarsPairMales);
            }
            else
            {
                // Pair males, pair females and the cull table share the same four default columns
                // when nothing is saved.
                this.tableVarsPairMales.Clear(); // don't include gone or demgone.
                this.tableVarsPairMales.Add("PedigreeKnown");
                this.tableVarsPairMales.Add("AgeYears");
                this.tableVarsPairMales.Add("Location");
                this.tableVarsPairMales.Add("ReproStatus");
            }

            if (m_Project.GenTableVarsPairFemales.Count > 0)
            {
                int x = m_Project.GenTableVarsPairFemales.IndexOf("Known");
                if (x > 0)
                {
                    m_Project.GenTableVarsPairFemales[x] = "PedigreeKnown";
                }

                CopyStringList(m_Project.GenTableVarsPairFemales, this.tableVarsPairFemales);
            }
            else
            {
                this.tableVarsPairFemales.Clear(); // don't include gone or demgone.
                this.tableVarsPairFemales.Add("PedigreeKnown");
                this.tableVarsPairFemales.Add("AgeYears");
                this.tableVarsPairFemales.Add("Location");
                this.tableVarsPairFemales.Add("ReproStatus");
            }

            if (m_Project.GenTableVarsCullPop.Count > 0)
            {
                int x = m_Project.GenTableVarsCullPop.IndexOf("Known");
                if (x > 0)
                {
                    m_Project.GenTableVarsCullPop[x] = "PedigreeKnown";
                }

                CopyStringList(m_Project.GenTableVarsCullPop, this.tableVarsCullPop);
            }
            else
            {
                this.tableVarsCullPop.Clear(); // don't include gone or demgone.
                this.tableVarsCullPop.Add("PedigreeKnown");
                this.tableVarsCullPop.Add("AgeYears");
                this.tableVarsCullPop.Add("Location");
                this.tableVarsCullPop.Add("ReproStatus");
            }

            if (m_Project.GenTableVarsMetaInds.Count > 0)
            {
                CopyStringList(m_Project.GenTableVarsMetaInds, this.tableVarsMetaInds);
            }
            else
            {
                this.tableVarsMetaInds.Clear();
            }

            // The menus are cleared before being refilled, so repeated calls do not add duplicate
            // items.
            ctxFounders.Items.Clear();
            ctxIndividuals.Items.Clear();
            ctxPairMales.Items.Clear();
            ctxPairFemales.Items.Clear();
            ctxCulls.Items.Clear();
            ctxMetaInds.Items.Clear();

            // Every menu gets the same items in the same order, taken from the project's display
            // names. The entry equal to the localized "Selected" is left out.
            for (int i = 0; i < m_Project.IndividualVarNames.Count; i++)
            {
                if (m_Project.IndividualVarNames[i] != m_Project.StringLibrary.LookupValueFromKey("Selected"))
                {
                    ctxFounders.Items.Add(m_Project.IndividualVarNames[i]);
                    ctxIndividuals.Items.Add(m_Project.IndividualVarNames[i]);
                    ctxPairMales.Items.Add(m_Project.IndividualVarNames[i]);
                    ctxPairFemales.Items.Add(m_Project.IndividualVarNames[i]);
                    ctxCulls.Items.Add(m_Project.IndividualVarNames[i]);
                    ctxMetaInds.Items.Add(m_Project.IndividualVarNames[i]);
                }
            }

            // indicate what is selected..
            for (int i = 0; i < this.tableVarsFounders.Count; i++)
            {
                // The position of a column's English name in EnglishVarNames is used as the
                // menu-item index, so this relies on the menu items lining up with that list. For
                // example, if "AgeYears" is at index 5, Items[5] is checked. A name not found
                // gives -1, and an index past the menu's end is skipped instead of throwing.
                int x = m_Project.EnglishVarNames.IndexOf(this.tableVarsFounders[i]);
                if (x >= 0 && x < ctxFounders.Items.Count)
                {
                    ((ToolStripMenuItem)ctxFounders.Items[x]).Checked = true;
                }
            }

            for (int i = 0; i < this.tableVarsIndividuals.Count; i++)
            {
                int x = m_Project.EnglishVarNames.IndexOf(this.tableVarsIndividuals[i]);
                if (x >= 0 && x < ctxIndividuals.Items.Count)
                {
                    ((ToolStripMenuItem)ctxIndividuals.Items[x]).Checked = true;
                }
            }

            for (int i = 0; i < this.tableVarsPairMales.Count; i++)
            {
                int x = m_Project.EnglishVarNames.IndexOf(this.tableVarsPairMales[i]);
                if (x >= 0 && x < ctxPairMales.Items.Count)
                {
                    ((ToolStripMenuItem)ctxPairMales.Items[x]).Checked = true;
                }
            }

            for (int i = 0; i < this.tableVarsPairFemales.Count; i++)
            {
                int x = m_Project.EnglishVarNames.IndexOf(this.tableVarsPairFemales[i]);
                if (x >=0 && x < ctxPairFemales.Items.Count)
                {
                    ((ToolStripMenuItem)ctxPairFemales.Items[x]).Checked = true;
                }
            }

            for (int i = 0; i < this.tableVarsCullPop.Count; i++)
            {
                int x = m_Project.EnglishVarNames.IndexOf(this.tableVarsCullPop[i]);
                if (x >= 0 && x < ctxCulls.Items.Count)
                {
                    ((ToolStripMenuItem)ctxCulls.Items[x]).Checked = true;
                }
            }

            for (int i = 0; i < this.tableVarsMetaInds.Count; i++)
            {
                int x = m_Project.EnglishVarNames.IndexOf(this.tableVarsMetaInds[i]);
                if (x >= 0 && x < ctxMetaInds.Items.Count)
                {
                    ((ToolStripMenuItem)ctxMetaInds.Items[x]).Checked = true;
                }
            }            
        }

        /// <summary>
        /// Rebuilds tableVarsIndividuals as the default column set, walking EnglishVarNames in
        /// order, so default columns appear in that list's order.
        /// </summary>
        private void resetIndividualFields()
        {
            this.tableVarsIndividuals.Clear();
            for (int i = 0; i < m_Project.EnglishVarNames.Count; i++)
            {
                string tVarName = m_Project.EnglishVarNames[i];
                // These four names are never default columns, whatever the data holds.
                if (tVarName != "UniqueID" && tVarName != "Selected" && tVarName != "Gone" && tVarName != "DemGone") // don't set as default
                {
                    // Names starting with "UDF" are added here and skip the switch through
                    // continue; only the name "UDFs" itself is left out.
                    if (tVarName.StartsWith("UDF"))
                    {
                        if (tVarName != "UDFs")
                        {
                            this.tableVarsIndividuals.Add(tVarName);
                        }
                        continue;
                    }
                    switch (tVarName)
                    {
                        case "UDFs":
                            {
                                break;
                            }
                        // Dynamic, lost, history and management-set columns are never default
                        // columns.
                        case "MKdynamic":
                        case "KVdynamic":
                        case "dGDbreedDynamic":
                        case "dGDcullDynamic":
                        case "dGVbreedDynamic":
                        case "dGVcullDynamic":
                        case "CullValueDynamic":
                        case "Lost":
                        case "BreedValueDynamic":
                        case "GenHistory":
                        case "ManagementSetMKs":
                            {
                                break;
                            }
                        case "BalancedRank":
                            {
                                // BalancedRank is a default column only when GV differences
                                // are taken as balanced ranks. This reads m_MateRxAssumptions, so SetMateRx must
                                // have run first.
                                if (m_MateRxAssumptions.GV_Diff_Method == MateRxEnums.gv_diff_method.BalancedRanks)
                                {
                                    this.tableVarsIndividuals.Add(tVarName);
                                }
                                break;
                            }
                        // Each data-dependent column below is added only when m_Pop.fieldplace
                        // holds a positive value for it. A value of zero or less leaves the column
                        // out. The fieldplace members are not always named like the column, for
                        // example SireProb reads SireProbs and Count reads Size.
                        case "ReproStatus":
                            {
                                if (m_Pop.fieldplace.ReproStatus > 0)
                                {
                                    this.tableVarsIndividuals.Add(tVarName);
                                }
                                break;
                            }
                        case "LocalID":
                            {
                                if (m_Pop.fieldplace.LocalID > 0)
                                {
                                    this.tableVarsIndividuals.Add(tVarName);
                                }
                                break;
                            }
                        case "Country":
                            {
                                if (m_Pop.fieldplace.Country > 0)
                                {
                                    this.tableVarsIndividuals.Add(tVarName);
                                }
                                break;
                            }
                        case "Region":
                            {
                                if (m_Pop.fieldplace.Region > 0)
                                {
                                    this.tableVarsIndividuals.Add(tVarName);
                                }
                                break;
                            }
                        case "AsstRepro":
                            {
                                if (m_Pop.fieldplace.AsstRepro > 0)
                                {
                                    this.tableVarsIndividuals.Add(tVarName);
                                }
                                break;
                            }
                        case "SireAR":
                            {
                                if (m_Pop.fieldplace.SireAR > 0)
                                {
                                    this.tableVarsIndividuals.Add(tVarName);
                                }
                                break;
                            }
                        case "DamAR":
                            {
                                if (m_Pop.fieldplace.DamAR > 0)
                                {
                                    this.tableVarsIndividuals.Add(tVarName);
                                }
                                break;
                            }
                        case "HouseName":
                            {
                                if (m_Pop.fieldplace.HouseName > 0)
                                {
                                    this.tableVarsIndividuals.Add(tVarName);
                                }
                                break;
                            }
                        case "SocialGroup":
                            {
                                if (m_Pop.fieldplace.SocialGroup > 0)
                                {
                                    this.tableVarsIndividuals.Add(tVarName);
                                }
                                break;
                            }
                        case "OtherID":
                            {
                                if (m_Pop.fieldplace.OtherID > 0)
                                {
                                    this.tableVarsIndividuals.Add(tVarName);
                                }
                                break;
                            }
                        case "Flag":
                            {
                                if (m_Pop.fieldplace.Flag > 0)
                                {
                                    this.tableVarsIndividuals.Add(tVarName);
                                }
                                break;
                            }
                        case "SireProb":
                            {
                                if (m_Pop.fieldplace.SireProbs > 0)
                                {
                                    this.tableVarsIndividuals.Add(tVarName);
                                }
                                break;
                            }
                        case "DamProb":
                            {
                                if (m_Pop.fieldplace.DamProbs > 0)
                                {
                                    this.tableVarsIndividuals.Add(tVarName);
                                }
                                break;
                            }
                        case "Program":
                            {
                                if (m_Pop.fieldplace.Program > 0)
                                {
                                    this.tableVarsIndividuals.Add(tVarName);
                                }
                                break;
                            }
                        case "ReproGoals":
                            {
                                if (m_Pop.fieldplace.ReproGoals > 0)
                                {
                                    this.tableVarsIndividuals.Add(tVarName);
                                }
                                break;
                            }
                        case "Entity":
                            {
                                if (m_Pop.fieldplace.Entity > 0)
                                {
                                    this.tableVarsIndividuals.Add(tVarName);
                                }
                                break;
                            }
                        case "Associations":
                            {
                                if (m_Pop.fieldplace.Assocs > 0)
                                {
                                    this.tableVarsIndividuals.Add(tVarName);
                                }
                                break;
                            }
                        case "Count":
                            {
                                if (m_Pop.fieldplace.Size > 0)
                                {
                                    this.tableVarsIndividuals.Add(tVarName);
                                }
                                break;
                            }
                        case "MatingType":
                            {
                                if (m_Pop.fieldplace.MatingType > 0)
                                {
                                    this.tableVarsIndividuals.Add(tVarName);
                                }
                                break;
                            }
                        case "BirthType":
                            {
                                if (m_Pop.fieldplace.BirthType > 0)
                                {
                                    this.tableVarsIndividuals.Add(tVarName);
                                }
                                break;
                            }
                        // KinshipsKnown depends on the population's useKnowns setting, not on
                        // fieldplace.
                        case "KinshipsKnown":
                            {
                                if (m_Pop.useKnowns)
                                {
                                    this.tableVarsIndividuals.Add(tVarName);
                                }
                                break;
                            }
                        case "AnalyticInfluence":
                            {
                                // AnalyticInfluence needs known kinships and genetic assumptions
                                // later than the OmitUnk group in the enum order, i.e. ones that
                                // give unknown ancestors a value.
                                if (m_Pop.useKnowns && m_Pop.Assumptions > GeneticsAssumptions.OmitUnk_OmitUncertain)
                                {
                                    this.tableVarsIndividuals.Add(tVarName);
                                }
                                break;
                            }

                        // Any name not matched above, including names added to EnglishVarNames
                        // later, becomes a default column.
                        default:
                            {
                                this.tableVarsIndividuals.Add(tVarName);
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Makes every column of the grid visible again and resets the style of each scrollable
        /// column to the grid's "Normal" style. Fixed and frozen columns keep their own styles.
        /// </summary>
        private void CleanAllCols(C1.Win.C1FlexGrid.C1FlexGrid fg)
        {
            for (int i = 0; i < fg.Cols.Count; i++)
            {
                fg.Cols[i].Visible = true;
                // Frozen columns follow the fixed ones, so the first column to restyle is at Fixed
                // + Frozen. With Fixed 1 and Frozen 2, columns 0 to 2 keep their style and column
                // 3 onward is reset.
                if (i >= (fg.Cols.Frozen + fg.Cols.Fixed))
                {
                    fg.Cols[i].Style = fg.Styles["Normal"];
                }
            }
        }

        /// <summary>
        /// Clears every genetics table filter stored in the project, including
        /// MainTableFilterSelection, and updates each filter label to match. It does not redraw any
        /// table, so callers such as SetAllTabs redraw the tabs afterwards.
        /// </summary>
        public void ClearFiltersNoTableUpdates()
        {
            m_Project.GenTableFilterCull = null;
            m_Project.GenTableFilterFounder = null;
            m_Project.GenTableFilterIndividual = null;
            m_Project.GenTableFilterKinship = null;
            m_Project.GenTableFilterPairFemales = null;
            m_Project.GenTableFilterPairMales = null;
            m_Project.MainTableFilterSelection = null;
            m_Project.GenTableFilterPairwise = null;
            m_Project.GenTableFilterMeta = null;
            m_Project.GenTableFilterGraphInd = null;

            // Each label gets the filter just set to null, so it shows the no-filter state for its
            // grid.
            SetFilterLabel(fgCullPop, m_Project.GenTableFilterCull, lblCullFilter);
            SetFilterLabel(fgFounders, m_Project.GenTableFilterFounder, lblFoundersFilter);
            SetFilterLabel(fgIndividuals, m_Project.GenTableFilterIndividual, lblIndividualFilter);
            SetFilterLabel(fgKinship, m_Project.GenTableFilterKinship, lblKinshipFilter);
            SetFilterLabel(fgPairFemales, m_Project.GenTableFilterPairFemales, lblPairFemalesFilter);
            SetFilterLabel(fgPairMales, m_Project.GenTableFilterPairMales, lblPairMalesFilter);
            SetFilterLabel(fgPairwise, m_Project.GenTableFilterPairwise, lblPairwiseFilter);
            SetFilterLabel(fgMetaInds, m_Project.GenTableFilterMeta, lblMetaFilter);
            // The graph filter label uses a different SetFilterLabel overload, with no grid and a
            // trailing -1.
            SetFilterLabel(m_Project.GenTableFilterGraphInd, lblGraphsFilter, -1);

            // Defaults are rebuilt after clearing, so they pick up the current AllowDeadPairs
            // setting and localized strings.
            defaultFilters();
        }

        /// <summary>
        /// Rebuilds the default filter for each table. A null default means that table has no
        /// default filter. In each TableFilter, the ColName, enColName, Val and Op lists are
        /// parallel, so each condition must add exactly one entry to all four, in the same order.
        /// </summary>
        private void defaultFilters()
        {
            defaultFilterIndividual = null;
            // The founder default keeps a row if either condition holds: PotentialRetention above
            // 0 or Descendants above 0. ColName holds the localized column label, and enColName
            // holds the English name.
            defaultFilterFounder = new TableFilter();
            defaultFilterFounder.AllMustBeTrue = false;
            defaultFilterFounder.AnyTrue = true;
            defaultFilterFounder.ColName.Add(m_Project.StringLibrary.LookupValueFromKey("PotentialRetention"));
            defaultFilterFounder.enColName.Add("PotentialRetention");
            defaultFilterFounder.Val.Add("0");
            defaultFilterFounder.Op.Add(">");
            defaultFilterFounder.ColName.Add(m_Project.StringLibrary.LookupValueFromKey("Descendants"));
            defaultFilterFounder.enColName.Add("Descendants");
            defaultFilterFounder.Val.Add("0");
            defaultFilterFounder.Op.Add(">");

            defaultFilterKinship = new TableFilter();
            defaultFilterKinship.AllMustBeTrue = true;
            defaultFilterKinship.ColName.Add(m_Project.StringLibrary.LookupValueFromKey("GenManaged"));
            defaultFilterKinship.enColName.Add("GenManaged");
            defaultFilterKinship.Val.Add("true");
            defaultFilterKinship.Op.Add("=");

            // The pair-male default matches Sex equal to the localized "Male" or "Hermaphrodite".
            // The compared values are localized, unlike the literal "true" used for GenManaged.
            defaultFilterPairMales = new TableFilter();
            defaultFilterPairMales.AllMustBeTrue = false;
            defaultFilterPairMales.AnyTrue = true;
            defaultFilterPairMales.ColName.Add(m_Project.StringLibrary.LookupValueFromKey("Sex"));
            defaultFilterPairMales.enColName.Add("Sex");
            defaultFilterPairMales.Val.Add(m_Project.StringLibrary.LookupValueFromKey("Male"));
            defaultFilterPairMales.Op.Add("=");
            defaultFilterPairMales.ColName.Add(m_Project.StringLibrary.LookupValueFromKey("Sex"));
            defaultFilterPairMales.enColName.Add("Sex");
            defaultFilterPairMales.Val.Add(m_Project.StringLibrary.LookupValueFromKey("Hermaphrodite"));
            defaultFilterPairMales.Op.Add("=");
            // When dead pairs are allowed, a third condition, GenManaged = true, is added. AnyTrue
            // is turned off and compound rules are turned on, so the conditions are combined by
            // FilterRules instead of by a simple any/all test.
            if (m_Project.AllowDeadPairs) {
                defaultFilterPairMales.AnyTrue = false;
                defaultFilterPairMales.CompoundConditions = true;
                defaultFilterPairMales.ColName.Add(m_Project.StringLibrary.LookupValueFromKey("GenManaged"));
                defaultFilterPairMales.enColName.Add("GenManaged");
                defaultFilterPairMales.Val.Add("true");
                defaultFilterPairMales.Op.Add("=");
                // The rule numbers are 1-based positions in the condition lists, so 1 and 2 are
                // the two Sex tests and 3 is GenManaged. Adding or reordering conditions means
                // updating this rule. The female filter below repeats the same pattern.
                defaultFilterPairMales.FilterRules = "(1 OR 2) AND 3";
            }
            
            defaultFilterPairFemales = new TableFilter();
            defaultFilterPairFemales.AllMustBeTrue = false;
            defaultFilterPairFemales.AnyTrue = true;
            defaultFilterPairFemales.ColName.Add(m_Project.StringLibrary.LookupValueFromKey("Sex"));
            defaultFilterPairFemales.enColName.Add("Sex");
            defaultFilterPairFemales.Val.Add(m_Project.StringLibrary.LookupValueFromKey("Female"));
            defaultFilterPairFemales.Op.Add("=");
            defaultFilterPairFemales.ColName.Add(m_Project.StringLibrary.LookupValueFromKey("Sex"));
            defaultFilterPairFemales.enColName.Add("Sex");
            defaultFilterPairFemales.Val.Add(m_Project.StringLibrary.LookupValueFromKey("Hermaphrodite"));
            defaultFilterPairFemales.Op.Add("=");
            if (m_Project.AllowDeadPairs) {
                defaultFilterPairFemales.AnyTrue = false;
                defaultFilterPairFemales.CompoundConditions = true;
                defaultFilterPairFemales.ColName.Add(m_Project.StringLibrary.LookupValueFromKey("GenManaged"));
                defaultFilterPairFemales.enColName.Add("GenManaged");
                defaultFilterPairFemales.Val.Add("true");
                defaultFilterPairFemales.Op.Add("=");
                defaultFilterPairFemales.FilterRules = "(1 OR 2) AND 3";
            }

            // The individual, cull and pairwise tables have no default filter.
            defaultFilterCull = null;
            defaultFilterPairwise = null; 

            // The meta-individual and graph defaults both keep only rows with GenManaged equal to
            // "true", and the single condition must hold.
            defaultFilterMeta = new TableFilter();
            defaultFilterMeta.AllMustBeTrue = true;
            defaultFilterMeta.ColName.Add(m_Project.StringLibrary.LookupValueFromKey("GenManaged"));
            defaultFilterMeta.enColName.Add("GenManaged");
            defaultFilterMeta.Val.Add("true");
            defaultFilterMeta.Op.Add("=");
            
            defaultFilterGraphInd = new TableFilter();
            defaultFilterGraphInd.AllMustBeTrue = true;
            defaultFilterGraphInd.ColName.Add(m_Project.StringLibrary.LookupValueFromKey("GenManaged"));
            defaultFilterGraphInd.enColName.Add("GenManaged");
            defaultFilterGraphInd.Val.Add("true");
            defaultFilterGraphInd.Op.Add("=");
        }
	}
}
