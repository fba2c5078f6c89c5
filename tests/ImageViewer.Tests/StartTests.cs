using System;
using System.IO;
using Xunit;

namespace ImageViewer.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartSelectsPicturesAndListsItsImages()
        {
            string pictures = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            if (!Directory.Exists(pictures))
            {
                return;
            }

            Wpf.Run(() =>
            {
                MainWindow window = new MainWindow();

                Assert.Equal(pictures, window.folderTree.SelectedPath, ignoreCase: true);
                Assert.Equal(pictures, window.Photos.Path);
                Assert.All(window.Photos, photo => Assert.Equal(pictures, Path.GetDirectoryName(photo.Source.LocalPath), ignoreCase: true));
                Assert.Equal(window.Photos.Count == 0 ? -1 : 0, window.imageList.SelectedIndex);
                Assert.Equal(window.Photos.Count, window.imageList.Items.Count);
            });
        }
    }
}
