/*
 * Shows the machine's drives and folders as a lazily loaded WPF tree. The constructor adds one
 * root item per drive, tagged with its root DirectoryInfo and holding a placeholder string so it
 * can be expanded before its folder is read. When an item expands, ItemExpand replaces its
 * children with real folder items, skipping system and hidden folders according to the two flags.
 * It gives a child a placeholder only if that child has subfolders. The selection properties read
 * the DirectoryInfo back from the selected item's Tag, and Traverse walks a path level by level,
 * expanding each match so its children exist before the next level is searched.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace ImageViewer
{
    /// <summary>
    /// FolderTree.xaml の相互作用ロジック
    /// </summary>
    public partial class FolderTree : TreeView
    {
        /// <summary>
        /// システム設定付きのフォルダを表示するか
        /// </summary>
        public bool IsShowSystem { get; set; }

        /// <summary>
        /// 隠し属性付きのフォルダを表示するか
        /// </summary>
        public bool IsShowHidden { get; set; }

        /// <summary>
        /// 選択スロットのDirectoryInfoオブジェクト
        /// </summary>
        public DirectoryInfo SelectedInfo
        {
            get
            {
                if (SelectedItem == null)
                {
                    return null;
                }
                // The cast relies on every item's Tag being a DirectoryInfo, as BuildTree and
                // ItemExpand set it.
                return (DirectoryInfo)((TreeViewItem)SelectedItem).Tag;
            }
        }

        /// <summary>
        /// 選択スロットのフルパス
        /// </summary>
        public string SelectedPath
        {
            get
            {
                if (SelectedInfo == null)
                {
                    return null;
                }
                return SelectedInfo.FullName;
            }
        }

        /// <summary>
        /// 選択スロットのディレクトリにあるファイル情報配列
        /// </summary>
        public FileSystemInfo[] SelectedFiles
        {
            get
            {
                if (SelectedInfo == null)
                {
                    return null;
                }
                // Returns files and subfolders together, read from disk on every access with no
                // caching.
                return SelectedInfo.GetFileSystemInfos();
            }
        }

        /// <summary>
        /// プレースホルダ
        /// </summary>
        private readonly string PlaceHolder = "*";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FolderTree()
        {
            // Both flags are read at each expansion, so a change affects only items expanded
            // afterwards.
            IsShowSystem = false;
            IsShowHidden = false;

            InitializeComponent();
            BuildTree();
        }

        /// <summary>
        /// リソースからイメージを取得する
        /// </summary>
        /// <param name="filename">フォルダ名</param>
        /// <returns>画像オブジェクト</returns>
        private BitmapImage GetImage(string filename)
        {
            // Builds a component resource path, for example "harddisk" becomes "/<assembly
            // name>;component/Icons/harddisk.ico".
            string iconFolder = string.Format("/{0};component/Icons/", typeof(FolderTree).Assembly.GetName().Name);
            Uri uri = new Uri(iconFolder + filename + ".ico", UriKind.RelativeOrAbsolute);
            return new BitmapImage(uri);
        }

        /// <summary>
        /// ツリー構築
        /// </summary>
        private void BuildTree()
        {
            // Clearing first means that running BuildTree again does not add the drive roots
            // twice.
            Items.Clear();

            // ドライブを列挙する
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                // A drive type missing from the switch keeps the empty name, so its icon path ends
                // in "Icons/.ico".
                string iconName = string.Empty;

                // 表示に使用するアイコンのファイル名を取得する
                switch (drive.DriveType)
                {
                    case DriveType.Removable:
                        iconName = "floppy";
                        break;
                    case DriveType.CDRom:
                        iconName = "cd";
                        break;
                    case DriveType.Fixed:
                        iconName = "harddisk";
                        break;
                    case DriveType.Network:
                        iconName = "network";
                        break;
                    case DriveType.Ram:
                        iconName = "ramdisk";
                        break;
                    case DriveType.Unknown:
                        iconName = "unknown";
                        break;
                }

                // ルート要素の作成
                StackPanel stackPanelRoot = new StackPanel() { Orientation = Orientation.Horizontal };
                stackPanelRoot.Children.Add(new Image() { Source = GetImage(iconName) });
                stackPanelRoot.Children.Add(new TextBlock() { Text = drive.ToString(), Margin = new Thickness(5, 0, 0, 0) });
                TreeViewItem treeItemRoot = new TreeViewItem() { Margin = new Thickness(0, 2, 0, 2) };
                treeItemRoot.Tag = drive.RootDirectory;
                treeItemRoot.Header = stackPanelRoot;
                // The placeholder child makes the item show an expander before its folder is read,
                // and ItemExpand removes it on expansion.
                treeItemRoot.Items.Add(PlaceHolder);
                Items.Add(treeItemRoot);
            }
        }

        /// <summary>
        /// 展開イベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void ItemExpanded(object sender, RoutedEventArgs e)
        {
            ItemExpand((TreeViewItem)e.OriginalSource);
        }

        /// <summary>
        /// その階層のアイテム展開
        /// </summary>
        /// <param name="item">TreeViewItem</param>
        private void ItemExpand(TreeViewItem item)
        {
            // Clearing removes the placeholder and any earlier children, so each expansion reads
            // the folder from disk again.
            item.Items.Clear();
            DirectoryInfo node = (DirectoryInfo)item.Tag;

            try
            {
                DirectoryInfo[] di = null;
                try
                {
                    di = node.GetDirectories();
                }
                catch (UnauthorizedAccessException)
                {
                    // An unreadable folder is left with no children and no message is shown.
                    return;
                }

                foreach (DirectoryInfo dir in di)
                {
                    // 隠し属性、システム属性のフォルダの表示設定
                    if (!IsShowSystem && ((dir.Attributes & FileAttributes.System) == FileAttributes.System))
                    {
                        continue;
                    }
                    else if (!IsShowHidden && ((dir.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden))
                    {
                        continue;
                    }

                    StackPanel stackPanelChild = new StackPanel() { Orientation = Orientation.Horizontal };
                    stackPanelChild.Children.Add(new Image() { Source = GetImage("folder") });
                    stackPanelChild.Children.Add(new TextBlock() { Text = dir.ToString(), Margin = new Thickness(5, 0, 0, 0) });

                    var treeItemChild = new TreeViewItem() { Margin = new Thickness(0, 2, 0, 2) };
                    treeItemChild.Tag = dir;
                    treeItemChild.Header = stackPanelChild;

                    try
                    {
                        // 子フォルダ追加
                        if (dir.GetDirectories().Length != 0)
                        {
                            treeItemChild.Items.Add(PlaceHolder);
                        }

                        item.Items.Add(treeItemChild);
                    }
                    catch (UnauthorizedAccessException)
                    {
                        // システムフォルダなどは無視する
                        continue;
                    }
                }
            }
            catch (IOException ioe)
            {
                // An IOException from reading the expanded folder, such as a drive that is not
                // ready, is shown to the user, and the item keeps whatever children were already
                // added.
                MessageBox.Show(ioe.Message, "エラー", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// パスをトラバースして、ツリーの同一パスことごとく選択する
        /// </summary>
        /// <param name="path">トラバース先フルパス</param>
        public void Traverse(string path)
        {
            // 不正なパスなら
            if (!Directory.Exists(path))
            {
                // A path that does not exist does nothing and shows no message.
                return;
            }

            // パスを細分化
            string[] segments = path.Split(new char[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
            if (segments.Length == 0)
            {
                // A path made only of separators yields no segments.
                return;
            }
            segments[0] += Path.DirectorySeparatorChar;
            Traverse(this.Items, segments, 0);
        }

        /// <summary>
        /// Traverseの本体
        /// </summary>
        /// <param name="items">トラバース対象のItems</param>
        /// <param name="segments">パスの細分化された配列</param>
        /// <param name="depth">現在の階層</param>
        /// <returns>成功(見つかったなど)か</returns>
        private bool Traverse(ItemCollection items, string[] segments, int depth)
        {
            // Each segment is compared with info.ToString(), the same text used for the item's
            // label.
            foreach (TreeViewItem item in items)
            {
                DirectoryInfo info = item.Tag as DirectoryInfo;
                // The comparison ignores case.
                if (info != null && String.Compare(segments[depth], info.ToString(), true) == 0)
                {
                    if (segments.Length == depth + 1)
                    {
                        item.IsSelected = true;
                        item.BringIntoView();
                        return true;
                    }
                    // Expanding the match first lets the expansion handling replace the
                    // placeholder with real folder items before the next segment is searched.
                    item.IsExpanded = true;
                    // Only the first matching item is followed, so a miss further down returns
                    // false without trying its siblings.
                    return Traverse(item.Items, segments, depth + 1);
                }
            }
            // When nothing matches at this level, the levels above stay expanded but nothing new
            // is selected.
            return false;
        }
    }
}
