// Stand-in for FarPoint.Web.Spread (the grid component; not served by any registry): the FpSpread
// control of ExamTimeTable.aspx, written from its callers. It renders its first sheet as an HTML
// table (header rows with their spans, then the cells), an unlocked text cell as an input whose
// posted value becomes the cell's text, a button cell as a button that posts back and raises
// CellClick and ButtonCommand. Its sheets are kept across postbacks in view state.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FarPoint.Web.Spread
{
    public delegate void SpreadCommandEventHandler(object sender, SpreadCommandEventArgs e);

    public class SpreadCommandEventArgs : EventArgs
    {
        public SpreadCommandEventArgs(int row, int column, object cellType)
        {
            Row = row;
            Column = column;
            CellType = cellType;
        }

        public int Row { get; private set; }
        public int Column { get; private set; }
        /// <summary>The clicked cell's type: its text is "Button" for a button cell.</summary>
        public object CellType { get; private set; }
    }

    public class SheetViewCollection : List<SheetView> { }

    [ParseChildren(true)]
    [PersistChildren(false)]
    public class FpSpread : WebControl, IPostBackEventHandler, IPostBackDataHandler
    {
        readonly SheetViewCollection sheets = new SheetViewCollection();

        public event SpreadCommandEventHandler CellClick;
        public event SpreadCommandEventHandler ButtonCommand;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public SheetViewCollection Sheets { get { return sheets; } }

        /// <summary>
        /// AutoPostBack is stored but read nowhere in this stub: button cells post back whatever
        /// its value, and typed text reaches the server only with the next postback. In the
        /// library, setting it makes the control post back by itself.
        /// </summary>
        public bool AutoPostBack { get; set; }
        public EditMode EditMode
        {
            get { return (EditMode)(ViewState["EditMode"] ?? EditMode.Normal); }
            set { ViewState["EditMode"] = value; }
        }

        SheetView Sheet
        {
            get
            {
                if (sheets.Count == 0) sheets.Add(new SheetView());
                return sheets[0];
            }
        }

        protected override object SaveViewState()
        {
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, new List<SheetView>(sheets));
                return new Pair(base.SaveViewState(), Convert.ToBase64String(stream.ToArray()));
            }
        }

        protected override void LoadViewState(object savedState)
        {
            var pair = (Pair)savedState;
            base.LoadViewState(pair.First);
            using (var stream = new MemoryStream(Convert.FromBase64String((string)pair.Second)))
            {
                sheets.Clear();
                sheets.AddRange((List<SheetView>)new BinaryFormatter().Deserialize(stream));
            }
        }

        public bool LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
        {
            string prefix = UniqueID + "$";
            foreach (string key in postCollection.AllKeys)
            {
                if (key == null || !key.StartsWith(prefix)) continue;
                string[] rc = key.Substring(prefix.Length).Split('_');
                Sheet.Cells[int.Parse(rc[0]), int.Parse(rc[1])].Text = postCollection[key];
            }
            return false;
        }

        public void RaisePostDataChangedEvent() { }

        public void RaisePostBackEvent(string eventArgument)
        {
            string[] rc = eventArgument.Split(',');
            int row = int.Parse(rc[0]), column = int.Parse(rc[1]);
            Sheet.ActiveRow = row;
            var args = new SpreadCommandEventArgs(row, column, CellTypeOf(row, column));
            if (CellClick != null) CellClick(this, args);
            if (ButtonCommand != null) ButtonCommand(this, args);
        }

        BaseCellType CellTypeOf(int row, int column)
        {
            Cell cell = Sheet.Cells.Find(row, column);
            return cell != null && cell.CellType != null ? cell.CellType : Sheet.Columns[column].CellType;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            SheetView sheet = Sheet;
            writer.Write("<input type=\"hidden\" name=\"{0}\" value=\"\" />", UniqueID);
            writer.Write("<table id=\"{0}\" border=\"1\" cellspacing=\"0\" style=\"border-collapse:collapse;border-color:{1}\">",
                ClientID, ColorTranslator.ToHtml(sheet.GridLineColor));
            for (int h = 0; h < sheet.ColumnHeader.Cells.RowCount; h++)
            {
                writer.Write("<tr>");
                if (sheet.RowHeader.Visible) writer.Write("<th></th>");
                for (int c = 0; c < sheet.ColumnCount; )
                {
                    int span;
                    if (!sheet.ColumnHeader.Spans.TryGetValue(h + "," + c, out span) || span < 1) span = 1;
                    span = Math.Min(span, sheet.ColumnCount - c);
                    Cell cell = sheet.ColumnHeader.Cells.Find(h, c);
                    writer.Write("<th colspan=\"{0}\">{1}</th>", span, HttpUtility.HtmlEncode(cell == null ? "" : cell.Text));
                    c += span;
                }
                writer.Write("</tr>");
            }
            for (int r = 0; r < sheet.RowCount; r++)
            {
                writer.Write("<tr>");
                if (sheet.RowHeader.Visible) writer.Write("<th>{0}</th>", r + 1);
                for (int c = 0; c < sheet.ColumnCount; c++)
                    RenderCell(writer, sheet, r, c);
                writer.Write("</tr>");
            }
            writer.Write("</table>");
        }

        /// <summary>
        /// Only the back colour and the column width reach the markup here: a cell's
        /// HorizontalAlign and Font are kept but never drawn, whereas the library renders a cell
        /// with its alignment and font.
        /// </summary>
        void RenderCell(HtmlTextWriter writer, SheetView sheet, int r, int c)
        {
            Cell cell = sheet.Cells.Find(r, c) ?? new Cell();
            Column column = sheet.Columns[c];
            Color back = cell.BackColor.IsEmpty ? column.BackColor : cell.BackColor;
            writer.Write("<td style=\"{0}{1}\">", back.IsEmpty ? "" : "background-color:" + ColorTranslator.ToHtml(back) + ";",
                column.Width > 0 ? "width:" + column.Width + "px;" : "");
            string text = HttpUtility.HtmlAttributeEncode(cell.Text);
            if (CellTypeOf(r, c) is ButtonCellType)
                writer.Write("<input type=\"button\" value=\"{0}\" onclick=\"{1}\" />", text,
                    Page.ClientScript.GetPostBackEventReference(this, r + "," + c));
            else if (EditMode != EditMode.Never && !(cell.LockedState ?? column.Locked))
                writer.Write("<input type=\"text\" name=\"{0}${1}_{2}\" value=\"{3}\" />", UniqueID, r, c, text);
            else
                writer.Write(HttpUtility.HtmlEncode(cell.Text));
            writer.Write("</td>");
        }
    }
}
