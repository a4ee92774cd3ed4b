/*
 * Shows one animal's record in a window: core data, pedigree, geography, reproduction and a grid
 * of per-animal user-defined fields, all read from the project's demography and genetics
 * population. The one-individual constructor builds and fills a window, while the list
 * constructors only launch one such window per ID or individual. fillForm writes every label and
 * list and raises isLoading so that selection events fired by data binding do not open windows.
 * Selecting an offspring, prior mate or parent ID opens another window for that animal. Close
 * buttons and pin images are kept in step across every open form whose Name contains
 * "frmIndividual", reached through Application.OpenForms. In the project's string-editing mode,
 * clicks on labels, groups, grids, check boxes and list boxes are handed to the project's editors.
 */
using PMxCoreData;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Genetics;
using Demography;
using C1.Win.C1FlexGrid;

namespace PMx {
  public partial class frmIndividual : Form {
    List<PMxCoreData.Individual> iList;
    DemographyType m_demog;
    Population m_pop;
    /// <summary>
    /// The individual being displayed; replaced by the lookup in txtID_KeyDown when a new ID is
    /// entered.
    /// </summary>
    PMxCoreData.Individual i;
    PMxProject m_project;
    /// <summary>
    /// True only while fillForm runs, so the SelectedIndexChanged handlers ignore changes caused by
    /// binding and clearing the lists.
    /// </summary>
    bool isLoading;
    /// <summary>
    /// Current width state, set only by resizeForm and flipped by btnDetail_Click.
    /// </summary>
    bool isExpanded;
    /// <summary>
    /// Reference to Application.OpenForms, used to reach the other individual windows; it must be
    /// set before setPinnedImage and setMultipleCloseOptions, which both loop over it.
    /// </summary>
    FormCollection fc;

    /// <summary>
    /// If either argument is null the constructor returns before any control is created or filled.
    /// </summary>
    public frmIndividual(PMxCoreData.Individual me, PMxProject project) {
      if (me == null || project == null)
        return;

      InitializeComponent();

      i = me;
      m_project = project;
      // The demography supplies the sex-specific life tables for life expectancy; the population
      // supplies ID lookup, UDF values and MK counts.
      m_demog = m_project.Demog;
      m_pop = m_project.GenPopulation;

      iList = m_pop.IndividualListMaster;

      gbCore.Text = PMxWarning.StringLibrary.LookupValueFromKey("Core Data");
      gbGenealogy.Text = PMxWarning.StringLibrary.LookupValueFromKey("Pedigree");
      gbLocation.Text = PMxWarning.StringLibrary.LookupValueFromKey("Current Geography");
      gbRepro.Text = PMxWarning.StringLibrary.LookupValueFromKey("Reproduction");
      gbUDFs.Text = "UDFs";
      btnCloseThis.Text = PMxWarning.StringLibrary.LookupValueFromKey("Close");
      btnCloseAll.Text = PMxWarning.StringLibrary.LookupValueFromKey("Close All");
      btnCloseOthers.Text = PMxWarning.StringLibrary.LookupValueFromKey("Close Others");

      btnCloseAll.Visible = false;
      btnCloseOthers.Visible = false;
      lbParents.Visible = false;

      // New windows open at the width given by the project's IsfrmIndividualExpanded flag, the
      // same flag the pin button toggles.
      resizeForm(m_project.IsfrmIndividualExpanded);

      fc = Application.OpenForms;

      setPinnedImage();

      // This window is not yet shown, so the count covers only the individual windows already
      // open; one or more turns on the CloseAll/CloseOthers buttons here and on each of them.
      int formCount = 0;
      if (fc != null) {
        foreach (Form f in fc) {
          if (f.Name.Contains("frmIndividual")) {
            formCount++;
          }
        }
        if (formCount == 0) {
          setMultipleCloseOptions(false);
        }
        else {
          setMultipleCloseOptions(true);
        }
      }

      // Filled last, once all controls and project references are in place.
      fillForm(i);
    }

