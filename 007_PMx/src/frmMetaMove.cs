/*
 * A Windows Forms dialog that places a list of individual IDs into one subpopulation of a
 * meta-population. It can either move them out of a source subpopulation or add them while they
 * stay where they are. Choosing a destination or toggling the move box runs Test, which asks for
 * trial statistics and shows each value with its change in two labels. Accept then performs the
 * real Move or Add and closes with OK only if that call succeeds. The constructor must build the
 * controls before it touches them, and a negative source index turns off moving.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Genetics;
using System.ComponentModel;
using PMxCoreData;

namespace PMx
{
    public class frmMetaMove : Form
    {
        /// <summary>
        /// Supplies the string library used for every label text, message and form string.
        /// </summary>
        private PMxProject m_Project;
        private MetaPopulation m_MPop;
        /// <summary>
        /// IDs passed unchanged to TestMove, Move, TestAdd and Add; the constructor stores the
        /// caller's list reference rather than a copy.
        /// </summary>
        private List<string> m_Inds;
        /// <summary>
        /// Stays null when the constructor gets a negative source index; chkMove is then unchecked
        /// and disabled, so the move branches cannot be reached.
        /// </summary>
        private SubPopulation m_SourcePop;
        private IContainer components;
        private Label label1;
        private ComboBox cboMetaPopSelect;
        private Label lblResultsSource;
        private CheckBox chkMove;
        private Label lblResultsDest;
        private Button btnCancel;
        private Button btnAccept;

        public frmMetaMove(MetaPopulation meta,
                           List<string> indIDs,
                           int sourceIndex,
                           PMxProject proj)
        {
            // Must run first, because the lines below read chkMove and cboMetaPopSelect, which are
            // null until this creates them.
            this.InitializeComponent();
            m_Project = proj;
            m_MPop = meta;
            m_Inds = indIDs;
            // A non-negative index must be valid for meta.SubPops, or the indexer throws.
            if (sourceIndex >= 0)
                m_SourcePop = meta.SubPops[sourceIndex];
            else
            {
                // Unchecking raises chkMove_CheckedChanged, but m_SourcePop is still null at that
                // point, so Test is skipped.
                chkMove.Checked = false;
                chkMove.Enabled = false;
            }

            // Items are added in SubPops order, so a combo SelectedIndex can be used directly as a
            // SubPops index in Test and btnAccept_Click.
            for (int p = 0; p < meta.SubPops.Count; p++)
            {
                cboMetaPopSelect.Items.Add(meta.SubPops[p].Name);
            }

            // Runs after InitializeComponent so that every control on the form already exists.
            m_Project.StringLibrary.SetStringsForForm(this);
        }

        private void frmMetaMove_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so F1 reaches this handler even when a
            // child control has focus.
            if (e.KeyCode == Keys.F1)
                PMxHelp.LaunchHelp("MetaMove");
        }
        /// <summary>
        /// Preview only: it calls TestMove or TestAdd and reads the resulting Test and Delta
        /// properties without committing anything. If nothing is selected or the test call returns
        /// false, both labels keep their previous text.
        /// </summary>
        private void Test()
        {
            if (this.cboMetaPopSelect.SelectedIndex < 0)
                return;
            SubPopulation p = m_MPop.SubPops[this.cboMetaPopSelect.SelectedIndex];
            if (chkMove.Checked)
            {
                if (m_MPop.TestMove(m_Inds, m_SourcePop, p))
                {
                    // In the move branch the source's GeneValueTest decides whether the GV term
                    // appears in both labels, including the destination's.
                    if (m_SourcePop.GeneValueTest > 0)
                    {
                        // Each statistic is written as the trial value followed by its change in
                        // parentheses. Doubles use "0.0000", so a gene diversity of 0.95 prints as
                        // 0.9500, while N and its delta use default formatting.
                        this.lblResultsSource.Text = m_Project.StringLibrary.LookupValueFromKey("Source Results (change):") + " " + m_Project.StringLibrary.LookupValueFromKey("N") + " = " + m_SourcePop.NTest + " (" + m_SourcePop.NDelta + "); " + m_Project.StringLibrary.LookupValueFromKey("GD") + " = " + m_SourcePop.GeneDiversityTest.ToString("0.0000") + " (" + m_SourcePop.GeneDiversityDelta.ToString("0.0000") + "); " + m_Project.StringLibrary.LookupValueFromKey("GV") + " = " + m_SourcePop.GeneValueTest.ToString("0.0000") + " (" + m_SourcePop.GeneValueDelta.ToString("0.0000") + "); " + m_Project.StringLibrary.LookupValueFromKey("FGE") + " = " + m_SourcePop.FounderGenomeEquivalentsTest.ToString("0.0000") + " (" + m_SourcePop.FounderGenomeEquivalentsDelta.ToString("0.0000") + "); " + m_Project.StringLibrary.LookupValueFromKey("F") + " = " + m_SourcePop.MeanInbreedingTest.ToString("0.0000") + " (" + m_SourcePop.MeanInbreedingDelta.ToString("0.0000") + "); " + m_Project.StringLibrary.LookupValueFromKey("Known") + " = " + m_SourcePop.KnownTest.ToString("0.0000") + " (" + m_SourcePop.KnownDelta.ToString("0.0000") + "); " + m_Project.StringLibrary.LookupValueFromKey("Num Desc") + " = " + m_SourcePop.NumLivingDescendantsTest.ToString("0.0000") + " (" + m_SourcePop.NumLivingDescendantsDelta.ToString("0.0000") + ")";
                        this.lblResultsDest.Text = m_Project.StringLibrary.LookupValueFromKey("Dest Results (change):") + " N = " + p.NTest + " (" + p.NDelta + "); " + m_Project.StringLibrary.LookupValueFromKey("GD") + " = " + p.GeneDiversityTest.ToString("0.0000") + " (" + p.GeneDiversityDelta.ToString("0.0000") + "); " + m_Project.StringLibrary.LookupValueFromKey("GV") + " = " + p.GeneValueTest.ToString("0.0000") + " (" + p.GeneValueDelta.ToString("0.0000") + "); " + m_Project.StringLibrary.LookupValueFromKey("FGE") + " = " + p.FounderGenomeEquivalentsTest.ToString("0.0000") + " (" + p.FounderGenomeEquivalentsDelta.ToString("0.0000") + "); " + m_Project.StringLibrary.LookupValueFromKey("F") + " = " + p.MeanInbreedingTest.ToString("0.0000") + " (" + p.MeanInbreedingDelta.ToString("0.0000") + "); " + m_Project.StringLibrary.LookupValueFromKey("Known") + " = " + p.KnownTest.ToString("0.0000") + " (" + p.KnownDelta.ToString("0.0000") + "); " + m_Project.StringLibrary.LookupValueFromKey("Num Desc") + " = " + p.NumLivingDescendantsTest.ToString("0.0000") + " (" + p.NumLivingDescendantsDelta.ToString("0.0000") + ")";
                    }
                    else
                    {
                        this.lblResultsSource.Text = m_Project.StringLibrary.LookupValueFromKey("Source Results (change):") + " " + m_Project.StringLibrary.LookupValueFromKey("N") + " = " + m_SourcePop.NTest + " (" + m_SourcePop.NDelta + "); " + m_Project.StringLibrary.LookupValueFromKey("GD") + " = " + m_SourcePop.GeneDiversityTest.ToString("0.0000") + " (" + m_SourcePop.GeneDiversityDelta.ToString("0.0000") + "); " + m_Project.StringLibrary.LookupValueFromKey("FGE") + " = " + m_SourcePop.FounderGenomeEquivalentsTest.ToString("0.0000") + " (" + m_SourcePop.FounderGenomeEquivalentsDelta.ToString("0.0000") + "); " + m_Project.StringLibrary.LookupValueFromKey("F") + " = " + m_SourcePop.MeanInbreedingTest.ToString("0.0000") + " (" + m_SourcePop.MeanInbreedingDelta.ToString("0.0000") + "); " + m_Project.StringLibrary.LookupValueFromKey("Known") + " = " + m_SourcePop.KnownTest.ToString("0.0000") + " (" + m_SourcePop.KnownDelta.ToString("0.0000") + "); " + m_Project.StringLibrary.LookupValueFromKey("Num Desc") + " = " + m_SourcePop.NumLivingDescendantsTest.ToString("0.0000") + " (" + m_SourcePop.NumLivingDescendantsDelta.ToString("0.0000") + ")";
                        this.lblResultsDest.Text = m_Project.StringLibrary.LookupValueFromKey("Dest Results (change):") + " N = " + p.NTest + " (" + p.NDelta + "); " + m_Project.StringLibrary.LookupValueFromKey("GD") + " = " + p.GeneDiversityTest.ToString("0.0000") + " (" + p.GeneDiversityDelta.ToString("0.0000") + "); " + m_Project.StringLibrary.LookupValueFromKey("FGE") + " = " + p.FounderGenomeEquivalentsTest.ToString("0.0000") + " (" + p.FounderGenomeEquivalentsDelta.ToString("0.0000") + "); " + m_Project.StringLibrary.LookupValueFromKey("F") + " = " + p.MeanInbreedingTest.ToString("0.0000") + " (" + p.MeanInbreedingDelta.ToString("0.0000") + "); " + m_Project.StringLibrary.LookupValueFromKey("Known") + " = " + p.KnownTest.ToString("0.0000") + " (" + p.KnownDelta.ToString("0.0000") + "); " + m_Project.StringLibrary.LookupValueFromKey("Num Desc") + " = " + p.NumLivingDescendantsTest.ToString("0.0000") + " (" + p.NumLivingDescendantsDelta.ToString("0.0000") + ")";
                    }
                    return;
                }
            }
            else
            {
                // Adding leaves the source unchanged, so only the destination is tested and the
                // source label is reset to its bare heading.
                if (p.TestAdd(m_Inds))
                {
                    this.lblResultsSource.Text = m_Project.StringLibrary.LookupValueFromKey("Source Results:");
                    // Here the destination's own GeneValueTest decides whether GV is shown.
                    if (p.GeneValueTest > 0)
                        this.lblResultsDest.Text = m_Project.StringLibrary.LookupValueFromKey("Dest Results (change):") + " " + m_Project.StringLibrary.LookupValueFromKey("N") + " = " + p.NTest + " (" + p.NDelta + "); " + m_Project.StringLibrary.LookupValueFromKey("GD") + " = " + p.GeneDiversityTest.ToString("0.0000") + " (" + p.GeneDiversityDelta.ToString("0.0000") + "); " + m_Project.StringLibrary.LookupValueFromKey("GV") + " = " + p.GeneValueTest.ToString("0.0000") + " (" + p.GeneValueDelta.ToString("0.0000") + "); " + m_Project.StringLibrary.LookupValueFromKey("FGE") + " = " + p.FounderGenomeEquivalentsTest.ToString("0.0000") + " (" + p.FounderGenomeEquivalentsDelta.ToString("0.0000") + "); " + m_Project.StringLibrary.LookupValueFromKey("F") + " = " + p.MeanInbreedingTest.ToString("0.0000") + " (" + p.MeanInbreedingDelta.ToString("0.0000") + "); " + m_Project.StringLibrary.LookupValueFromKey("Known") + " = " + p.KnownTest.ToString("0.0000") + " (" + p.KnownDelta.ToString("0.0000") + "); " + m_Project.StringLibrary.LookupValueFromKey("Num Desc") + " = " + p.NumLivingDescendantsTest.ToString("0.0000") + " (" + p.NumLivingDescendantsDelta.ToString("0.0000") + ")";
                    else
                        this.lblResultsDest.Text = m_Project.StringLibrary.LookupValueFromKey("Dest Results (change):") + " " + m_Project.StringLibrary.LookupValueFromKey("N") + " = " + p.NTest + " (" + p.NDelta + "); " + m_Project.StringLibrary.LookupValueFromKey("GD") + " = " + p.GeneDiversityTest.ToString("0.0000") + " (" + p.GeneDiversityDelta.ToString("0.0000") + "); " + m_Project.StringLibrary.LookupValueFromKey("FGE") + " = " + p.FounderGenomeEquivalentsTest.ToString("0.0000") + " (" + p.FounderGenomeEquivalentsDelta.ToString("0.0000") + "); " + m_Project.StringLibrary.LookupValueFromKey("F") + " = " + p.MeanInbreedingTest.ToString("0.0000") + " (" + p.MeanInbreedingDelta.ToString("0.0000") + "); " + m_Project.StringLibrary.LookupValueFromKey("Known") + " = " + p.KnownTest.ToString("0.0000") + " (" + p.KnownDelta.ToString("0.0000") + "); " + m_Project.StringLibrary.LookupValueFromKey("Num Desc") + " = " + p.NumLivingDescendantsTest.ToString("0.0000") + " (" + p.NumLivingDescendantsDelta.ToString("0.0000") + ")";
                    return;
                }
            }
        }


        /// <summary>
        /// Every change of destination reruns the preview for the newly chosen subpopulation.
        /// </summary>
        private void cboMetaPopSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Test();
        }

        /// <summary>
        /// Without a source there is nothing to preview a move from; this guard also covers the
        /// event raised while the constructor is still running.
        /// </summary>
        private void chkMove_CheckedChanged(object sender, EventArgs e)
        {
            if (m_SourcePop != null)
            {
                this.Test();
            }
        }

        /// <summary>
        /// Commits the action the preview showed, using the same selection-to-SubPops mapping. With
        /// no destination chosen it returns silently.
        /// </summary>
        private void btnAccept_Click(object sender, EventArgs e)
        {
            if (this.cboMetaPopSelect.SelectedIndex < 0)
                return;
            SubPopulation p = m_MPop.SubPops[this.cboMetaPopSelect.SelectedIndex];
            if (chkMove.Checked)
            {
                if (m_MPop.Move(m_Inds, m_SourcePop, p))
                {
                    // Setting DialogResult on a form shown with ShowDialog closes it and reports
                    // OK to the caller.
                    DialogResult = System.Windows.Forms.DialogResult.OK;

                }
                else
                    MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Move Failed!"));
            }
            else
            {
                if (m_MPop.Add(m_Inds, p))
                {
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                }
                else
                    MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Add Failed!"));
            }
        }
        /// <summary>
        /// Frees the designer component container, if one was created, before the base Form
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds and places every control and wires the combo, checkbox, Accept and KeyUp
        /// handlers. chkMove starts checked, so the dialog defaults to moving. btnCancel closes the
        /// dialog through its DialogResult of Cancel, while btnAccept has no DialogResult and
        /// closes only through btnAccept_Click.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new Label();
            cboMetaPopSelect = new ComboBox();
            lblResultsSource = new Label();
            chkMove = new CheckBox();
            lblResultsDest = new Label();
            btnCancel = new Button();
            btnAccept = new Button();
            SuspendLayout();
            label1.AutoSize = true;
            label1.Location = new Point(20, 11);
            label1.Margin = new Padding(4, 0, 4, 0);
            label1.Name = "label1";
            label1.Size = new Size(213, 17);
            label1.TabIndex = 0;
            label1.Text = "Move the selected individuals to:";
            cboMetaPopSelect.DropDownStyle = ComboBoxStyle.DropDownList;
            cboMetaPopSelect.FormattingEnabled = true;
            cboMetaPopSelect.Location = new Point(20, 31);
            cboMetaPopSelect.Margin = new Padding(4);
            cboMetaPopSelect.Name = "cboMetaPopSelect";
            cboMetaPopSelect.Size = new Size(299, 24);
            cboMetaPopSelect.TabIndex = 2;
            cboMetaPopSelect.SelectedIndexChanged += new EventHandler(cboMetaPopSelect_SelectedIndexChanged);
            lblResultsSource.Location = new Point(16, 118);
            lblResultsSource.Margin = new Padding(4, 0, 4, 0);
            lblResultsSource.Name = "lblResultsSource";
            lblResultsSource.Size = new Size(597, 49);
            lblResultsSource.TabIndex = 4;
            lblResultsSource.Text = "Source Results =";
            chkMove.AutoSize = true;
            chkMove.Checked = true;
            chkMove.CheckState = CheckState.Checked;
            chkMove.Location = new Point(20, 76);
            chkMove.Margin = new Padding(4);
            chkMove.Name = "chkMove";
            chkMove.Size = new Size(529, 21);
            chkMove.TabIndex = 5;
            chkMove.Text = "Move (leaving unchecked will also leave the individual in the source population)";
            chkMove.UseVisualStyleBackColor = true;
            chkMove.CheckedChanged += new EventHandler(chkMove_CheckedChanged);
            lblResultsDest.Location = new Point(16, 178);
            lblResultsDest.Margin = new Padding(4, 0, 4, 0);
            lblResultsDest.Name = "lblResultsDest";
            lblResultsDest.Size = new Size(597, 58);
            lblResultsDest.TabIndex = 6;
            lblResultsDest.Text = "Dest Results =";

            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(533, 240);
            btnCancel.Margin = new System.Windows.Forms.Padding(4);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(65, 30);
            btnCancel.TabIndex = 32;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;

            btnAccept.Location = new System.Drawing.Point(445, 240);
            btnAccept.Margin = new System.Windows.Forms.Padding(4);
            btnAccept.Name = "btnAccept";
            btnAccept.Size = new System.Drawing.Size(65, 30);
            btnAccept.TabIndex = 31;
            btnAccept.Text = "Accept";
            btnAccept.UseVisualStyleBackColor = true;
            btnAccept.Click += new System.EventHandler(btnAccept_Click);

            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(629, 286);
            Controls.Add(btnCancel);
            Controls.Add(btnAccept);
            Controls.Add(lblResultsDest);
            Controls.Add(chkMove);
            Controls.Add(lblResultsSource);
            Controls.Add(cboMetaPopSelect);
            Controls.Add(label1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            KeyPreview = true;
            Margin = new Padding(4);
            Name = "frmMetaMove";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Management Sets: Move Individuals";
            KeyUp += new KeyEventHandler(frmMetaMove_KeyUp);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
