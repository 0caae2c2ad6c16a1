/*
 * One saved list view layout: each column's header, width and display order, and the sort column
 * and type (1 ascending, -1 descending). RestoreFormat puts them back on a list view and its
 * sorter, then sorts.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace SaveListView
{
	[ Serializable() ]
	public class ListViewSettings
	{
		public string listViewSettingsName = "";
		public ArrayList columns = new ArrayList();
		public int sortColumn;
		public int sortType;

		public ListViewSettings(ListView listview, int column, int type)
		{
			foreach (ColumnHeader ch in listview.Columns)
			{
				columns.Add(new ListViewColumn(ch.Text, ch.Width, ch.DisplayIndex));
			}
			sortColumn = column;
			sortType = type;
		}

		public void RestoreFormat(ListView listview, ListViewColumnSorter lvwcolumnsorter)
		{
			// Columns are matched by position; a list that has fewer columns keeps the rest.
			for (int i = 0; i < columns.Count && i < listview.Columns.Count; i++)
			{
				ListViewColumn savedColumn = (ListViewColumn)columns[i];
				listview.Columns[i].Width = savedColumn.width;
				listview.Columns[i].DisplayIndex = savedColumn.order;
			}
			lvwcolumnsorter.SortColumn = sortColumn;
			if (sortType == 1)
				lvwcolumnsorter.Order = SortOrder.Ascending;
			else if (sortType == -1)
				lvwcolumnsorter.Order = SortOrder.Descending;
			else
				lvwcolumnsorter.Order = SortOrder.None;
			listview.Sort();
		}
	}
}
