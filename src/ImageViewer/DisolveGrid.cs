/*
 * Builds a num-by-num grid of black rectangles and hides the first Hide of them in a random order
 * fixed when the grid is constructed. The constructor places each rectangle at row i / num and
 * column i % num, and also shuffles it into cells, so the order cells are hidden in differs from
 * the layout order. Each change of Hide runs OnHideChanged, which hides every entry of cells below
 * Hide; raising Hide step by step keeps the earlier cells hidden and uncovers more of what lies
 * behind the grid.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ImageViewer
{
    /// <summary>
    /// ディゾルブ用の黒いセルを並べたグリッド、Hideの数だけランダムな順にセルを消す
    /// </summary>
    public class DisolveGrid : Grid
    {
        /// <summary>
        /// 消したセルの数
        /// </summary>
        public static readonly DependencyProperty HideProperty =
            DependencyProperty.Register("Hide", typeof(int), typeof(DisolveGrid), new PropertyMetadata(0, OnHideChanged));

        /// <summary>
        /// 消したセルの数
        /// </summary>
        public int Hide
        {
            get
            {
                return (int)GetValue(HideProperty);
            }
            set
            {
                SetValue(HideProperty, value);
            }
        }

        /// <summary>
        /// 消す順に並べたセル
        /// </summary>
        private readonly Rectangle[] cells;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="num">縦横の分割数</param>
        public DisolveGrid(int num)
        {
            Random random = new Random();
            // For num 4 this gives 16 cells and four rows and four columns of equal size.
            cells = new Rectangle[num * num];

            for (int i = 0; i < num; i++)
            {
                RowDefinitions.Add(new RowDefinition());
                ColumnDefinitions.Add(new ColumnDefinition());
            }

            for (int i = 0; i < cells.Length; i++)
            {
                Rectangle rectangle = new Rectangle() { Fill = Brushes.Black };
                // For num 4, index 6 goes to row 1 and column 2.
                Grid.SetRow(rectangle, i / num);
                Grid.SetColumn(rectangle, i % num);
                Children.Add(rectangle);

                // ランダムな位置に入れて消す順を決める
                int j = random.Next(i + 1);
                // random.Next(i + 1) picks j in 0..i; the old entry at j moves to i and the new
                // rectangle takes slot j, which yields a uniform random order; when j equals i the
                // first assignment copies the still-empty slot and the second overwrites it.
                cells[i] = cells[j];
                cells[j] = rectangle;
            }
        }

        /// <summary>
        /// Hide変更時にセルの表示を更新する
        /// </summary>
        /// <param name="d">DisolveGrid</param>
        /// <param name="e">イベント引数</param>
        private static void OnHideChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DisolveGrid grid = (DisolveGrid)d;
            for (int i = 0; i < grid.cells.Length; i++)
            {
                // Hide 5 hides cells[0] to cells[4]; a value of cells.Length or more hides all
                // cells, and zero or less shows them all.
                grid.cells[i].Visibility = (i < grid.Hide) ? Visibility.Hidden : Visibility.Visible;
            }
        }
    }
}