    /// <summary>
    /// Acts only as a launcher: openForms creates and shows a separate window for each ID it can
    /// find, and this object's own controls are not built.
    /// </summary>
    public frmIndividual(List<string> il, PMxProject project) {
      m_project = project;
      m_pop = project?.GenPopulation;
      openForms(il);
    }

    /// <summary>
    /// Launcher only: each individual gets its own window through the one-individual constructor
    /// and is shown at once.
    /// </summary>
    public frmIndividual(List<PMxCoreData.Individual> il, PMxProject project) {
      foreach (PMxCoreData.Individual i1 in il) {
        frmIndividual f = new frmIndividual(i1, project);
        f.Show();
      }
    }

    private void fillForm(PMxCoreData.Individual i) {
      // Setting DataSource and SelectedIndex below raises SelectedIndexChanged; the flag stops
      // lbNOffspring_SelectedIndexChanged from opening windows during the fill.
      isLoading = true;

      txtID.Text = i.ID;
      this.Text = i.ID;

      cbAlive.Text = PMxWarning.StringLibrary.LookupValueFromKey("Alive");
      cbAlive.Checked = i.Alive;
      cbDemogSelected.Text = PMxWarning.StringLibrary.LookupValueFromKey("Demog Selected");
      cbDemogSelected.Checked = i.DemSelected;
      cbGenManaged.Text = PMxWarning.StringLibrary.LookupValueFromKey("GenManaged");
      cbGenManaged.Checked = i.GenManaged;
      cbDemManaged.Text = PMxWarning.StringLibrary.LookupValueFromKey("DemManaged");
      cbDemManaged.Checked = i.DemManaged;

      // Shows age, then life expectancy from the model life table for the individual's sex; any
      // sex other than Female uses the male table, e.g. a female aged 4 shows "4/" followed by the
      // female table's value.
      lblAge.Text = PMxWarning.StringLibrary.LookupValueFromKey("Age/Life Ex:") + " " + i._GetAgeYears() + "/" + ((i.Sex == SexCode.Female ? m_demog.FemaleModelLT : m_demog.MaleModelLT)._GetIndividualsEx(i));
      lblDOB.Text = PMxWarning.StringLibrary.LookupValueFromKey("DOB") + ": " + i._GetBirthDate();
      // A "~" suffix with the estimated date is added only when the estimate type is not Exact;
      // DOD below follows the same rule.
      if (i.DOBEst.Type != DateEstTypes.Exact) {
        lblDOB.Text += " ~" + i._GetBirthDateEst();
      }
      lblDOD.Text = PMxWarning.StringLibrary.LookupValueFromKey("DOD") + ": " + i._GetDeathDate();
      if (i.DODEst.Type != DateEstTypes.Exact) {
        lblDOD.Text += " ~" + i._GetDeathDateEst();
      }
      lblID.Text = PMxWarning.StringLibrary.LookupValueFromKey("ID") + ": ";
      lblName.Text = PMxWarning.StringLibrary.LookupValueFromKey("Name") + ": " + i.HouseName;
      lblSex.Text = PMxWarning.StringLibrary.LookupValueFromKey("Sex") + ": " + i._GetSex();
      lblBirthType.Text = PMxWarning.StringLibrary.LookupValueFromKey("Birth Type") + ": " + i._GetBirthType();
      lblrearing.Text = PMxWarning.StringLibrary.LookupValueFromKey("Rearing") + ": " + m_pop.GetAnimUDF(i, "Rearing");

      lblSire.Text = PMxWarning.StringLibrary.LookupValueFromKey("Sire(s)") + ": " + i._GetSire();
      lblDams.Text = PMxWarning.StringLibrary.LookupValueFromKey("Dam(s)") + ": " + i._GetDam();
      lblKnown.Text = "% " + PMxWarning.StringLibrary.LookupValueFromKey("PedigreeKnown") + ": " + i._GetPedigreeKnown();
      lblKnown.Text = "% " + PMxWarning.StringLibrary.LookupValueFromKey("AnalyticInfluence") + ": " + i._GetAnalyticInfluence();
      lblCertain.Text = "% " + PMxWarning.StringLibrary.LookupValueFromKey("Certain") + ": " + i._GetCertainty();
      lblMK.Text = "MK: " + i._GetMK() + "/" + PMxWarning.StringLibrary.LookupValueFromKey("Rank") + "; " + i._GetMKRank();
      // n stays empty when sex is neither female nor male, so the "out of" part is left off; e.g.
      // a male with NMKMales of 40 gets " out of 40" appended.
      string n = "";
      if (i.Sex == SexCode.Female) {
        n = m_pop.NMKFemales.ToString();
      }
      else if (i.Sex == SexCode.Male) {
        n = m_pop.NMKMales.ToString();
      }

      if (n != "") {
        lblMK.Text += " " + PMxWarning.StringLibrary.LookupValueFromKey("out of") + " " + n;
      }
      lblF.Text = "F: " + i._GetF();
      lblSireProbs.Text = PMxWarning.StringLibrary.LookupValueFromKey("Proportion") + ": " + i._GetSireProb();
      lblDamProbs.Text = PMxWarning.StringLibrary.LookupValueFromKey("Proportion") + ": " + i._GetDamProb();
      lblGeneration.Text = PMxWarning.StringLibrary.LookupValueFromKey("Generation") + ": " + i._GetGen();

      lblAssociation.Text = PMxWarning.StringLibrary.LookupValueFromKey("Association(s)") + ": " + i._GetAssociations();
      lblCountry.Text = PMxWarning.StringLibrary.LookupValueFromKey("Country") + ": " + i._GetCountry();
      lblLocation.Text = PMxWarning.StringLibrary.LookupValueFromKey("Location") + "/" + PMxWarning.StringLibrary.LookupValueFromKey("Local ID") + ": " + i._GetLocation() + "/" + i._GetLocalID();
      lblMgmtSets.Text = PMxWarning.StringLibrary.LookupValueFromKey("Mgmt Sets") + ": " + i._GetManagementSets();
      lblRegion.Text = PMxWarning.StringLibrary.LookupValueFromKey("Region") + ": " + i.Region;

      lblReproStatus.Text = PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + i._GetReproStatus();
      lblNOffspring.Text = PMxWarning.StringLibrary.LookupValueFromKey("# Offspring") + ": " + i._GetNOffspring();
      lblNLivingOffspring.Text = PMxWarning.StringLibrary.LookupValueFromKey("# Living Offspring") + ": " + i._GetNLivingOffspring();
      lblNLitters.Text = PMxWarning.StringLibrary.LookupValueFromKey("# Litters") + ": " + m_pop.GetAnimUDF(i, "No_Litters");
      lblLastReproDate.Text = PMxWarning.StringLibrary.LookupValueFromKey("Last Reproduction") + ": " + i._GetLastReproDate();
      lblVx.Text = "Vx:" + i._GetVx();

      //Get Offspring
      List<string> offs = new List<string>();
      List<string> livingoffs = new List<string>();
      // Every offspring goes into offs and the living ones also into livingoffs, so the living
      // list is always a subset of the full list.
      foreach (Individual ioff in i.Offspring) {
        offs.Add(ioff.ID);
        if (ioff.Alive) {
          livingoffs.Add(ioff.ID);
        }
      }

      lbNOffspring.DataSource = offs;
      lbNLivingOffspring.DataSource = livingoffs;

      // Clears the selection that binding makes, so no child is highlighted and a later click is a
      // real choice that opens that child.
      lbNOffspring.SelectedIndex = -1;
      lbNLivingOffspring.SelectedIndex = -1;

      //Get Prior Mates
      List<string> pmates = new List<string>();
      foreach (Individual imates in i.GetPriorMates()) {
        pmates.Add(imates.ID);
      }

      lbPriorMates.DataSource = pmates;
      lbPriorMates.SelectedIndex = -1;

      //Get UDFs
      fgUDFs.Cols.Count = 2;
      // One row per population UDF plus header row 0; with 3 UDFs the grid has 4 rows and data
      // fills rows 1 to 3.
      fgUDFs.Rows.Count = m_pop.UDFvars.Count + 1; //header row

      fgUDFs[0, 0] = "UDF";
      fgUDFs[0, 1] = PMxWarning.StringLibrary.LookupValueFromKey("Value");

      // Starts at 1 to skip the header; the post-increment in the value cell moves to the next row
      // only after both cells of the current row are written.
      int ii = 1;
      foreach (string s in m_pop.UDFvars) {
        fgUDFs[ii, 0] = s;
        fgUDFs[(ii++), 1] = m_pop.GetAnimUDF(i, s);
      }

      fgUDFs.AutoSizeCols();
      fgUDFs.Cols[1].TextAlign = TextAlignEnum.LeftCenter;

      isLoading = false;
    }

