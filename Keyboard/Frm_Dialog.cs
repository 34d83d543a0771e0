/*
 * Provides a modal file open or save dialog: the left tree shows Desktop, Documents and each ready
 * drive, and the right list shows the folders and files of the current folder. ShowDialog builds
 * the tree and loads a starting folder; from then on every navigation (tree click, double click,
 * Up, Previous, Next, a path typed into the name box, a filter change, a refresh) goes through
 * ItemSelected. ItemSelected updates Selection, the path box, the history buttons and the list.
 * The Open button joins Selection, the typed name and an extension into FileName, then sets
 * DialogResult. The shared state is Selection, Filters with _FilterIndex, PathHistory with
 * PathHistoryIndex, and the shfi struct that every shell icon call writes into; Filter must be set
 * before FilterIndex, because setting Filter resets the index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Keyboard
{
    public partial class Frm_Dialog : Form
    {
        /// <summary>
        /// Raw filter string as assigned through Filter; SetFilters splits it into the Filters
        /// list.
        /// </summary>
        private string _Filter;
        /// <summary>
        /// Zero-based index into Filters and comboBox_Filters; the public FilterIndex exposes this
        /// value plus one.
        /// </summary>
        private int _FilterIndex;
        private FileDialogType _DialogType;
        /// <summary>
        /// Folder currently listed; it stays null until ItemSelected first succeeds, and Open,
        /// Refresh, New folder, Paste and Delete of files all build their paths from it.
        /// </summary>
        private DirectoryInfo Selection;

        /// <summary>
        /// Read only when ShowDialog builds the tree; if it is null or the folder does not exist,
        /// the process current directory is listed instead.
        /// </summary>
        public string InitialDirectory { get; set; }

        /// <summary>
        /// Get or set the name and path of the selected file
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Get or set whether the open dialog will return if the selected file does not exist
        /// </summary>
        public bool CheckFileExists { get; set; }

        /// <summary>
        /// Get or set whether the default extension is added when no extension is found
        /// </summary>
        public bool AddExtension { get; set; }

        /// <summary>
        /// Get or set the default extension to add when no extension was found
        /// </summary>        
        public string DefaultExt { get; set; }

        /// <summary>
        /// Get or set the available file type filters.
        /// Format: "{name}|{extention mask}"
        /// For multiple filters: "{name}|{extention mask 1}|{name}|{extention mask 2}"
        /// For multiple extentions: "{name}|{extention mask 1};{extention mask 2}"
        /// </summary>
        public string Filter
        {
            get { return _Filter; }
            set
            {
                _Filter = value;
                // Rebuilds Filters and the combo box on every assignment, which also puts the
                // selection back on the first filter.
                SetFilters();
            }
        }

        /// <summary>
        /// Name and extension-mask pairs in the same order as the combo box items, so a combo index
        /// is also a Filters index.
        /// </summary>
        private List<Filter> Filters = new List<Filter>();
        /// <summary>
        /// Folders visited by fresh navigation, oldest first; the last entry is the folder reached
        /// most recently.
        /// </summary>
        private List<string> PathHistory = new List<string>();
        /// <summary>
        /// -1 means the user is not stepping through history, so ItemSelected appends each folder
        /// it shows; 0 or more is the position Previous or Next moved to, and nothing is appended.
        /// </summary>
        private int PathHistoryIndex = -1;

        /// <summary>
        /// Get or Set the applied filter by it's index in the list. 
        /// First item has index 1.
        /// </summary>
        public int FilterIndex
        {
            get { return _FilterIndex + 1; }
            set
            {
                // Converts from one-based to zero-based, e.g. FilterIndex = 2 stores 1 and selects
                // the second combo item, which also fires the combo handler and reloads the list.
                _FilterIndex = value - 1;
                SetFilterIndex();
            }
        }

        /// <summary>
        /// Get or set the title of the FileDialog
        /// </summary>
        public string Title
        {
            get
            {
                return this.Text;
            }
            set
            {
                this.Text = value;
            }
        }

        /// <summary>
        /// Get or set the FileDialog type
        /// </summary>
        public FileDialogType DiaglogType
        {
            get { return _DialogType; }
            // SetDialogType stores the value and relabels the Open button.
            set { SetDialogType(value); }
        }

        /// <summary>
        /// A single SHFILEINFO reused by every SHGetFileInfo call; each caller reads iIcon and
        /// szDisplayName straight after its own call, before the next call overwrites them.
        /// </summary>
        NativeMethods.SHFILEINFO shfi;
        /// <summary>
        /// Holds the current sort column and direction; ColumnClick changes it and listView1.Sort
        /// applies it.
        /// </summary>
        ListViewColumnSorter columnSorter = new ListViewColumnSorter();

        /// <summary>
        /// Initializes a new instance of the <see cref="Frm_Dialog"/> class
        /// </summary>
        public Frm_Dialog()
        {
            InitializeComponent();
            shfi = new NativeMethods.SHFILEINFO();
            // With SHGFI_SYSICONINDEX the call returns the handle of the system small image list,
            // so each iIcon index from later calls refers to an image in that list.
            var handle = NativeMethods.SHGetFileInfo("", 0, ref shfi,
            (uint)Marshal.SizeOf(shfi), NativeMethods.SHGFI_SYSICONINDEX | NativeMethods.SHGFI_SMALLICON);
            // Makes the system list the list view's small image list, so ListViewItem.ImageIndex
            // values can be shell icon indices.
            var hImgSmall = NativeMethods.SendMessage(listView1.Handle, NativeMethods.LVM_SETIMAGELIST, (IntPtr)NativeMethods.LVSIL_SMALL, handle);
            if (hImgSmall != IntPtr.Zero) NativeMethods.ImageList_Destroy(hImgSmall);
            // Gives the list view the Explorer visual style.
            NativeMethods.SetWindowTheme(listView1.Handle, "Explorer", null);
            var hImgSmalltree = NativeMethods.SendMessage(treeView1.Handle, NativeMethods.LVM_SETIMAGELIST, (IntPtr)NativeMethods.LVSIL_SMALL, handle);
            if (hImgSmalltree != IntPtr.Zero) NativeMethods.ImageList_Destroy(hImgSmalltree);
            NativeMethods.SetWindowTheme(treeView1.Handle, "Explorer", null);

            // Delays are in milliseconds: a tip appears after about one second and stays for
            // three.
            ToolTip ToolTip1 = new ToolTip();
            ToolTip1.AutomaticDelay = 1000;
            ToolTip1.AutoPopDelay = 3000;
            ToolTip1.SetToolTip(btn_Previous, "Previous");
            ToolTip1.SetToolTip(btn_Next, "Next");
            ToolTip1.SetToolTip(btn_Up, "Folder up");
            ToolTip1.SetToolTip(pict_Refresh, "Refresh");
            ToolTip1.SetToolTip(pict_NewFolder, "New folder");
            ToolTip1.SetToolTip(pict_Delete, "Delete");
            ToolTip1.SetToolTip(pict_Copy, "Copy");
            ToolTip1.SetToolTip(pict_Paste, "Paste");
            listView1.ListViewItemSorter = columnSorter;
            // With DefaultExt empty, a typed name without a dot gets only the first filter
            // extension, and nothing when no filters exist.
            AddExtension = true;
            DefaultExt = "";
        }

        /// <summary>
        /// Displays the FileDialog control
        /// </summary>
        /// <returns>DialogResult</returns>
        new public DialogResult ShowDialog()
        {
            // PopulateTreeView lists a first folder before the history is cleared, so that folder
            // is not kept in PathHistory and Previous has nothing to go back to at first.
            PopulateTreeView();
            PathHistory.Clear();
            PathHistoryIndex = -1;
            return base.ShowDialog();
        }

        /// <summary>
        /// Gets or sets the Owner
        /// </summary>
        public new Form Owner
        {
            get
            {
                return base.Owner;
            }
            set
            {
                base.Owner = value;
                if (value != null)
                {
                    // For an MDI child the icon is taken from the MDI parent form, reached through
                    // the MdiClient that hosts the child.
                    if (value.IsMdiChild)
                    {
                        MdiClient mc = (MdiClient)value.Parent;
                        if (mc != null)
                        {
                            Form f = (Form)mc.Parent;
                            if (f != null)
                            {
                                if (f.Icon != null)
                                {
                                    this.Icon = f.Icon;
                                    this.ShowIcon = f.ShowIcon;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (value.Icon != null)
                        {
                            this.Icon = value.Icon;
                            this.ShowIcon = value.ShowIcon;
                        }
                    }
                }
            }
        }

        #region DIALOG CREATION AND SETTINGS

        private void SetFilters()
        {
            Filters.Clear();
            // Alternate entries are name and mask, e.g. "Text|*.txt|All|*.*" gives the pairs
            // (Text, *.txt) and (All, *.*).
            var list = Filter.Split('|').ToList();
            for (int i = 0; i < list.Count; i += 2)
            {
                // A trailing name without a mask is dropped.
                if (i + 1 >= list.Count) break;
                Filter filter = new Filter(list[i], list[i + 1]);
                Filters.Add(filter);
            }
            comboBox_Filters.Items.Clear();
            foreach (var item in Filters)
            {
                comboBox_Filters.Items.Add(item.Name);
            }
            _FilterIndex = 0;
            // Setting SelectedIndex raises comboBox_Filters_SelectedIndexChanged, which relists
            // Selection with the new filter once a folder is shown.
            comboBox_Filters.SelectedIndex = _FilterIndex;
        }

        private void SetFilterIndex()
        {
            comboBox_Filters.SelectedIndex = _FilterIndex;
        }

        private void SetDialogType(FileDialogType dialogType)
        {
            // Only FileOpen and FileSaveAs change the button caption; any other value is stored
            // with the caption left as it was.
            switch (dialogType)
            {
                case FileDialogType.FileOpen:
                    btn_Open.Text = "Open";
                    break;
                case FileDialogType.FileSaveAs:
                    btn_Open.Text = "Save";
                    break;
            }
            _DialogType = dialogType;
        } 
        #endregion

        #region TREEVIEW POPULATION AND LISTVIEW FILLING
        private void PopulateTreeView()
        {
            try
            {
                // Each root node keeps its DirectoryInfo in Tag, which treeView1_NodeMouseClick
                // passes to ItemSelected.
                string path = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                DirectoryInfo dir = new DirectoryInfo(path);
                if (dir != null)
                {
                    TreeNode tnode = new TreeNode(dir.Name);
                    tnode.Tag = dir;
                    var hSuccess = NativeMethods.SHGetFileInfo(dir.FullName, 0, ref shfi,
                        (uint)Marshal.SizeOf(shfi),
                        NativeMethods.SHGFI_SYSICONINDEX | NativeMethods.SHGFI_SMALLICON | NativeMethods.SHGFI_DISPLAYNAME);
                    tnode.ImageIndex = shfi.iIcon;
                    tnode.SelectedImageIndex = shfi.iIcon;
                    // The shell display name replaces the folder name as the node text, with the
                    // shell icon index for both its normal and selected states.
                    tnode.Text = shfi.szDisplayName;
                    treeView1.Nodes.Add(tnode);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            try
            {
                // SpecialFolder.Personal is the user's Documents folder; a failure here is only
                // written to the console, and the drives are still added.
                string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                DirectoryInfo dir = new DirectoryInfo(path);
                if (dir != null)
                {
                    TreeNode tnode = new TreeNode(dir.Name);
                    tnode.Tag = dir;
                    var hSuccess = NativeMethods.SHGetFileInfo(dir.FullName, 0, ref shfi,
                        (uint)Marshal.SizeOf(shfi),
                        NativeMethods.SHGFI_SYSICONINDEX | NativeMethods.SHGFI_SMALLICON | NativeMethods.SHGFI_DISPLAYNAME);
                    tnode.ImageIndex = shfi.iIcon;
                    tnode.SelectedImageIndex = shfi.iIcon;
                    tnode.Text = shfi.szDisplayName;
                    treeView1.Nodes.Add(tnode);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            var driveList = DriveInfo.GetDrives();
            foreach (var drive in driveList)
            {
                // Drives that are not ready, such as an empty removable drive, are left out of the
                // tree.
                if (!drive.IsReady)
                    continue;
                TreeNode tnode = new TreeNode(drive.Name);
                // The tag holds the drive root, so a click lists the top level of the drive.
                tnode.Tag = drive.RootDirectory;
                var hSuccess = NativeMethods.SHGetFileInfo(drive.RootDirectory.FullName, 0, ref shfi,
                    (uint)Marshal.SizeOf(shfi),
                    NativeMethods.SHGFI_SYSICONINDEX | NativeMethods.SHGFI_SMALLICON | NativeMethods.SHGFI_DISPLAYNAME);
                tnode.ImageIndex = shfi.iIcon;
                tnode.SelectedImageIndex = shfi.iIcon;
                tnode.Text = shfi.szDisplayName;
                treeView1.Nodes.Add(tnode);
            }
            // Directory.Exists returns false for a null path, so an unset InitialDirectory falls
            // back to the current directory.
            if (Directory.Exists(InitialDirectory))
            {
                ItemSelected(new DirectoryInfo(InitialDirectory));
            }
            else
            {
                ItemSelected(new DirectoryInfo(Environment.CurrentDirectory));
            }
        }

        /// <summary>
        /// Builds a subtree by recursion: hidden folders are skipped, and a folder whose subfolders
        /// cannot be read throws before its node is added, so that folder is left out of the tree.
        /// </summary>
        private void GetDirectories(DirectoryInfo[] subDirs, TreeNode nodeToAddTo)
        {
            foreach (var subDir in subDirs)
            {
                if (subDir.Attributes.HasFlag(FileAttributes.Hidden))
                {
                    // Ignore hidden folders
                    continue;
                }
                TreeNode aNode = new TreeNode(subDir.Name, 0, 0);
                aNode.Tag = subDir;
                aNode.ImageKey = "folder";
                try
                {
                    var subSubDirs = subDir.GetDirectories();
                    if (subSubDirs.Length != 0)
                    {
                        GetDirectories(subSubDirs, aNode);
                    }
                    nodeToAddTo.Nodes.Add(aNode);
                }
                catch { }
            }

        }

        /// <summary>
        /// Central navigation step: it validates the folder, records it as Selection and in
        /// history, updates Previous, Next and Up, fills the list with folders first and then the
        /// files that match the filter, and reselects the typed file name.
        /// </summary>
        private void ItemSelected(DirectoryInfo DirInfo)
        {
            // The message box returns before Selection or the list change, so the previous folder
            // stays shown.
            if (!Directory.Exists(DirInfo.FullName))
            {
                MessageBox.Show("Folder does not exist", "Folder not found",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // A folder carrying the NotContentIndexed attribute is refused with an access-denied
            // message and is not opened.
            if (DirInfo.Attributes.HasFlag(FileAttributes.NotContentIndexed))
            {
                MessageBox.Show("Access is denied", "Location is not available",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            Selection = DirInfo;
            listView1.Items.Clear();
            ListViewItem.ListViewSubItem[] subItems;
            ListViewItem item = null;

            touchEditBox_Path.Text = DirInfo.FullName;
            // Fresh navigation appends; while PathHistoryIndex points into the history the list is
            // left unchanged, so Previous and Next do not grow it.
            if (PathHistoryIndex == -1) PathHistory.Add(DirInfo.FullName);

            // For example, with history [A,B,C] and index -1, Previous is enabled; at index 0 it
            // is disabled because A is the oldest entry.
            btn_Previous.Enabled = PathHistory.Count() > 0 && ((PathHistoryIndex == -1) || (PathHistoryIndex != -1 && PathHistoryIndex > 0));
            // Next is enabled only while browsing history with an entry after the current one,
            // e.g. index 1 of [A,B,C].
            btn_Next.Enabled = PathHistoryIndex >= 0 && PathHistoryIndex < PathHistory.Count() - 1;
            // DirectoryInfo.Parent is null at a drive root, which disables Up there.
            btn_Up.Enabled = DirInfo.Parent != null;
            // Folder items carry their DirectoryInfo in Tag; file items leave Tag null, and that
            // is how every handler tells folders from files.
            foreach (DirectoryInfo dir in DirInfo.GetDirectories())
            {
                item = new ListViewItem(dir.Name, 0);
                subItems = new ListViewItem.ListViewSubItem[]
                    { new ListViewItem.ListViewSubItem(item, dir.LastWriteTime.ToShortDateString()
                        + " " + dir.LastWriteTime.ToShortTimeString())};
                item.Tag = dir;
                item.SubItems.AddRange(subItems);
                // The image index passed to the constructor is replaced by the shell icon index
                // for this path.
                var hSuccess = NativeMethods.SHGetFileInfo(dir.FullName, 0, ref shfi,
                        (uint)Marshal.SizeOf(shfi),
                        NativeMethods.SHGFI_SYSICONINDEX | NativeMethods.SHGFI_SMALLICON | NativeMethods.SHGFI_DISPLAYNAME);
                item.ImageIndex = shfi.iIcon;
                listView1.Items.Add(item);
            }
            string ext = "";
            if (Filters.Count > 0 && comboBox_Filters.SelectedIndex > -1 && comboBox_Filters.SelectedIndex < Filters.Count())
                ext = Filters[comboBox_Filters.SelectedIndex]?.Extensions;
            foreach (string file in Directory.GetFiles(DirInfo.FullName, ext))
            {
                FileInfo fi = new FileInfo(file);
                item = new ListViewItem(fi.Name, 1);
                subItems = new ListViewItem.ListViewSubItem[]
                    { new ListViewItem.ListViewSubItem(item, fi.LastWriteTime.ToShortDateString()
                        + " " + fi.LastWriteTime.ToShortTimeString())};
                item.SubItems.AddRange(subItems);
                var hSuccess = NativeMethods.SHGetFileInfo(fi.FullName, 0, ref shfi,
                        (uint)Marshal.SizeOf(shfi),
                        NativeMethods.SHGFI_SYSICONINDEX | NativeMethods.SHGFI_SMALLICON | NativeMethods.SHGFI_DISPLAYNAME);
                item.ImageIndex = shfi.iIcon;
                listView1.Items.Add(item);
            }
            listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
            // The name box is compared case-insensitively with each item text, and the first match
            // is selected and focused.
            var fName = touchEditBox_FileName.Text.ToUpper();
            if (!string.IsNullOrEmpty(fName))
            {
                foreach (ListViewItem item2 in listView1.Items)
                {
                    if (item2.Text.ToUpper() == fName)
                    {
                        item2.Selected = true;
                        item2.Focused = true;
                        break;
                    }
                }
            }      
            listView1.Focus();
        }
        #endregion

        #region EVENTS
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// PathHistoryIndex is not reset here, so while the user is browsing history a tree click
        /// does not add the folder to history.
        /// </summary>
        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            ItemSelected(e.Node.Tag as DirectoryInfo);
        }

        /// <summary>
        /// Builds FileName from the current folder and the typed name; it sets DialogResult, which
        /// closes the modal form, only when the name passes the checks of the dialog type, and
        /// otherwise leaves the dialog open.
        /// </summary>
        private void btn_Open_Click(object sender, EventArgs e)
        {
            if (Selection != null)
            {
                FileName = Selection.FullName ?? "";
                if (touchEditBox_FileName.Text.Length > 0)
                {
                    // The folder path is trimmed, and a separator is inserted only when the path
                    // does not already end with one, e.g. "C:\" plus "a.txt" gives "C:\a.txt".
                    FileName = FileName.Trim();
                    if (FileName.EndsWith(@"\"))
                        FileName += touchEditBox_FileName.Text;
                    else
                        FileName += @"\" + touchEditBox_FileName.Text;
                    if (AddExtension)
                    {
                        // Only the last path segment is checked for a dot, so a folder name with a
                        // dot does not count as an extension.
                        if (!FileName.Split('\\').Last().Contains('.'))
                        {
                            if (Filters.Count > 0)
                            {
                                // Takes the first mask and drops its first character, e.g.
                                // "*.txt;*.log" gives "*.txt" and then ".txt", so "C:\Data\report"
                                // becomes "C:\Data\report.txt".
                                FileName += Filters[_FilterIndex].Extensions.Split(';').First().Substring(1);
                            }
                            else if (!string.IsNullOrWhiteSpace(DefaultExt))
                            {
                                FileName = FileName + "." + DefaultExt;
                            }
                        }
                    }
                    var fileShort = FileName.Split('\\').Last();
                    switch (_DialogType)
                    {
                        case FileDialogType.FileOpen:
                            // When CheckFileExists is false, Open accepts any name, existing or
                            // not.
                            if (CheckFileExists && !File.Exists(FileName))
                            {
                                MessageBox.Show(fileShort + "\r\nFile not found.\r\nCheck the filename and try again.", "File open", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                            else
                            {
                                this.DialogResult = DialogResult.OK;
                            }
                            break;
                        case FileDialogType.FileSaveAs:
                            // An existing file needs a Yes to overwrite; answering No leaves
                            // DialogResult unset, so the dialog stays open for another name.
                            if (File.Exists(FileName))
                            {
                                var res = MessageBox.Show(fileShort + " allready exists.\r\nDo you want to replace it?", "Confirm Save As", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                                if (res == DialogResult.Yes)
                                {
                                    this.DialogResult = DialogResult.OK;
                                    return;
                                }
                            }
                            else
                            {
                                this.DialogResult = DialogResult.OK;
                            }
                            break;
                    }
                }
                else
                {
                    MessageBox.Show("Please enter a filename", "No filename given", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else
            {
                // With no folder listed, FileName is cleared and the dialog stays open.
                FileName = "";
            }
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listView1.SelectedIndices.Count > 0)
            {
                var dir = listView1.Items[listView1.SelectedIndices[0]].Tag as DirectoryInfo;
                if (dir == null)
                {
                    // Only file items copy their name into the name box; selecting a folder leaves
                    // the box as it was.
                    touchEditBox_FileName.Text = listView1.Items[listView1.SelectedIndices[0]].SubItems[0].Text;
                }
            }
        }

        private void listView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (listView1.SelectedIndices.Count > 0)
            {
                var dir = listView1.Items[listView1.SelectedIndices[0]].Tag as DirectoryInfo;
                // A double click counts as fresh navigation, so an entered folder is appended to
                // history.
                PathHistoryIndex = -1;
                if (dir != null)
                {
                    ItemSelected(dir);
                }
                else
                {
                    // A double click on a file acts like the Open button; null is passed because
                    // btn_Open_Click does not read its EventArgs.
                    btn_Open_Click(sender, null);
                }
            }
        }

        /// <summary>
        /// Enter in the path box navigates to the typed path as a fresh history entry; ItemSelected
        /// reports a missing folder.
        /// </summary>
        private void touchEditBox_Path_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                var dir = new DirectoryInfo(touchEditBox_Path.Text);
                PathHistoryIndex = -1;
                if (dir != null)
                    ItemSelected(dir);
            }
        }

        private void comboBox_Filters_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Takes the index from the combo box so that Open adds the extension of the filter now
            // shown.
            _FilterIndex = comboBox_Filters.SelectedIndex;
            if (Selection != null)
                ItemSelected(Selection);
        }

        private void btn_Up_Click(object sender, EventArgs e)
        {
            var parentPath = Selection?.Parent?.FullName;
            if (string.IsNullOrWhiteSpace(parentPath))
                return;
            // Going up is fresh navigation, so the parent folder is appended to history.
            PathHistoryIndex = -1;
            ItemSelected(new DirectoryInfo(parentPath));
        }

        private void FileDialog_Resize(object sender, EventArgs e)
        {
            // Keeps the form at least 450 by 350 so the layout below keeps positive sizes.
            if (this.Width < 450) this.Width = 450;
            if (this.Height < 350) this.Height = 350;
            // Everything else is placed relative to Cancel, e.g. at Width 920 Cancel sits at X 820
            // and Open at 820 - 20 - 70 = 730.
            btn_Cancel.Location = new Point(this.Width - btn_Cancel.Width - 30, this.Height - btn_Cancel.Height - 49);
            btn_Open.Location = new Point(btn_Cancel.Location.X - 20 - btn_Open.Width, btn_Cancel.Location.Y);
            pict_NewFolder.Top = btn_Open.Top;
            pict_Delete.Top = btn_Open.Top;
            pict_Copy.Top = btn_Open.Top;
            pict_Paste.Top = btn_Open.Top;
            label1.Location = new Point(label1.Location.X, btn_Open.Top - label1.Height - 20);
            touchEditBox_FileName.Location = new Point(touchEditBox_FileName.Left, label1.Top);
            comboBox_Filters.Location = new Point(btn_Cancel.Right - comboBox_Filters.Width, label1.Top);
            touchEditBox_FileName.Size = new System.Drawing.Size(comboBox_Filters.Location.X - touchEditBox_FileName.Location.X - 10, touchEditBox_FileName.Size.Height);
            // The split container stretches from its fixed top-left corner to Cancel's right edge
            // and ends 15 pixels above the file name row.
            splitContainer1.Size = new System.Drawing.Size(btn_Cancel.Right - splitContainer1.Location.X, label1.Top - splitContainer1.Top - 15);
            pict_Refresh.Left = splitContainer1.Right - pict_Refresh.Width;
            touchEditBox_Path.Size = new System.Drawing.Size(splitContainer1.Right - touchEditBox_Path.Location.X - pict_Refresh.Width, touchEditBox_Path.Height);
        }

        /// <summary>
        /// Leaving fresh navigation jumps to Count - 2, because the last entry is the folder
        /// already shown; e.g. [A,B,C] goes to index 1, which is B.
        /// </summary>
        private void btn_Previous_Click(object sender, EventArgs e)
        {
            if (PathHistory.Count() > 0)
            {
                if (PathHistoryIndex == -1)
                {
                    PathHistoryIndex = PathHistory.Count() - 2;
                }
                else
                {
                    PathHistoryIndex--;
                }
                // The index is clamped to 0..Count-1; with one entry, Count - 2 is -1 and becomes
                // 0, which relists that folder.
                PathHistoryIndex = Math.Min(PathHistoryIndex, PathHistory.Count() - 1);
                PathHistoryIndex = Math.Max(0, PathHistoryIndex);
                ItemSelected(new DirectoryInfo(PathHistory.ElementAt(PathHistoryIndex)));
            }
        }

        private void btn_Next_Click(object sender, EventArgs e)
        {
            // Next does nothing until Previous has set an index; it then moves one step forward
            // and clamps at the last entry.
            if (PathHistoryIndex != -1)
            {
                PathHistoryIndex++;
                PathHistoryIndex = Math.Max(0, PathHistoryIndex);
                PathHistoryIndex = Math.Min(PathHistoryIndex, PathHistory.Count() - 1);
                ItemSelected(new DirectoryInfo(PathHistory.ElementAt(PathHistoryIndex)));
            }
        }
        #endregion

        /// <summary>
        /// Handles a full path typed in the name box: a folder is opened and the box cleared, and a
        /// file opens its folder and leaves only the file name in the box.
        /// </summary>
        private void touchEditBox_FileName_DataChanged(object sender, string oldValue, string newValue)
        {
            if (oldValue.Equals(newValue)) return;
            if (Directory.Exists(newValue))
            {
                DirectoryInfo newDir = new DirectoryInfo(newValue);
                if (newDir != null)
                    ItemSelected(newDir);
                touchEditBox_FileName.Text = "";                
            }
            else if (File.Exists(newValue))
            {
                FileInfo newFile = new FileInfo(newValue);
                if (newFile == null)
                    return;
                var dirInfo = new DirectoryInfo(newFile.DirectoryName);
                if (dirInfo != null)
                    ItemSelected(dirInfo);
                touchEditBox_FileName.Text = newFile.Name;
            }
        }

        private void pict_NewFolder_Click(object sender, EventArgs e)
        {
            if (Selection == null)
            {
                MessageBox.Show("No selection", "Folder not found",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (!Directory.Exists(Selection.FullName))
            {
                MessageBox.Show("Folder does not exist", "Folder not found",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // The name typed on the popup keyboard is read from kb.Text and combined with the
            // current folder.
            var kb = new PopupKeyboard();
            kb.ShowDialog(enumKeyboardType.AlphaNumeric);
            try
            {
                var childDirPath = Path.Combine(Selection.FullName,kb.Text);
                // Directory.CreateDirectory does not fail when the folder already exists; other
                // failures are shown and the list is not refreshed.
                Directory.CreateDirectory(childDirPath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error creating folder",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            pict_Refresh_Click(this, null);
        }

        private void pict_Delete_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedIndices.Count == 0)
                return;
            // A single confirmation covers every selected item.
            var res = MessageBox.Show("Are you sure you want to delete the selected items?", 
                "Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (res != DialogResult.OK)
                return;
            foreach (int itemIndex in listView1.SelectedIndices)
            {
                var dir = listView1.Items[itemIndex].Tag as DirectoryInfo;
                if (dir != null)
                {
                    try
                    {
                        // Folders are deleted recursively, with all their content.
                        Directory.Delete(dir.FullName, true);
                    }
                    catch (Exception ex)
                    {
                        var res2 = MessageBox.Show($"Error removing folder '{dir.Name}'\r\n{ex.Message}\r\n\r\nContinue?", 
                            "Delete", MessageBoxButtons.OKCancel);
                        // Cancel stops at this item, so the rest are not processed and the list is
                        // not refreshed.
                        if (res2 == DialogResult.Cancel)
                            return;
                    }
                }
                else
                {
                    if (Selection != null)
                    {
                        // File items have no Tag, so their path is rebuilt from the current folder
                        // and the item text.
                        var filePath = Path.Combine(Selection.FullName, listView1.Items[itemIndex].Text);
                        try
                        {
                            File.Delete(filePath);
                        }
                        catch (Exception ex)
                        {
                            var res2 = MessageBox.Show($"Error removing folder '{Path.GetFileName(filePath)}'\r\n{ex.Message}\r\n\r\nContinue?", 
                                "Delete", MessageBoxButtons.OKCancel);
                            if (res2 == DialogResult.Cancel)
                                return;
                        }
                    }
                }
            }
            pict_Refresh_Click(this, null);
        }

        private void pict_Copy_Click(object sender, EventArgs e)
        {
            // The clipboard is cleared before the selection check, so Copy with nothing selected
            // still empties it.
            System.Windows.Forms.Clipboard.Clear();
            var filesToCopy = new System.Collections.Specialized.StringCollection();
            if (listView1.SelectedIndices.Count == 0)
                return;
            foreach (int itemIndex in listView1.SelectedIndices)
            {
                var dir = listView1.Items[itemIndex].Tag as DirectoryInfo;
                if (dir != null)
                    filesToCopy.Add(dir.FullName);
                else if (Selection != null)
                    filesToCopy.Add(Path.Combine(Selection.FullName, listView1.Items[itemIndex].Text));
            }
            // Puts the paths in the FileDrop clipboard format, which Paste here and other programs
            // that accept file drops can read.
            System.Windows.Forms.Clipboard.SetFileDropList(filesToCopy);
        }

        private void pict_Paste_Click(object sender, EventArgs e)
        {
            if (Selection == null)
            {
                MessageBox.Show("No selection", "Folder not found",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (!Directory.Exists(Selection.FullName))
            {
                MessageBox.Show("Folder does not exist", "Folder not found",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            System.Collections.Specialized.StringCollection files = Clipboard.GetFileDropList();
            foreach (var f in files)
            {
                try
                {
                    if (File.Exists(f))
                    {
                        var newPath = Path.Combine(Selection.FullName, Path.GetFileName(f));
                        // File.Copy without overwrite throws when the target exists, e.g. when
                        // pasting into the source folder, and that leads to the continue prompt.
                        File.Copy(f, newPath);
                    }
                    else if (Directory.Exists(f))
                    {
                        var newPath = Path.Combine(Selection.FullName, Path.GetFileName(f));
                        CopyDirectory(f, newPath, true);
                    }
                }
                catch (Exception)
                {
                    // Cancel stops the remaining paste items and skips the refresh.
                    var res2 = MessageBox.Show($"Error copying file '{Path.GetFileName(f)}'\r\nContinue?)", 
                        "Delete", MessageBoxButtons.OKCancel);
                    if (res2 == DialogResult.Cancel)
                        return;
                }
            }
            pict_Refresh_Click(this, null);
        }

        /// <summary>
        /// Runs every 200 ms as set in InitializeComponent: Delete and Copy are shown only while
        /// something is selected, and Paste only while the clipboard holds file drops.
        /// </summary>
        private void dlg_timer_Tick(object sender, EventArgs e)
        {
            pict_Delete.Visible = listView1.SelectedIndices.Count > 0;
            pict_Copy.Visible = pict_Delete.Visible;
            try
            {
                // Clipboard access can fail while another process holds the clipboard; the
                // exception is ignored and Paste keeps its last visibility.
                pict_Paste.Visible = Clipboard.ContainsData(DataFormats.FileDrop);
            }
            catch { }
        }

        /// <summary>
        /// Copies a folder tree by recursion; a missing source returns silently, and files go
        /// through CopyTo without overwrite, so an existing target file throws to the caller.
        /// </summary>
        private void CopyDirectory(string sourceDirName, string destDirName, bool copySubDirs)
        {
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            if (!dir.Exists)
                return;
            // Taking the subfolder list before the destination is created keeps a destination
            // nested inside the source out of this level's recursion.
            DirectoryInfo[] dirs = dir.GetDirectories();
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                file.CopyTo(temppath, false);
            }

            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    CopyDirectory(subdir.FullName, temppath, copySubDirs);
                }
            }
        }

        private void pict_Refresh_Click(object sender, EventArgs e)
        {
            // Relists the current folder without touching history; a null Selection is passed
            // straight to ItemSelected.
            ItemSelected(Selection);
        }

        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Clicking the sorted column again reverses the order; a new column starts ascending.
            if (e.Column == columnSorter.SortColumn)
            {
                if (columnSorter.Order == SortOrder.Ascending)
                {
                    columnSorter.Order = SortOrder.Descending;
                }
                else
                {
                    columnSorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                columnSorter.SortColumn = e.Column;
                columnSorter.Order = SortOrder.Ascending;
            }
            listView1.Sort();
        }

    }
}
