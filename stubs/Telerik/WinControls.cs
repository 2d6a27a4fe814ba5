// Stand-in for the commercial Telerik UI for WinForms suite: each Rad control is the nearest
// System.Windows.Forms control, with the members the program calls. RootElement only keeps the
// values the designer code gives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI.Data;

namespace Telerik.WinControls
{
    public enum RadDropDownStyle { DropDown, DropDownList }

    public class RootRadElement
    {
        public string AccessibleDescription { get; set; }
        public string AccessibleName { get; set; }
        public ContentAlignment Alignment { get; set; }
        public float AngleTransform { get; set; }
        public Rectangle ControlBounds { get; set; }
        public bool Enabled { get; set; } = true;
        public bool FlipText { get; set; }
        public string KeyTip { get; set; }
        public Padding Margin { get; set; }
        public bool StretchHorizontally { get; set; }
        public bool StretchVertically { get; set; }
        public string Text { get; set; }
        public Orientation TextOrientation { get; set; }
        public string ToolTipText { get; set; }
    }
}

namespace Telerik.WinControls.Enumerations
{
    public enum ToggleState { Off, On, Indeterminate }
}

namespace Telerik.WinControls.UI.Data
{
    public class PositionChangedEventArgs : EventArgs
    {
        public PositionChangedEventArgs(int position) { Position = position; }
        public int Position { get; }
    }

    public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);
}

