/*
 * Sorts list view items by the text of one column, ignoring case, in the direction of Order; None
 * keeps the items as they are.
 */
using System.Collections;
using System.Windows.Forms;

namespace SaveListView
{
	public class ListViewColumnSorter : IComparer
	{
		private int sortColumn = 0;
		private SortOrder order = SortOrder.None;
		private CaseInsensitiveComparer textComparer = new CaseInsensitiveComparer();

		public int SortColumn
		{
			get { return sortColumn; }
			set { sortColumn = value; }
		}

		public SortOrder Order
		{
			get { return order; }
			set { order = value; }
		}

		public int Compare(object x, object y)
		{
			ListViewItem itemX = (ListViewItem)x;
			ListViewItem itemY = (ListViewItem)y;
			// A row without that column compares as empty text.
			string textX = sortColumn < itemX.SubItems.Count ? itemX.SubItems[sortColumn].Text : "";
			string textY = sortColumn < itemY.SubItems.Count ? itemY.SubItems[sortColumn].Text : "";
			int result = textComparer.Compare(textX, textY);
			if (order == SortOrder.Ascending)
				return result;
			else if (order == SortOrder.Descending)
				return -result;
			return 0;
		}
	}
}
