/*
 * A save-as variant of Frm_Dialog that sets save mode each time it is shown, with an optional
 * owner form.
 */
using System.Windows.Forms;

namespace Keyboard
{
  public class SaveFileDlg : Frm_Dialog
  {
    public SaveFileDlg() : base() { }

    public SaveFileDlg(Form owner) : this()
    {
      Owner = owner;
    }

    public new DialogResult ShowDialog()
    {
      DiaglogType = FileDialogType.FileSaveAs;
      return base.ShowDialog();
    }
  }
}
