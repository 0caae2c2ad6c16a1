/*
 * Keeps named list view layouts in a serializable collection. Save replaces any entry of the same
 * name with a new ListViewSettings built from the list view, sort column and type; Restore applies
 * every entry with a matching name to a list view and its sorter. ListViewColumn holds one
 * column's header, width and order.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace SaveListView
{
	[ Serializable() ]
	public class MultiListViewSettings
	{
		public ArrayList listViewSettings = new ArrayList();

		public void Restore(string name, PrintableListView.PrintableListView listview, ListViewColumnSorter lvwcolumnsorter)
		{
			foreach (ListViewSettings listviewsettings in listViewSettings)
			{
				if (listviewsettings.listViewSettingsName == name)
				{
					listviewsettings.RestoreFormat(listview, lvwcolumnsorter);
				}
			}

		}
		public void Save(string name, ListView listview, int column, int type)
		{

			ListViewSettings LVSFound = null;
			ListViewSettings LVSSaving = null;
			foreach (ListViewSettings listviewsettings in listViewSettings)
			{
				if (listviewsettings.listViewSettingsName == name)
				{
					LVSFound = listviewsettings;
				}
			}
			// With no match LVSFound is null and Remove does nothing, so a new name is simply
			// added; if several entries share the name, only the last match is removed.
			listViewSettings.Remove (LVSFound);
			LVSSaving = new ListViewSettings(listview, column, type);
			LVSSaving.listViewSettingsName = name;
			listViewSettings.Add(LVSSaving);

		}
	}

	[ Serializable() ]
	public class ListViewColumn
	{
		public string header;
		public int width;
		public int order;

		public ListViewColumn(string colHeader, int colWidth, int colOrder)
		{
			header = colHeader;
			width = colWidth;
			order = colOrder;
		}
			
	}
}
