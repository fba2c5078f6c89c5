/*
 * Drives MainWindow through its folder tree, list, detail button and ComponentCommands and checks
 * the results on the window's named parts. Each test makes a folder with Folders.Make, then runs
 * on the shared STA thread through Wpf.Run, and Open selects that folder through
 * folderTree.Traverse before the test starts asserting. The detail tests find the photo on display
 * as the Content of whichever of screen1 and screen2 is visible.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Xunit;

namespace ImageViewer.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void StartSelectsPicturesAndListsItsImages()
        {
            string pictures = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            if (!Directory.Exists(pictures))
            {
                // A machine without a Pictures folder gives nothing to check, so the test returns
                // and counts as passed.
                return;
            }

            Wpf.Run(() =>
            {
                MainWindow window = new MainWindow();

                Assert.Equal(pictures, window.folderTree.SelectedPath, ignoreCase: true);
                Assert.Equal(pictures, window.Photos.Path);
                Assert.All(window.Photos, photo => Assert.Equal(pictures, Path.GetDirectoryName(photo.Source.LocalPath), ignoreCase: true));
                // An empty folder is expected to leave no selection (-1); otherwise the first
                // photo is selected.
                Assert.Equal(window.Photos.Count == 0 ? -1 : 0, window.imageList.SelectedIndex);
                Assert.Equal(window.Photos.Count, window.imageList.Items.Count);
            });
        }

        [Fact]
        public void ChoosingAFolderListsItsImagesAndSelectsTheFirst()
        {
            // "b.JPG" checks that the extension match ignores case, and "c.txt" checks that
            // non-image files are left out.
            string folder = Folders.Make("a.png", "b.JPG", "c.txt");

            Wpf.Run(() =>
            {
                MainWindow window = Open(folder);

                // Names are sorted before the comparison because GetFiles does not promise any
                // order.
                Assert.Equal(new[] { "a.png", "b.JPG" }, window.Photos.Select(photo => Path.GetFileName(photo.Source.LocalPath)).OrderBy(name => name));
                Assert.Equal(2, window.imageList.Items.Count);
                Assert.Same(window.Photos[0], window.imageList.SelectedItem);
            });
        }

        [Fact]
        public void FolderWithoutImagesLeavesListEmptyAndMovesOff()
        {
            string folder = Folders.Make("c.txt");

            Wpf.Run(() =>
            {
                MainWindow window = Open(folder);

                Assert.Empty(window.imageList.Items);
                // With no photos, every move command is expected to be disabled.
                Assert.False(ComponentCommands.MoveToHome.CanExecute(null, window));
                Assert.False(ComponentCommands.MoveLeft.CanExecute(null, window));
                Assert.False(ComponentCommands.MoveRight.CanExecute(null, window));
                Assert.False(ComponentCommands.MoveToEnd.CanExecute(null, window));
            });
        }

        [Fact]
        public void MovesGoToFirstPreviousNextAndLastAndAreOffAtTheEnds()
        {
            string folder = Folders.Make("a.png", "b.png", "c.png");

            Wpf.Run(() =>
            {
                MainWindow window = Open(folder);

                // Opening selects index 0, so moving to the start or to the left must already be
                // disabled.
                Assert.False(ComponentCommands.MoveToHome.CanExecute(null, window));
                Assert.False(ComponentCommands.MoveLeft.CanExecute(null, window));

                ComponentCommands.MoveToEnd.Execute(null, window);
                Assert.Equal(2, window.imageList.SelectedIndex);
                // At the last index, moving to the end or to the right is expected to be disabled.
                Assert.False(ComponentCommands.MoveToEnd.CanExecute(null, window));
                Assert.False(ComponentCommands.MoveRight.CanExecute(null, window));

                ComponentCommands.MoveLeft.Execute(null, window);
                Assert.Equal(1, window.imageList.SelectedIndex);
                ComponentCommands.MoveToHome.Execute(null, window);
                Assert.Equal(0, window.imageList.SelectedIndex);
                ComponentCommands.MoveRight.Execute(null, window);
                Assert.Equal(1, window.imageList.SelectedIndex);
            });
        }

        [Fact]
        public void DetailShowsTheSelectedPhotoAgainAfterMoves()
        {
            string folder = Folders.Make("a.png", "b.png");

            Wpf.Run(() =>
            {
                MainWindow window = Open(folder);

                Click(window.detail);
                Assert.Same(window.Photos[0], Shown(window));

                // ディゾルブ2はスクリーンをすぐに切り替える
                window.trans.SelectedIndex = 5;
                ComponentCommands.MoveRight.Execute(null, window);
                Assert.Same(window.Photos[1], Shown(window));

                Click(window.list);
                // Changing the selection while the list is shown, and then opening the detail
                // again, must show the newly selected photo.
                window.imageList.SelectedIndex = 0;
                Click(window.detail);
                Assert.Same(window.Photos[0], Shown(window));
            });
        }

        [Fact]
        public void EachTransitionPlaysUnderTheHideScreen()
        {
            string folder = Folders.Make("a.png", "b.png");

            Wpf.Run(() =>
            {
                MainWindow window = Open(folder);
                Click(window.detail);

                for (int transition = 0; transition < window.trans.Items.Count; transition++)
                {
                    window.trans.SelectedIndex = transition;
                    // With two photos the selection alternates between 0 and 1, so each transition
                    // is run by a real move in one direction or the other.
                    int next = 1 - window.imageList.SelectedIndex;
                    (next == 1 ? ComponentCommands.MoveRight : ComponentCommands.MoveLeft).Execute(null, window);

                    Assert.Equal(next, window.imageList.SelectedIndex);
                    // 描画順はZIndex、同じなら子の順
                    Assert.Same(window.hideScreen, window.stage.Children.Cast<UIElement>().OrderBy(Panel.GetZIndex).Last());
                }

                // アニメーションはまだ終わらないので、ディゾルブ2のグリッドが残っている
                Assert.Single(window.hideScreen.Children.OfType<DisolveGrid>());
            });
        }

        /// <summary>
        /// ウィンドウを作り、フォルダを選択する
        /// </summary>
        private static MainWindow Open(string folder)
        {
            MainWindow window = new MainWindow();
            window.folderTree.Traverse(folder);
            Assert.Equal(folder, window.Photos.Path, ignoreCase: true);
            return window;
        }

        private static void Click(Button button)
        {
            // Raising ClickEvent on the button runs its handlers without needing the window to be
            // shown.
            button.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
        }

        /// <summary>
        /// 表示中のスクリーンの画像
        /// </summary>
        private static object Shown(MainWindow window)
        {
            // Exactly one of the two screens must be visible; Assert.Single fails if none or both
            // are.
            Border shown = Assert.Single(new[] { window.screen1, window.screen2 }, screen => screen.Visibility == Visibility.Visible);
            return ((ContentControl)shown.Child).Content;
        }
    }
}
