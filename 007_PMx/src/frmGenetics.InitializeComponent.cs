/*
 * Sets layout, text and event wiring for the cull, management-set and graph controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PMx;

public partial class frmGenetics : Form
{
    /// <summary>
    /// Grid styles, column layouts and chart settings are loaded from the form's resources.
    /// </summary>
    private void InitializeComponentPart3()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGenetics));
        label8.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        label8.Location = new Point(6, 3);
        label8.Name = "label8";
        label8.Size = new Size(140, 17);
        label8.TabIndex = 25;
        label8.Text = "Current Population";
        label8.Click += new EventHandler(lbl_Click);
        //
        // fgCullPop
        //
        fgCullPop.AllowDelete = true;
        fgCullPop.AllowEditing = false;
        fgCullPop.AutoClipboard = true;
        fgCullPop.ColumnInfo = "15,0,1,0,0,100,Columns:0{AllowDragging:False;}\t";
        fgCullPop.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
        fgCullPop.ColumnPickerInfo.ShowColumnMenuItem = false;
        fgCullPop.ColumnPickerInfo.ShowToolButton = false;
        fgCullPop.ContextMenuStrip = ctxCulls;
        fgCullPop.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
        fgCullPop.Font = new Font("Tahoma", 8.25F);
        fgCullPop.Location = new Point(9, 22);
        fgCullPop.Name = "fgCullPop";
        fgCullPop.Rows.Count = 13;
        fgCullPop.Rows.DefaultSize = 23;
        fgCullPop.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
        fgCullPop.Size = new Size(603, 319);
        fgCullPop.StyleInfo = resources.GetString("fgCullPop.StyleInfo");
        fgCullPop.TabIndex = 24;
        fgCullPop.UseCompatibleTextRendering = false;
        fgCullPop.AfterDragColumn += new C1.Win.C1FlexGrid.DragRowColEventHandler(fgCullPop_AfterDragColumn);
        fgCullPop.RowColChange += new EventHandler(fgCullPop_RowColChange);
        fgCullPop.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(Tables_AfterEdit);
        fgCullPop.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(Tables_CellButtonClick);
        fgCullPop.BeforeDeleteRow += new C1.Win.C1FlexGrid.RowColEventHandler(fgCullPop_BeforeDeleteRow);
        fgCullPop.Click += new EventHandler(fg_Click);
        //
        // ctxCulls
        //
        ctxCulls.ImageScalingSize = new Size(20, 20);
        ctxCulls.Items.AddRange(new ToolStripItem[] { toolStripMenuItem25, toolStripMenuItem26, toolStripMenuItem27, toolStripMenuItem28, toolStripMenuItem29, toolStripMenuItem30 });
        ctxCulls.Name = "ctxSelection";
        ctxCulls.Size = new Size(155, 160);
        ctxCulls.ItemClicked += new ToolStripItemClickedEventHandler(ctxCulls_ItemClicked);
        //
        // toolStripMenuItem25
        //
        toolStripMenuItem25.Checked = true;
        toolStripMenuItem25.CheckOnClick = true;
        toolStripMenuItem25.CheckState = CheckState.Checked;
        toolStripMenuItem25.Name = "toolStripMenuItem25";
        toolStripMenuItem25.Size = new Size(154, 26);
        toolStripMenuItem25.Text = "PID";
        //
        // toolStripMenuItem26
        //
        toolStripMenuItem26.Checked = true;
        toolStripMenuItem26.CheckOnClick = true;
        toolStripMenuItem26.CheckState = CheckState.Checked;
        toolStripMenuItem26.Name = "toolStripMenuItem26";
        toolStripMenuItem26.Size = new Size(154, 26);
        toolStripMenuItem26.Text = "Sex";
        //
        // toolStripMenuItem27
        //
        toolStripMenuItem27.Checked = true;
        toolStripMenuItem27.CheckOnClick = true;
        toolStripMenuItem27.CheckState = CheckState.Checked;
        toolStripMenuItem27.Name = "toolStripMenuItem27";
        toolStripMenuItem27.Size = new Size(154, 26);
        toolStripMenuItem27.Text = "Birth Date";
        //
        // toolStripMenuItem28
        //
        toolStripMenuItem28.Checked = true;
        toolStripMenuItem28.CheckOnClick = true;
        toolStripMenuItem28.CheckState = CheckState.Checked;
        toolStripMenuItem28.Name = "toolStripMenuItem28";
        toolStripMenuItem28.Size = new Size(154, 26);
        toolStripMenuItem28.Text = "Death Date";
        //
        // toolStripMenuItem29
        //
        toolStripMenuItem29.Checked = true;
        toolStripMenuItem29.CheckOnClick = true;
        toolStripMenuItem29.CheckState = CheckState.Checked;
        toolStripMenuItem29.Name = "toolStripMenuItem29";
        toolStripMenuItem29.Size = new Size(154, 26);
        toolStripMenuItem29.Text = "Alive";
        //
        // toolStripMenuItem30
        //
        toolStripMenuItem30.Checked = true;
        toolStripMenuItem30.CheckOnClick = true;
        toolStripMenuItem30.CheckState = CheckState.Checked;
        toolStripMenuItem30.Name = "toolStripMenuItem30";
        toolStripMenuItem30.Size = new Size(154, 26);
        toolStripMenuItem30.Text = "Location";
        //
        // pnlCullsRight
        //
        pnlCullsRight.Controls.Add(lblCullCount);
        pnlCullsRight.Controls.Add(btnCullRemoveAll);
        pnlCullsRight.Controls.Add(btnExportCulls);
        pnlCullsRight.Controls.Add(chkCullsApplyToDemog);
        pnlCullsRight.Controls.Add(btnCullAuto);
        pnlCullsRight.Controls.Add(btnCullRemove);
        pnlCullsRight.Controls.Add(btnCullAccept);
        pnlCullsRight.Controls.Add(fgCullResults);
        pnlCullsRight.Controls.Add(label6);
        pnlCullsRight.Controls.Add(label7);
        pnlCullsRight.Controls.Add(fgCullSelected);
        pnlCullsRight.Dock = DockStyle.Right;
        pnlCullsRight.Location = new Point(753, 0);
        pnlCullsRight.Name = "pnlCullsRight";
        pnlCullsRight.Size = new Size(374, 462);
        pnlCullsRight.TabIndex = 25;
        pnlCullsRight.Click += new EventHandler(pnl_Click);
        //
        // lblCullCount
        //
        lblCullCount.AutoSize = true;
        lblCullCount.Location = new Point(10, 337);
        lblCullCount.Name = "lblCullCount";
        lblCullCount.Size = new Size(119, 17);
        lblCullCount.TabIndex = 35;
        lblCullCount.Text = "No animals culled. ";
        lblCullCount.Click += new EventHandler(lbl_Click);
        //
        // btnCullRemoveAll
        //
        btnCullRemoveAll.AutoSize = true;
        btnCullRemoveAll.Location = new Point(268, 363);
        btnCullRemoveAll.Name = "btnCullRemoveAll";
        btnCullRemoveAll.Size = new Size(93, 27);
        btnCullRemoveAll.TabIndex = 34;
        btnCullRemoveAll.Text = "Remove All";
        btnCullRemoveAll.UseVisualStyleBackColor = true;
        btnCullRemoveAll.Click += new EventHandler(btnCullRemoveAll_Click);
        //
        // btnExportCulls
        //
        btnExportCulls.AutoSize = true;
        btnExportCulls.Location = new Point(202, 331);
        btnExportCulls.Name = "btnExportCulls";
        btnExportCulls.Size = new Size(60, 27);
        btnExportCulls.TabIndex = 33;
        btnExportCulls.Text = "Export";
        btnExportCulls.UseVisualStyleBackColor = true;
        btnExportCulls.Click += new EventHandler(btnExportCulls_Click);
        //
        // chkCullsApplyToDemog
        //
        chkCullsApplyToDemog.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        chkCullsApplyToDemog.AutoSize = true;
        chkCullsApplyToDemog.Location = new Point(10, 437);
        chkCullsApplyToDemog.Name = "chkCullsApplyToDemog";
        chkCullsApplyToDemog.Size = new Size(193, 21);
        chkCullsApplyToDemog.TabIndex = 32;
        chkCullsApplyToDemog.Text = "Apply culls to demography";
        chkCullsApplyToDemog.UseVisualStyleBackColor = true;
        chkCullsApplyToDemog.CheckedChanged += new EventHandler(chkCullsApplyToDemog_CheckedChanged);
        chkCullsApplyToDemog.Click += new EventHandler(chk_Click);
        //
        // btnCullAuto
        //
        btnCullAuto.Location = new Point(299, 151);
        btnCullAuto.Name = "btnCullAuto";
        btnCullAuto.Size = new Size(61, 27);
        btnCullAuto.TabIndex = 31;
        btnCullAuto.Text = "Auto";
        btnCullAuto.UseVisualStyleBackColor = true;
        btnCullAuto.Click += new EventHandler(btnCullAuto_Click);
        //
        // btnCullRemove
        //
        btnCullRemove.AutoSize = true;
        btnCullRemove.Location = new Point(268, 331);
        btnCullRemove.Name = "btnCullRemove";
        btnCullRemove.Size = new Size(93, 27);
        btnCullRemove.TabIndex = 30;
        btnCullRemove.Text = "Remove";
        btnCullRemove.UseVisualStyleBackColor = true;
        btnCullRemove.Click += new EventHandler(btnCullRemove_Click);
        //
        // btnCullAccept
        //
        btnCullAccept.Location = new Point(226, 151);
        btnCullAccept.Name = "btnCullAccept";
        btnCullAccept.Size = new Size(61, 27);
        btnCullAccept.TabIndex = 29;
        btnCullAccept.Text = "Accept";
        btnCullAccept.UseVisualStyleBackColor = true;
        btnCullAccept.Click += new EventHandler(btCullAccept_Click);
        //
        // fgCullResults
        //
        fgCullResults.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
        fgCullResults.AllowEditing = false;
        fgCullResults.AutoClipboard = true;
        fgCullResults.ColumnInfo = resources.GetString("fgCullResults.ColumnInfo");
        fgCullResults.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
        fgCullResults.ColumnPickerInfo.ShowColumnMenuItem = false;
        fgCullResults.ColumnPickerInfo.ShowToolButton = false;
        fgCullResults.Font = new Font("Tahoma", 8.25F);
        fgCullResults.Location = new Point(13, 22);
        fgCullResults.Name = "fgCullResults";
        fgCullResults.Rows.DefaultSize = 23;
        fgCullResults.Rows.Fixed = 0;
        fgCullResults.Size = new Size(353, 123);
        fgCullResults.StyleInfo = resources.GetString("fgCullResults.StyleInfo");
        fgCullResults.TabIndex = 28;
        fgCullResults.UseCompatibleTextRendering = false;
        fgCullResults.Click += new EventHandler(fg_Click);
        //
        // label6
        //
        label6.AutoSize = true;
        label6.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        label6.Location = new Point(21, 3);
        label6.Name = "label6";
        label6.Size = new Size(58, 17);
        label6.TabIndex = 27;
        label6.Text = "Results";
        label6.Click += new EventHandler(lbl_Click);
        //
        // label7
        //
        label7.AutoSize = true;
        label7.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        label7.Location = new Point(7, 169);
        label7.Name = "label7";
        label7.Size = new Size(102, 17);
        label7.TabIndex = 26;
        label7.Text = "Selected Culls";
        label7.Click += new EventHandler(label7_Click);
        //
        // fgCullSelected
        //
        fgCullSelected.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
        fgCullSelected.AutoClipboard = true;
        fgCullSelected.ColumnInfo = "4,0,0,0,0,100,Columns:0{Caption:\"ID\";}\t1{Width:45;}\t2{Width:56;}\t";
        fgCullSelected.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
        fgCullSelected.ColumnPickerInfo.ShowColumnMenuItem = false;
        fgCullSelected.ColumnPickerInfo.ShowToolButton = false;
        fgCullSelected.ExtendLastCol = true;
        fgCullSelected.Font = new Font("Tahoma", 8.25F);
        fgCullSelected.Location = new Point(13, 188);
        fgCullSelected.Name = "fgCullSelected";
        fgCullSelected.Rows.DefaultSize = 23;
        fgCullSelected.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
        fgCullSelected.Size = new Size(353, 137);
        fgCullSelected.StyleInfo = resources.GetString("fgCullSelected.StyleInfo");
        fgCullSelected.TabIndex = 25;
        fgCullSelected.UseCompatibleTextRendering = false;
        fgCullSelected.RowColChange += new EventHandler(Table_RowColChange);
        fgCullSelected.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(fgCullSelected_BeforeEdit);
        fgCullSelected.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(fgCullSelected_AfterEdit);
        fgCullSelected.Click += new EventHandler(fg_Click);
        //
        // tbpMetaPops
        //
        tbpMetaPops.Controls.Add(splitContainer1);
        tbpMetaPops.Location = new Point(4, 25);
        tbpMetaPops.Name = "tbpMetaPops";
        tbpMetaPops.Size = new Size(1127, 462);
        tbpMetaPops.TabIndex = 7;
        tbpMetaPops.Text = "Management Sets";
        tbpMetaPops.UseVisualStyleBackColor = true;
        //
        // splitContainer1
        //
        splitContainer1.Dock = DockStyle.Fill;
        splitContainer1.Location = new Point(0, 0);
        splitContainer1.Name = "splitContainer1";
        //
        // splitContainer1.Panel1
        //
        splitContainer1.Panel1.Controls.Add(fgMetaPopList);
        splitContainer1.Panel1.Controls.Add(panel3);
        splitContainer1.Panel1.Controls.Add(pnlMetaLeftTop);
        //
        // splitContainer1.Panel2
        //
        splitContainer1.Panel2.Controls.Add(fgMetaInds);
        splitContainer1.Panel2.Controls.Add(pnlMetaBottomRight);
        splitContainer1.Panel2.Controls.Add(pnlMetaTopRight);
        splitContainer1.Size = new Size(1127, 462);
        splitContainer1.SplitterDistance = 484;
        splitContainer1.TabIndex = 0;
        //
        // fgMetaPopList
        //
        fgMetaPopList.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
        fgMetaPopList.AllowEditing = false;
        fgMetaPopList.AutoClipboard = true;
        fgMetaPopList.ColumnInfo = resources.GetString("fgMetaPopList.ColumnInfo");
        fgMetaPopList.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
        fgMetaPopList.ColumnPickerInfo.ShowColumnMenuItem = false;
        fgMetaPopList.ColumnPickerInfo.ShowToolButton = false;
        fgMetaPopList.Dock = DockStyle.Fill;
        fgMetaPopList.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
        fgMetaPopList.Font = new Font("Tahoma", 8.25F);
        fgMetaPopList.Location = new Point(0, 39);
        fgMetaPopList.Name = "fgMetaPopList";
        fgMetaPopList.Rows.DefaultSize = 23;
        fgMetaPopList.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
        fgMetaPopList.Size = new Size(484, 383);
        fgMetaPopList.StyleInfo = resources.GetString("fgMetaPopList.StyleInfo");
        fgMetaPopList.TabIndex = 5;
        fgMetaPopList.UseCompatibleTextRendering = false;
        fgMetaPopList.AfterSort += new C1.Win.C1FlexGrid.SortColEventHandler(fgMetaPopList_AfterSort);
        fgMetaPopList.RowColChange += new EventHandler(fgMetaPopList_RowColChange);
        fgMetaPopList.Click += new EventHandler(fg_Click);
        //
        // panel3
        //
        panel3.Controls.Add(btnMetaDetails);
        panel3.Controls.Add(btnMetaPopsExport);
        panel3.Controls.Add(lblMetaOverall);
        panel3.Dock = DockStyle.Bottom;
        panel3.Location = new Point(0, 422);
        panel3.Name = "panel3";
        panel3.Size = new Size(484, 40);
        panel3.TabIndex = 6;
        panel3.Click += new EventHandler(pnl_Click);
        //
        // btnMetaDetails
        //
        btnMetaDetails.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        btnMetaDetails.Location = new Point(407, 6);
        btnMetaDetails.Name = "btnMetaDetails";
        btnMetaDetails.Size = new Size(65, 30);
        btnMetaDetails.TabIndex = 16;
        btnMetaDetails.Text = "Details";
        btnMetaDetails.UseVisualStyleBackColor = true;
        btnMetaDetails.Click += new EventHandler(btnMetaDetails_Click);
        //
        // btnMetaPopsExport
        //
        btnMetaPopsExport.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        btnMetaPopsExport.Location = new Point(2, 4);
        btnMetaPopsExport.Name = "btnMetaPopsExport";
        btnMetaPopsExport.Size = new Size(65, 30);
        btnMetaPopsExport.TabIndex = 15;
        btnMetaPopsExport.Text = "Export";
        btnMetaPopsExport.UseVisualStyleBackColor = true;
        btnMetaPopsExport.Click += new EventHandler(btnMetaPopsExport_Click);
        //
        // lblMetaOverall
        //
        lblMetaOverall.Location = new Point(82, 4);
        lblMetaOverall.Name = "lblMetaOverall";
        lblMetaOverall.Size = new Size(314, 34);
        lblMetaOverall.TabIndex = 12;
        lblMetaOverall.Text = "Success:";
        lblMetaOverall.Click += new EventHandler(lbl_Click);
        //
        // pnlMetaLeftTop
        //
        pnlMetaLeftTop.Controls.Add(btnMetaPopReset);
        pnlMetaLeftTop.Controls.Add(btnMetaChart);
        pnlMetaLeftTop.Controls.Add(btnMetaPopCompare);
        pnlMetaLeftTop.Controls.Add(btnMetaPopDel);
        pnlMetaLeftTop.Controls.Add(btnMetaPopAdd);
        pnlMetaLeftTop.Controls.Add(lblMetaPops);
        pnlMetaLeftTop.Dock = DockStyle.Top;
        pnlMetaLeftTop.Location = new Point(0, 0);
        pnlMetaLeftTop.Name = "pnlMetaLeftTop";
        pnlMetaLeftTop.Size = new Size(484, 39);
        pnlMetaLeftTop.TabIndex = 4;
        pnlMetaLeftTop.Click += new EventHandler(pnl_Click);
        pnlMetaLeftTop.Layout += new LayoutEventHandler(pnlMetaLeftTop_Layout);
        //
        // btnMetaPopReset
        //
        btnMetaPopReset.Location = new Point(404, 4);
        btnMetaPopReset.Name = "btnMetaPopReset";
        btnMetaPopReset.Size = new Size(71, 28);
        btnMetaPopReset.TabIndex = 7;
        btnMetaPopReset.Text = "Reset";
        btnMetaPopReset.UseVisualStyleBackColor = true;
        btnMetaPopReset.Click += new EventHandler(btnMetaPopReset_Click);
        //
        // btnMetaChart
        //
        btnMetaChart.Location = new Point(344, 4);
        btnMetaChart.Name = "btnMetaChart";
        btnMetaChart.Size = new Size(56, 28);
        btnMetaChart.TabIndex = 6;
        btnMetaChart.Text = "Plot";
        btnMetaChart.UseVisualStyleBackColor = true;
        btnMetaChart.Click += new EventHandler(btnMetaChart_Click);
        //
        // btnMetaPopCompare
        //
        btnMetaPopCompare.Location = new Point(246, 4);
        btnMetaPopCompare.Name = "btnMetaPopCompare";
        btnMetaPopCompare.Size = new Size(94, 28);
        btnMetaPopCompare.TabIndex = 5;
        btnMetaPopCompare.Text = "Comparisons";
        btnMetaPopCompare.UseVisualStyleBackColor = true;
        btnMetaPopCompare.Click += new EventHandler(button1_Click);
        //
        // btnMetaPopDel
        //
        btnMetaPopDel.Location = new Point(168, 8);
        btnMetaPopDel.Name = "btnMetaPopDel";
        btnMetaPopDel.Size = new Size(25, 23);
        btnMetaPopDel.TabIndex = 2;
        btnMetaPopDel.Text = "-";
        btnMetaPopDel.UseVisualStyleBackColor = true;
        btnMetaPopDel.Click += new EventHandler(btnMetaPopDel_Click);
        //
        // btnMetaPopAdd
        //
        btnMetaPopAdd.Location = new Point(140, 8);
        btnMetaPopAdd.Name = "btnMetaPopAdd";
        btnMetaPopAdd.Size = new Size(25, 23);
        btnMetaPopAdd.TabIndex = 1;
        btnMetaPopAdd.Text = "+";
        btnMetaPopAdd.UseVisualStyleBackColor = true;
        btnMetaPopAdd.Click += new EventHandler(btnMetaPopAdd_Click);
        //
        // lblMetaPops
        //
        lblMetaPops.AutoSize = true;
        lblMetaPops.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        lblMetaPops.Location = new Point(3, 13);
        lblMetaPops.Name = "lblMetaPops";
        lblMetaPops.Size = new Size(132, 17);
        lblMetaPops.TabIndex = 0;
        lblMetaPops.Text = "Management Sets";
        lblMetaPops.Click += new EventHandler(lbl_Click);
        //
        // fgMetaInds
        //
        fgMetaInds.AllowEditing = false;
        fgMetaInds.AutoClipboard = true;
        fgMetaInds.AutoResize = true;
        fgMetaInds.ColumnInfo = "3,0,0,0,0,100,Columns:0{Width:100;Caption:\"Population\";Style:\"TextAlign:LeftCenter;\";}\t1{Width:62;Caption:\"N\";Style:\"TextAlign:LeftCenter;\";}\t2{Caption:\"GD\";Style:\"TextAlign:LeftCenter;\";}\t";
        fgMetaInds.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
        fgMetaInds.ColumnPickerInfo.ShowColumnMenuItem = false;
        fgMetaInds.ColumnPickerInfo.ShowToolButton = false;
        fgMetaInds.ContextMenuStrip = ctxMetaInds;
        fgMetaInds.Dock = DockStyle.Fill;
        fgMetaInds.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
        fgMetaInds.Font = new Font("Tahoma", 8.25F);
        fgMetaInds.Location = new Point(0, 39);
        fgMetaInds.Name = "fgMetaInds";
        fgMetaInds.Rows.DefaultSize = 23;
        fgMetaInds.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
        fgMetaInds.Size = new Size(639, 383);
        fgMetaInds.StyleInfo = resources.GetString("fgMetaInds.StyleInfo");
        fgMetaInds.TabIndex = 6;
        fgMetaInds.UseCompatibleTextRendering = false;
        fgMetaInds.AfterDragColumn += new C1.Win.C1FlexGrid.DragRowColEventHandler(fgMetaInds_AfterDragColumn);
        fgMetaInds.RowColChange += new EventHandler(Table_RowColChange);
        fgMetaInds.Click += new EventHandler(fg_Click);
        //
        // ctxMetaInds
        //
        ctxMetaInds.ImageScalingSize = new Size(20, 20);
        ctxMetaInds.Items.AddRange(new ToolStripItem[] { toolStripMenuItem31, toolStripMenuItem32, toolStripMenuItem33, toolStripMenuItem34, toolStripMenuItem35, toolStripMenuItem36 });
        ctxMetaInds.Name = "ctxSelection";
        ctxMetaInds.Size = new Size(155, 160);
        ctxMetaInds.ItemClicked += new ToolStripItemClickedEventHandler(ctxMetaInds_ItemClicked);
        //
        // toolStripMenuItem31
        //
        toolStripMenuItem31.Checked = true;
        toolStripMenuItem31.CheckOnClick = true;
        toolStripMenuItem31.CheckState = CheckState.Checked;
        toolStripMenuItem31.Name = "toolStripMenuItem31";
        toolStripMenuItem31.Size = new Size(154, 26);
        toolStripMenuItem31.Text = "PID";
        //
        // toolStripMenuItem32
        //
        toolStripMenuItem32.Checked = true;
        toolStripMenuItem32.CheckOnClick = true;
        toolStripMenuItem32.CheckState = CheckState.Checked;
        toolStripMenuItem32.Name = "toolStripMenuItem32";
        toolStripMenuItem32.Size = new Size(154, 26);
        toolStripMenuItem32.Text = "Sex";
        //
        // toolStripMenuItem33
        //
        toolStripMenuItem33.Checked = true;
        toolStripMenuItem33.CheckOnClick = true;
        toolStripMenuItem33.CheckState = CheckState.Checked;
        toolStripMenuItem33.Name = "toolStripMenuItem33";
        toolStripMenuItem33.Size = new Size(154, 26);
        toolStripMenuItem33.Text = "Birth Date";
        //
        // toolStripMenuItem34
        //
        toolStripMenuItem34.Checked = true;
        toolStripMenuItem34.CheckOnClick = true;
        toolStripMenuItem34.CheckState = CheckState.Checked;
        toolStripMenuItem34.Name = "toolStripMenuItem34";
        toolStripMenuItem34.Size = new Size(154, 26);
        toolStripMenuItem34.Text = "Death Date";
        //
        // toolStripMenuItem35
        //
        toolStripMenuItem35.Checked = true;
        toolStripMenuItem35.CheckOnClick = true;
        toolStripMenuItem35.CheckState = CheckState.Checked;
        toolStripMenuItem35.Name = "toolStripMenuItem35";
        toolStripMenuItem35.Size = new Size(154, 26);
        toolStripMenuItem35.Text = "Alive";
        //
        // toolStripMenuItem36
        //
        toolStripMenuItem36.Checked = true;
        toolStripMenuItem36.CheckOnClick = true;
        toolStripMenuItem36.CheckState = CheckState.Checked;
        toolStripMenuItem36.Name = "toolStripMenuItem36";
        toolStripMenuItem36.Size = new Size(154, 26);
        toolStripMenuItem36.Text = "Location";
        //
        // pnlMetaBottomRight
        //
        pnlMetaBottomRight.Controls.Add(btnMetaIndsExport);
        pnlMetaBottomRight.Controls.Add(lblMetaFilter);
        pnlMetaBottomRight.Controls.Add(btnMetaFilter);
        pnlMetaBottomRight.Dock = DockStyle.Bottom;
        pnlMetaBottomRight.Location = new Point(0, 422);
        pnlMetaBottomRight.Name = "pnlMetaBottomRight";
        pnlMetaBottomRight.Size = new Size(639, 40);
        pnlMetaBottomRight.TabIndex = 7;
        pnlMetaBottomRight.Click += new EventHandler(pnl_Click);
        pnlMetaBottomRight.Layout += new LayoutEventHandler(pnlMetaBottomRight_Layout);
        //
        // btnMetaIndsExport
        //
        btnMetaIndsExport.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        btnMetaIndsExport.Location = new Point(6, 6);
        btnMetaIndsExport.Name = "btnMetaIndsExport";
        btnMetaIndsExport.Size = new Size(65, 30);
        btnMetaIndsExport.TabIndex = 30;
        btnMetaIndsExport.Text = "Export";
        btnMetaIndsExport.UseVisualStyleBackColor = true;
        btnMetaIndsExport.Click += new EventHandler(btnMetaIndsExport_Click);
        //
        // lblMetaFilter
        //
        lblMetaFilter.AutoSize = true;
        lblMetaFilter.Location = new Point(446, 12);
        lblMetaFilter.Name = "lblMetaFilter";
        lblMetaFilter.Size = new Size(116, 17);
        lblMetaFilter.TabIndex = 29;
        lblMetaFilter.Text = "Table is unfiltered.";
        lblMetaFilter.Click += new EventHandler(lbl_Click);
        //
        // btnMetaFilter
        //
        btnMetaFilter.Location = new Point(570, 6);
        btnMetaFilter.Name = "btnMetaFilter";
        btnMetaFilter.Size = new Size(65, 30);
        btnMetaFilter.TabIndex = 28;
        btnMetaFilter.Text = "Filter";
        btnMetaFilter.UseVisualStyleBackColor = true;
        btnMetaFilter.Click += new EventHandler(btnMetaFilter_Click);
        //
        // pnlMetaTopRight
        //
        pnlMetaTopRight.Controls.Add(btnMetaIndividuals);
        pnlMetaTopRight.Controls.Add(btnMetaRemove);
        pnlMetaTopRight.Controls.Add(btnMetaMove);
        pnlMetaTopRight.Controls.Add(cboMetaPopSelect);
        pnlMetaTopRight.Controls.Add(label12);
        pnlMetaTopRight.Dock = DockStyle.Top;
        pnlMetaTopRight.Location = new Point(0, 0);
        pnlMetaTopRight.Name = "pnlMetaTopRight";
        pnlMetaTopRight.Size = new Size(639, 39);
        pnlMetaTopRight.TabIndex = 5;
        pnlMetaTopRight.Click += new EventHandler(pnl_Click);
        pnlMetaTopRight.Layout += new LayoutEventHandler(pnlMetaTopRight_Layout);
        //
        // btnMetaIndividuals
        //
        btnMetaIndividuals.Location = new Point(278, 4);
        btnMetaIndividuals.Name = "btnMetaIndividuals";
        btnMetaIndividuals.Size = new Size(126, 28);
        btnMetaIndividuals.TabIndex = 6;
        btnMetaIndividuals.Text = "Individual Mgt";
        btnMetaIndividuals.UseVisualStyleBackColor = true;
        btnMetaIndividuals.Click += new EventHandler(btnMetaIndividuals_Click);
        //
        // btnMetaRemove
        //
        btnMetaRemove.Location = new Point(528, 4);
        btnMetaRemove.Name = "btnMetaRemove";
        btnMetaRemove.Size = new Size(74, 28);
        btnMetaRemove.TabIndex = 3;
        btnMetaRemove.Text = "Delete";
        btnMetaRemove.UseVisualStyleBackColor = true;
        btnMetaRemove.Click += new EventHandler(btnMetaRemove_Click);
        //
        // btnMetaMove
        //
        btnMetaMove.Location = new Point(408, 4);
        btnMetaMove.Name = "btnMetaMove";
        btnMetaMove.Size = new Size(116, 28);
        btnMetaMove.TabIndex = 2;
        btnMetaMove.Text = "Move or Copy";
        btnMetaMove.UseVisualStyleBackColor = true;
        btnMetaMove.Click += new EventHandler(btnMetaMove_Click);
        //
        // cboMetaPopSelect
        //
        cboMetaPopSelect.DropDownStyle = ComboBoxStyle.DropDownList;
        cboMetaPopSelect.FormattingEnabled = true;
        cboMetaPopSelect.Location = new Point(97, 8);
        cboMetaPopSelect.Name = "cboMetaPopSelect";
        cboMetaPopSelect.Size = new Size(164, 25);
        cboMetaPopSelect.TabIndex = 1;
        cboMetaPopSelect.SelectedIndexChanged += new EventHandler(cboMetaPopSelect_SelectedIndexChanged);
        cboMetaPopSelect.Click += new EventHandler(cbo_Click);
        //
        // label12
        //
        label12.AutoSize = true;
        label12.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        label12.Location = new Point(3, 13);
        label12.Name = "label12";
        label12.Size = new Size(94, 17);
        label12.TabIndex = 0;
        label12.Text = "Current Set:";
        label12.Click += new EventHandler(lbl_Click);
        //
        // tbpGraphs
        //
        tbpGraphs.Controls.Add(tabGraphs);
        tbpGraphs.Controls.Add(panel4);
        tbpGraphs.Location = new Point(4, 25);
        tbpGraphs.Name = "tbpGraphs";
        tbpGraphs.Size = new Size(1127, 462);
        tbpGraphs.TabIndex = 10;
        tbpGraphs.Text = "Graphs";
        tbpGraphs.UseVisualStyleBackColor = true;
        //
        // tabGraphs
        //
        tabGraphs.Appearance = TabAppearance.Buttons;
        tabGraphs.Controls.Add(tbpGraphPop);
        tabGraphs.Controls.Add(tbpGraphFounder);
        tabGraphs.Controls.Add(tbpGraphIndividual);
        tabGraphs.Controls.Add(tbpGraphCustom);
        tabGraphs.Dock = DockStyle.Fill;
        tabGraphs.Location = new Point(0, 10);
        tabGraphs.Name = "tabGraphs";
        tabGraphs.SelectedIndex = 0;
        tabGraphs.Size = new Size(1127, 452);
        tabGraphs.TabIndex = 1;
        tabGraphs.SelectedIndexChanged += new EventHandler(tabGraphs_SelectedIndexChanged);
        tabGraphs.DoubleClick += new EventHandler(tab_Click);
        //
        // tbpGraphPop
        //
        tbpGraphPop.Controls.Add(tableLayoutPanel1);
        tbpGraphPop.Location = new Point(4, 29);
        tbpGraphPop.Name = "tbpGraphPop";
        tbpGraphPop.Padding = new Padding(3);
        tbpGraphPop.Size = new Size(1119, 419);
        tbpGraphPop.TabIndex = 0;
        tbpGraphPop.Text = "Population";
        tbpGraphPop.UseVisualStyleBackColor = true;
        //
        // tableLayoutPanel1
        //
        tableLayoutPanel1.ColumnCount = 2;
        tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
        tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
        tableLayoutPanel1.Controls.Add(chartPopFounder, 1, 0);
        tableLayoutPanel1.Controls.Add(chartFGEvsTime, 0, 1);
        tableLayoutPanel1.Controls.Add(chartPopF, 0, 1);
        tableLayoutPanel1.Controls.Add(chartPopGD, 0, 0);
        tableLayoutPanel1.Dock = DockStyle.Fill;
        tableLayoutPanel1.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
        tableLayoutPanel1.Location = new Point(3, 3);
        tableLayoutPanel1.Name = "tableLayoutPanel1";
        tableLayoutPanel1.RowCount = 2;
        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
        tableLayoutPanel1.Size = new Size(1113, 413);
        tableLayoutPanel1.TabIndex = 0;
        tableLayoutPanel1.Click += new EventHandler(pnl_Click);
        //
        // chartPopFounder
        //
        chartPopFounder.BackColor = Color.Transparent;
        chartPopFounder.Dock = DockStyle.Fill;
        chartPopFounder.Font = new Font("Tahoma", 8.25F);
        chartPopFounder.Location = new Point(559, 3);
        chartPopFounder.Name = "chartPopFounder";
        chartPopFounder.PropBag = resources.GetString("chartPopFounder.PropBag");
        chartPopFounder.Size = new Size(551, 200);
        chartPopFounder.TabIndex = 11;
        chartPopFounder.Click += new EventHandler(chart_Click);
        chartPopFounder.DoubleClick += new EventHandler(chart_DoubleClick);
        //
        // chartFGEvsTime
        //
        chartFGEvsTime.BackColor = Color.Transparent;
        chartFGEvsTime.Dock = DockStyle.Fill;
        chartFGEvsTime.Font = new Font("Tahoma", 8.25F);
        chartFGEvsTime.Location = new Point(3, 209);
        chartFGEvsTime.Name = "chartFGEvsTime";
        chartFGEvsTime.PropBag = resources.GetString("chartFGEvsTime.PropBag");
        chartFGEvsTime.Size = new Size(550, 201);
        chartFGEvsTime.TabIndex = 10;
        chartFGEvsTime.Click += new EventHandler(chart_Click);
        chartFGEvsTime.DoubleClick += new EventHandler(chart_DoubleClick);
        //
        // chartPopF
        //
        chartPopF.BackColor = Color.Transparent;
        chartPopF.Dock = DockStyle.Fill;
        chartPopF.Font = new Font("Tahoma", 8.25F);
        chartPopF.Location = new Point(559, 209);
        chartPopF.Name = "chartPopF";
        chartPopF.PropBag = resources.GetString("chartPopF.PropBag");
        chartPopF.Size = new Size(551, 201);
        chartPopF.TabIndex = 9;
        chartPopF.Click += new EventHandler(chart_Click);
        chartPopF.DoubleClick += new EventHandler(chart_DoubleClick);
        //
        // chartPopGD
        //
        chartPopGD.BackColor = Color.Transparent;
        chartPopGD.Dock = DockStyle.Fill;
        chartPopGD.Font = new Font("Tahoma", 8.25F);
        chartPopGD.Location = new Point(3, 3);
        chartPopGD.Name = "chartPopGD";
        chartPopGD.PropBag = resources.GetString("chartPopGD.PropBag");
        chartPopGD.Size = new Size(550, 200);
        chartPopGD.TabIndex = 8;
        chartPopGD.Click += new EventHandler(chart_Click);
        chartPopGD.DoubleClick += new EventHandler(chart_DoubleClick);
        //
        // tbpGraphFounder
        //
        tbpGraphFounder.Controls.Add(tableLayoutPanel2);
        tbpGraphFounder.Location = new Point(4, 28);
        tbpGraphFounder.Name = "tbpGraphFounder";
        tbpGraphFounder.Padding = new Padding(3);
        tbpGraphFounder.Size = new Size(1119, 420);
        tbpGraphFounder.TabIndex = 1;
        tbpGraphFounder.Text = "Founder";
        tbpGraphFounder.UseVisualStyleBackColor = true;
        //
        // tableLayoutPanel2
        //
        tableLayoutPanel2.ColumnCount = 2;
        tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
        tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
        tableLayoutPanel2.Controls.Add(chartFounderDescendants, 1, 0);
        tableLayoutPanel2.Controls.Add(chartFounderContrib, 0, 1);
        tableLayoutPanel2.Controls.Add(chartFounderRentent, 0, 1);
        tableLayoutPanel2.Controls.Add(chartFounderRepresent, 0, 0);
        tableLayoutPanel2.Dock = DockStyle.Fill;
        tableLayoutPanel2.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
        tableLayoutPanel2.Location = new Point(3, 3);
        tableLayoutPanel2.Name = "tableLayoutPanel2";
        tableLayoutPanel2.RowCount = 2;
        tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
        tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
        tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
        tableLayoutPanel2.Size = new Size(1113, 414);
        tableLayoutPanel2.TabIndex = 1;
        tableLayoutPanel2.Click += new EventHandler(pnl_Click);
        //
        // chartFounderDescendants
        //
        chartFounderDescendants.BackColor = Color.Transparent;
        chartFounderDescendants.Dock = DockStyle.Fill;
        chartFounderDescendants.Font = new Font("Tahoma", 8.25F);
        chartFounderDescendants.Location = new Point(559, 3);
        chartFounderDescendants.Name = "chartFounderDescendants";
        chartFounderDescendants.PropBag = resources.GetString("chartFounderDescendants.PropBag");
        chartFounderDescendants.Size = new Size(551, 201);
        chartFounderDescendants.TabIndex = 11;
        chartFounderDescendants.Click += new EventHandler(chart_Click);
        chartFounderDescendants.DoubleClick += new EventHandler(chart_DoubleClick);
        //
        // chartFounderContrib
        //
        chartFounderContrib.BackColor = Color.Transparent;
        chartFounderContrib.Dock = DockStyle.Fill;
        chartFounderContrib.Font = new Font("Tahoma", 8.25F);
        chartFounderContrib.Location = new Point(3, 210);
        chartFounderContrib.Name = "chartFounderContrib";
        chartFounderContrib.PropBag = resources.GetString("chartFounderContrib.PropBag");
        chartFounderContrib.Size = new Size(550, 201);
        chartFounderContrib.TabIndex = 10;
        chartFounderContrib.Click += new EventHandler(chart_Click);
        chartFounderContrib.DoubleClick += new EventHandler(chart_DoubleClick);
        //
        // chartFounderRentent
        //
        chartFounderRentent.BackColor = Color.Transparent;
        chartFounderRentent.Dock = DockStyle.Fill;
        chartFounderRentent.Font = new Font("Tahoma", 8.25F);
        chartFounderRentent.Location = new Point(559, 210);
        chartFounderRentent.Name = "chartFounderRentent";
        chartFounderRentent.PropBag = resources.GetString("chartFounderRentent.PropBag");
        chartFounderRentent.Size = new Size(551, 201);
        chartFounderRentent.TabIndex = 9;
        chartFounderRentent.Click += new EventHandler(chart_Click);
        chartFounderRentent.DoubleClick += new EventHandler(chart_DoubleClick);
        //
        // chartFounderRepresent
        //
        chartFounderRepresent.BackColor = Color.Transparent;
        chartFounderRepresent.Dock = DockStyle.Fill;
        chartFounderRepresent.Font = new Font("Tahoma", 8.25F);
        chartFounderRepresent.Location = new Point(3, 3);
        chartFounderRepresent.Name = "chartFounderRepresent";
        chartFounderRepresent.PropBag = resources.GetString("chartFounderRepresent.PropBag");
        chartFounderRepresent.Size = new Size(550, 201);
        chartFounderRepresent.TabIndex = 8;
        chartFounderRepresent.Click += new EventHandler(chart_Click);
        chartFounderRepresent.DoubleClick += new EventHandler(chart_DoubleClick);
        //
        // tbpGraphIndividual
        //
        tbpGraphIndividual.Controls.Add(tableLayoutPanel3);
        tbpGraphIndividual.Location = new Point(4, 28);
        tbpGraphIndividual.Name = "tbpGraphIndividual";
        tbpGraphIndividual.Size = new Size(1119, 420);
        tbpGraphIndividual.TabIndex = 2;
        tbpGraphIndividual.Text = "Individual";
        tbpGraphIndividual.UseVisualStyleBackColor = true;
        //
        // tableLayoutPanel3
        //
        tableLayoutPanel3.ColumnCount = 2;
        tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
        tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
        tableLayoutPanel3.Controls.Add(chartHistogramMK, 0, 1);
        tableLayoutPanel3.Controls.Add(chartHistogramF, 1, 1);
        tableLayoutPanel3.Controls.Add(chartIndF, 1, 0);
        tableLayoutPanel3.Controls.Add(chartIndMK, 0, 0);
        tableLayoutPanel3.Controls.Add(btnFilterIndGraphs, 2, 1);
        tableLayoutPanel3.Dock = DockStyle.Fill;
        tableLayoutPanel3.Location = new Point(0, 0);
        tableLayoutPanel3.Margin = new Padding(0);
        tableLayoutPanel3.Name = "tableLayoutPanel3";
        tableLayoutPanel3.RowCount = 3;
        tableLayoutPanel3.RowStyles.Add(new RowStyle());
        tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 190F));
        tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
        tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
        tableLayoutPanel3.Size = new Size(1119, 420);
        tableLayoutPanel3.TabIndex = 0;
        tableLayoutPanel3.Click += new EventHandler(pnl_Click);
        //
        // chartHistogramMK
        //
        chartHistogramMK.BackColor = Color.Transparent;
        chartHistogramMK.Dock = DockStyle.Fill;
        chartHistogramMK.Font = new Font("Tahoma", 8.25F);
        chartHistogramMK.Location = new Point(3, 199);
        chartHistogramMK.Name = "chartHistogramMK";
        chartHistogramMK.PropBag = resources.GetString("chartHistogramMK.PropBag");
        chartHistogramMK.Size = new Size(553, 184);
        chartHistogramMK.TabIndex = 12;
        //
        // chartHistogramF
        //
        chartHistogramF.BackColor = Color.Transparent;
        chartHistogramF.Dock = DockStyle.Fill;
        chartHistogramF.Font = new Font("Tahoma", 8.25F);
        chartHistogramF.Location = new Point(562, 199);
        chartHistogramF.Name = "chartHistogramF";
        chartHistogramF.PropBag = resources.GetString("chartHistogramF.PropBag");
        chartHistogramF.Size = new Size(554, 184);
        chartHistogramF.TabIndex = 11;
        //
        // chartIndF
        //
        chartIndF.BackColor = Color.Transparent;
        chartIndF.Dock = DockStyle.Fill;
        chartIndF.Font = new Font("Tahoma", 8.25F);
        chartIndF.Location = new Point(562, 3);
        chartIndF.Name = "chartIndF";
        chartIndF.PropBag = resources.GetString("chartIndF.PropBag");
        chartIndF.Size = new Size(554, 190);
        chartIndF.TabIndex = 10;
        chartIndF.Click += new EventHandler(chart_Click);
        chartIndF.DoubleClick += new EventHandler(chart_DoubleClick);
        //
        // chartIndMK
        //
        chartIndMK.BackColor = Color.Transparent;
        chartIndMK.Dock = DockStyle.Fill;
        chartIndMK.Font = new Font("Tahoma", 8.25F);
        chartIndMK.Location = new Point(3, 3);
        chartIndMK.Name = "chartIndMK";
        chartIndMK.PropBag = resources.GetString("chartIndMK.PropBag");
        chartIndMK.Size = new Size(553, 190);
        chartIndMK.TabIndex = 9;
        chartIndMK.Click += new EventHandler(chart_Click);
        chartIndMK.DoubleClick += new EventHandler(chart_DoubleClick);
        //
        // tbpGraphCustom
        //
        tbpGraphCustom.Controls.Add(chartCustom);
        tbpGraphCustom.Controls.Add(pnlGraphCustomLeft);
        tbpGraphCustom.Location = new Point(4, 28);
        tbpGraphCustom.Name = "tbpGraphCustom";
        tbpGraphCustom.Size = new Size(1119, 420);
        tbpGraphCustom.TabIndex = 3;
        tbpGraphCustom.Text = "Custom";
        tbpGraphCustom.UseVisualStyleBackColor = true;
        //
        // chartCustom
        //
        chartCustom.BackColor = Color.Transparent;
        chartCustom.Dock = DockStyle.Fill;
        chartCustom.Font = new Font("Tahoma", 8.25F);
        chartCustom.Location = new Point(368, 0);
        chartCustom.Name = "chartCustom";
        chartCustom.PropBag = resources.GetString("chartCustom.PropBag");
        chartCustom.Size = new Size(751, 420);
        chartCustom.TabIndex = 9;
        chartCustom.Click += new EventHandler(chart_Click);
        chartCustom.DoubleClick += new EventHandler(chart_DoubleClick);
        //
        // pnlGraphCustomLeft
        //
        pnlGraphCustomLeft.Controls.Add(label36);
        pnlGraphCustomLeft.Controls.Add(cboGraphFounderSort);
        pnlGraphCustomLeft.Controls.Add(label35);
        pnlGraphCustomLeft.Controls.Add(cboGraphIndSort);
        pnlGraphCustomLeft.Controls.Add(lblGraphsFilter);
        pnlGraphCustomLeft.Controls.Add(btnGraphsFilter);
        pnlGraphCustomLeft.Controls.Add(label21);
        pnlGraphCustomLeft.Controls.Add(groupBox6);
        pnlGraphCustomLeft.Controls.Add(label20);
        pnlGraphCustomLeft.Controls.Add(lstGraphVarList);
        pnlGraphCustomLeft.Dock = DockStyle.Left;
        pnlGraphCustomLeft.Location = new Point(0, 0);
        pnlGraphCustomLeft.Name = "pnlGraphCustomLeft";
        pnlGraphCustomLeft.Size = new Size(368, 420);
        pnlGraphCustomLeft.TabIndex = 0;
        pnlGraphCustomLeft.Click += new EventHandler(pnl_Click);
        //
        // label36
        //
        label36.AutoSize = true;
        label36.Location = new Point(100, 297);
        label36.Name = "label36";
        label36.Size = new Size(117, 17);
        label36.TabIndex = 12;
        label36.Text = "Sort founders on:";
        label36.Click += new EventHandler(lbl_Click);
        //
        // cboGraphFounderSort
        //
        cboGraphFounderSort.FormattingEnabled = true;
        cboGraphFounderSort.Location = new Point(235, 294);
        cboGraphFounderSort.Name = "cboGraphFounderSort";
        cboGraphFounderSort.Size = new Size(121, 25);
        cboGraphFounderSort.TabIndex = 11;
        cboGraphFounderSort.SelectedIndexChanged += new EventHandler(cboGraphFounderSort_SelectedIndexChanged);
        cboGraphFounderSort.Click += new EventHandler(cbo_Click);
        //
        // label35
        //
        label35.AutoSize = true;
        label35.Location = new Point(146, 246);
        label35.Name = "label35";
        label35.Size = new Size(59, 17);
        label35.TabIndex = 10;
        label35.Text = "Sort on:";
        label35.Click += new EventHandler(lbl_Click);
        //
        // cboGraphIndSort
        //
        cboGraphIndSort.FormattingEnabled = true;
        cboGraphIndSort.Location = new Point(235, 246);
        cboGraphIndSort.Name = "cboGraphIndSort";
        cboGraphIndSort.Size = new Size(121, 25);
        cboGraphIndSort.TabIndex = 9;
        cboGraphIndSort.SelectedIndexChanged += new EventHandler(cboGraphIndSort_SelectedIndexChanged);
        cboGraphIndSort.Click += new EventHandler(cbo_Click);
        //
        // lblGraphsFilter
        //
        lblGraphsFilter.AutoSize = true;
        lblGraphsFilter.Location = new Point(15, 267);
        lblGraphsFilter.Name = "lblGraphsFilter";
        lblGraphsFilter.Size = new Size(154, 17);
        lblGraphsFilter.TabIndex = 5;
        lblGraphsFilter.Text = "Individuals are unfiltered";
        lblGraphsFilter.Click += new EventHandler(lbl_Click);
        //
        // btnGraphsFilter
        //
        btnGraphsFilter.AutoSize = true;
        btnGraphsFilter.Location = new Point(18, 234);
        btnGraphsFilter.Name = "btnGraphsFilter";
        btnGraphsFilter.Size = new Size(119, 30);
        btnGraphsFilter.TabIndex = 4;
        btnGraphsFilter.Text = "Filter Individuals";
        btnGraphsFilter.UseVisualStyleBackColor = true;
        btnGraphsFilter.Click += new EventHandler(btnGraphsFilter_Click);
        //
        // label21
        //
        label21.AutoSize = true;
        label21.Location = new Point(186, 9);
        label21.Name = "label21";
        label21.Size = new Size(83, 17);
        label21.TabIndex = 3;
        label21.Text = "Plot against:";
        //
        // groupBox6
        //
        groupBox6.Controls.Add(label23);
        groupBox6.Controls.Add(txtGraphCumInterval);
        groupBox6.Controls.Add(label22);
        groupBox6.Controls.Add(txtGraphHistInterval);
        groupBox6.Controls.Add(cboGraphAgainstVarList);
        groupBox6.Controls.Add(radioGraphOtherVar);
        groupBox6.Controls.Add(radioGraphCumFreq);
        groupBox6.Controls.Add(radioGraphFreqHist);
        groupBox6.Controls.Add(radioGraphDefault);
        groupBox6.Location = new Point(183, 22);
        groupBox6.Name = "groupBox6";
        groupBox6.Size = new Size(179, 193);
        groupBox6.TabIndex = 2;
        groupBox6.TabStop = false;
    }
}
