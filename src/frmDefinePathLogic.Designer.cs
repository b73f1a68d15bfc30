namespace WrenchDrive
{
    partial class frmDefinePathLogic
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDefinePathLogic));
            this.btnMoveDown = new System.Windows.Forms.Button();
            this.btnMoveUp = new System.Windows.Forms.Button();
            this.cboCreateUsing = new System.Windows.Forms.ComboBox();
            this.lblSample = new System.Windows.Forms.Label();
            this.lblUsing = new System.Windows.Forms.Label();
            this.btnCreate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlOperations = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.grdCtrlLogic = new DevExpress.XtraGrid.GridControl();
            this.gvLogic = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcLevelNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLevelName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSelected = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gbDefinePath = new System.Windows.Forms.GroupBox();
            this.pnlOperations.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCtrlLogic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLogic)).BeginInit();
            this.gbDefinePath.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("btnMoveDown.Image")));
            this.btnMoveDown.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnMoveDown.Location = new System.Drawing.Point(431, 201);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(36, 23);
            this.btnMoveDown.TabIndex = 9;
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("btnMoveUp.Image")));
            this.btnMoveUp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnMoveUp.Location = new System.Drawing.Point(431, 172);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(36, 23);
            this.btnMoveUp.TabIndex = 8;
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // cboCreateUsing
            // 
            this.cboCreateUsing.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCreateUsing.FormattingEnabled = true;
            this.cboCreateUsing.Items.AddRange(new object[] {
            "Code",
            "Code - Description"});
            this.cboCreateUsing.Location = new System.Drawing.Point(120, 6);
            this.cboCreateUsing.Name = "cboCreateUsing";
            this.cboCreateUsing.Size = new System.Drawing.Size(121, 21);
            this.cboCreateUsing.TabIndex = 7;
            this.cboCreateUsing.SelectedIndexChanged += new System.EventHandler(this.cboCreateUsing_SelectedIndexChanged);
            // 
            // lblSample
            // 
            this.lblSample.AutoSize = true;
            this.lblSample.Location = new System.Drawing.Point(3, 34);
            this.lblSample.Name = "lblSample";
            this.lblSample.Size = new System.Drawing.Size(72, 13);
            this.lblSample.TabIndex = 6;
            this.lblSample.Text = "Sample path: ";
            // 
            // lblUsing
            // 
            this.lblUsing.AutoSize = true;
            this.lblUsing.Location = new System.Drawing.Point(3, 9);
            this.lblUsing.Name = "lblUsing";
            this.lblUsing.Size = new System.Drawing.Size(103, 13);
            this.lblUsing.TabIndex = 5;
            this.lblUsing.Text = "Create folders using:";
            // 
            // btnCreate
            // 
            this.btnCreate.Location = new System.Drawing.Point(311, 3);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(75, 23);
            this.btnCreate.TabIndex = 1;
            this.btnCreate.Text = "Create";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(392, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlOperations
            // 
            this.pnlOperations.Controls.Add(this.cboCreateUsing);
            this.pnlOperations.Controls.Add(this.lblSample);
            this.pnlOperations.Controls.Add(this.lblUsing);
            this.pnlOperations.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlOperations.Location = new System.Drawing.Point(5, 393);
            this.pnlOperations.Name = "pnlOperations";
            this.pnlOperations.Size = new System.Drawing.Size(469, 52);
            this.pnlOperations.TabIndex = 10;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnCreate);
            this.panel2.Controls.Add(this.btnCancel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 450);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(479, 28);
            this.panel2.TabIndex = 12;
            // 
            // grdCtrlLogic
            // 
            this.grdCtrlLogic.Location = new System.Drawing.Point(11, 19);
            this.grdCtrlLogic.MainView = this.gvLogic;
            this.grdCtrlLogic.Name = "grdCtrlLogic";
            this.grdCtrlLogic.Size = new System.Drawing.Size(408, 370);
            this.grdCtrlLogic.TabIndex = 13;
            this.grdCtrlLogic.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvLogic});
            // 
            // gvLogic
            // 
            this.gvLogic.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcLevelNumber,
            this.gcLevelName,
            this.gcSelected});
            this.gvLogic.GridControl = this.grdCtrlLogic;
            this.gvLogic.Name = "gvLogic";
            this.gvLogic.OptionsView.ShowGroupPanel = false;
            this.gvLogic.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gvLogic_RowStyle);
            this.gvLogic.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvLogic_FocusedRowChanged);
            this.gvLogic.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gvLogic_KeyDown);
            this.gvLogic.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gvLogic_KeyUp);
            this.gvLogic.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.gvLogic_MouseWheel);
            this.gvLogic.DoubleClick += new System.EventHandler(this.gvLogic_DoubleClick);
            // 
            // gcLevelNumber
            // 
            this.gcLevelNumber.AppearanceCell.Options.UseTextOptions = true;
            this.gcLevelNumber.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcLevelNumber.Caption = "Sl No";
            this.gcLevelNumber.FieldName = "PATH_ORDER";
            this.gcLevelNumber.Name = "gcLevelNumber";
            this.gcLevelNumber.OptionsColumn.AllowEdit = false;
            this.gcLevelNumber.OptionsColumn.AllowFocus = false;
            this.gcLevelNumber.OptionsColumn.AllowSize = false;
            this.gcLevelNumber.OptionsColumn.FixedWidth = true;
            this.gcLevelNumber.OptionsColumn.ReadOnly = true;
            this.gcLevelNumber.Visible = true;
            this.gcLevelNumber.VisibleIndex = 0;
            this.gcLevelNumber.Width = 78;
            // 
            // gcLevelName
            // 
            this.gcLevelName.Caption = "Level Name";
            this.gcLevelName.FieldName = "LEVEL_NAME";
            this.gcLevelName.Name = "gcLevelName";
            this.gcLevelName.OptionsColumn.AllowEdit = false;
            this.gcLevelName.OptionsColumn.AllowFocus = false;
            this.gcLevelName.OptionsColumn.ReadOnly = true;
            this.gcLevelName.Visible = true;
            this.gcLevelName.VisibleIndex = 1;
            this.gcLevelName.Width = 360;
            // 
            // gcSelected
            // 
            this.gcSelected.Caption = "Selected";
            this.gcSelected.FieldName = "SELECTED";
            this.gcSelected.Name = "gcSelected";
            // 
            // gbDefinePath
            // 
            this.gbDefinePath.Controls.Add(this.btnMoveUp);
            this.gbDefinePath.Controls.Add(this.pnlOperations);
            this.gbDefinePath.Controls.Add(this.grdCtrlLogic);
            this.gbDefinePath.Controls.Add(this.btnMoveDown);
            this.gbDefinePath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbDefinePath.Location = new System.Drawing.Point(0, 0);
            this.gbDefinePath.Name = "gbDefinePath";
            this.gbDefinePath.Padding = new System.Windows.Forms.Padding(5);
            this.gbDefinePath.Size = new System.Drawing.Size(479, 450);
            this.gbDefinePath.TabIndex = 14;
            this.gbDefinePath.TabStop = false;
            this.gbDefinePath.Text = "Create Path";
            // 
            // frmDefinePathLogic
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(479, 478);
            this.Controls.Add(this.gbDefinePath);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDefinePathLogic";
            this.ShowInTaskbar = false;
            this.Text = "Create Path";
            this.Load += new System.EventHandler(this.frmDefinePathLogic_Load);
            this.pnlOperations.ResumeLayout(false);
            this.pnlOperations.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdCtrlLogic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLogic)).EndInit();
            this.gbDefinePath.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ComboBox cboCreateUsing;
        private System.Windows.Forms.Label lblSample;
        private System.Windows.Forms.Label lblUsing;
        private System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnMoveDown;
        private System.Windows.Forms.Button btnMoveUp;
        private System.Windows.Forms.Panel pnlOperations;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraGrid.GridControl grdCtrlLogic;
        private DevExpress.XtraGrid.Views.Grid.GridView gvLogic;
        private DevExpress.XtraGrid.Columns.GridColumn gcLevelNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gcLevelName;
        private DevExpress.XtraGrid.Columns.GridColumn gcSelected;
        private System.Windows.Forms.GroupBox gbDefinePath;
    }
}
