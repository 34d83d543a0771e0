using System.Collections;
using System.Windows.Forms;     // Compare two ListView items and return a -1, 0, or +1
                                // value, depending on whether the first item is less
                                // than, equal to, or greater than the second item.

namespace Keyboard
{
  public class ListViewColumnSorter : System.Collections.IComparer
  {
    // This class is an implementation of the 'IComparer' interface.
    private int ColumnToSort;
    /// <summary>
    /// Starts as None, so the caller must set Ascending or Descending before sorting for any order
    /// to show.
    /// </summary>
    private SortOrder OrderOfSort;
    private CaseInsensitiveComparer ObjectCompare;

    // Class constructor.  Initializes various elements
    public ListViewColumnSorter()
    {
      // Initialize the column to '0'
      ColumnToSort = 0;

      // Initialize the sort order to 'none'
      OrderOfSort = SortOrder.None;

      // Initialize the CaseInsensitiveComparer object
      ObjectCompare = new CaseInsensitiveComparer();
    }

    // This method is inherited from the IComparer interface.
    // It compares the two objects passed using a case insensitive comparison.
    // x: First object to be compared
    // y: Second object to be compared
    // The result of the comparison. 
    //      "0" if equal, "-1" if 'x' is less than 'y', "1" if 'x' is greater than 'y'
    public int Compare(object x, object y)
    {
      int compareResult;
      ListViewItem listviewX = (ListViewItem)x;
      ListViewItem listviewY = (ListViewItem)y;

      // Compare the two items
      compareResult = ObjectCompare.Compare((object)listviewX.SubItems[ColumnToSort].Text, (object)listviewY.SubItems[ColumnToSort].Text);

      // Calculate correct return value based on object comparison
      if (OrderOfSort == SortOrder.Ascending)
      {
        // Ascending sort is selected, return comparison result
        return compareResult;
      }
      else if (OrderOfSort == SortOrder.Descending)
      {
        // Descending sort is selected, return comparison result reversed
        return (-compareResult);
      }
      else
      {
        // With no sort order every pair counts as equal, so the sort leaves the order undecided.
        return 0;
      }
    }

    // Gets or sets the number of the column to which to apply the sorting operation (Defaults to '0').
    public int SortColumn
    {
      set
      {
        // There is no range check here; a column past the last subitem fails only when Compare
        // runs.
        ColumnToSort = value;
      }
      get
      {
        return ColumnToSort;
      }
    }

    // Gets or sets the order of sorting to apply (for example, 'Ascending' or 'Descending').
    public SortOrder Order
    {
      set
      {
        OrderOfSort = value;
      }
      get
      {
        return OrderOfSort;
      }
    }
  }
}
