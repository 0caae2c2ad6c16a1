/*
 * Stand-in for the third-party PrintableListView control, which no registry serves: a ListView
 * with the members ProjectForm and SaveListView use. hiddencolumns holds the indexes of columns the
 * window keeps at width 0; PageSetup shows the page setup dialog and PrintPreview a preview of the
 * visible columns and rows, with Title above them and, with FitToPage, scaled to the page width.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace PrintableListView
{
    public class PrintableListView : ListView
    {
        public ArrayList hiddencolumns = new ArrayList();
        private bool fitToPage = false;
        private string title = "";
        private PageSettings pageSettings = new PageSettings();
        private int nextRow;

        public bool FitToPage
        {
            get { return fitToPage; }
            set { fitToPage = value; }
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// Mono's ListView reports an automatic width (-1, -2) before measuring it, and measures it
        /// without a further event: a hidden column is kept at 0 here so that it stays hidden.
        /// </summary>
        protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
        {
            if (Columns[e.ColumnIndex].Width < 0 && hiddencolumns.Contains(e.ColumnIndex))
                Columns[e.ColumnIndex].Width = 0;
            base.OnColumnWidthChanged(e);
        }

        /// <summary>True when the user confirms the page setup.</summary>
        public bool PageSetup()
        {
            PageSetupDialog dialog = new PageSetupDialog();
            dialog.PageSettings = pageSettings;
            return dialog.ShowDialog(this) == DialogResult.OK;
        }

        public void PrintPreview()
        {
            PrintDocument document = new PrintDocument();
            document.DefaultPageSettings = pageSettings;
            document.BeginPrint += delegate { nextRow = 0; };
            document.PrintPage += new PrintPageEventHandler(PrintRows);
            PrintPreviewDialog dialog = new PrintPreviewDialog();
            dialog.Document = document;
            dialog.ShowDialog(this);
        }

        /// <summary>The columns that are shown, in their display order.</summary>
        private ArrayList VisibleColumns()
        {
            ColumnHeader[] ordered = new ColumnHeader[Columns.Count];
            foreach (ColumnHeader column in Columns)
                ordered[column.DisplayIndex] = column;
            ArrayList visible = new ArrayList();
            foreach (ColumnHeader column in ordered)
                if (column != null && column.Width > 0 && !hiddencolumns.Contains(column.Index))
                    visible.Add(column);
            return visible;
        }

        private void PrintRows(object sender, PrintPageEventArgs e)
        {
            ArrayList columns = VisibleColumns();
            Rectangle bounds = e.MarginBounds;
            int width = 0;
            foreach (ColumnHeader column in columns)
                width += column.Width;
            float scale = (fitToPage && width > bounds.Width) ? (float)bounds.Width / width : 1f;
            Font bold = new Font(Font, FontStyle.Bold);
            float lineHeight = Font.GetHeight(e.Graphics) + 4;
            float y = bounds.Top;
            if (title.Length > 0)
            {
                e.Graphics.DrawString(title, bold, Brushes.Black, bounds.Left, y);
                y += 2 * lineHeight;
            }
            PrintLine(e.Graphics, bold, columns, null, scale, bounds.Left, y);
            y += lineHeight;
            e.Graphics.DrawLine(Pens.Black, bounds.Left, y - 2, bounds.Left + width * scale, y - 2);
            while (nextRow < Items.Count && y + lineHeight <= bounds.Bottom)
            {
                PrintLine(e.Graphics, Font, columns, Items[nextRow], scale, bounds.Left, y);
                y += lineHeight;
                nextRow++;
            }
            e.HasMorePages = nextRow < Items.Count;
        }

        /// <summary>One line: the headers when item is null, else the item's texts.</summary>
        private void PrintLine(Graphics graphics, Font font, ArrayList columns, ListViewItem item, float scale, float x, float y)
        {
            foreach (ColumnHeader column in columns)
            {
                string text = item == null ? column.Text
                    : (column.Index < item.SubItems.Count ? item.SubItems[column.Index].Text : "");
                graphics.DrawString(text, font, Brushes.Black, new RectangleF(x, y, column.Width * scale, font.GetHeight(graphics)));
                x += column.Width * scale;
            }
        }
    }
}
