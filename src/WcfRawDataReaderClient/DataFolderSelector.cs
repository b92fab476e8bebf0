/*
 * Lets the user pick a parent folder, by typing or browsing, and lists those of its immediate
 * subfolders that match the extension filter and that an IsASampleFolder subscriber accepts. Every
 * change to the text box runs textBoxParentFolder_TextChanged, which rebuilds the list through
 * ShowSampleList, points the FileSystemWatcher at that folder and raises FolderSelectionChanged.
 * Watcher events arrive off the UI thread and are marshalled back before the list is rebuilt. Each
 * list item's Tag holds its DirectoryInfo, which SelectedSamples and Select read back. The
 * watcher's events are switched on and off with the list's visibility.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WcfRawDataReaderClient {
    /// <summary>
    /// User control to allow user to select mass spec data folders from within a parent folder.
    /// </summary>
    internal class DataFolderSelector : UserControl {
        readonly FileSystemWatcher watcher;
        /// <summary>
        /// Folder whose contents the list last showed; it is set to null after an invalid path, so
        /// the next valid path always reloads.
        /// </summary>
        DirectoryInfo currentFolder;
        /// <summary>
        /// Builds the watcher filter and is compared with the upper-cased folder extension in
        /// HasSamepleExtension, so it must include the leading dot and be upper case to match.
        /// </summary>
        string folderExtension;

        /// <summary>
        /// Raised when <see cref="FolderPath"/> changes.
        /// </summary>
        public event EventHandler FolderSelectionChanged;

        /// <summary>
        /// Raised to determine if <see cref="DirectoryInfo"/> specifies a valid data folder, 
        /// which normally is just a matter of checking for the file extension on the folder. 
        /// </summary>
        public event EventHandler<IsASampleFolderArgs> IsASampleFolder;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFolderSelector"/> class.
        /// </summary>
        public DataFolderSelector() {
            InitializeComponent();

            if (!DesignerMode.IsActive) {
                listViewFolders.ListViewItemSorter = new FolderNameLogicalComparer();

                ImageList imageList = new ImageList { ImageSize = new System.Drawing.Size(16, 16) };
                imageList.Images.Add(Properties.Resources.Folder);
                listViewFolders.SmallImageList = imageList;

                // Created before FolderPath is set, because setting FolderPath fires TextChanged,
                // which assigns watcher.Path.
                watcher = new FileSystemWatcher();
                // folderExtension is still null here, so the filter is just "*" until
                // SetFolderExtension is called.
                watcher.Filter = "*" + folderExtension;
                watcher.Changed += watcher_Changed;
                watcher.Deleted += watcher_Changed;
                watcher.Created += watcher_Changed;
                watcher.Renamed += watcher_Renamed;

                // StartingFolder("") falls back to the Personal folder. Setting the text runs the
                // TextChanged handler, which fills the list and sets the watcher path.
                FolderPath = string.Empty;

                // Enabled last, once the FolderPath setter has given the watcher a path.
                watcher.EnableRaisingEvents = true;
            }
        }

        /// <summary>
        /// Updates the watcher filter, which ShowSampleList also uses to enumerate subfolders; it
        /// does not rebuild the list already shown.
        /// </summary>
        public void SetFolderExtension(string extension) {
            folderExtension = extension;
            watcher.Filter = "*" + folderExtension;
        }

        /// <summary>
        /// Returns the nearest existing folder on path, or the Personal folder when no level of it
        /// exists.
        /// </summary>
        private static string StartingFolder(string path) {
            string startingFolder = FindValidFolder(path);
            if (string.IsNullOrEmpty(startingFolder)) {
                startingFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            return startingFolder;
        }

        void RaiseFolderSelectionChanged() {
            if (FolderSelectionChanged != null) {
                FolderSelectionChanged(this, new EventArgs());
            }
        }

        void RefreshSampleList() {
            if (currentFolder != null) {
                ShowSampleList(currentFolder);
            }
        }

        /// <summary>
        /// Gets an enumerable list of folders that the user has selected, or an empty list if
        /// <see cref="HasFoldersSelected"/> is false.
        /// </summary>
        public IEnumerable<FileSystemInfo> SelectedSamples {
            // Lazy: items are read only when enumerated, so copy the result before the list is
            // rebuilt.
            get {
                foreach (ListViewItem item in listViewFolders.SelectedItems) {
                    yield return (FileSystemInfo)item.Tag;
                }
            }
        }

        /// <summary>
        /// Gets or sets the path of the folder where samples should be searched for.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FolderPath {
            get {
                // Returns the nearest existing ancestor of the typed text, which may differ from
                // the text itself.
                return FindValidFolder(textBoxParentFolder.Text);
            }
            set {
                textBoxParentFolder.Text = StartingFolder(value);
            }
        }

        /// <summary>
        /// Gets whether the user has selected any folders.
        /// </summary>
        public bool HasFoldersSelected {
            // A disabled list, as left after an invalid path, counts as having no selection.
            get { return listViewFolders.Enabled && listViewFolders.SelectedItems.Count > 0; }
        }

        /// <summary>
        /// Walks up one level at a time until a folder exists; for example, C:\a\missing\b gives
        /// C:\a if C:\a exists. Path errors at one level just move up a level. The result is the
        /// empty string when GetDirectoryName returns null at the root or throws.
        /// </summary>
        private static string FindValidFolder(string startingFolder) {
            string currentFolder = startingFolder;
            try {
                while (!string.IsNullOrEmpty(currentFolder)) {
                    try {
                        DirectoryInfo dir = new DirectoryInfo(currentFolder);
                        if (dir.Exists) {
                            return dir.FullName;
                        }
                    }
                    catch (ArgumentException) { }
                    catch (NotSupportedException) { }
                    catch (System.Security.SecurityException) { }
                    catch (PathTooLongException) { }
                    currentFolder = Path.GetDirectoryName(currentFolder);
                }
            }
            catch (ArgumentException) { }
            catch (PathTooLongException) { }
            return string.Empty;
        }
        
        /// <summary>
        /// Selects only the first item whose name matches case-insensitively and leaves other
        /// selected items as they are.
        /// </summary>
        private void Select(DirectoryInfo folder) {
            foreach (ListViewItem item in listViewFolders.Items) {
                FileSystemInfo info = (FileSystemInfo)item.Tag;
                if (string.Compare(info.Name, folder.Name, StringComparison.OrdinalIgnoreCase) == 0) {
                    item.Selected = true;
                    break;
                }
            }
        }

        private void buttonBrowse_Click(object sender, EventArgs e) {
            try {
                var dialog = new FolderBrowserDialog {
                    Description = "Select the folder inside which your samples are located",
                    SelectedPath = FindValidFolder(textBoxParentFolder.Text)
                };
                if (dialog.ShowDialog(this) == DialogResult.OK) {
                    DirectoryInfo folder = new DirectoryInfo(dialog.SelectedPath);

                    // If the user selected a sample, go back up one.
                    if (folder.GetDirectories(watcher.Filter, SearchOption.TopDirectoryOnly).Length == 0 && 
                        HasSamepleExtension(folder) &&
                        folder.Parent != null) {

                        textBoxParentFolder.Text = folder.Parent.FullName;
                        // Setting Text above rebuilt the list synchronously, so the item can be
                        // found here.
                        Select(folder);
                    }
                    else {
                        textBoxParentFolder.Text = folder.FullName;
                    }
                }
            }
            catch (ArgumentException) { }
            catch (NotSupportedException) { }
            catch (System.Security.SecurityException) { }
            catch (PathTooLongException) { }
        }

        void watcher_Renamed(object sender, RenamedEventArgs e) {
            InvokeRefreshSampleList();
        }

        void watcher_Changed(object sender, FileSystemEventArgs e) {
            InvokeRefreshSampleList();
        }

        private void InvokeRefreshSampleList() {
            // This might be called from the background thread, so we
            // need to sync back to the UI thread before refreshing the sample list.
            if (this.InvokeRequired) {
                // Invoke blocks until the UI thread has rebuilt the list.
                this.Invoke(new MethodInvoker(RefreshSampleList));
            }
            else {
                RefreshSampleList();
            }
        }

        private void FindRawFolders(DirectoryInfo parentFolder) {
            listViewFolders.Enabled = true;

            // Reloads only when the folder differs from the current one, ignoring case, so
            // retyping the same path keeps the selection.
            if (!IsCurrentFolder(parentFolder)) {
                ShowSampleList(parentFolder);
            }

            currentFolder = parentFolder;
        }

        void textBoxParentFolder_TextChanged(object sender, EventArgs e) {
            try {
                DirectoryInfo parentFolder = new DirectoryInfo(textBoxParentFolder.Text);

                if (parentFolder.Exists) {
                    FindRawFolders(parentFolder);
                    // The watcher moves to the new folder only after the list has been built for
                    // it.
                    watcher.Path = parentFolder.FullName;
                    RaiseFolderSelectionChanged();
                    return;
                }
            }
            catch (ArgumentException) { }
            catch (NotSupportedException) { }
            catch (System.Security.SecurityException) { }
            catch (PathTooLongException) { }

            // Reached for a missing or malformed path: the list is disabled and currentFolder is
            // cleared, so a later valid path reloads.
            listViewFolders.Enabled = false;
            currentFolder = null;
            errorProvider.SetError(textBoxParentFolder, Properties.Resources.FolderDoesNotExist);
            RaiseFolderSelectionChanged();
        }

        private void ShowSampleList(DirectoryInfo parentFolder) {
            // Refresh drops the cached state, so Exists reflects the disk now; this matters when
            // the call comes from a watcher event.
            parentFolder.Refresh();

            bool exists = parentFolder.Exists;
            listViewFolders.Enabled = exists;
            // Clearing the items also drops any selection.
            listViewFolders.Items.Clear();

            if (exists) {
                errorProvider.SetError(textBoxParentFolder, string.Empty);
                // Only direct children matching the filter are listed, then filtered by
                // CheckIsASampleFolder; image index 0 is the folder icon.
                foreach (DirectoryInfo folder in parentFolder.GetDirectories(watcher.Filter, SearchOption.TopDirectoryOnly).
                    Where(CheckIsASampleFolder)) {
                    ListViewItem listViewItem = new ListViewItem(folder.Name, 0) { Tag = folder };
                    listViewFolders.Items.Add(listViewItem);
                }
            }
            // Raised whether or not the folder still exists, because the items have changed.
            RaiseFolderSelectionChanged();
        }

        void listViewFolders_KeyUp(object sender, KeyEventArgs e) {
            if (e.Control && e.KeyCode == Keys.A) {
                foreach (ListViewItem item in listViewFolders.Items) {
                    item.Selected = true;
                }
            }
        }

        bool HasSamepleExtension(DirectoryInfo folder) {
            // Extension includes the leading dot and is upper-cased here, so a folder named A1.x
            // matches only when folderExtension is ".X".
            return folder.Extension.ToUpperInvariant() == folderExtension;
        }

        /// <summary>
        /// Raises the <see cref="IsASampleFolder"/> event to determine if the folder is a valid data folder.
        /// Usually, this is just a matter of checking for the file extension on the folder. 
        /// </summary>
        /// <param name="folder"></param>
        /// <returns></returns>
        protected virtual bool CheckIsASampleFolder(DirectoryInfo folder) {
            IsASampleFolderArgs args = new IsASampleFolderArgs(folder);
            try {
                if (IsASampleFolder != null) {
                    IsASampleFolder(this, args);
                }
            }
            catch (IOException) {
                // Folder doesn't exist
            }
            // With no subscriber, or when the handler throws IOException, the result is whatever
            // args held before the handler ran.
            return args.IsASampleFolder;
        }

        bool IsCurrentFolder(DirectoryInfo parentFolder) {
            // Returns false while no folder is current.
            return currentFolder != null ? StringComparer.OrdinalIgnoreCase.Compare(parentFolder.FullName, currentFolder.FullName) == 0 : false;
        }

        void listViewFolders_SelectedIndexChanged(object sender, EventArgs e) {
            RaiseFolderSelectionChanged();
        }

        void listViewFolders_VisibleChanged(object sender, EventArgs e) {
            if (!DesignerMode.IsActive) {
                // The watcher raises events only while the list is visible.
                watcher.EnableRaisingEvents = Visible;

                if (Visible) {
                    // Save current selection

                    List<DirectoryInfo> selectedSamples = SelectedSamples.Cast<DirectoryInfo>().ToList();

                    InvokeRefreshSampleList();
                    
                    // Select saved selection

                    selectedSamples.ForEach(Select);
                }
            }
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView listViewFolders;
        private System.Windows.Forms.Panel folderPathPanel;
        private System.Windows.Forms.TextBox textBoxParentFolder;
        private System.Windows.Forms.Button buttonBrowse;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            // The watcher is not in components, so it is disposed here; it is null in designer
            // mode.
            if (disposing && watcher != null) {
                watcher.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.folderPathPanel = new System.Windows.Forms.Panel();
            this.textBoxParentFolder = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.listViewFolders = new System.Windows.Forms.ListView();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.folderPathPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(819, 16);
            this.label1.TabIndex = 4;
            this.label1.Text = "Find samples in folder:";
            // 
            // folderPathPanel
            // 
            this.folderPathPanel.Controls.Add(this.textBoxParentFolder);
            this.folderPathPanel.Controls.Add(this.buttonBrowse);
            this.folderPathPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.folderPathPanel.Location = new System.Drawing.Point(0, 16);
            this.folderPathPanel.Name = "folderPathPanel";
            this.folderPathPanel.Size = new System.Drawing.Size(819, 27);
            this.folderPathPanel.TabIndex = 5;
            // 
            // textBoxParentFolder
            // 
            this.textBoxParentFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxParentFolder.Location = new System.Drawing.Point(0, 2);
            this.textBoxParentFolder.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.textBoxParentFolder.Name = "textBoxParentFolder";
            this.textBoxParentFolder.Size = new System.Drawing.Size(738, 20);
            this.textBoxParentFolder.TabIndex = 2;
            this.textBoxParentFolder.TextChanged += new System.EventHandler(this.textBoxParentFolder_TextChanged);
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowse.Location = new System.Drawing.Point(744, 0);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowse.TabIndex = 1;
            this.buttonBrowse.Text = "Browse...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // listViewFolders
            // 
            this.listViewFolders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewFolders.FullRowSelect = true;
            this.listViewFolders.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewFolders.HideSelection = false;
            this.listViewFolders.Location = new System.Drawing.Point(0, 43);
            this.listViewFolders.Name = "listViewFolders";
            this.listViewFolders.ShowGroups = false;
            this.listViewFolders.Size = new System.Drawing.Size(819, 330);
            this.listViewFolders.TabIndex = 6;
            this.listViewFolders.UseCompatibleStateImageBehavior = false;
            this.listViewFolders.View = System.Windows.Forms.View.List;
            this.listViewFolders.VisibleChanged += new System.EventHandler(this.listViewFolders_VisibleChanged);
            this.listViewFolders.SelectedIndexChanged += new System.EventHandler(this.listViewFolders_SelectedIndexChanged);
            this.listViewFolders.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listViewFolders_KeyUp);
            // 
            // DataFolderSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listViewFolders);
            this.Controls.Add(this.folderPathPanel);
            this.Controls.Add(this.label1);
            this.Name = "DataFolderSelector";
            this.Size = new System.Drawing.Size(819, 373);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.folderPathPanel.ResumeLayout(false);
            this.folderPathPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        #region Folder Name Comparer

        /// <summary>
        /// Sorts list items by comparing their ToString() text; nulls go through Comparer.Default,
        /// which orders null before any value.
        /// </summary>
        class FolderNameLogicalComparer : IComparer {
            readonly StringLogicalComparer stringComparer = new StringLogicalComparer();

            public int Compare(object x, object y) {
                if (x == null || y == null) {
                    return Comparer.Default.Compare(x, y);
                }
                return stringComparer.Compare(x.ToString(), y.ToString());
            }
        }

        class StringLogicalComparer : IComparer<string> {
            static class NativeMethods {
                [DllImport("shlwapi.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
                public static extern int StrCmpLogicalW(string strA, string strB);
            }

            public int Compare(string x, string y) {
                // StrCmpLogicalW compares runs of digits as numbers and ignores case, so S2 sorts
                // before S10.
                return NativeMethods.StrCmpLogicalW(x, y);
            }
        }

        #endregion
    }
}
