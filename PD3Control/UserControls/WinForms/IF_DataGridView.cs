/*
 * Callback signatures for grid reads, writes and cell edits with column, row and text.
 */
namespace PD3Control.UserControls.WinForms
{
    public delegate void DelegateGridDataRead();
    public delegate void DelegateGridDataWrite();
    public delegate void DelegateGridDataChanged(int columnIndex, int rowIndex, string text);
}
