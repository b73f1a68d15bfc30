using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Printing;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors.Repository;
using System.Text;
namespace WrenchDrive
{
    public partial class frmWrenchDriveWizard : Form
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWrenchDriveWizard));
            this.wcWrenchDrive = new DevExpress.XtraWizard.WizardControl();
            this.welcomeWPWrenchDrive = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.WPFolderConfiguration = new DevExpress.XtraWizard.WizardPage();
            this.lblWD1 = new System.Windows.Forms.Label();
            this.cbConfigMethod = new System.Windows.Forms.ComboBox();
            this.lblWD6 = new System.Windows.Forms.Label();
            this.lblWD5 = new System.Windows.Forms.Label();
            this.lblWD4 = new System.Windows.Forms.Label();
            this.lblWD3 = new System.Windows.Forms.Label();
            this.lblWD2 = new System.Windows.Forms.Label();
            this.completionWPWrenchDrive = new DevExpress.XtraWizard.CompletionWizardPage();
            this.WPSelectDocGen = new DevExpress.XtraWizard.WizardPage();
            this.btnRemoveGen = new System.Windows.Forms.Button();
            this.btnSelectGen = new System.Windows.Forms.Button();
            this.grdSelGenealogy = new DevExpress.XtraGrid.GridControl();
            this.gvSelGenealogy = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcSelGen = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcGenoKey = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdGenealogy = new DevExpress.XtraGrid.GridControl();
            this.gvGenealogy = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcGenealogy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcGenoKeyAll = new DevExpress.XtraGrid.Columns.GridColumn();
            this.WPSelectCP = new DevExpress.XtraWizard.WizardPage();
            this.btnDeselectCustomProp = new System.Windows.Forms.Button();
            this.btnSelectCustomProp = new System.Windows.Forms.Button();
            this.grdSelCP = new DevExpress.XtraGrid.GridControl();
            this.gvSelCP = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcSelCustomProp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdCP = new DevExpress.XtraGrid.GridControl();
            this.gvCP = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcCustomProp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.WPDefineStaticPath = new DevExpress.XtraWizard.WizardPage();
            this.btnCreatePath = new System.Windows.Forms.Button();
            this.grdStaticPath = new DevExpress.XtraGrid.GridControl();
            this.gvStaticPath = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcChk = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiChkEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcGenealogyString = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiPath = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.WPDefineLogic = new DevExpress.XtraWizard.WizardPage();
            this.gbDefinePath = new System.Windows.Forms.GroupBox();
            this.btnMoveUp = new System.Windows.Forms.Button();
            this.pnlOperations = new System.Windows.Forms.Panel();
            this.cboCreateUsing = new System.Windows.Forms.ComboBox();
            this.lblSample = new System.Windows.Forms.Label();
            this.lblUsing = new System.Windows.Forms.Label();
            this.grdCtrlLogic = new DevExpress.XtraGrid.GridControl();
            this.gvLogic = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcLevelNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLevelName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSelected = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnMoveDown = new System.Windows.Forms.Button();
            this.WPLOVValues = new DevExpress.XtraWizard.WizardPage();
            this.grdCPLOV = new DevExpress.XtraGrid.GridControl();
            this.gvCPLOV = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcCustomProperty = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLOV = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiBtnLOV = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this.wcWrenchDrive)).BeginInit();
            this.wcWrenchDrive.SuspendLayout();
            this.WPFolderConfiguration.SuspendLayout();
            this.WPSelectDocGen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdSelGenealogy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSelGenealogy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdGenealogy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvGenealogy)).BeginInit();
            this.WPSelectCP.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdSelCP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSelCP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdCP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvCP)).BeginInit();
            this.WPDefineStaticPath.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdStaticPath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvStaticPath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiChkEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiPath)).BeginInit();
            this.WPDefineLogic.SuspendLayout();
            this.gbDefinePath.SuspendLayout();
            this.pnlOperations.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCtrlLogic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLogic)).BeginInit();
            this.WPLOVValues.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCPLOV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvCPLOV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiBtnLOV)).BeginInit();
            this.SuspendLayout();
            // 
            // wcWrenchDrive
            // 
            this.wcWrenchDrive.Controls.Add(this.welcomeWPWrenchDrive);
            this.wcWrenchDrive.Controls.Add(this.WPFolderConfiguration);
            this.wcWrenchDrive.Controls.Add(this.completionWPWrenchDrive);
            this.wcWrenchDrive.Controls.Add(this.WPSelectDocGen);
            this.wcWrenchDrive.Controls.Add(this.WPSelectCP);
            this.wcWrenchDrive.Controls.Add(this.WPDefineStaticPath);
            this.wcWrenchDrive.Controls.Add(this.WPDefineLogic);
            this.wcWrenchDrive.Controls.Add(this.WPLOVValues);
            this.wcWrenchDrive.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wcWrenchDrive.Location = new System.Drawing.Point(0, 0);
            this.wcWrenchDrive.Name = "wcWrenchDrive";
            this.wcWrenchDrive.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.welcomeWPWrenchDrive,
            this.WPFolderConfiguration,
            this.WPSelectDocGen,
            this.WPSelectCP,
            this.WPLOVValues,
            this.WPDefineStaticPath,
            this.WPDefineLogic,
            this.completionWPWrenchDrive});
            this.wcWrenchDrive.Size = new System.Drawing.Size(681, 507);
            this.wcWrenchDrive.SelectedPageChanged += new DevExpress.XtraWizard.WizardPageChangedEventHandler(this.wcWrenchDrive_SelectedPageChanged);
            this.wcWrenchDrive.CancelClick += new System.ComponentModel.CancelEventHandler(this.wcWrenchDrive_CancelClick);
            this.wcWrenchDrive.FinishClick += new System.ComponentModel.CancelEventHandler(this.wcWrenchDrive_FinishClick);
            // 
            // welcomeWPWrenchDrive
            // 
            this.welcomeWPWrenchDrive.IntroductionText = "";
            this.welcomeWPWrenchDrive.Name = "welcomeWPWrenchDrive";
            this.welcomeWPWrenchDrive.Size = new System.Drawing.Size(464, 351);
            this.welcomeWPWrenchDrive.Text = "Welcome to Wrench Drive Configuration Wizard";
            // 
            // WPFolderConfiguration
            // 
            this.WPFolderConfiguration.Controls.Add(this.lblWD1);
            this.WPFolderConfiguration.Controls.Add(this.cbConfigMethod);
            this.WPFolderConfiguration.Controls.Add(this.lblWD6);
            this.WPFolderConfiguration.Controls.Add(this.lblWD5);
            this.WPFolderConfiguration.Controls.Add(this.lblWD4);
            this.WPFolderConfiguration.Controls.Add(this.lblWD3);
            this.WPFolderConfiguration.Controls.Add(this.lblWD2);
            this.WPFolderConfiguration.DescriptionText = "";
            this.WPFolderConfiguration.Name = "WPFolderConfiguration";
            this.WPFolderConfiguration.Size = new System.Drawing.Size(649, 362);
            this.WPFolderConfiguration.Text = "Folder configuration";
            this.WPFolderConfiguration.PageCommit += new System.EventHandler(this.WPFolderConfiguration_PageCommit);
            // 
            // lblWD1
            // 
            this.lblWD1.AutoSize = true;
            this.lblWD1.Location = new System.Drawing.Point(11, 323);
            this.lblWD1.Name = "lblWD1";
            this.lblWD1.Size = new System.Drawing.Size(141, 13);
            this.lblWD1.TabIndex = 14;
            this.lblWD1.Text = "Folder configuration method:";
            // 
            // cbConfigMethod
            // 
            this.cbConfigMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbConfigMethod.FormattingEnabled = true;
            this.cbConfigMethod.Location = new System.Drawing.Point(158, 320);
            this.cbConfigMethod.Name = "cbConfigMethod";
            this.cbConfigMethod.Size = new System.Drawing.Size(159, 21);
            this.cbConfigMethod.TabIndex = 13;
            this.cbConfigMethod.SelectedIndexChanged += new System.EventHandler(this.cbConfigMethod_SelectedIndexChanged);
            // 
            // lblWD6
            // 
            this.lblWD6.AutoSize = true;
            this.lblWD6.Location = new System.Drawing.Point(11, 178);
            this.lblWD6.Name = "lblWD6";
            this.lblWD6.Size = new System.Drawing.Size(617, 117);
            this.lblWD6.TabIndex = 12;
            this.lblWD6.Text = resources.GetString("lblWD6.Text");
            // 
            // lblWD5
            // 
            this.lblWD5.AutoSize = true;
            this.lblWD5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWD5.Location = new System.Drawing.Point(11, 153);
            this.lblWD5.Name = "lblWD5";
            this.lblWD5.Size = new System.Drawing.Size(203, 13);
            this.lblWD5.TabIndex = 11;
            this.lblWD5.Text = "Method 2: Static [By defining path]";
            // 
            // lblWD4
            // 
            this.lblWD4.AutoSize = true;
            this.lblWD4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWD4.Location = new System.Drawing.Point(11, 70);
            this.lblWD4.Name = "lblWD4";
            this.lblWD4.Size = new System.Drawing.Size(634, 65);
            this.lblWD4.TabIndex = 10;
            this.lblWD4.Text = resources.GetString("lblWD4.Text");
            // 
            // lblWD3
            // 
            this.lblWD3.AutoSize = true;
            this.lblWD3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWD3.Location = new System.Drawing.Point(11, 46);
            this.lblWD3.Name = "lblWD3";
            this.lblWD3.Size = new System.Drawing.Size(219, 13);
            this.lblWD3.TabIndex = 9;
            this.lblWD3.Text = "Method 1: Dynamic [By defining logic]";
            // 
            // lblWD2
            // 
            this.lblWD2.AutoSize = true;
            this.lblWD2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWD2.Location = new System.Drawing.Point(11, 17);
            this.lblWD2.Name = "lblWD2";
            this.lblWD2.Size = new System.Drawing.Size(192, 13);
            this.lblWD2.TabIndex = 8;
            this.lblWD2.Text = "You can choose between two methods";
            // 
            // completionWPWrenchDrive
            // 
            this.completionWPWrenchDrive.Name = "completionWPWrenchDrive";
            this.completionWPWrenchDrive.Size = new System.Drawing.Size(464, 374);
            // 
            // WPSelectDocGen
            // 
            this.WPSelectDocGen.Controls.Add(this.btnRemoveGen);
            this.WPSelectDocGen.Controls.Add(this.btnSelectGen);
            this.WPSelectDocGen.Controls.Add(this.grdSelGenealogy);
            this.WPSelectDocGen.Controls.Add(this.grdGenealogy);
            this.WPSelectDocGen.DescriptionText = "Below is the list of document genealogy for which Wrench Drive is enabled.";
            this.WPSelectDocGen.Name = "WPSelectDocGen";
            this.WPSelectDocGen.Size = new System.Drawing.Size(649, 362);
            this.WPSelectDocGen.Text = "Select Document Genealogy";
            this.WPSelectDocGen.PageCommit += new System.EventHandler(this.WPSelectDocGen_PageCommit);
            // 
            // btnRemoveGen
            // 
            this.btnRemoveGen.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveGen.Image")));
            this.btnRemoveGen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnRemoveGen.Location = new System.Drawing.Point(298, 156);
            this.btnRemoveGen.Name = "btnRemoveGen";
            this.btnRemoveGen.Size = new System.Drawing.Size(35, 23);
            this.btnRemoveGen.TabIndex = 7;
            this.btnRemoveGen.UseVisualStyleBackColor = true;
            this.btnRemoveGen.Click += new System.EventHandler(this.btnRemoveGen_Click);
            // 
            // btnSelectGen
            // 
            this.btnSelectGen.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectGen.Image")));
            this.btnSelectGen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSelectGen.Location = new System.Drawing.Point(298, 127);
            this.btnSelectGen.Name = "btnSelectGen";
            this.btnSelectGen.Size = new System.Drawing.Size(35, 23);
            this.btnSelectGen.TabIndex = 6;
            this.btnSelectGen.UseVisualStyleBackColor = true;
            this.btnSelectGen.Click += new System.EventHandler(this.btnSelectGen_Click);
            // 
            // grdSelGenealogy
            // 
            this.grdSelGenealogy.Dock = System.Windows.Forms.DockStyle.Right;
            this.grdSelGenealogy.Location = new System.Drawing.Point(339, 0);
            this.grdSelGenealogy.MainView = this.gvSelGenealogy;
            this.grdSelGenealogy.Name = "grdSelGenealogy";
            this.grdSelGenealogy.Size = new System.Drawing.Size(310, 362);
            this.grdSelGenealogy.TabIndex = 5;
            this.grdSelGenealogy.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvSelGenealogy});
            // 
            // gvSelGenealogy
            // 
            this.gvSelGenealogy.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcSelGen,
            this.gcGenoKey});
            this.gvSelGenealogy.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gvSelGenealogy.GridControl = this.grdSelGenealogy;
            this.gvSelGenealogy.Name = "gvSelGenealogy";
            this.gvSelGenealogy.OptionsBehavior.Editable = false;
            this.gvSelGenealogy.OptionsCustomization.AllowFilter = false;
            this.gvSelGenealogy.OptionsCustomization.AllowSort = false;
            this.gvSelGenealogy.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvSelGenealogy.OptionsSelection.MultiSelect = true;
            this.gvSelGenealogy.OptionsView.ShowAutoFilterRow = true;
            this.gvSelGenealogy.OptionsView.ShowGroupPanel = false;
            this.gvSelGenealogy.DoubleClick += new System.EventHandler(this.gvSelGenealogy_DoubleClick);
            // 
            // gcSelGen
            // 
            this.gcSelGen.Caption = "Selected Genealogy";
            this.gcSelGen.FieldName = "GENEALOGY_STRING";
            this.gcSelGen.Name = "gcSelGen";
            this.gcSelGen.OptionsColumn.AllowEdit = false;
            this.gcSelGen.OptionsColumn.AllowMove = false;
            this.gcSelGen.Visible = true;
            this.gcSelGen.VisibleIndex = 0;
            // 
            // gcGenoKey
            // 
            this.gcGenoKey.Caption = "Geno Key";
            this.gcGenoKey.FieldName = "GENO_KEY";
            this.gcGenoKey.Name = "gcGenoKey";
            // 
            // grdGenealogy
            // 
            this.grdGenealogy.Dock = System.Windows.Forms.DockStyle.Left;
            this.grdGenealogy.Location = new System.Drawing.Point(0, 0);
            this.grdGenealogy.MainView = this.gvGenealogy;
            this.grdGenealogy.Name = "grdGenealogy";
            this.grdGenealogy.Size = new System.Drawing.Size(292, 362);
            this.grdGenealogy.TabIndex = 4;
            this.grdGenealogy.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvGenealogy});
            // 
            // gvGenealogy
            // 
            this.gvGenealogy.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcGenealogy,
            this.gcGenoKeyAll});
            this.gvGenealogy.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gvGenealogy.GridControl = this.grdGenealogy;
            this.gvGenealogy.Name = "gvGenealogy";
            this.gvGenealogy.OptionsBehavior.Editable = false;
            this.gvGenealogy.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvGenealogy.OptionsSelection.MultiSelect = true;
            this.gvGenealogy.OptionsView.ShowAutoFilterRow = true;
            this.gvGenealogy.OptionsView.ShowGroupPanel = false;
            this.gvGenealogy.DoubleClick += new System.EventHandler(this.gvGenealogy_DoubleClick);
            // 
            // gcGenealogy
            // 
            this.gcGenealogy.Caption = "Genealogies";
            this.gcGenealogy.FieldName = "GENEALOGY_STRING";
            this.gcGenealogy.Name = "gcGenealogy";
            this.gcGenealogy.OptionsColumn.AllowEdit = false;
            this.gcGenealogy.OptionsColumn.AllowMove = false;
            this.gcGenealogy.Visible = true;
            this.gcGenealogy.VisibleIndex = 0;
            // 
            // gcGenoKeyAll
            // 
            this.gcGenoKeyAll.Caption = "Geno Key";
            this.gcGenoKeyAll.FieldName = "GENO_KEY";
            this.gcGenoKeyAll.Name = "gcGenoKeyAll";
            // 
            // WPSelectCP
            // 
            this.WPSelectCP.Controls.Add(this.btnDeselectCustomProp);
            this.WPSelectCP.Controls.Add(this.btnSelectCustomProp);
            this.WPSelectCP.Controls.Add(this.grdSelCP);
            this.WPSelectCP.Controls.Add(this.grdCP);
            this.WPSelectCP.DescriptionText = "Below is the list of selected document custom properties. Select values for each" +
    " custom property to proceed.";
            this.WPSelectCP.Name = "WPSelectCP";
            this.WPSelectCP.Size = new System.Drawing.Size(649, 362);
            this.WPSelectCP.Text = "Select Custom Properties";
            this.WPSelectCP.PageCommit += new System.EventHandler(this.WPSelectCP_PageCommit);
            // 
            // btnDeselectCustomProp
            // 
            this.btnDeselectCustomProp.Image = ((System.Drawing.Image)(resources.GetObject("btnDeselectCustomProp.Image")));
            this.btnDeselectCustomProp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnDeselectCustomProp.Location = new System.Drawing.Point(298, 156);
            this.btnDeselectCustomProp.Name = "btnDeselectCustomProp";
            this.btnDeselectCustomProp.Size = new System.Drawing.Size(35, 23);
            this.btnDeselectCustomProp.TabIndex = 11;
            this.btnDeselectCustomProp.UseVisualStyleBackColor = true;
            this.btnDeselectCustomProp.Click += new System.EventHandler(this.btnDeselectCustomProp_Click);
            // 
            // btnSelectCustomProp
            // 
            this.btnSelectCustomProp.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectCustomProp.Image")));
            this.btnSelectCustomProp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSelectCustomProp.Location = new System.Drawing.Point(298, 127);
            this.btnSelectCustomProp.Name = "btnSelectCustomProp";
            this.btnSelectCustomProp.Size = new System.Drawing.Size(35, 23);
            this.btnSelectCustomProp.TabIndex = 10;
            this.btnSelectCustomProp.UseVisualStyleBackColor = true;
            this.btnSelectCustomProp.Click += new System.EventHandler(this.btnSelectCustomProp_Click);
            // 
            // grdSelCP
            // 
            this.grdSelCP.Dock = System.Windows.Forms.DockStyle.Right;
            this.grdSelCP.Location = new System.Drawing.Point(339, 0);
            this.grdSelCP.MainView = this.gvSelCP;
            this.grdSelCP.Name = "grdSelCP";
            this.grdSelCP.Size = new System.Drawing.Size(310, 362);
            this.grdSelCP.TabIndex = 9;
            this.grdSelCP.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvSelCP});
            // 
            // gvSelCP
            // 
            this.gvSelCP.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcSelCustomProp});
            this.gvSelCP.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gvSelCP.GridControl = this.grdSelCP;
            this.gvSelCP.Name = "gvSelCP";
            this.gvSelCP.OptionsBehavior.Editable = false;
            this.gvSelCP.OptionsCustomization.AllowFilter = false;
            this.gvSelCP.OptionsCustomization.AllowSort = false;
            this.gvSelCP.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvSelCP.OptionsSelection.MultiSelect = true;
            this.gvSelCP.OptionsView.ShowAutoFilterRow = true;
            this.gvSelCP.OptionsView.ShowGroupPanel = false;
            this.gvSelCP.DoubleClick += new System.EventHandler(this.gvSelCP_DoubleClick);
            // 
            // gcSelCustomProp
            // 
            this.gcSelCustomProp.Caption = "Selected Custom Properties";
            this.gcSelCustomProp.FieldName = "CHAR_NAME";
            this.gcSelCustomProp.Name = "gcSelCustomProp";
            this.gcSelCustomProp.OptionsColumn.AllowEdit = false;
            this.gcSelCustomProp.OptionsColumn.AllowMove = false;
            this.gcSelCustomProp.Visible = true;
            this.gcSelCustomProp.VisibleIndex = 0;
            // 
            // grdCP
            // 
            this.grdCP.Dock = System.Windows.Forms.DockStyle.Left;
            this.grdCP.Location = new System.Drawing.Point(0, 0);
            this.grdCP.MainView = this.gvCP;
            this.grdCP.Name = "grdCP";
            this.grdCP.Size = new System.Drawing.Size(292, 362);
            this.grdCP.TabIndex = 8;
            this.grdCP.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvCP});
            // 
            // gvCP
            // 
            this.gvCP.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcCustomProp});
            this.gvCP.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gvCP.GridControl = this.grdCP;
            this.gvCP.Name = "gvCP";
            this.gvCP.OptionsBehavior.Editable = false;
            this.gvCP.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvCP.OptionsSelection.MultiSelect = true;
            this.gvCP.OptionsView.ShowAutoFilterRow = true;
            this.gvCP.OptionsView.ShowGroupPanel = false;
            this.gvCP.DoubleClick += new System.EventHandler(this.gvCP_DoubleClick);
            // 
            // gcCustomProp
            // 
            this.gcCustomProp.Caption = "Custom Properties";
            this.gcCustomProp.FieldName = "CHAR_NAME";
            this.gcCustomProp.Name = "gcCustomProp";
            this.gcCustomProp.OptionsColumn.AllowEdit = false;
            this.gcCustomProp.OptionsColumn.AllowMove = false;
            this.gcCustomProp.Visible = true;
            this.gcCustomProp.VisibleIndex = 0;
            // 
            // WPDefineStaticPath
            // 
            this.WPDefineStaticPath.Controls.Add(this.btnCreatePath);
            this.WPDefineStaticPath.Controls.Add(this.grdStaticPath);
            this.WPDefineStaticPath.DescriptionText = "Select the path for each combination.";
            this.WPDefineStaticPath.Name = "WPDefineStaticPath";
            this.WPDefineStaticPath.Size = new System.Drawing.Size(649, 362);
            this.WPDefineStaticPath.Text = "Define Static Path";
            this.WPDefineStaticPath.PageCommit += new System.EventHandler(this.WPDefineStaticPath_PageCommit);
            // 
            // btnCreatePath
            // 
            this.btnCreatePath.Enabled = false;
            this.btnCreatePath.Location = new System.Drawing.Point(571, 333);
            this.btnCreatePath.Name = "btnCreatePath";
            this.btnCreatePath.Size = new System.Drawing.Size(75, 23);
            this.btnCreatePath.TabIndex = 10;
            this.btnCreatePath.Text = "Create Path";
            this.btnCreatePath.UseVisualStyleBackColor = true;
            this.btnCreatePath.Click += new System.EventHandler(this.btnCreatePath_Click);
            // 
            // grdStaticPath
            // 
            this.grdStaticPath.Dock = System.Windows.Forms.DockStyle.Top;
            this.grdStaticPath.Location = new System.Drawing.Point(0, 0);
            this.grdStaticPath.MainView = this.gvStaticPath;
            this.grdStaticPath.Name = "grdStaticPath";
            this.grdStaticPath.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiPath,
            this.rpiChkEdit});
            this.grdStaticPath.Size = new System.Drawing.Size(649, 327);
            this.grdStaticPath.TabIndex = 9;
            this.grdStaticPath.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvStaticPath});
            // 
            // gvStaticPath
            // 
            this.gvStaticPath.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcChk,
            this.gcGenealogyString});
            this.gvStaticPath.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gvStaticPath.GridControl = this.grdStaticPath;
            this.gvStaticPath.Name = "gvStaticPath";
            this.gvStaticPath.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvStaticPath.OptionsSelection.MultiSelect = true;
            this.gvStaticPath.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this.gvStaticPath_CustomDrawColumnHeader);
            this.gvStaticPath.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gvStaticPath_MouseUp);
            // 
            // gcChk
            // 
            this.gcChk.Caption = " ";
            this.gcChk.ColumnEdit = this.rpiChkEdit;
            this.gcChk.FieldName = "CHK";
            this.gcChk.Name = "gcChk";
            this.gcChk.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcChk.OptionsColumn.AllowMove = false;
            this.gcChk.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gcChk.Visible = true;
            this.gcChk.VisibleIndex = 0;
            this.gcChk.Width = 50;
            // 
            // rpiChkEdit
            // 
            this.rpiChkEdit.AutoHeight = false;
            this.rpiChkEdit.Name = "rpiChkEdit";
            this.rpiChkEdit.ValueChecked = 1;
            this.rpiChkEdit.ValueUnchecked = 0;
            this.rpiChkEdit.EditValueChanged += new System.EventHandler(this.rpiChkEdit_EditValueChanged);
            this.rpiChkEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.rpiChkEdit_EditValueChanging);
            // 
            // gcGenealogyString
            // 
            this.gcGenealogyString.Caption = "Genealogy";
            this.gcGenealogyString.FieldName = "GENEALOGY_STRING";
            this.gcGenealogyString.Name = "gcGenealogyString";
            this.gcGenealogyString.OptionsColumn.AllowEdit = false;
            this.gcGenealogyString.OptionsColumn.ReadOnly = true;
            this.gcGenealogyString.Visible = true;
            this.gcGenealogyString.VisibleIndex = 1;
            // 
            // rpiPath
            // 
            this.rpiPath.AutoHeight = false;
            this.rpiPath.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiPath.Name = "rpiPath";
            this.rpiPath.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.rpiPath.Click += new System.EventHandler(this.rpiPath_Click);
            // 
            // WPDefineLogic
            // 
            this.WPDefineLogic.Controls.Add(this.gbDefinePath);
            this.WPDefineLogic.DescriptionText = "Below is the logic with which the path shall be created. The sample path is as sh" +
    "own below.";
            this.WPDefineLogic.Name = "WPDefineLogic";
            this.WPDefineLogic.Size = new System.Drawing.Size(649, 362);
            this.WPDefineLogic.Text = "Define Logic";
            this.WPDefineLogic.PageCommit += new System.EventHandler(this.WPDefineLogic_PageCommit);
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
            this.gbDefinePath.Size = new System.Drawing.Size(649, 362);
            this.gbDefinePath.TabIndex = 15;
            this.gbDefinePath.TabStop = false;
            this.gbDefinePath.Text = "Define Path";
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("btnMoveUp.Image")));
            this.btnMoveUp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnMoveUp.Location = new System.Drawing.Point(603, 120);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(36, 23);
            this.btnMoveUp.TabIndex = 8;
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // pnlOperations
            // 
            this.pnlOperations.Controls.Add(this.cboCreateUsing);
            this.pnlOperations.Controls.Add(this.lblSample);
            this.pnlOperations.Controls.Add(this.lblUsing);
            this.pnlOperations.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlOperations.Location = new System.Drawing.Point(5, 305);
            this.pnlOperations.Name = "pnlOperations";
            this.pnlOperations.Size = new System.Drawing.Size(639, 52);
            this.pnlOperations.TabIndex = 10;
            // 
            // cboCreateUsing
            // 
            this.cboCreateUsing.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCreateUsing.FormattingEnabled = true;
            this.cboCreateUsing.Items.AddRange(new object[] {
            "Code",
            "Code-Description"});
            this.cboCreateUsing.Location = new System.Drawing.Point(112, 3);
            this.cboCreateUsing.Name = "cboCreateUsing";
            this.cboCreateUsing.Size = new System.Drawing.Size(121, 21);
            this.cboCreateUsing.TabIndex = 7;
            this.cboCreateUsing.SelectedIndexChanged += new System.EventHandler(this.cboCreateUsing_SelectedIndexChanged);
            // 
            // lblSample
            // 
            this.lblSample.AutoSize = true;
            this.lblSample.Location = new System.Drawing.Point(3, 29);
            this.lblSample.Name = "lblSample";
            this.lblSample.Size = new System.Drawing.Size(72, 13);
            this.lblSample.TabIndex = 6;
            this.lblSample.Text = "Sample path: ";
            // 
            // lblUsing
            // 
            this.lblUsing.AutoSize = true;
            this.lblUsing.Location = new System.Drawing.Point(3, 6);
            this.lblUsing.Name = "lblUsing";
            this.lblUsing.Size = new System.Drawing.Size(103, 13);
            this.lblUsing.TabIndex = 5;
            this.lblUsing.Text = "Create folders using:";
            // 
            // grdCtrlLogic
            // 
            this.grdCtrlLogic.Location = new System.Drawing.Point(11, 19);
            this.grdCtrlLogic.MainView = this.gvLogic;
            this.grdCtrlLogic.Name = "grdCtrlLogic";
            this.grdCtrlLogic.Size = new System.Drawing.Size(586, 280);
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
            // btnMoveDown
            // 
            this.btnMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("btnMoveDown.Image")));
            this.btnMoveDown.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnMoveDown.Location = new System.Drawing.Point(603, 149);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(36, 23);
            this.btnMoveDown.TabIndex = 9;
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // WPLOVValues
            // 
            this.WPLOVValues.Controls.Add(this.grdCPLOV);
            this.WPLOVValues.DescriptionText = "Below is the list of selected document custom properties. Select value for each c" +
    "ustom property to proceed.";
            this.WPLOVValues.Name = "WPLOVValues";
            this.WPLOVValues.Size = new System.Drawing.Size(649, 362);
            this.WPLOVValues.Text = "Select Values For Custom Property";
            this.WPLOVValues.PageCommit += new System.EventHandler(this.WPLOVValues_PageCommit);
            // 
            // grdCPLOV
            // 
            this.grdCPLOV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdCPLOV.Location = new System.Drawing.Point(0, 0);
            this.grdCPLOV.MainView = this.gvCPLOV;
            this.grdCPLOV.Name = "grdCPLOV";
            this.grdCPLOV.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiBtnLOV});
            this.grdCPLOV.Size = new System.Drawing.Size(649, 362);
            this.grdCPLOV.TabIndex = 10;
            this.grdCPLOV.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvCPLOV});
            // 
            // gvCPLOV
            // 
            this.gvCPLOV.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcCustomProperty,
            this.gcLOV});
            this.gvCPLOV.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gvCPLOV.GridControl = this.grdCPLOV;
            this.gvCPLOV.Name = "gvCPLOV";
            this.gvCPLOV.OptionsCustomization.AllowFilter = false;
            this.gvCPLOV.OptionsCustomization.AllowSort = false;
            this.gvCPLOV.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvCPLOV.OptionsSelection.MultiSelect = true;
            this.gvCPLOV.OptionsView.ShowGroupPanel = false;
            // 
            // gcCustomProperty
            // 
            this.gcCustomProperty.Caption = "Selected Custom Properties";
            this.gcCustomProperty.FieldName = "CHAR_NAME";
            this.gcCustomProperty.Name = "gcCustomProperty";
            this.gcCustomProperty.OptionsColumn.AllowEdit = false;
            this.gcCustomProperty.OptionsColumn.AllowMove = false;
            this.gcCustomProperty.OptionsColumn.AllowSize = false;
            this.gcCustomProperty.Visible = true;
            this.gcCustomProperty.VisibleIndex = 0;
            this.gcCustomProperty.Width = 188;
            // 
            // gcLOV
            // 
            this.gcLOV.Caption = "Value";
            this.gcLOV.ColumnEdit = this.rpiBtnLOV;
            this.gcLOV.FieldName = "LOV";
            this.gcLOV.Name = "gcLOV";
            this.gcLOV.OptionsColumn.AllowSize = false;
            this.gcLOV.Visible = true;
            this.gcLOV.VisibleIndex = 1;
            this.gcLOV.Width = 440;
            // 
            // rpiBtnLOV
            // 
            this.rpiBtnLOV.AutoHeight = false;
            this.rpiBtnLOV.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiBtnLOV.Name = "rpiBtnLOV";
            this.rpiBtnLOV.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.rpiBtnLOV.Click += new System.EventHandler(this.rpiBtnLOV_Click);
            // 
            // frmWrenchDriveWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(681, 507);
            this.Controls.Add(this.wcWrenchDrive);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWrenchDriveWizard";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Wrench Drive Wizard";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmWrenchDriveWizard_FormClosing);
            this.Load += new System.EventHandler(this.frmWrenchDriveWizard_Load);
            ((System.ComponentModel.ISupportInitialize)(this.wcWrenchDrive)).EndInit();
            this.wcWrenchDrive.ResumeLayout(false);
            this.WPFolderConfiguration.ResumeLayout(false);
            this.WPFolderConfiguration.PerformLayout();
            this.WPSelectDocGen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdSelGenealogy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSelGenealogy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdGenealogy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvGenealogy)).EndInit();
            this.WPSelectCP.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdSelCP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSelCP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdCP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvCP)).EndInit();
            this.WPDefineStaticPath.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdStaticPath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvStaticPath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiChkEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiPath)).EndInit();
            this.WPDefineLogic.ResumeLayout(false);
            this.gbDefinePath.ResumeLayout(false);
            this.pnlOperations.ResumeLayout(false);
            this.pnlOperations.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCtrlLogic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLogic)).EndInit();
            this.WPLOVValues.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdCPLOV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvCPLOV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiBtnLOV)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
