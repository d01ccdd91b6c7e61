#region Using directives

using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PetriNetBase;

#endregion Using directives

namespace PetriTool
{
	public class FormRunLargeScale : Form
	{
        private PetriNet pn;
        public PetriNet PetriNetToRun
        {
            get { return pn; }
            set { pn = value; }
        }

        private int defaultLargeScaleIterationCount = Properties.Settings.Default.DefaultLargeScaleIterationCount;
        public int DefaultLargeScaleIterationCount
        {
            set { defaultLargeScaleIterationCount = value; }
        }

        private PetriNet PetriNetOrig = new PetriNet();

        private Random random = new Random();

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox gbMainFrame;
        private System.Windows.Forms.Label lbProgressCaption;
        private System.Windows.Forms.ProgressBar pgProgress;
        private System.Windows.Forms.GroupBox gbResult;
        private System.Windows.Forms.DataGridView dgResult;
        private System.Windows.Forms.GroupBox gbSettings;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox cbKeepEndingState;
        private System.Windows.Forms.RadioButton rdFromInitialState;
        private System.Windows.Forms.RadioButton rbFromCurrentState;
        private System.Windows.Forms.NumericUpDown nudNumberOfFirings;
        private System.Windows.Forms.Label lbNumberOfFiringsCaption;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnRun;
        private System.Windows.Forms.DataGridViewTextBoxColumn TransitionColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn FiringsColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn PercentageColumn;

		public FormRunLargeScale()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        private void btnRun_Click(object sender, EventArgs e)
        {
            bool restoreOldState = false;
            if (!cbKeepEndingState.Checked)
            {
                restoreOldState = true;
                PetriNetOrig = (PetriNet)pn.Clone();
            }
            this.dgResult.Rows.Clear();

            Hashtable firingsCount = new Hashtable();
            foreach (Transition trans in pn.GetTransitions())
            {
                firingsCount.Add(trans, 0);
            }

            if (rdFromInitialState.Checked)
            {
                pn.ResetNet();
            }

            this.Cursor = Cursors.WaitCursor;

            pgProgress.Minimum = 0;
            pgProgress.Maximum = (int)this.nudNumberOfFirings.Value;
            pgProgress.Step = 1;

            List<TransitionNode> enabledTransitions = pn.GetEnabledTransitions();

            int currentFiringNumber;
            for (currentFiringNumber = 0; currentFiringNumber < this.nudNumberOfFirings.Value; currentFiringNumber++)
            {
                // there are no enabled transitions
                if (enabledTransitions.Count == 0)
                {
                    string caption = "Deadlock";
                    string message = "Deadlock occured, finishing large scale run.";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    MessageBox.Show(message, caption, buttons);
                    break;
                }

                // step one: random transition
                int i = random.Next(enabledTransitions.Count);

                // Fire that selected transition
                if (enabledTransitions[i].ContainingNet.FireTransition(enabledTransitions[i], false))
                {
                    firingsCount[enabledTransitions[i]] = (int)firingsCount[enabledTransitions[i]] + 1;
                }

                enabledTransitions = pn.GetEnabledTransitions();

                pgProgress.PerformStep();
            }

            pgProgress.Value = 0;

            this.Cursor = Cursors.Default;

            foreach (Transition trans in firingsCount.Keys)
            {
                object[] data = new object[3];
                data[0] = trans;
                data[1] = firingsCount[trans];
                if (currentFiringNumber > 0)
                {
                    float percentage = (float)(int)firingsCount[trans] / (float)currentFiringNumber * 100;
                    string percentString = String.Format("{0:f2} %", percentage);
                    data[2] = percentString;
                }

                this.dgResult.Rows.Add(data);
            }

            if (restoreOldState)
            {
                foreach (Element el in pn.Elements)
                {
                    if (el is Place)
                    {
                        Place currentPlace = el as Place;
                        Node nodeOrig = null;
                        PetriNetOrig.GetNodeById(currentPlace.Id, out nodeOrig);
                        Place originPlace = nodeOrig as Place;

                        currentPlace.TokenCount = originPlace.TokenCount;
                    }
                }
            }

        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void dgResult_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            dgResult.Rows[e.RowIndex].Selected = true;
        }

