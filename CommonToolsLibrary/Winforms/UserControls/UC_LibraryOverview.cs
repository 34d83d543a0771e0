/*
 * Lists an assembly's referenced libraries with their versions, and a double-click on an entry
 * shows that library's release notes. Refresh fills the list from
 * Tools.ReleaseNotes.GetLibraryInformation, one entry per line, with tabs turned into spaces. The
 * double-click handler takes the text before ".dll", looks for that DLL next to the executable and
 * passes its path to ShowReleaseNotes.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Reflection;

#endregion

namespace CommonToolsLibrary.Winforms.UserControls
{
    public partial class UC_LibraryOverview : UserControl
    {
        #region Constructor
        public UC_LibraryOverview()
        {
            InitializeComponent();
            AllowShowReleaseNotes = true;
        }
        public UC_LibraryOverview(Assembly assembly) : this()
        {
            Refresh(assembly);
        }

        #endregion
        #region Methods

        public bool AllowShowReleaseNotes { get; set; }
        public void Refresh(Assembly assembly)
        {
            string libInfo = Tools.ReleaseNotes.GetLibraryInformation(assembly).Replace('\t', ' ');
            string[] lines = libInfo.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            lst_Libs.Items.Clear();
            foreach(var lib in lines)
            {
                lst_Libs.Items.Add(lib);
            }
            
        }

        private void lst_Libs_DoubleClick(object sender, EventArgs e)
        {
            if (lst_Libs.SelectedIndex < 0) return;
            string lib = lst_Libs.SelectedItem as string;
            var st = lib.Split(new string[] { ".dll" }, StringSplitOptions.RemoveEmptyEntries);

            string appDir = Path.GetDirectoryName(Application.ExecutablePath);
            string dllname = Path.Combine(appDir, st.First() + ".dll");

            if (!File.Exists(dllname)) return;
            Tools.ReleaseNotes.ShowReleaseNotes(dllname);
        }
        #endregion
    }
}
