using System.Windows.Forms;

namespace Keyboard
{
    /// <summary>
    /// Chooses whether the dialog opens an existing file or creates one.
    /// </summary>
    public enum FileDialogType
    {
        /// <summary>
        /// Open existing file from file manager
        /// </summary>
        FileOpen,
        /// <summary>
        /// Save current settings in new file
        /// </summary>
        FileSaveAs
    }
}