    private void btnClose_Click(object sender, EventArgs e) {
      // Closes and releases this window only; other individual windows stay open.
      this.Dispose();
    }

    private void txtID_KeyDown(object sender, KeyEventArgs e) {
      // On Enter the typed ID is looked up; an unknown ID shows a warning and the labels keep
      // their previous content.
      if (e.KeyCode == Keys.Return) {
        i = m_pop.GetIndividual(txtID.Text);

        if (i == null) {
          new PMxWarning("Individual not found").DisplayMessage();
          return;
        }

        fillForm(i);
      }
    }

    /// <summary>
    /// Shared by the offspring, living offspring and prior mates lists, and by lbParents through
    /// lbParents_SelectedIndexChanged; lb.Text is the selected ID, and a new window opens only if
    /// the population finds it.
    /// </summary>
    private void lbNOffspring_SelectedIndexChanged(object sender, EventArgs e) {
      if (isLoading) {
        return;
      }

      ListBox lb = (ListBox)sender;

      Individual iChild = m_pop.GetIndividual(lb.Text);

      if (iChild != null) {
        frmIndividual f = new frmIndividual(iChild, m_project);
        f.Show();
      }
    }

    private void lblSire_Click(object sender, EventArgs e) {
      // ParseParents works on the label's full text; a result of exactly two entries is treated as
      // a single parent whose ID is element 1 and opened directly.
      List<string> sires = m_pop.ParseParents(lblSire.Text);

      if (sires.Count == 2) {
        //parse lookup for individuals and display an individual form onscreen
        openForms(sires[1]);
        return;
      }

      // Appended last so lbParents_SelectedIndexChanged can recognise it as the item at index
      // Count - 1 and hide the list.
      sires.Add(PMxWarning.StringLibrary.LookupValueFromKey("Close"));
      lbParents.DataSource = sires;
      lbParents.Visible = true;
    }

