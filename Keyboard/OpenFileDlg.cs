/*
 * An open-file variant of Frm_Dialog: it requires an existing file and sets open mode each time it
 * is shown.
 */
using System.Windows.Forms;

namespace Keyboard
{
  public class OpenFileDlg : Frm_Dialog
  {
    public OpenFileDlg() : base()
    {
      CheckFileExists = true;
    }

    public OpenFileDlg(Form owner) : this()
    {
      Owner = owner;
    }

    public new DialogResult ShowDialog()
    {
      DiaglogType = FileDialogType.FileOpen;
      return base.ShowDialog();
    }
  }
}
