namespace WrenchDrive
{
    partial class frmSelectLOV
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectLOV));
            this.grdLOVSelect = new DevExpress.XtraGrid.GridControl();
            this.gvLOVSelect = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcCheckBox = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiChkEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcLOVValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tslSelect = new System.Windows.Forms.ToolStripButton();
            this.tslClose = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.grdLOVSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLOVSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiChkEdit)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdLOVSelect
            // 
            this.grdLOVSelect.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grdLOVSelect.Location = new System.Drawing.Point(0, 29);
            this.grdLOVSelect.MainView = this.gvLOVSelect;
            this.grdLOVSelect.Name = "grdLOVSelect";
            this.grdLOVSelect.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiChkEdit});
            this.grdLOVSelect.Size = new System.Drawing.Size(379, 406);
            this.grdLOVSelect.TabIndex = 8;
            this.grdLOVSelect.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvLOVSelect});
            // 
            // gvLOVSelect
            // 
            this.gvLOVSelect.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcCheckBox,
            this.gcLOVValue});
            this.gvLOVSelect.GridControl = this.grdLOVSelect;
            this.gvLOVSelect.Name = "gvLOVSelect";
            this.gvLOVSelect.OptionsView.ShowAutoFilterRow = true;
            this.gvLOVSelect.OptionsView.ShowGroupPanel = false;
            this.gvLOVSelect.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this.gvLOVSelect_CustomDrawColumnHeader);
            this.gvLOVSelect.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gvLOVSelect_MouseUp);
            // 
            // gcCheckBox
            // 
            this.gcCheckBox.Caption = " ";
            this.gcCheckBox.ColumnEdit = this.rpiChkEdit;
            this.gcCheckBox.FieldName = "SELECTED";
            this.gcCheckBox.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
            this.gcCheckBox.Name = "gcCheckBox";
            this.gcCheckBox.OptionsColumn.AllowMove = false;
            this.gcCheckBox.OptionsColumn.AllowSize = false;
            this.gcCheckBox.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcCheckBox.OptionsColumn.FixedWidth = true;
            this.gcCheckBox.OptionsColumn.ShowInCustomizationForm = false;
            this.gcCheckBox.Visible = true;
            this.gcCheckBox.VisibleIndex = 0;
            this.gcCheckBox.Width = 21;
            // 
            // rpiChkEdit
            // 
            this.rpiChkEdit.AutoHeight = false;
            this.rpiChkEdit.Name = "rpiChkEdit";
            this.rpiChkEdit.ValueChecked = 1;
            this.rpiChkEdit.ValueUnchecked = 0;
            this.rpiChkEdit.Click += new System.EventHandler(this.rpiChkEdit_Click);
            // 
            // gcLOVValue
            // 
            this.gcLOVValue.Caption = "LOV Value";
            this.gcLOVValue.FieldName = "LOV_VALUE";
            this.gcLOVValue.Name = "gcLOVValue";
            this.gcLOVValue.OptionsColumn.AllowEdit = false;
            this.gcLOVValue.OptionsColumn.AllowMove = false;
            this.gcLOVValue.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gcLOVValue.OptionsColumn.ReadOnly = true;
            this.gcLOVValue.OptionsColumn.ShowInCustomizationForm = false;
            this.gcLOVValue.Visible = true;
            this.gcLOVValue.VisibleIndex = 1;
            this.gcLOVValue.Width = 274;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslSelect,
            this.tslClose});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(379, 25);
            this.toolStrip1.TabIndex = 7;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tslSelect
            // 
            this.tslSelect.Image = ((System.Drawing.Image)(resources.GetObject("tslSelect.Image")));
            this.tslSelect.Name = "tslSelect";
            this.tslSelect.Size = new System.Drawing.Size(58, 22);
            this.tslSelect.Text = "S&elect";
            this.tslSelect.Click += new System.EventHandler(this.tslSelect_Click);
            // 
            // tslClose
            // 
            this.tslClose.Image = ((System.Drawing.Image)(resources.GetObject("tslClose.Image")));
            this.tslClose.Name = "tslClose";
            this.tslClose.Size = new System.Drawing.Size(56, 22);
            this.tslClose.Text = "&Close";
            this.tslClose.Click += new System.EventHandler(this.tslClose_Click);
            // 
            // frmSelectLOV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(379, 435);
            this.Controls.Add(this.grdLOVSelect);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectLOV";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select LOV";
            this.Load += new System.EventHandler(this.frmSelectLOV_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdLOVSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLOVSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiChkEdit)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit edit;
        private DevExpress.XtraGrid.GridControl grdLOVSelect;
        private DevExpress.XtraGrid.Views.Grid.GridView gvLOVSelect;
        private DevExpress.XtraGrid.Columns.GridColumn gcCheckBox;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiChkEdit;
        private DevExpress.XtraGrid.Columns.GridColumn gcLOVValue;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tslSelect;
        private System.Windows.Forms.ToolStripButton tslClose;
    }
}