    private void lblDams_Click(object sender, EventArgs e) {
      List<string> dams = m_pop.ParseParents(lblDams.Text);

      if (dams.Count == 2) {
        //parse lookup for individuals and display an individual form onscreen
        openForms(dams[1]);
        return;
      }

      dams.Add(PMxWarning.StringLibrary.LookupValueFromKey("Close"));
      lbParents.DataSource = dams;
      lbParents.Visible = true;
    }

    /// <summary>
    /// IDs are trimmed before lookup, blank entries are skipped and IDs the population cannot find
    /// are ignored without a message; each found ID gets its own shown window.
    /// </summary>
    private void openForms(List<string> s) {
      string ss = "";
      foreach (var item in s) {
        ss = item.Trim();
        if (ss == "") {
          continue;
        }
        Individual i1 = m_pop.GetIndividual(ss);

        if (i1 != null) {
          frmIndividual f = new frmIndividual(i1, m_project);
          f.Show();
        }

      }
    }

    private void openForms(string s) {
      List<string> sList = new List<string>();
      sList.Add(s);
      openForms(sList);
    }

    private void btnPin_Click(object sender, EventArgs e) {
      // Toggles the project-wide flag that sets the width of windows opened later; the current
      // window's width is left as it is.
      m_project.IsfrmIndividualExpanded = !m_project.IsfrmIndividualExpanded;

      setPinnedImage();
    }

