// Stands in for DevExpress's XtraGrid columns: GridColumn, its options and the view's column collection.
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Columns
{
    public enum FixedStyle { None, Left, Right }

    /// <summary>A column of a GridView: the DataView field it shows, its caption, width and place among the visible columns.</summary>
    public class GridColumn
    {
        private string sCaption = string.Empty;
        private int iWidth = 75;
        private int iVisibleIndex = -1;
        private RepositoryItem oColumnEdit;

        public string Name { get; set; }
        public string FieldName { get; set; } = string.Empty;
        /// <summary>
        /// Fixed is stored but never read by the view, so the column scrolls with the rest, whereas
        /// DevExpress pins Left or Right columns to that edge.
        /// </summary>
        public FixedStyle Fixed { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        /// <summary>
        /// Only TextOptions.HAlignment is read when cells are drawn, whereas DevExpress also
        /// applies the colors and font set here.
        /// </summary>
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();

        /// <summary>The view whose Columns hold this column.</summary>
        internal GridView View { get; set; }

        public string Caption
        {
            get { return sCaption; }
            set { sCaption = value; View?.LayoutChanged(); }
        }

        public int Width
        {
            get { return iWidth; }
            set { iWidth = value; View?.FitColumns(); }
        }

        public RepositoryItem ColumnEdit
        {
            get { return oColumnEdit; }
            set { oColumnEdit = value; View?.LayoutChanged(); }
        }

        /// <summary>Shown or not; a column made visible goes after the visible ones.</summary>
        public bool Visible
        {
            get { return iVisibleIndex >= 0; }
            set
            {
                if (value == Visible)
                    return;
                VisibleIndex = value ? int.MaxValue : -1;
            }
        }

        /// <summary>Place among the visible columns (-1: hidden); the view renumbers them 0, 1, 2 ...</summary>
        public int VisibleIndex
        {
            get { return iVisibleIndex; }
            set
            {
                if (View == null)
                    iVisibleIndex = value;
                else
                    View.Columns.MoveVisible(this, value);
            }
        }

        internal void SetVisibleIndex(int iIndex)
        {
            iVisibleIndex = iIndex;
        }
    }

    /// <summary>
    /// The view reads only AllowEdit, ReadOnly and FixedWidth, and the other flags change nothing
    /// here, whereas DevExpress uses them for focusing, moving, sizing, sorting, grouping and the
    /// customization form.
    /// </summary>
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowFocus { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowGroup { get; set; } = DefaultBoolean.Default;
        public bool FixedWidth { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
    }

    /// <summary>The columns of a GridView.</summary>
    public class GridColumnCollection
    {
        private readonly List<GridColumn> oColumns = new List<GridColumn>();
        private readonly GridView oView;

        internal GridColumnCollection(GridView oOwner)
        {
            oView = oOwner;
        }

        public int Count
        {
            get { return oColumns.Count; }
        }

        public GridColumn this[int iIndex]
        {
            get { return oColumns[iIndex]; }
        }

        /// <summary>The column showing the field, null when there is none.</summary>
        public GridColumn this[string sFieldName]
        {
            get { return oColumns.Find(c => c.FieldName == sFieldName); }
        }

        public void AddRange(GridColumn[] aColumns)
        {
            foreach (GridColumn oColumn in aColumns)
                Add(oColumn);
        }

        public GridColumn AddVisible(string sFieldName, string sCaption)
        {
            GridColumn oColumn = new GridColumn { FieldName = sFieldName, Caption = sCaption };
            Add(oColumn);
            oColumn.Visible = true;
            return oColumn;
        }

        public void Remove(GridColumn oColumn)
        {
            if (oColumn == null || !oColumns.Remove(oColumn))
                return;
            oColumn.Visible = false;
            oColumn.View = null;
        }

        public bool Contains(GridColumn oColumn)
        {
            return oColumn != null && oColumns.Contains(oColumn);
        }

        /// <summary>The visible columns in VisibleIndex order.</summary>
        internal List<GridColumn> VisibleColumns
        {
            get
            {
                List<GridColumn> oVisible = oColumns.FindAll(c => c.VisibleIndex >= 0);
                oVisible.Sort((a, b) => a.VisibleIndex != b.VisibleIndex ? a.VisibleIndex.CompareTo(b.VisibleIndex) : oColumns.IndexOf(a).CompareTo(oColumns.IndexOf(b)));
                return oVisible;
            }
        }

        /// <summary>Puts the column at the given place among the visible ones (hidden when negative) and renumbers them.</summary>
        internal void MoveVisible(GridColumn oColumn, int iIndex)
        {
            List<GridColumn> oVisible = VisibleColumns;
            oVisible.Remove(oColumn);
            oColumn.SetVisibleIndex(-1);
            if (iIndex >= 0)
                oVisible.Insert(System.Math.Min(iIndex, oVisible.Count), oColumn);
            for (int i = 0; i < oVisible.Count; i++)
                oVisible[i].SetVisibleIndex(i);
            oView.LayoutChanged();
        }

        private void Add(GridColumn oColumn)
        {
            oColumns.Add(oColumn);
            oColumn.View = oView;
            if (oColumn.VisibleIndex >= 0)
                MoveVisible(oColumn, oColumn.VisibleIndex);
            else
                oView.LayoutChanged();
        }
    }
}