namespace Telerik.WinControls.UI
{
    public class RadButton : Button, ISupportInitialize
    {
        public RootRadElement RootElement { get; } = new RootRadElement();
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadLabel : Label, ISupportInitialize
    {
        public RadLabel() { AutoSize = true; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadTextBox : TextBox, ISupportInitialize
    {
        public RootRadElement RootElement { get; } = new RootRadElement();
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadRadioButton : RadioButton, ISupportInitialize
    {
        public RootRadElement RootElement { get; } = new RootRadElement();
        public bool IsChecked { get => Checked; set => Checked = value; }
        public ToggleState ToggleState
        {
            get => Checked ? ToggleState.On : ToggleState.Off;
            set => Checked = value == ToggleState.On;
        }
        public CheckState CheckState
        {
            get => Checked ? CheckState.Checked : CheckState.Unchecked;
            set => Checked = value == CheckState.Checked;
        }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadSpinEditor : NumericUpDown
    {
        /// <summary>
        /// Setting null stores Minimum, and the getter never gives null in this stub. In Telerik's
        /// RadSpinEditor, NullableValue can hold and return null.
        /// </summary>
        public decimal? NullableValue { get => Value; set => Value = value ?? Minimum; }
    }

    public class RadProgressBar : ProgressBar, ISupportInitialize
    {
        public RootRadElement RootElement { get; } = new RootRadElement();
        public int Value1 { get => Value; set => Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadWaitingBar : ProgressBar, ISupportInitialize
    {
        public RootRadElement RootElement { get; } = new RootRadElement();
        public void StartWaiting() { Style = ProgressBarStyle.Marquee; }
        public void StopWaiting() { Style = ProgressBarStyle.Blocks; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadListDataItem
    {
        public RadListDataItem() { }
        public RadListDataItem(string text) { Text = text; }
        public string Text { get; set; }
        public override string ToString() => Text;
    }

    /// <summary>The items of a RadDropDownList, kept in the underlying ComboBox.</summary>
    public class RadListDataItemCollection : IEnumerable<RadListDataItem>
    {
        private readonly ComboBox owner;
        internal RadListDataItemCollection(ComboBox owner) { this.owner = owner; }
        public int Count => owner.Items.Count;
        public void Add(string text) => owner.Items.Add(new RadListDataItem(text));
        public void Add(RadListDataItem item) => owner.Items.Add(item);
        public void AddRange(IEnumerable<string> texts) => owner.Items.AddRange(texts.Select(t => (object)new RadListDataItem(t)).ToArray());
        public void Clear() => owner.Items.Clear();
        public IEnumerator<RadListDataItem> GetEnumerator() =>
            owner.Items.Cast<object>().Select(o => o as RadListDataItem ?? new RadListDataItem(Convert.ToString(o))).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class RadDropDownList : ComboBox, ISupportInitialize
    {
        public RadDropDownList() { Items = new RadListDataItemCollection(this); }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public new RadListDataItemCollection Items { get; }
        public new RadDropDownStyle DropDownStyle
        {
            get => base.DropDownStyle == ComboBoxStyle.DropDownList ? RadDropDownStyle.DropDownList : RadDropDownStyle.DropDown;
            set => base.DropDownStyle = value == RadDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
        }
        public new event PositionChangedEventHandler SelectedIndexChanged;
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectedIndexChanged?.Invoke(this, new PositionChangedEventArgs(SelectedIndex));
        }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public enum GridViewAutoSizeColumnsMode { None, Fill }

    public class TableViewDefinition { }

    /// <summary>A grid column; the DataGridView column it stands for is <see cref="Column"/>.</summary>
    public abstract class GridViewDataColumn
    {
        protected GridViewDataColumn(DataGridViewColumn column) { Column = column; column.Tag = this; }
        internal DataGridViewColumn Column { get; }
        public string Name { get => Column.Name; set => Column.Name = value; }
        public string HeaderText { get => Column.HeaderText; set => Column.HeaderText = value; }
        public string FieldName { get => Column.DataPropertyName; set => Column.DataPropertyName = value; }
        public bool IsVisible { get => Column.Visible; set => Column.Visible = value; }
        public bool ReadOnly { get => Column.ReadOnly; set => Column.ReadOnly = value; }
        public int Width { get => Column.Width; set => Column.Width = value; }
        public Type DataType { get => Column.ValueType; set => Column.ValueType = value; }
        public bool IsAutoGenerated { get; set; }
    }

    public class GridViewTextBoxColumn : GridViewDataColumn
    {
        public GridViewTextBoxColumn() : base(new DataGridViewTextBoxColumn()) { }
    }

    public class GridViewDateTimeColumn : GridViewDataColumn
    {
        /// <summary>
        /// Cells are shown and edited as plain text in this stub, unlike Telerik's
        /// GridViewDateTimeColumn, which edits them with a date-time picker.
        /// </summary>
        public GridViewDateTimeColumn() : base(new DataGridViewTextBoxColumn { ValueType = typeof(DateTime) }) { }
    }

    public class GridViewHyperlinkColumn : GridViewDataColumn
    {
        public GridViewHyperlinkColumn() : base(new DataGridViewLinkColumn()) { }
    }

    public class GridViewComboBoxColumn : GridViewDataColumn
    {
        public GridViewComboBoxColumn() : base(new DataGridViewComboBoxColumn()) { }
        public object DataSource
        {
            get => ((DataGridViewComboBoxColumn)Column).DataSource;
            set => ((DataGridViewComboBoxColumn)Column).DataSource =
                value is IList || value == null ? value : ((IEnumerable)value).Cast<object>().ToList();
        }
    }

    public class GridViewColumnCollection : IEnumerable<GridViewDataColumn>
    {
        private readonly DataGridView grid;
        internal GridViewColumnCollection(DataGridView grid) { this.grid = grid; }
        public int Count => grid.Columns.Count;
        public GridViewDataColumn this[string name] => grid.Columns[name]?.Tag as GridViewDataColumn;
        public void Add(GridViewDataColumn column) => grid.Columns.Add(column.Column);
        public void AddRange(params GridViewDataColumn[] columns) => grid.Columns.AddRange(columns.Select(c => c.Column).ToArray());
        public IEnumerator<GridViewDataColumn> GetEnumerator() =>
            grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Tag as GridViewDataColumn).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class GridViewCellInfo
    {
        private readonly DataGridViewCell cell;
        internal GridViewCellInfo(DataGridViewCell cell) { this.cell = cell; }
        public object Value { get => cell.Value; set => cell.Value = value; }
    }

    public class GridViewCellInfoCollection
    {
        private readonly DataGridViewRow row;
        internal GridViewCellInfoCollection(DataGridViewRow row) { this.row = row; }
        public GridViewCellInfo this[string name] => new GridViewCellInfo(row.Cells[name]);
    }

    public class GridViewRowInfo
    {
        internal GridViewRowInfo(DataGridViewRow row) { Row = row; }
        internal DataGridViewRow Row { get; }
        public object DataBoundItem => Row.DataBoundItem;
        public GridViewCellInfoCollection Cells => new GridViewCellInfoCollection(Row);
    }

    public class GridViewRowCollection : IEnumerable<GridViewRowInfo>
    {
        private readonly DataGridView grid;
        internal GridViewRowCollection(DataGridView grid) { this.grid = grid; }
        public int Count => grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow);
        public GridViewRowInfo this[int index] => new GridViewRowInfo(grid.Rows[index]);
        public IEnumerator<GridViewRowInfo> GetEnumerator() =>
            grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => new GridViewRowInfo(r)).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class GridViewCellEventArgs : EventArgs
    {
        public GridViewCellEventArgs(GridViewRowInfo row, GridViewDataColumn column) { Row = row; Column = column; }
        public GridViewRowInfo Row { get; }
        public GridViewDataColumn Column { get; }
    }

    public delegate void GridViewCellEventHandler(object sender, GridViewCellEventArgs e);

    /// <summary>The grid's main template: its settings act on the grid itself.</summary>
    public class GridViewTemplate : ISupportInitialize
    {
        private readonly RadGridView grid;
        internal GridViewTemplate(RadGridView grid) { this.grid = grid; }
        public bool AllowAddNewRow { get => grid.AllowUserToAddRows; set => grid.AllowUserToAddRows = value; }
        /// <summary>
        /// Kept but ignored in this stub. In Telerik it decides whether columns can be dragged to
        /// the group panel.
        /// </summary>
        public bool AllowDragToGroup { get; set; }
        public bool AutoGenerateColumns { get => grid.AutoGenerateColumns; set => grid.AutoGenerateColumns = value; }
        public GridViewAutoSizeColumnsMode AutoSizeColumnsMode
        {
            get => grid.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill ? GridViewAutoSizeColumnsMode.Fill : GridViewAutoSizeColumnsMode.None;
            set => grid.AutoSizeColumnsMode = value == GridViewAutoSizeColumnsMode.Fill ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
        }
        public GridViewColumnCollection Columns => grid.Columns;
        public object DataSource { get => grid.DataSource; set => grid.DataSource = value; }
        /// <summary>
        /// Kept but ignored in this stub, unlike Telerik, where a view definition sets how the grid
        /// lays out its rows and columns.
        /// </summary>
        public TableViewDefinition ViewDefinition { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadGridView : DataGridView
    {
        public RadGridView()
        {
            MasterTemplate = new GridViewTemplate(this);
            Columns = new GridViewColumnCollection(this);
            Rows = new GridViewRowCollection(this);
            // Off unless the code turns it on, unlike Telerik's RadGridView, which shows its
            // add-new row by default.
            AllowUserToAddRows = false;
            // Telerik's grid shows a row header column by default; this stub hides it.
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            base.CellClick += (s, e) => Raise(CellClick, e);
            base.CellDoubleClick += (s, e) => Raise(CellDoubleClick, e);
            // A combo cell whose saved value is not among the listed printers is kept as it is.
            DataError += (s, e) => e.ThrowException = false;
        }

        public RootRadElement RootElement { get; } = new RootRadElement();
        public GridViewTemplate MasterTemplate { get; }
        public new GridViewColumnCollection Columns { get; }
        public new GridViewRowCollection Rows { get; }
        /// <summary>
        /// Has no effect in this stub. Telerik's RadGridView shows its group panel by default and
        /// hides it when this is false.
        /// </summary>
        public bool ShowGroupPanel { get; set; }
        public new event GridViewCellEventHandler CellClick;
        public new event GridViewCellEventHandler CellDoubleClick;

        // Mono's DataGridView binds its rows anew when its window is made (e.g. when its tab is
        // first shown), dropping what unbound cells hold; a Telerik grid keeps them.
        protected override void OnHandleCreated(EventArgs e)
        {
            var unbound = base.Columns.Cast<DataGridViewColumn>().Where(c => string.IsNullOrEmpty(c.DataPropertyName)).ToList();
            var values = base.Rows.Cast<DataGridViewRow>().Select(r => unbound.Select(c => r.Cells[c.Index].Value).ToList()).ToList();
            base.OnHandleCreated(e);
            for (int i = 0; i < values.Count && i < base.Rows.Count; i++)
                for (int j = 0; j < unbound.Count; j++)
                    base.Rows[i].Cells[unbound[j].Index].Value = values[i][j];
        }

        private void Raise(GridViewCellEventHandler handler, DataGridViewCellEventArgs e)
        {
            // Header cells (row or column index below zero) raise nothing here, unlike Telerik,
            // whose cell click events also fire for header cells.
            if (handler == null || e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            handler(this, new GridViewCellEventArgs(new GridViewRowInfo(base.Rows[e.RowIndex]), base.Columns[e.ColumnIndex].Tag as GridViewDataColumn));
        }
    }
}
