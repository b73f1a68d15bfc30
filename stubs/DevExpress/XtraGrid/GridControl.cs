// Stands in for DevExpress's XtraGrid GridControl: a Windows Forms control that shows its MainView in a DataGridView.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    /// <summary>Grid control: binds its DataSource (a DataView) to its MainView.</summary>
    public class GridControl : Control, ISupportInitialize
    {
        /// <summary>The handle of no row.</summary>
        public const int InvalidRowHandle = int.MinValue;

        private BaseView oMainView;
        private object oDataSource;

        public GridControl()
        {
            Grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                VirtualMode = true,
                ReadOnly = true,
                EditMode = DataGridViewEditMode.EditProgrammatically,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                AllowUserToOrderColumns = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                BackgroundColor = SystemColors.Window,
                StandardTab = true
            };
            Controls.Add(Grid);
        }

        /// <summary>The DataGridView that shows the main view.</summary>
        internal DataGridView Grid { get; private set; }

        public BaseView MainView
        {
            get { return oMainView; }
            set
            {
                if (oMainView == value)
                    return;
                oMainView = value;
                if (value != null)
                    value.GridControl = this;
            }
        }

        public BaseView FocusedView
        {
            get { return oMainView; }
        }

        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();

        /// <summary>The rows to show (a DataView); setting it focuses the first row.</summary>
        public object DataSource
        {
            get { return oDataSource; }
            set
            {
                oDataSource = value;
                oMainView?.Bind(true);
            }
        }

        /// <summary>Shows the data source's rows again.</summary>
        public void RefreshDataSource()
        {
            oMainView?.Bind(false);
        }

        public void BeginInit() { }

        public void EndInit()
        {
            oMainView?.LayoutChanged();
        }
    }
}
