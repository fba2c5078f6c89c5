using System.IO;
using System.Linq;
using System.Windows.Controls;
using Xunit;

namespace ImageViewer.Tests
{
    /// <summary>
    /// Exercises FolderTree.Traverse on folders created on disk: an existing path ends up selected
    /// with its parent expanded, and a missing path leaves SelectedPath null.
    /// </summary>
    public class FolderTreeTests
    {
        [Fact]
        public void TraverseSelectsFolderAndItsParentListsOnlyPlainSubfolders()
        {
            string parent = Folders.Make();
            string plain = Directory.CreateDirectory(Path.Combine(parent, "plain")).FullName;
            DirectoryInfo hidden = Directory.CreateDirectory(Path.Combine(parent, "hidden"));
            // Marking this sibling hidden makes the later item check show that hidden folders are
            // left out of the parent's list.
            hidden.Attributes |= FileAttributes.Hidden;

            Wpf.Run(() =>
            {
                FolderTree tree = new FolderTree();
                tree.Traverse(plain);

                // Paths are compared without regard to case because Windows paths are
                // case-insensitive.
                Assert.Equal(plain, tree.SelectedPath, ignoreCase: true);
                TreeViewItem parentItem = (TreeViewItem)((TreeViewItem)tree.SelectedItem).Parent;
                Assert.True(parentItem.IsExpanded);
                Assert.Equal(new[] { "plain" }, parentItem.Items.Cast<TreeViewItem>().Select(item => ((DirectoryInfo)item.Tag).Name));
            });
        }

        [Fact]
        public void TraverseOfMissingPathSelectsNothing()
        {
            string missing = Path.Combine(Folders.Make(), "missing");

            Wpf.Run(() =>
            {
                FolderTree tree = new FolderTree();
                tree.Traverse(missing);

                Assert.Null(tree.SelectedPath);
            });
        }
    }
}
