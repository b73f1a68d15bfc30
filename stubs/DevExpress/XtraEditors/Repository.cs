// Stands in for DevExpress's XtraEditors repository items (check edit, button edit) and the in-place editor of a grid cell.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    /// <summary>The editor of the grid cell being edited: its value is the cell's DataRow field.</summary>
    public class BaseEdit
    {
        private readonly DataRow oRow;
        private readonly string sFieldName;

        internal BaseEdit(DataRow oDataRow, string sField)
        {
            oRow = oDataRow;
            sFieldName = sField;
        }

        /// <summary>The cell's value; setting it writes it into the DataRow.</summary>
        public object EditValue
        {
            get { return oRow != null && oRow.Table.Columns.Contains(sFieldName) ? oRow[sFieldName] : null; }
            set
            {
                if (oRow != null && oRow.Table.Columns.Contains(sFieldName))
                    oRow[sFieldName] = value ?? DBNull.Value;
            }
        }

        public string Text
        {
            get { return Convert.ToString(EditValue); }
            set { EditValue = value; }
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    public class EditorButton
    {
    }

    public class EditorButtonCollection : List<EditorButton>
    {
    }

    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oOldValue, object oNewValue)
        {
            OldValue = oOldValue;
            NewValue = oNewValue;
        }

        public object OldValue { get; private set; }
        public object NewValue { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>An editor kind that a grid column uses for its cells (GridColumn.ColumnEdit).</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public bool AutoHeight { get; set; }

        public event EventHandler Click;
        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>A click on a cell of a column using this item; the editor is the cell's.</summary>
        internal virtual void OnCellClick(BaseEdit oEditor)
        {
            Click?.Invoke(oEditor, EventArgs.Empty);
        }

        internal bool HasClickHandlers
        {
            get { return Click != null; }
        }

        /// <summary>Puts a new value into the editor, raising EditValueChanging (which may cancel) and EditValueChanged.</summary>
        internal void ChangeValue(BaseEdit oEditor, object oNewValue)
        {
            ChangingEventArgs oArgs = new ChangingEventArgs(oEditor.EditValue, oNewValue);
            EditValueChanging?.Invoke(oEditor, oArgs);
            if (oArgs.Cancel)
                return;
            oEditor.EditValue = oArgs.NewValue;
            EditValueChanged?.Invoke(oEditor, EventArgs.Empty);
        }
    }

    public class RepositoryItemCollection : List<RepositoryItem>
    {
    }

    /// <summary>Check box editor: checked when the value equals ValueChecked.</summary>
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
        public string Caption { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }

        internal bool IsChecked(object oValue)
        {
            return ValueComparer.AreEqual(oValue, ValueChecked);
        }

        /// <summary>Click handlers take the click over; without them the value toggles.</summary>
        internal override void OnCellClick(BaseEdit oEditor)
        {
            if (HasClickHandlers)
                base.OnCellClick(oEditor);
            else
                ChangeValue(oEditor, IsChecked(oEditor.EditValue) ? ValueUnchecked : ValueChecked);
        }

        public CheckEditViewInfo CreateViewInfo()
        {
            return new CheckEditViewInfo(this);
        }

        public CheckEditPainter CreatePainter()
        {
            return new CheckEditPainter();
        }
    }

    /// <summary>Editor showing the value with a button; a click raises Click.</summary>
    public class RepositoryItemButtonEdit : RepositoryItem
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get; set; }
    }
}