        private void FormRunLargeScale_Load(object sender, EventArgs e)
        {
            nudNumberOfFirings.Value = this.defaultLargeScaleIterationCount;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gbMainFrame = new System.Windows.Forms.GroupBox();
            this.lbProgressCaption = new System.Windows.Forms.Label();
            this.pgProgress = new System.Windows.Forms.ProgressBar();
            this.gbResult = new System.Windows.Forms.GroupBox();
            this.dgResult = new System.Windows.Forms.DataGridView();
            this.TransitionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FiringsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PercentageColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gbSettings = new System.Windows.Forms.GroupBox();
            this.btnRun = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cbKeepEndingState = new System.Windows.Forms.CheckBox();
            this.rdFromInitialState = new System.Windows.Forms.RadioButton();
            this.rbFromCurrentState = new System.Windows.Forms.RadioButton();
            this.nudNumberOfFirings = new System.Windows.Forms.NumericUpDown();
            this.lbNumberOfFiringsCaption = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.gbMainFrame.SuspendLayout();
            this.gbResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgResult)).BeginInit();
            this.gbSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNumberOfFirings)).BeginInit();
            this.SuspendLayout();
            // 
            // gbMainFrame
            // 
            this.gbMainFrame.Controls.Add(this.lbProgressCaption);
            this.gbMainFrame.Controls.Add(this.pgProgress);
            this.gbMainFrame.Controls.Add(this.gbResult);
            this.gbMainFrame.Controls.Add(this.gbSettings);
            this.gbMainFrame.Location = new System.Drawing.Point(12, 12);
            this.gbMainFrame.Name = "gbMainFrame";
            this.gbMainFrame.Size = new System.Drawing.Size(496, 241);
            this.gbMainFrame.TabIndex = 0;
            this.gbMainFrame.TabStop = false;
            this.gbMainFrame.Text = "Run on large scale";
            // 
            // lbProgressCaption
            // 
            this.lbProgressCaption.AutoSize = true;
            this.lbProgressCaption.Location = new System.Drawing.Point(6, 212);
            this.lbProgressCaption.Name = "lbProgressCaption";
            this.lbProgressCaption.Size = new System.Drawing.Size(51, 13);
            this.lbProgressCaption.TabIndex = 9;
            this.lbProgressCaption.Text = "Progress:";
            // 
            // pgProgress
            // 
            this.pgProgress.Location = new System.Drawing.Point(63, 208);
            this.pgProgress.Name = "pgProgress";
            this.pgProgress.Size = new System.Drawing.Size(423, 23);
            this.pgProgress.TabIndex = 8;
            // 
            // gbResult
            // 
            this.gbResult.Controls.Add(this.dgResult);
            this.gbResult.Location = new System.Drawing.Point(202, 20);
            this.gbResult.Name = "gbResult";
            this.gbResult.Size = new System.Drawing.Size(284, 180);
            this.gbResult.TabIndex = 7;
            this.gbResult.TabStop = false;
            this.gbResult.Text = "Result";
            // 
            // dgResult
            // 
            this.dgResult.AllowUserToAddRows = false;
            this.dgResult.AllowUserToDeleteRows = false;
            this.dgResult.AllowUserToResizeRows = false;
            this.dgResult.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgResult.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.TransitionColumn,
            this.FiringsColumn,
            this.PercentageColumn});
            this.dgResult.Location = new System.Drawing.Point(6, 21);
            this.dgResult.MultiSelect = false;
            this.dgResult.Name = "dgResult";
            this.dgResult.ReadOnly = true;
            this.dgResult.RowHeadersVisible = false;
            this.dgResult.Size = new System.Drawing.Size(270, 144);
            this.dgResult.TabIndex = 0;
            this.dgResult.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgResult_RowEnter);
            // 
            // TransitionColumn
            // 
            this.TransitionColumn.HeaderText = "Transition";
            this.TransitionColumn.Name = "TransitionColumn";
            this.TransitionColumn.ReadOnly = true;
            this.TransitionColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.TransitionColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.TransitionColumn.Width = 120;
            // 
            // FiringsColumn
            // 
            this.FiringsColumn.HeaderText = "Firings";
            this.FiringsColumn.Name = "FiringsColumn";
            this.FiringsColumn.ReadOnly = true;
            this.FiringsColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.FiringsColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.FiringsColumn.Width = 65;
            // 
            // PercentageColumn
            // 
            this.PercentageColumn.HeaderText = "Percentage";
            this.PercentageColumn.Name = "PercentageColumn";
            this.PercentageColumn.ReadOnly = true;
            this.PercentageColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.PercentageColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.PercentageColumn.Width = 65;
            // 
            // gbSettings
            // 
            this.gbSettings.Controls.Add(this.btnRun);
            this.gbSettings.Controls.Add(this.groupBox2);
            this.gbSettings.Controls.Add(this.groupBox3);
            this.gbSettings.Controls.Add(this.cbKeepEndingState);
            this.gbSettings.Controls.Add(this.rdFromInitialState);
            this.gbSettings.Controls.Add(this.rbFromCurrentState);
            this.gbSettings.Controls.Add(this.nudNumberOfFirings);
            this.gbSettings.Controls.Add(this.lbNumberOfFiringsCaption);
            this.gbSettings.Location = new System.Drawing.Point(6, 19);
            this.gbSettings.Name = "gbSettings";
            this.gbSettings.Size = new System.Drawing.Size(190, 181);
            this.gbSettings.TabIndex = 6;
            this.gbSettings.TabStop = false;
            this.gbSettings.Text = "Settings";
            // 
            // btnRun
            // 
            this.btnRun.Location = new System.Drawing.Point(10, 143);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(170, 23);
            this.btnRun.TabIndex = 2;
            this.btnRun.Text = "Run";
            this.btnRun.UseVisualStyleBackColor = true;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(10, 108);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(170, 2);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Location = new System.Drawing.Point(10, 51);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(170, 2);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            // 
            // cbKeepEndingState
            // 
            this.cbKeepEndingState.AutoSize = true;
            this.cbKeepEndingState.Checked = true;
            this.cbKeepEndingState.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbKeepEndingState.Location = new System.Drawing.Point(10, 117);
            this.cbKeepEndingState.Name = "cbKeepEndingState";
            this.cbKeepEndingState.Size = new System.Drawing.Size(112, 17);
            this.cbKeepEndingState.TabIndex = 4;
            this.cbKeepEndingState.Text = "Keep ending state";
            this.cbKeepEndingState.UseVisualStyleBackColor = true;
            // 
            // rdFromInitialState
            // 
            this.rdFromInitialState.AutoSize = true;
            this.rdFromInitialState.Location = new System.Drawing.Point(10, 84);
            this.rdFromInitialState.Name = "rdFromInitialState";
            this.rdFromInitialState.Size = new System.Drawing.Size(120, 17);
            this.rdFromInitialState.TabIndex = 3;
            this.rdFromInitialState.Text = "Run from initial state";
            this.rdFromInitialState.UseVisualStyleBackColor = true;
            // 
            // rbFromCurrentState
            // 
            this.rbFromCurrentState.AutoSize = true;
            this.rbFromCurrentState.Checked = true;
            this.rbFromCurrentState.Location = new System.Drawing.Point(10, 60);
            this.rbFromCurrentState.Name = "rbFromCurrentState";
            this.rbFromCurrentState.Size = new System.Drawing.Size(130, 17);
            this.rbFromCurrentState.TabIndex = 2;
            this.rbFromCurrentState.TabStop = true;
            this.rbFromCurrentState.Text = "Run from current state";
            this.rbFromCurrentState.UseVisualStyleBackColor = true;
            // 
            // nudNumberOfFirings
            // 
            this.nudNumberOfFirings.Increment = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudNumberOfFirings.Location = new System.Drawing.Point(101, 20);
            this.nudNumberOfFirings.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.nudNumberOfFirings.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudNumberOfFirings.Name = "nudNumberOfFirings";
            this.nudNumberOfFirings.Size = new System.Drawing.Size(79, 20);
            this.nudNumberOfFirings.TabIndex = 0;
            this.nudNumberOfFirings.ThousandsSeparator = true;
            this.nudNumberOfFirings.Value = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            // 
            // lbNumberOfFiringsCaption
            // 
            this.lbNumberOfFiringsCaption.AutoSize = true;
            this.lbNumberOfFiringsCaption.Location = new System.Drawing.Point(6, 22);
            this.lbNumberOfFiringsCaption.Name = "lbNumberOfFiringsCaption";
            this.lbNumberOfFiringsCaption.Size = new System.Drawing.Size(89, 13);
            this.lbNumberOfFiringsCaption.TabIndex = 1;
            this.lbNumberOfFiringsCaption.Text = "Number of firings:";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(433, 259);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // FormRunLargeScale
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(517, 289);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.gbMainFrame);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormRunLargeScale";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Run on large scale";
            this.Load += new System.EventHandler(this.FormRunLargeScale_Load);
            this.gbMainFrame.ResumeLayout(false);
            this.gbMainFrame.PerformLayout();
            this.gbResult.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgResult)).EndInit();
            this.gbSettings.ResumeLayout(false);
            this.gbSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNumberOfFirings)).EndInit();
            this.ResumeLayout(false);
        }

	}
}