    /// <summary>
    /// Considered that collapsed resize is 725, expanded is 1030
    /// </summary>
    /// <param name="expanded"></param>
    private void resizeForm(bool expanded) {
      // The details button shows the Collapse image while wide and the Expand image while narrow,
      // matching what a click on it will do.
      if (expanded) {
        this.Width = 1030;
        isExpanded = true;
        btnDetails.Image = PMx.Properties.Resources.Collapse;
      }
      else {
        this.Width = 725;
        isExpanded = false;
        btnDetails.Image = PMx.Properties.Resources.Expand;
      }
    }

    private void setPinnedImage() {
      if (m_project.IsfrmIndividualExpanded) {
        btnPin.Image = PMx.Properties.Resources.Pinned;
      }
      else {
        btnPin.Image = PMx.Properties.Resources.Unpinned;
      }

      // Applies the same pin image to every open individual window, so all of them reflect the one
      // shared project flag.
      foreach (Form frm in fc) {
        if (frm.Name.Contains("frmIndividual")) {
          frmIndividual fmi = (frmIndividual)frm;

          if (m_project.IsfrmIndividualExpanded) {
            fmi.btnPin.Image = PMx.Properties.Resources.Pinned;
          }
          else {
            fmi.btnPin.Image = PMx.Properties.Resources.Unpinned;
          }
        }
      }
    }
    //http://stackoverflow.com/questions/1873873/accessing-another-form-in-vb-dot-net ex. how to access other open forms's objects

    private void btnDetail_Click(object sender, EventArgs e) {
      // In string-editing mode the click goes to the project's button editor first; when that
      // returns true the resize is skipped.
      if (m_project.edittingPMxStrings) { //only need for buttons
        if (sender != null) {  //editting a button leads to a log warning about the form resizing on children forms.
          if (m_project.editPMxBtn(Name, (Button)sender)) {
            return;
          }
        }
      }
      resizeForm(!isExpanded);
    }

    /// <summary>
    /// Visibility of the two extra buttons changes here and on every open individual window; the
    /// Close/Close This caption changes only on this one.
    /// </summary>
    private void setMultipleCloseOptions(bool IsMultOpen) {
      if (IsMultOpen) {
        btnCloseAll.Visible = true;
        btnCloseOthers.Visible = true;
        btnCloseThis.Text = PMxWarning.StringLibrary.LookupValueFromKey("Close This");
        foreach (Form frm in fc) {
          if (frm.Name.Contains("frmIndividual")) {
            frmIndividual fmi = (frmIndividual)frm;

            fmi.btnCloseAll.Visible = true;
            fmi.btnCloseOthers.Visible = true;
          }
        }
      }
      else {
        btnCloseAll.Visible = false;
        btnCloseOthers.Visible = false;
        btnCloseThis.Text = PMxWarning.StringLibrary.LookupValueFromKey("Close");
        foreach (Form frm in fc) {
          if (frm.Name.Contains("frmIndividual")) {
            frmIndividual fmi = (frmIndividual)frm;

            fmi.btnCloseAll.Visible = false;
            fmi.btnCloseOthers.Visible = false;
          }
        }
      }
    }

    private void btnCloseAll_Click(object sender, EventArgs e) {
      // Closes the other windows first, then disposes this one.
      btnCloseOthers_Click(null, null);
      this.Dispose();
    }

