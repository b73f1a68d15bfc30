// Stands in for DevExpress's XtraGrid views (BaseView, GridView, their options, events and hit info): a GridView drives the DataGridView of its GridControl.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>A view of a GridControl's data.</summary>
    public abstract class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public abstract int RowCount { get; }
        public abstract GridControl GridControl { get; set; }

        public abstract void BeginInit();
        public abstract void EndInit();

        /// <summary>The GridControl's DataSource was set (bNewSource) or refreshed.</summary>
        internal abstract void Bind(bool bNewSource);

        /// <summary>Columns or options changed: show them again.</summary>
        internal abstract void LayoutChanged();
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int iPrevFocusedRowHandle, int iFocusedRowHandle)
        {
            PrevFocusedRowHandle = iPrevFocusedRowHandle;
            FocusedRowHandle = iFocusedRowHandle;
        }

        public int PrevFocusedRowHandle { get; private set; }
        public int FocusedRowHandle { get; private set; }
    }
}

namespace DevExpress.XtraGrid.Drawing
{
    /// <summary>What a column header shows.</summary>
    public class ColumnInfoArgs : ObjectInfoArgs
    {
        public GridColumn Column { get; internal set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    /// <summary>What lies under a point of the grid.</summary>
    public class GridHitInfo
    {
        public bool InColumn { get; internal set; }
        public GridColumn Column { get; internal set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus }

    /// <summary>
    /// ShowGroupPanel and ShowAutoFilterRow are stored but never read here, so no group panel or
    /// filter row appears, unlike DevExpress.
    /// </summary>
    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowAutoFilterRow { get; set; }
    }

    /// <summary>
    /// EnableAppearanceFocusedCell is never read here, so every cell of a selected row is painted
    /// alike, whereas DevExpress marks the focused cell while this is true.
    /// </summary>
    public class GridOptionsSelection
    {
        /// <summary>Several whole rows can be selected.</summary>
        public bool MultiSelect { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
    }

    public class GridOptionsBehavior
    {
        /// <summary>Cells with an editor (ColumnEdit) react to clicks.</summary>
        public bool Editable { get; set; } = true;
    }

    /// <summary>
    /// AllowFilter and AllowSort are never read here, so headers cannot sort or filter whatever
    /// these hold, while DevExpress lets users do both by default.
    /// </summary>
    public class GridOptionsCustomization
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowSort { get; set; } = true;
    }

    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int iRowHandle, AppearanceObject oAppearance)
        {
            RowHandle = iRowHandle;
            Appearance = oAppearance;
        }

        public int RowHandle { get; private set; }
        public AppearanceObject Appearance { get; private set; }
    }

