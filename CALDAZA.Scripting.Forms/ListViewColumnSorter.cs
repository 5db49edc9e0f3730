using System.Collections;
using System.Windows.Forms;

namespace CALDAZA.Scripting.Forms
{
    /// <summary>
    /// Compares two list rows by the text of one column, numbers as numbers.
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        /// <summary>
        /// Column compared
        /// </summary>
        public int SortColumn { get; set; }

        /// <summary>
        /// None keeps the rows in place.
        /// </summary>
        public SortOrder Order { get; set; } = SortOrder.None;

        public int Compare(object x, object y)
        {
            if (this.Order == SortOrder.None)
            {
                return 0;
            }
            string textX = GetText(x as ListViewItem, this.SortColumn);
            string textY = GetText(y as ListViewItem, this.SortColumn);
            double numberX, numberY;
            int result = double.TryParse(textX, out numberX) && double.TryParse(textY, out numberY)
                       ? numberX.CompareTo(numberY)
                       : string.Compare(textX, textY);
            return this.Order == SortOrder.Descending ? -result : result;
        }

        private static string GetText(ListViewItem item, int column)
        {
            return item != null && column < item.SubItems.Count ? item.SubItems[column].Text : "";
        }
    }
}
