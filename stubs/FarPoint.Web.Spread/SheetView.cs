// Stand-in for FarPoint.Web.Spread (the grid component; not served by any registry): the sheet
// model that ExamTimeTable.aspx reads and writes, written from its callers. Cells, columns and
// header cells are kept sparse, so any index the page writes to is there; the whole model is
// serializable, so FpSpread keeps it across postbacks.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Web.UI.WebControls;

namespace FarPoint.Web.Spread
{
    public enum EditMode { Normal, Never }

    [Serializable]
    public abstract class BaseCellType { }

    [Serializable]
    public class TextCellType : BaseCellType
    {
        /// <summary>
        /// MaxLength is kept but never applied: RenderCell writes its text input with no length
        /// limit, whereas the library's text cell limits how many characters can be typed.
        /// </summary>
        public int MaxLength { get; set; }
    }

    /// <summary>A cell shown as a button labelled with the cell's text; a click raises CellClick and ButtonCommand.</summary>
    [Serializable]
    public class ButtonCellType : BaseCellType
    {
        public override string ToString() { return "Button"; }
    }

    [Serializable]
    public class Cell
    {
        [NonSerialized] Style style;
        public object Value { get; set; }
        public string Text { get { return Convert.ToString(Value); } set { Value = value; } }
        public object Tag { get; set; }
        public string Note { get; set; }
        public bool? LockedState;
        public bool Locked { get { return LockedState == true; } set { LockedState = value; } }
        public HorizontalAlign HorizontalAlign { get; set; }
        public BaseCellType CellType { get; set; }
        public Color BackColor { get; set; }
        public FontInfo Font { get { return (style ?? (style = new Style())).Font; } }
    }

    [Serializable]
    public class Column
    {
        public bool Locked { get; set; }
        public int Width { get; set; }
        public BaseCellType CellType { get; set; }
        public Color BackColor { get; set; }
    }

    [Serializable]
    public class CellRange
    {
        readonly Dictionary<string, Cell> cells = new Dictionary<string, Cell>();
        public int RowCount;

        public Cell this[int row, int column]
        {
            get
            {
                if (row >= RowCount) RowCount = row + 1;
                Cell cell;
                if (!cells.TryGetValue(row + "," + column, out cell)) cells[row + "," + column] = cell = new Cell();
                return cell;
            }
        }

        public Cell Find(int row, int column)
        {
            Cell cell;
            cells.TryGetValue(row + "," + column, out cell);
            return cell;
        }

        public void Drop(Predicate<int[]> gone)
        {
            foreach (string key in new List<string>(cells.Keys))
                if (gone(Array.ConvertAll(key.Split(','), int.Parse))) cells.Remove(key);
        }
    }

    [Serializable]
    public class ColumnHeader
    {
        public readonly CellRange Cells = new CellRange { RowCount = 1 };
        public readonly Dictionary<string, int> Spans = new Dictionary<string, int>();
    }

    [Serializable]
    public class Columns
    {
        readonly Dictionary<int, Column> columns = new Dictionary<int, Column>();
        public Column this[int column]
        {
            get
            {
                Column col;
                if (!columns.TryGetValue(column, out col)) columns[column] = col = new Column();
                return col;
            }
        }
    }

    [Serializable]
    public class RowHeader
    {
        public bool Visible = true;
    }

    [Serializable]
    public class SheetCorner
    {
        public int ColumnCount = 1;
    }

    [Serializable]
    public class SpanModel
    {
        readonly SheetView sheet;
        public SpanModel(SheetView sheet) { this.sheet = sheet; }
        /// <summary>
        /// This stub ignores rowCount and records the span only on the column header's cells. The
        /// library's SpanModel.Add joins rowCount rows by columnCount columns of the sheet's data
        /// cells.
        /// </summary>
        public void Add(int row, int column, int rowCount, int columnCount) { sheet.SetColumnSpan(row, column, columnCount); }
    }

    [Serializable]
    public class SheetView
    {
        readonly CellRange cells = new CellRange();
        int columnCount;

        public SheetView()
        {
            ColumnHeader = new ColumnHeader();
            Columns = new Columns();
            RowHeader = new RowHeader();
            SheetCorner = new SheetCorner();
            SpanModel = new SpanModel(this);
            ActiveRow = -1;
        }

        public string SheetName { get; set; }
        public Color GridLineColor { get; set; }
        /// <summary>
        /// SelectionBackColor is kept but never rendered, so selected cells look like any other,
        /// unlike the library, which highlights them in this colour.
        /// </summary>
        public Color SelectionBackColor { get; set; }
        public ColumnHeader ColumnHeader { get; private set; }
        public Columns Columns { get; private set; }
        public RowHeader RowHeader { get; private set; }
        public SheetCorner SheetCorner { get; private set; }
        public SpanModel SpanModel { get; private set; }
        /// <summary>The row of the button cell last clicked, -1 before any click.</summary>
        public int ActiveRow { get; set; }
        public CellRange Cells { get { return cells; } }

        public int RowCount
        {
            get { return cells.RowCount; }
            set { cells.RowCount = value; cells.Drop(rc => rc[0] >= value); }
        }

        public int ColumnCount
        {
            get { return columnCount; }
            set
            {
                columnCount = value;
                cells.Drop(rc => rc[1] >= value);
                ColumnHeader.Cells.Drop(rc => rc[1] >= value);
            }
        }

        /// <summary>Spans a cell of the column header over columnCount columns.</summary>
        public void SetColumnSpan(int row, int column, int columnCount)
        {
            ColumnHeader.Spans[row + "," + column] = columnCount;
        }
    }

    public class StyleInfo
    {
        readonly Style style = new Style();
        public StyleInfo() { Border = new Border(); }
        public FontInfo Font { get { return style.Font; } }
        public HorizontalAlign HorizontalAlign { get; set; }
        public VerticalAlign VerticalAlign { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Border Border { get; private set; }
    }

    public class Border
    {
        public Color BorderColor { get; set; }
    }
}