    public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);

    public class ColumnHeaderCustomDrawEventArgs : EventArgs
    {
        internal ColumnHeaderCustomDrawEventArgs(DataGridViewCellPaintingEventArgs e, GridColumn oColumn)
        {
            Column = oColumn;
            Graphics = e.Graphics;
            Bounds = e.CellBounds;
            Appearance = new AppearanceObject { BackColor = e.CellStyle.BackColor, ForeColor = e.CellStyle.ForeColor, Font = e.CellStyle.Font };
            Info = new ColumnInfoArgs { Column = oColumn, Bounds = e.CellBounds };
            Painter = new ObjectPainter(e);
        }

        public GridColumn Column { get; private set; }
        public Graphics Graphics { get; private set; }
        public Rectangle Bounds { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public ColumnInfoArgs Info { get; private set; }
        public ObjectPainter Painter { get; private set; }

        /// <summary>The handler drew the header: the default drawing is skipped.</summary>
        public bool Handled { get; set; }
    }

    /// <summary>
    /// Grid view: shows the visible columns of the bound DataView in a DataGridView.
    /// A row handle is the row's position in the DataView.
    /// </summary>
    public class GridView : BaseView
    {
        private const int ButtonWidth = 20;

        private GridControl oGridControl;
        private DataView oDataView;
        private int iFocusedRowHandle = GridControl.InvalidRowHandle;
        private DataRow oFocusedDataRow;
        private bool bInitializing;
        private bool bSyncing;

        public GridView()
        {
            Columns = new GridColumnCollection(this);
        }

        #region Events

        public event EventHandler DoubleClick;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event MouseEventHandler MouseWheel;
        public event MouseEventHandler MouseUp;
        public event FocusedRowChangedEventHandler FocusedRowChanged;

        /// <summary>Raised for each row drawn; Appearance.BackColor paints it.</summary>
        public event RowStyleEventHandler RowStyle;

        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;

        #endregion

        #region Properties

        public GridColumnCollection Columns { get; private set; }
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        /// <summary>
        /// FocusRectStyle is stored only, and no focus rectangle is drawn whatever its value,
        /// unlike DevExpress.
        /// </summary>
        public DrawFocusRectStyle FocusRectStyle { get; set; }

        /// <summary>The editor of the cell last clicked in a column with a ColumnEdit, until the focus moves.</summary>
        public BaseEdit ActiveEditor { get; private set; }

        public object DataSource
        {
            get { return oGridControl?.DataSource; }
        }

        public override int RowCount
        {
            get { return oDataView?.Count ?? 0; }
        }

        public override GridControl GridControl
        {
            get { return oGridControl; }
            set
            {
                if (oGridControl == value)
                    return;
                oGridControl = value;
                if (value == null)
                    return;
                DataGridView oGrid = value.Grid;
                oGrid.CellValueNeeded += Grid_CellValueNeeded;
                oGrid.CellPainting += Grid_CellPainting;
                oGrid.CellMouseClick += Grid_CellMouseClick;
                oGrid.CurrentCellChanged += Grid_CurrentCellChanged;
                oGrid.DoubleClick += (s, e) => DoubleClick?.Invoke(this, e);
                oGrid.KeyDown += (s, e) => KeyDown?.Invoke(this, e);
                oGrid.KeyUp += (s, e) => KeyUp?.Invoke(this, e);
                oGrid.MouseWheel += (s, e) => MouseWheel?.Invoke(this, e);
                oGrid.MouseUp += (s, e) => MouseUp?.Invoke(this, e);
                oGrid.SizeChanged += (s, e) => FitColumns();
                value.MainView = this;
                Bind(true);
            }
        }

        /// <summary>The focused row; setting it selects that row alone.</summary>
        public int FocusedRowHandle
        {
            get { return IsValidRowHandle(iFocusedRowHandle) ? iFocusedRowHandle : GridControl.InvalidRowHandle; }
            set
            {
                if (IsValidRowHandle(value))
                    FocusRow(value);
            }
        }

        private DataGridView Grid
        {
            get { return oGridControl?.Grid; }
        }

        #endregion

        #region Rows

        /// <summary>The DataRow of the handle, null for an invalid handle.</summary>
        public DataRow GetDataRow(int iRowHandle)
        {
            return IsValidRowHandle(iRowHandle) ? oDataView[iRowHandle].Row : null;
        }

        public int[] GetSelectedRows()
        {
            DataGridView oGrid = Grid;
            if (oGrid == null)
                return new int[0];
            return oGrid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();
        }

        public void UnselectRow(int iRowHandle)
        {
            if (IsValidRowHandle(iRowHandle) && iRowHandle < Grid.RowCount)
                Grid.Rows[iRowHandle].Selected = false;
        }

        public int GetPrevVisibleRow(int iRowHandle)
        {
            return IsValidRowHandle(iRowHandle - 1) ? iRowHandle - 1 : GridControl.InvalidRowHandle;
        }

        public int GetNextVisibleRow(int iRowHandle)
        {
            return iRowHandle >= 0 && IsValidRowHandle(iRowHandle + 1) ? iRowHandle + 1 : GridControl.InvalidRowHandle;
        }

        /// <summary>The first row from iStartRowHandle on whose cell in the column equals the value (by value), else InvalidRowHandle.</summary>
        public int LocateByValue(int iStartRowHandle, GridColumn oColumn, object oValue)
        {
            for (int iRow = Math.Max(iStartRowHandle, 0); iRow < RowCount; iRow++)
            {
                if (ValueComparer.AreEqual(GetRowCellValue(iRow, oColumn), oValue))
                    return iRow;
            }
            return GridControl.InvalidRowHandle;
        }

        public void RefreshData()
        {
            SyncRows(false);
        }

        /// <summary>Editors write into the DataRow as their value changes; the grid shows it again.</summary>
        public void PostEditor()
        {
            // The editor created on a cell click writes into the DataRow on every change, so this
            // only repaints, whereas in DevExpress an in-place editor's value reaches the data
            // source when it is posted.
            Grid?.Invalidate();
        }

        #endregion

        #region Layout

        /// <summary>Widens or narrows each visible column to its caption and values.</summary>
        public void BestFitColumns()
        {
            DataGridView oGrid = Grid;
            if (oGrid == null)
                return;
            foreach (GridColumn oColumn in Columns.VisibleColumns)
            {
                int iWidth = TextRenderer.MeasureText(oColumn.Caption, oGrid.ColumnHeadersDefaultCellStyle.Font ?? oGrid.Font).Width;
                for (int iRow = 0; iRow < RowCount; iRow++)
                    iWidth = Math.Max(iWidth, TextRenderer.MeasureText(Convert.ToString(GetRowCellValue(iRow, oColumn)), oGrid.Font).Width);
                oColumn.Width = iWidth + (oColumn.ColumnEdit is RepositoryItemButtonEdit ? ButtonWidth : 0) + 12;
            }
        }

        public GridHitInfo CalcHitInfo(Point oPoint)
        {
            GridHitInfo oHit = new GridHitInfo();
            DataGridView oGrid = Grid;
            Point oGridPoint = oGrid.PointToClient(oGridControl.PointToScreen(oPoint));
            DataGridView.HitTestInfo oTest = oGrid.HitTest(oGridPoint.X, oGridPoint.Y);
            // Only column headers are recognised, so a point over a cell or anywhere else gives
            // InColumn false and no Column, whereas DevExpress also reports rows and cells.
            if (oTest.Type == DataGridViewHitTestType.ColumnHeader && oTest.ColumnIndex >= 0)
            {
                oHit.InColumn = true;
                oHit.Column = (GridColumn)oGrid.Columns[oTest.ColumnIndex].Tag;
            }
            return oHit;
        }

        /// <summary>Writes the visible columns and the rows to an Excel 97-2003 workbook (.xls).</summary>
        public void ExportToXls(string sFilePath)
        {
            List<GridColumn> oColumns = Columns.VisibleColumns;
            HSSFWorkbook oBook = new HSSFWorkbook();
            ISheet oSheet = oBook.CreateSheet("Sheet1");
            IRow oHeader = oSheet.CreateRow(0);
            for (int iCol = 0; iCol < oColumns.Count; iCol++)
            {
                oHeader.CreateCell(iCol).SetCellValue(oColumns[iCol].Caption);
                oSheet.SetColumnWidth(iCol, Math.Min(255, oColumns[iCol].Width / 7 + 1) * 256);
            }
            for (int iRow = 0; iRow < RowCount; iRow++)
            {
                IRow oRow = oSheet.CreateRow(iRow + 1);
                for (int iCol = 0; iCol < oColumns.Count; iCol++)
                {
                    object oValue = GetRowCellValue(iRow, oColumns[iCol]);
                    if (ValueComparer.IsNumber(oValue))
                        oRow.CreateCell(iCol).SetCellValue(Convert.ToDouble(oValue));
                    else
                        oRow.CreateCell(iCol).SetCellValue(Convert.ToString(oValue));
                }
            }
            using (FileStream oFile = File.Create(sFilePath))
                oBook.Write(oFile);
        }

        public override void BeginInit()
        {
            bInitializing = true;
        }

        public override void EndInit()
        {
            bInitializing = false;
            LayoutChanged();
        }

        /// <summary>Builds the DataGridView's columns from the visible columns.</summary>
        internal override void LayoutChanged()
        {
            DataGridView oGrid = Grid;
            if (oGrid == null || bInitializing)
                return;
            bSyncing = true;
            try
            {
                oGrid.Rows.Clear();
                oGrid.Columns.Clear();
                oGrid.MultiSelect = OptionsSelection.MultiSelect;
                foreach (GridColumn oColumn in Columns.VisibleColumns)
                {
                    // Columns are made NotSortable, so a header click never sorts, unlike
                    // DevExpress, where it sorts by default.
                    DataGridViewTextBoxColumn oGridColumn = new DataGridViewTextBoxColumn
                    {
                        HeaderText = oColumn.Caption,
                        SortMode = DataGridViewColumnSortMode.NotSortable,
                        Tag = oColumn
                    };
                    oGrid.Columns.Add(oGridColumn);
                }
            }
            finally
            {
                bSyncing = false;
            }
            SyncRows(false);
            FitColumns();
        }

        /// <summary>
        /// As DevExpress's column auto width: the visible columns share the grid's width in proportion
        /// to their Width; FixedWidth columns keep theirs.
        /// </summary>
        internal void FitColumns()
        {
            DataGridView oGrid = Grid;
            if (oGrid == null || oGrid.Columns.Count == 0)
                return;
            List<GridColumn> oColumns = oGrid.Columns.Cast<DataGridViewColumn>().Select(c => (GridColumn)c.Tag).ToList();
            int iAvailable = oGrid.ClientSize.Width - 2;
            if (oGrid.ColumnHeadersHeight + oGrid.RowCount * oGrid.RowTemplate.Height > oGrid.ClientSize.Height)
                iAvailable -= SystemInformation.VerticalScrollBarWidth;
            iAvailable -= oColumns.Where(c => c.OptionsColumn.FixedWidth).Sum(c => c.Width);
            int iWeights = Math.Max(1, oColumns.Where(c => !c.OptionsColumn.FixedWidth).Sum(c => c.Width));
            for (int i = 0; i < oColumns.Count; i++)
            {
                GridColumn oColumn = oColumns[i];
                int iWidth = oColumn.OptionsColumn.FixedWidth ? oColumn.Width : (int)((long)iAvailable * oColumn.Width / iWeights);
                oGrid.Columns[i].Width = Math.Max(iWidth, 5);
            }
        }

        #endregion

        #region Data binding

        internal override void Bind(bool bNewSource)
        {
            // Only a DataView is taken as the source, so a DataTable, list or other object leaves
            // the view with no rows, whereas DevExpress binds those too.
            DataView oNewView = oGridControl?.DataSource as DataView;
            if (oNewView != oDataView)
            {
                if (oDataView != null)
                    oDataView.ListChanged -= DataView_ListChanged;
                oDataView = oNewView;
                if (oDataView != null)
                    oDataView.ListChanged += DataView_ListChanged;
            }
            SyncRows(bNewSource);
        }

        private void DataView_ListChanged(object sender, ListChangedEventArgs e)
        {
            SyncRows(false);
        }

        /// <summary>
        /// Gives the DataGridView one row per DataView row. A new source focuses its first row; otherwise the
        /// focus stays on its DataRow wherever the DataView moves it (as DevExpress keeps the focused row on update).
        /// </summary>
        private void SyncRows(bool bResetFocus)
        {
            DataGridView oGrid = Grid;
            if (oGrid == null || bInitializing)
                return;
            int iCount = oGrid.Columns.Count > 0 ? RowCount : 0;
            int iFocus = bResetFocus ? 0 : IndexOf(oFocusedDataRow);
            if (iFocus < 0)
                iFocus = Math.Max(0, Math.Min(iFocusedRowHandle, iCount - 1));
            if (oGrid.RowCount != iCount || iFocus != iFocusedRowHandle || bResetFocus)
            {
                bSyncing = true;
                try
                {
                    if (oGrid.RowCount != iCount)
                        oGrid.RowCount = iCount;
                    if (bResetFocus)
                        ActiveEditor = null;
                    SetFocusedRow(iCount > 0 ? iFocus : GridControl.InvalidRowHandle);
                    if (iCount > 0)
                        FocusRow(iFocus);
                }
                finally
                {
                    bSyncing = false;
                }
                FitColumns();
            }
            oGrid.Invalidate();
        }

        private int IndexOf(DataRow oRow)
        {
            if (oRow != null && GetDataRow(iFocusedRowHandle) == oRow)
                return iFocusedRowHandle;
            for (int iRow = 0; oRow != null && iRow < RowCount; iRow++)
            {
                if (oDataView[iRow].Row == oRow)
                    return iRow;
            }
            return -1;
        }

        private void SetFocusedRow(int iRowHandle)
        {
            iFocusedRowHandle = iRowHandle;
            oFocusedDataRow = GetDataRow(iRowHandle);
        }

        private bool IsValidRowHandle(int iRowHandle)
        {
            return iRowHandle >= 0 && iRowHandle < RowCount;
        }

        private object GetRowCellValue(int iRowHandle, GridColumn oColumn)
        {
            if (!IsValidRowHandle(iRowHandle) || !oDataView.Table.Columns.Contains(oColumn.FieldName))
                return null;
            return oDataView[iRowHandle][oColumn.FieldName];
        }

        /// <summary>Makes the row the current and only selected one.</summary>
        private void FocusRow(int iRowHandle)
        {
            DataGridView oGrid = Grid;
            if (oGrid == null || iRowHandle >= oGrid.RowCount)
            {
                SetFocusedRow(iRowHandle);
                return;
            }
            oGrid.ClearSelection();
            oGrid.CurrentCell = oGrid.Rows[iRowHandle].Cells[0];
            oGrid.Rows[iRowHandle].Selected = true;
        }

        #endregion

        #region DataGridView events

        private void Grid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            e.Value = GetRowCellValue(e.RowIndex, (GridColumn)Grid.Columns[e.ColumnIndex].Tag);
        }

        private void Grid_CurrentCellChanged(object sender, EventArgs e)
        {
            DataGridView oGrid = Grid;
            if (oGrid.CurrentCell == null || oGrid.CurrentCell.RowIndex == iFocusedRowHandle)
                return;
            int iPrevious = iFocusedRowHandle;
            SetFocusedRow(oGrid.CurrentCell.RowIndex);
            // Focus moves made while rows or columns are being synced raise no event, whereas
            // DevExpress raises FocusedRowChanged when a new data source moves the focus.
            if (bSyncing)
                return;
            ActiveEditor = null;
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(iPrevious, iFocusedRowHandle));
        }

        /// <summary>A click on a cell whose column has an editor: the row is focused and the editor takes the click.</summary>
        private void Grid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            GridColumn oColumn = (GridColumn)Grid.Columns[e.ColumnIndex].Tag;
            if (oColumn.ColumnEdit == null || !OptionsBehavior.Editable || !oColumn.OptionsColumn.AllowEdit || oColumn.OptionsColumn.ReadOnly)
                return;
            FocusRow(e.RowIndex);
            ActiveEditor = new BaseEdit(GetDataRow(e.RowIndex), oColumn.FieldName);
            oColumn.ColumnEdit.OnCellClick(ActiveEditor);
        }

        private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex < 0)
                return;
            GridColumn oColumn = (GridColumn)Grid.Columns[e.ColumnIndex].Tag;
            if (e.RowIndex < 0)
            {
                if (CustomDrawColumnHeader == null)
                    return;
                ColumnHeaderCustomDrawEventArgs oArgs = new ColumnHeaderCustomDrawEventArgs(e, oColumn);
                CustomDrawColumnHeader(this, oArgs);
                e.Handled = oArgs.Handled;
                return;
            }
            PaintCell(e, oColumn);
        }

        /// <summary>Draws a data cell: the RowStyle back color, then a check box, or the text (with a button for a button edit).</summary>
        private void PaintCell(DataGridViewCellPaintingEventArgs e, GridColumn oColumn)
        {
            Graphics g = e.Graphics;
            Rectangle rCell = e.CellBounds;
            bool bSelected = (e.State & DataGridViewElementStates.Selected) != 0;
            AppearanceObject oAppearance = new AppearanceObject();
            RowStyle?.Invoke(this, new RowStyleEventArgs(e.RowIndex, oAppearance));
            // Only the BackColor a RowStyle handler sets is used, and a ForeColor or Font it sets
            // is ignored here, whereas DevExpress applies them to the row.
            bool bStyled = !oAppearance.BackColor.IsEmpty;
            Color cBack = bStyled ? oAppearance.BackColor : bSelected ? e.CellStyle.SelectionBackColor : e.CellStyle.BackColor;
            Color cFore = bSelected && !bStyled ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor;

            using (SolidBrush oBrush = new SolidBrush(cBack))
                g.FillRectangle(oBrush, rCell);
            using (Pen oPen = new Pen(Grid.GridColor))
            {
                g.DrawLine(oPen, rCell.Left, rCell.Bottom - 1, rCell.Right - 1, rCell.Bottom - 1);
                g.DrawLine(oPen, rCell.Right - 1, rCell.Top, rCell.Right - 1, rCell.Bottom - 1);
            }

            object oValue = GetRowCellValue(e.RowIndex, oColumn);
            RepositoryItemCheckEdit oCheckEdit = oColumn.ColumnEdit as RepositoryItemCheckEdit;
            if (oCheckEdit != null)
            {
                // Check box cells always centre the glyph and draw no Caption, whereas DevExpress
                // follows the item's GlyphAlignment.
                CheckEditPainter.DrawGlyph(g, CheckEditPainter.GlyphBounds(rCell, HorzAlignment.Center), oCheckEdit.IsChecked(oValue));
                e.Handled = true;
                return;
            }

            Rectangle rText = new Rectangle(rCell.Left + 2, rCell.Top, rCell.Width - 5, rCell.Height - 1);
            // One ellipsis button is drawn whatever the Buttons collection holds, whereas
            // DevExpress draws the buttons in that collection.
            if (oColumn.ColumnEdit is RepositoryItemButtonEdit)
            {
                Rectangle rButton = new Rectangle(rCell.Right - ButtonWidth - 1, rCell.Top + 1, ButtonWidth, rCell.Height - 3);
                ControlPaint.DrawButton(g, rButton, ButtonState.Normal);
                TextRenderer.DrawText(g, "...", e.CellStyle.Font, rButton, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                rText.Width -= ButtonWidth;
            }
            TextFormatFlags eFlags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
            HorzAlignment eAlignment = oColumn.AppearanceCell.TextOptions.HAlignment;
            if (eAlignment == HorzAlignment.Center)
                eFlags |= TextFormatFlags.HorizontalCenter;
            else if (eAlignment == HorzAlignment.Far)
                eFlags |= TextFormatFlags.Right;
            TextRenderer.DrawText(g, Convert.ToString(oValue), e.CellStyle.Font, rText, cFore, eFlags);
            e.Handled = true;
        }

        #endregion
    }
}