    private void btnCloseOthers_Click(object sender, EventArgs e) {
      // Windows whose ID box holds the same text as this one are kept; every other individual
      // window found is disposed.
      string name = txtID.Text;
      // Walks backward because disposing a form removes it from the open-forms collection, which
      // would shift the later indices of a forward loop.
      for (int i = fc.Count - 1; i > 0; i--) {
        if (fc[i].Name.Contains("frmIndividual")) {
          frmIndividual f = (frmIndividual)fc[i];
          if (f.txtID.Text != name) {
            f.Dispose();
          }
        }
      }

      setMultipleCloseOptions(false);
    }

    private void lbParents_SelectedIndexChanged(object sender, EventArgs e) {
      // The last entry is the "Close" item added by lblSire_Click or lblDams_Click: picking it
      // hides the list, while any other entry is opened through the offspring handler.
      if (lbParents.SelectedIndex == lbParents.Items.Count - 1) {
        lbParents.Visible = false;
        return;
      }

      lbNOffspring_SelectedIndexChanged(sender, e);
    }

    public static void OpenIndividualFormsFromString(string s, PMxProject project) {
      List<Individual> iList = new List<Individual>();

      char[] delimiters = { ';', ':', '|', '[', ']', '(', ')' };
      // Splits on these separators, so "A1(B2)|C3" yields A1, B2 and C3 plus empty pieces; empty
      // pieces are skipped, and the rest are looked up as split, without trimming.
      string[] il = s.Split(delimiters);

      foreach (var id in il) {
        if (id.Trim() != "") {
          Individual iTemp = project.GenPopulation.GetIndividual(id);
          if (iTemp != null) {
            iList.Add(iTemp);
          }
        }
      }

      // Windows are launched only when at least one ID resolved to an individual; unknown IDs are
      // dropped without a message.
      if (iList != null && iList.Count > 0) {
        new frmIndividual(iList, project);
      }
    }

    #region "PMxStrings - Translation Methods"
    /// <summary>
    /// Each translation handler acts only in the project's edittingPMxStrings mode, passing this
    /// form's Name and the clicked control to the editor for that control type; group boxes are
    /// wired through their Enter event rather than Click.
    /// </summary>
    private void lbl_Click(object sender, EventArgs e) {
      if (m_project.edittingPMxStrings) {
        if (sender != null) {
          m_project.editPMxLbl(Name, (Label)sender);
        }
      }
    }
    private void pnl_Click(object sender, EventArgs e) {
      if (m_project.edittingPMxStrings) {
        if (sender != null) {
          m_project.editPMxPanel(Name, (Panel)sender);
        }
      }
    }
    private void group_Click(object sender, EventArgs e) {
      if (m_project.edittingPMxStrings) {
        if (sender != null) {
          m_project.editPMxGroup(Name, (GroupBox)sender);
        }
      }
    }
    private void fg_Click(object sender, EventArgs e) {
      if (m_project.edittingPMxStrings) {
        if (sender != null) {
          m_project.editPMxGrid(Name, (C1.Win.C1FlexGrid.C1FlexGrid)sender);
        }
      }
    }
    private void chart_Click(object sender, EventArgs e) {
      if (m_project.edittingPMxStrings) {
        if (sender != null) {
          m_project.editPMxChart(Name, (C1.Win.C1Chart.C1Chart)sender);
        }
      }
    }
    private void chk_Click(object sender, EventArgs e) {
      if (m_project.edittingPMxStrings) {
        if (sender != null) {
          m_project.editPMxCheckBox(Name, (CheckBox)sender);
        }
      }
    }
    private void txt_Click(object sender, EventArgs e) {
    }
    private void listbox_Click(object sender, EventArgs e) {
      if (m_project.edittingPMxStrings) {
        if (sender != null) {
          m_project.editPMxListBox(Name, (ListBox)sender);
        }
      }
    }
    private void cbo_Click(object sender, EventArgs e) {
      if (m_project.edittingPMxStrings) {
        if (sender != null) {
          m_project.editPMxCombo(Name, (ComboBox)sender);
        }
      }
    }

    #endregion

  }
}
