/*
 * Code-behind for an image browser window with two views, a thumbnail list and a full-size
 * "detail" stage. Choosing a folder in the tree reloads the photo collection and selects its first
 * image. First/previous/next/last navigation can come from routed commands or from taskbar
 * thumbnail buttons; both funnel into ShowImage. In list mode ShowImage only moves the selection,
 * while in detail mode it runs the transition picked in the trans selector between two alternating
 * Border screens. Which screen holds the current image is tracked by firstImage, and list
 * selection stays the single source of the current index.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.WindowsAPICodePack.Taskbar;
using System.Windows.Interop;

namespace ImageViewer
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Length of every slideshow transition in ShowImage; switching between list and detail
        /// views uses its own fixed one-second fades instead.
        /// </summary>
        private const int AnimationMS = 500;    // アニメーション時間(ms)
        /// <summary>
        /// Passed to DisolveGrid, and its square is the end value of the dissolve animation: 25
        /// gives 625.
        /// </summary>
        private const int DisolveNum = 25;      // ディゾルブの分割数
        /// <summary>
        /// Number of grid columns, each holding one black bar, in the blind-wipe transition.
        /// </summary>
        private const int BlindeNum = 5;        // ブラインドの分割数

        /// <summary>
        /// Built in the constructor before InitializeComponent so bindings made while the XAML
        /// loads already find a collection; exposed through Photos because DataContext is the
        /// window itself.
        /// </summary>
        public readonly PhotoCollection _photos;
        public PhotoCollection Photos
        {
            get
            {
                return _photos;
            }
        }

        /// <summary>
        /// Set by OnDetail, cleared by OnList; ShowImage and the folder handler check it to choose
        /// between plain selection and an animated transition.
        /// </summary>
        private bool detailMode;    // 詳細モードならtrue
        /// <summary>
        /// True when screen1 shows the current image, so screen2 is the next transition target;
        /// ShowImage flips it each call made in detail mode.
        /// </summary>
        private bool firstImage;    // スクリーン1の方が最初ならtrue
        /// <summary>
        /// Stays null when the taskbar API is unsupported, which SetThumbButtonState checks before
        /// touching it.
        /// </summary>
        private ThumbnailToolbarButton[] thumbButton;

        /// <summary>
        /// Builds the collection, loads the user's Pictures folder, then wires tree, buttons and
        /// commands; taskbar buttons wait for Loaded.
        /// </summary>
        public MainWindow()
        {
            _photos = new PhotoCollection();
            firstImage = true;

            // Named elements such as folderTree and imageList exist only after this call, so
            // everything below depends on it.
            InitializeComponent();
            DataContext = this;

            // Runs after the window has a native handle, which WindowInteropHelper needs; in the
            // constructor that handle would not exist yet.
            Loaded += (s0, e0) =>
            {
                // タスクバーボタンの登録
                if (TaskbarManager.IsPlatformSupported)
                {
                    // Order matters: SetThumbButtonState enables indexes 0 to 3 as first,
                    // previous, next and last.
                    thumbButton = new ThumbnailToolbarButton[4];
                    thumbButton[0] = new ThumbnailToolbarButton(ImageViewer.Properties.Resources.first, "先頭");
                    thumbButton[0].Click += (s, e) => OnFirst();
                    thumbButton[1] = new ThumbnailToolbarButton(ImageViewer.Properties.Resources.previous, "前");
                    thumbButton[1].Click += (s, e) => OnPrevious();
                    thumbButton[2] = new ThumbnailToolbarButton(ImageViewer.Properties.Resources.next, "後");
                    thumbButton[2].Click += (s, e) => OnNext();
                    thumbButton[3] = new ThumbnailToolbarButton(ImageViewer.Properties.Resources.last, "末尾");
                    thumbButton[3].Click += (s, e) => OnLast();

                    // Every thumbnail button is added at once for this window's handle.
                    TaskbarManager.Instance.ThumbnailToolbars.AddButtons(new WindowInteropHelper(this).Handle, thumbButton);

                    // Sets the initial enabled state; later changes come from the imageList
                    // SelectionChanged hook.
                    SetThumbButtonState();
                }
            };

            // 初期状態はピクチャフォルダを表示、フォルダ内の最初の画像を表示
            string path = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            // Fills the tree from the Pictures folder path before the photo collection is pointed
            // at the same folder.
            folderTree.Traverse(path);
            Photos.Path = path;
            // An empty folder leaves nothing selected.
            if (Photos.Count != 0)
            {
                imageList.SelectedIndex = 0;
            }

            // Hooked after the initial folder is loaded.
            folderTree.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(OnFolderTreeSelectedItemChanged);
            detail.Click += new RoutedEventHandler(OnDetail);
            list.Click += new RoutedEventHandler(OnList);
            // Selection is the current position, so every change re-evaluates which taskbar
            // buttons are enabled.
            imageList.SelectionChanged += (s, e) => SetThumbButtonState();

            // Each command pairs an executor with a CanExecute check, both delegating to the
            // parameterless methods below.
            CommandBindings.Add(new CommandBinding(ComponentCommands.MoveToHome, OnFirst, OnCanFirst));
            CommandBindings.Add(new CommandBinding(ComponentCommands.MoveLeft, OnPrevious, OnCanPrevious));
            CommandBindings.Add(new CommandBinding(ComponentCommands.MoveRight, OnNext, OnCanNext));
            CommandBindings.Add(new CommandBinding(ComponentCommands.MoveToEnd, OnLast, OnCanLast));
        }

        // フォルダツリーの選択項目変更
        private void OnFolderTreeSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // An empty path keeps the previous folder loaded, but the code below still resets to
            // its first image.
            string path = folderTree.SelectedPath;
            if (!String.IsNullOrEmpty(path))
            {
                Photos.Path = path;
            }

            if (Photos.Count != 0)
            {
                // Resets to the first image on every folder change, whichever image was selected
                // before.
                imageList.SelectedIndex = 0;
                
                if (!detailMode)
                {
                    // In list mode the selection is enough; the list is scrolled so the first item
                    // is visible.
                    imageList.ScrollIntoView(imageList.SelectedItem);
                }
                else
                {
                    // In detail mode the first image is placed on screen1 directly, with no
                    // transition.
                    screen1.Visibility = Visibility.Visible;
                    screen2.Visibility = Visibility.Hidden;
                    ((ContentControl)screen1.Child).Content = Photos[0];
                    // screen1 now holds the current image, so the next ShowImage targets screen2.
                    firstImage = true;
                }
            }
            else
            {
                ((ContentControl)screen1.Child).Content = null;
                ((ContentControl)screen2.Child).Content = null;
            }
        }

        // 詳細ボタンクリック
        private void OnDetail(object sender, RoutedEventArgs ea)
        {
            // スクリーン1に画像をセット
            screen1.Visibility = Visibility.Visible;
            // Resets the stage so screen1 holds the selected item and screen2 is the next
            // transition target.
            screen2.Visibility = Visibility.Hidden;
            ((ContentControl)screen1.Child).Content = imageList.SelectedItem;
            firstImage = true;

            // Set before the fade so navigation during it already runs transitions.
            detailMode = true;

            // 詳細表示の準備
            detailView.Opacity = 0;
            // Starts fully transparent but visible so the fade-in below shows it.
            detailView.Visibility = Visibility.Visible;

            // 詳細表示アニメ
            DoubleAnimation d = new DoubleAnimation(1, new Duration(TimeSpan.FromSeconds(1)));
            Storyboard.SetTarget(d, detailView);
            Storyboard.SetTargetProperty(d, new PropertyPath(Grid.OpacityProperty));

            DoubleAnimation l = new DoubleAnimation(0, new Duration(TimeSpan.FromSeconds(1)));
            Storyboard.SetTarget(l, listView);
            Storyboard.SetTargetProperty(l, new PropertyPath(Grid.OpacityProperty));

            Storyboard s = new Storyboard();
            s.Children.Add(d);
            s.Children.Add(l);
            // The list is hidden only when the fade ends; until then both views are visible.
            s.Completed += (s2, e2) =>
            {
                // リスト非表示にする
                listView.Visibility = Visibility.Hidden;

                // 不透明度を元に戻す
                listView.BeginAnimation(Grid.OpacityProperty, null);
                // Removing the animation lets the local value apply again; without it the held end
                // value of 0 would keep the list invisible next time it is shown.
                listView.Opacity = 1;
                detailView.BeginAnimation(Grid.OpacityProperty, null);
                detailView.Opacity = 1;
            };

            // Nothing waits for completion, so OnDetail returns while the fade is still running.
            s.Begin();
        }

        // リストボタンクリック
        private void OnList(object sender, RoutedEventArgs ea)
        {
            // 選択項目をリストに表示
            imageList.ScrollIntoView(imageList.SelectedItem);

            // Cleared before the fade, so navigation during it only moves the selection.
            detailMode = false;

            // リスト表示の準備
            listView.Opacity = 0;
            // Mirror of OnDetail with the two views swapped.
            listView.Visibility = Visibility.Visible;

            // リスト表示アニメ
            DoubleAnimation d = new DoubleAnimation(1, new Duration(TimeSpan.FromSeconds(1)));
            Storyboard.SetTarget(d, listView);
            Storyboard.SetTargetProperty(d, new PropertyPath(Grid.OpacityProperty));

            DoubleAnimation l = new DoubleAnimation(0, new Duration(TimeSpan.FromSeconds(1)));
            Storyboard.SetTarget(l, detailView);
            Storyboard.SetTargetProperty(l, new PropertyPath(Grid.OpacityProperty));

            // Same pairing as OnDetail: listView fades in while detailView fades out.
            Storyboard s = new Storyboard();
            s.Children.Add(d);
            s.Children.Add(l);
            // Hides the detail view only after the fade ends, then clears the held animations so
            // both views return to an opacity of 1.
            s.Completed += (s2, e2) =>
            {
                // 詳細非表示にする
                detailView.Visibility = Visibility.Hidden;

                // 不透明度を元に戻す
                detailView.BeginAnimation(Grid.OpacityProperty, null);
                detailView.Opacity = 1;
                listView.BeginAnimation(Grid.OpacityProperty, null);
                listView.Opacity = 1;
            };

            // Nothing waits here either; the method returns while the fade runs.
            s.Begin();
        }

        // 先頭

        private void OnFirst(object sender, ExecutedRoutedEventArgs e)
        {
            // Routed-command wrappers just forward to the shared logic so taskbar buttons and
            // commands behave the same.
            OnFirst();
        }

        private void OnCanFirst(object sender, CanExecuteRoutedEventArgs e)
        {
            // WPF queries this to enable or disable whatever is bound to MoveToHome.
            e.CanExecute = OnCanFirst();
        }

        // 前へ

        private void OnPrevious(object sender, ExecutedRoutedEventArgs e)
        {
            OnPrevious();
        }

        private void OnCanPrevious(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = OnCanPrevious();
        }

        // 次へ

        private void OnNext(object sender, ExecutedRoutedEventArgs e)
        {
            OnNext();
        }

        private void OnCanNext(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = OnCanNext();
        }

        // 末尾

        private void OnLast(object sender, ExecutedRoutedEventArgs e)
        {
            OnLast();
        }

        private void OnCanLast(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = OnCanLast();
        }

        // タスクバーの状態更新
        private void SetThumbButtonState()
        {
            // Null when the platform lacks taskbar support or before Loaded has run.
            if (thumbButton != null)
            {
                thumbButton[0].Enabled = OnCanFirst();
                thumbButton[1].Enabled = OnCanPrevious();
                thumbButton[2].Enabled = OnCanNext();
                thumbButton[3].Enabled = OnCanLast();
            }
        }

        private void OnFirst()
        {
            // Jumps straight to index 0; in detail mode the transition direction counts as
            // backward.
            ShowImage(0);
        }

        private bool OnCanFirst()
        {
            // Same condition as OnCanPrevious: allowed unless the collection is empty or index 0
            // is already selected.
            return (!Photos.IsEmpty && 0 != imageList.SelectedIndex);
        }

        private void OnPrevious()
        {
            // Relies on OnCanPrevious having refused at index 0.
            ShowImage(imageList.SelectedIndex - 1);
        }

        private bool OnCanPrevious()
        {
            return (!Photos.IsEmpty && 0 != imageList.SelectedIndex);
        }

        private void OnNext()
        {
            // Relies on OnCanNext having refused at the last index.
            ShowImage(imageList.SelectedIndex + 1);
        }

        private bool OnCanNext()
        {
            // With Count 10, index 9 disables next and last, and any other index enables them.
            return (!Photos.IsEmpty && Photos.Count - 1 != imageList.SelectedIndex);
        }

        private void OnLast()
        {
            // Last index is Count - 1; OnCanLast blocks this for an empty collection.
            ShowImage(Photos.Count - 1);
        }

        private bool OnCanLast()
        {
            return (!Photos.IsEmpty && Photos.Count - 1 != imageList.SelectedIndex);
        }

        // index番目の画像をスライドショー表示する
        private void ShowImage(int newIndex)
        {
            // List mode: moving the selection is the whole navigation, and the selection change
            // updates taskbar buttons.
            if (!detailMode)
            {
                imageList.SelectedIndex = newIndex;
                imageList.ScrollIntoView(imageList.SelectedItem);
                return;
            }

            // Compares against the selection before it changes at the end of this method: from 3
            // to 4 is forward, from 3 to 0 is not; this decides which side the wipes enter from.
            bool forward = (newIndex > imageList.SelectedIndex); // true:前進する

            // The screen showing the current image is the source, and the other receives the new
            // one.
            Border fromScreen = (firstImage) ? screen1 : screen2;
            Border toScreen = (firstImage) ? screen2 : screen1;

            // スクリーンに新しい画像をセット
            ((ContentControl)toScreen.Child).Content = Photos[newIndex];

            // とスクリーンを一番前面に表示
            stage.Children.Remove(toScreen);
            // Removing and re-adding puts toScreen last among stage's children, so it draws above
            // fromScreen during the transition.
            stage.Children.Add(toScreen);

            // Flipped now, before any animation finishes, so the next call targets the right
            // screen.
            firstImage = !firstImage;

            // アニメーション時間設定
            Duration duration = new Duration(TimeSpan.FromMilliseconds(AnimationMS));


            // トランジションによって処理を分岐
            switch (trans.SelectedIndex)
            {
                // Blind: two black bars close over the stage, the screens swap behind them, then
                // the bars shrink away.
                case 0:   // ブラインド
                    hideScreen.Visibility = Visibility.Visible;

                    Grid grid = new Grid();
                    grid.Background = Brushes.Transparent;
                    grid.RowDefinitions.Add(new RowDefinition());

                    Rectangle rectangle1 = new Rectangle();
                    rectangle1.Fill = Brushes.Black;
                    Grid.SetRow(rectangle1, 0);
                    grid.Children.Add(rectangle1);

                    Rectangle rectangle2 = new Rectangle();
                    rectangle2.Fill = Brushes.Black;
                    Grid.SetRow(rectangle2, 1);
                    grid.Children.Add(rectangle2);

                    hideScreen.Children.Add(grid);

                    // Forces layout so ActualHeight is measured; without it the bars would animate
                    // from 0 to 0.
                    hideScreen.UpdateLayout();
                    DoubleAnimation d1 = new DoubleAnimation(0, rectangle1.ActualHeight, duration);
                    Storyboard.SetTarget(d1, rectangle1);
                    Storyboard.SetTargetProperty(d1, new PropertyPath(Rectangle.HeightProperty));
                    // rectangle1 grows downward from the top and rectangle2 upward from the
                    // bottom.
                    rectangle1.VerticalAlignment = VerticalAlignment.Top;

                    DoubleAnimation d2 = new DoubleAnimation(0, rectangle2.ActualHeight, duration);
                    Storyboard.SetTarget(d2, rectangle2);
                    Storyboard.SetTargetProperty(d2, new PropertyPath(Rectangle.HeightProperty));
                    rectangle2.VerticalAlignment = VerticalAlignment.Bottom;

                    Storyboard s = new Storyboard();
                    s.Children.Add(d1);
                    s.Children.Add(d2);
                    // Runs once the bars fully cover the stage, so the swap of screens is hidden.
                    s.Completed += (s2, e2) =>
                    {
                        fromScreen.Visibility = Visibility.Hidden;
                        toScreen.Visibility = Visibility.Visible;

                        // 隠しスクリーン非表示
                        DoubleAnimation d = new DoubleAnimation(0, duration);
                        Storyboard.SetTarget(d, rectangle1);
                        Storyboard.SetTargetProperty(d, new PropertyPath(Rectangle.HeightProperty));

                        DoubleAnimation d3 = new DoubleAnimation(0, duration);
                        Storyboard.SetTarget(d3, rectangle2);
                        Storyboard.SetTargetProperty(d3, new PropertyPath(Rectangle.HeightProperty));

                        Storyboard s3 = new Storyboard();
                        s3.Children.Add(d);
                        s3.Children.Add(d3);
                        s3.Completed += (s4, e4) =>
                        {
                            hideScreen.Visibility = Visibility.Hidden;
                            // Removes the temporary grid so the next transition starts with an
                            // empty hideScreen.
                            hideScreen.Children.Clear();
                        };

                        s3.Begin();
                    };

                    s.Begin();
                    break;

                // Wipe: with forward true toScreen is anchored right and grows leftward over the
                // old image; going backward it grows from the left.
                case 1:   // 左ワイプ
                    toScreen.HorizontalAlignment = (forward) ? HorizontalAlignment.Right : HorizontalAlignment.Left;
                    toScreen.Visibility = Visibility.Visible;
                    // Animates from 0 to the current stage width: at 800 pixels it is 400 wide
                    // halfway through the 500 ms.
                    DoubleAnimation widthAnimation = new DoubleAnimation(0, fromScreen.ActualWidth, duration);
                    widthAnimation.Completed += (s, e) =>
                    {
                        // Removing the animation and setting Width to NaN returns toScreen to auto
                        // width stretched to the stage, so it follows later window resizes.
                        toScreen.BeginAnimation(WidthProperty, null);
                        toScreen.HorizontalAlignment = HorizontalAlignment.Stretch;
                        toScreen.Width = double.NaN;
                        fromScreen.Visibility = Visibility.Hidden;
                    };
                    toScreen.BeginAnimation(WidthProperty, widthAnimation);
                    break;

                // Center wipe: with Stretch alignment and an explicit size, WPF centers the
                // element, so toScreen grows outward from the middle in both directions.
                case 2:  // 中央ワイプ
                    toScreen.Visibility = Visibility.Visible;
                    DoubleAnimation widthAnimation2 = new DoubleAnimation(0, fromScreen.ActualWidth, duration);
                    Storyboard.SetTarget(widthAnimation2, toScreen);
                    Storyboard.SetTargetProperty(widthAnimation2, new PropertyPath(FrameworkElement.WidthProperty));
                    DoubleAnimation heightAnimation = new DoubleAnimation(0, fromScreen.ActualHeight, duration);
                    Storyboard.SetTarget(heightAnimation, toScreen);
                    Storyboard.SetTargetProperty(heightAnimation, new PropertyPath(FrameworkElement.HeightProperty));
                    Storyboard wipe = new Storyboard();
                    wipe.Children.Add(widthAnimation2);
                    wipe.Children.Add(heightAnimation);
                    wipe.Completed += (s, e) =>
                    {
                        // Clears both size animations and returns to auto size and stretch so the
                        // screen fills the stage again.
                        toScreen.BeginAnimation(WidthProperty, null);
                        toScreen.BeginAnimation(HeightProperty, null);
                        toScreen.HorizontalAlignment = HorizontalAlignment.Stretch;
                        toScreen.Width = double.NaN;
                        toScreen.VerticalAlignment = VerticalAlignment.Stretch;
                        toScreen.Height = double.NaN;
                        fromScreen.Visibility = Visibility.Hidden;
                    };
                    wipe.Begin();
                    break;

                // Push: fromScreen is anchored to one side and toScreen to the other; as one
                // widens the other narrows, so the old image appears pushed out.
                case 3:   // 追い出しワイプ
                    fromScreen.HorizontalAlignment = (forward) ? HorizontalAlignment.Right : HorizontalAlignment.Left;
                    toScreen.HorizontalAlignment = (forward) ? HorizontalAlignment.Left : HorizontalAlignment.Right;
                    toScreen.Visibility = Visibility.Visible;
                    // Both widths use the width captured here: at 800 pixels, halfway through the
                    // new screen is 400 wide and the old one 400.
                    DoubleAnimation widthAnimation1 = new DoubleAnimation(0, fromScreen.ActualWidth, duration);
                    Storyboard.SetTarget(widthAnimation1, toScreen);
                    Storyboard.SetTargetProperty(widthAnimation1, new PropertyPath(FrameworkElement.WidthProperty));
                    DoubleAnimation widthAnimation0 = new DoubleAnimation(fromScreen.ActualWidth, 0, duration);
                    Storyboard.SetTarget(widthAnimation0, fromScreen);
                    Storyboard.SetTargetProperty(widthAnimation0, new PropertyPath(FrameworkElement.WidthProperty));
                    Storyboard pushWipe = new Storyboard();
                    pushWipe.Children.Add(widthAnimation1);
                    pushWipe.Children.Add(widthAnimation0);
                    // Resets both screens to stretch with auto width; the old screen is hidden
                    // before its width animation is removed, so its snap back to full width never
                    // shows.
                    pushWipe.Completed += (s, e) =>
                    {
                        toScreen.HorizontalAlignment = HorizontalAlignment.Stretch;
                        toScreen.Width = double.NaN;
                        toScreen.BeginAnimation(WidthProperty, null);
                        fromScreen.Visibility = Visibility.Hidden;
                        fromScreen.BeginAnimation(WidthProperty, null);
                        fromScreen.HorizontalAlignment = HorizontalAlignment.Stretch;
                        fromScreen.Width = double.NaN;
                    };
                    pushWipe.Begin();
                    break;

                // Cross-fade: toScreen goes from opacity 0 to 1 while fromScreen goes from 1 to 0.
                case 4:   // ディゾルブ1
                    toScreen.Visibility = Visibility.Visible;
                    DoubleAnimation dissolve1 = new DoubleAnimation(0, 1, duration);
                    Storyboard.SetTarget(dissolve1, toScreen);
                    Storyboard.SetTargetProperty(dissolve1, new PropertyPath(UIElement.OpacityProperty));
                    DoubleAnimation dissolve2 = new DoubleAnimation(1, 0, duration);
                    Storyboard.SetTarget(dissolve2, fromScreen);
                    Storyboard.SetTargetProperty(dissolve2, new PropertyPath(UIElement.OpacityProperty));
                    Storyboard dissolve = new Storyboard();
                    dissolve.Children.Add(dissolve1);
                    dissolve.Children.Add(dissolve2);
                    dissolve.Completed += (s, e) =>
                    {
                        // Dropping the animations restores local opacity values; fromScreen is
                        // hidden at once so its restored opacity is not seen.
                        fromScreen.BeginAnimation(UIElement.OpacityProperty, null);
                        toScreen.BeginAnimation(UIElement.OpacityProperty, null);
                        fromScreen.Visibility = Visibility.Hidden;
                    };
                    dissolve.Begin();
                    break;

                case 5:   // ディゾルブ2
                    // The screens swap at once; the DisolveGrid added to hideScreen above them
                    // drives what is seen during the transition.
                    fromScreen.Visibility = Visibility.Hidden;
                    toScreen.Visibility = Visibility.Visible;
                    hideScreen.Visibility = Visibility.Visible;
                    DisolveGrid dgrid = new DisolveGrid(DisolveNum);
                    hideScreen.Children.Add(dgrid);
                    // Runs HideProperty from 0 to DisolveNum squared over the transition time.
                    Int32Animation i = new Int32Animation(0, DisolveNum * DisolveNum, duration);
                    i.Completed += (s, e) =>
                    {
                        // Hides and clears the grid only once the integer animation completes.
                        hideScreen.Visibility = Visibility.Hidden;
                        hideScreen.Children.Clear();
                    };
                    dgrid.BeginAnimation(DisolveGrid.HideProperty, i);
                    break;

                // Blind wipe: BlindeNum black bars, one per equal-width column, grow to cover the
                // stage before the screens swap.
                case 6:  // ブラインドワイプ
                    hideScreen.Visibility = Visibility.Visible;
                    Grid grid2 = new Grid();
                    grid2.Background = Brushes.Transparent;

                    for (int j = 0; j < BlindeNum; j++)
                    {
                        grid2.ColumnDefinitions.Add(new ColumnDefinition());

                        Rectangle rectangle = new Rectangle();
                        rectangle.Fill = Brushes.Black;
                        Grid.SetColumn(rectangle, j);
                        grid2.Children.Add(rectangle);
                    }

                    hideScreen.Children.Add(grid2);

                    // Measures the columns so each bar's ActualWidth is its column width: a 1000
                    // pixel stage gives five columns of 200.
                    hideScreen.UpdateLayout();

                    Storyboard s2 = new Storyboard();
                    for (int j = 0; j < BlindeNum; j++)
                    {
                        // The first BlindeNum children are the bars added in the loop above, in
                        // column order.
                        Rectangle rectangle = (Rectangle)grid2.Children[j];
                        // With default Stretch alignment and an explicit Width, each bar grows
                        // from its column's center.
                        DoubleAnimation d = new DoubleAnimation(0, rectangle.ActualWidth, duration);
                        Storyboard.SetTarget(d, rectangle);
                        Storyboard.SetTargetProperty(d, new PropertyPath(Rectangle.WidthProperty));

                        s2.Children.Add(d);
                    }

                    // Unlike the two-bar blind, the cover is removed at once rather than animated
                    // away.
                    s2.Completed += (s, e) =>
                    {
                        fromScreen.Visibility = Visibility.Hidden;
                        toScreen.Visibility = Visibility.Visible;
                        hideScreen.Visibility = Visibility.Hidden;
                        hideScreen.Children.Clear();
                    };

                    s2.Begin();
                    break;
            }

            // Updated last so forward was computed from the old index; the selection change also
            // refreshes taskbar buttons while the animation is still running.
            imageList.SelectedIndex = newIndex;
        }
    }
}
