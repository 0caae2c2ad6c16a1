/*
 * The list sorter the project window shares between its three lists (W5).
 */
using System.Windows.Forms;
using SaveListView;
using Xunit;

namespace Tests
{
    public class SorterTests
    {
        static ListViewItem Row(string name)
        {
            return new ListViewItem(new[] { "1", name });
        }

        [Fact]
        public void SortsOnTheColumnTextIgnoringCaseInTheOrderChosen()
        {
            ListViewColumnSorter sorter = new ListViewColumnSorter();
            // Row puts "1" in column 0 of every row, so column 1 is the only one whose text
            // differs between the rows.
            sorter.SortColumn = 1;

            sorter.Order = SortOrder.Ascending;
            Assert.True(sorter.Compare(Row("apple"), Row("Banana")) < 0);
            Assert.Equal(0, sorter.Compare(Row("Apple"), Row("apple")));
            sorter.Order = SortOrder.Descending;
            Assert.True(sorter.Compare(Row("apple"), Row("Banana")) > 0);
            // With no order chosen, every pair compares as equal whatever its text.
            sorter.Order = SortOrder.None;
            Assert.Equal(0, sorter.Compare(Row("apple"), Row("Banana")));
            // The rows have only two columns, so column 5 is out of their range; the sorter then
            // reports the rows equal instead of failing.
            sorter.SortColumn = 5;
            sorter.Order = SortOrder.Ascending;
            Assert.Equal(0, sorter.Compare(Row("apple"), Row("Banana")));
        }
    }
}
