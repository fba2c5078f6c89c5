using System.Linq;
using System.Windows;
using Xunit;

namespace ImageViewer.Tests
{
    /// <summary>
    /// Checks that a 4-by-4 DisolveGrid creates 16 children and that Hide sets how many of them are
    /// not visible, both for part of the cells and for all of them.
    /// </summary>
    public class DisolveGridTests
    {
        [Fact]
        public void HideHidesThatManyCells()
        {
            Wpf.Run(() =>
            {
                DisolveGrid grid = new DisolveGrid(4);
                Assert.Equal(16, grid.Children.Count);

                grid.Hide = 5;
                Assert.Equal(5, grid.Children.Cast<UIElement>().Count(cell => cell.Visibility != Visibility.Visible));

                grid.Hide = 16;
                Assert.All(grid.Children.Cast<UIElement>(), cell => Assert.NotEqual(Visibility.Visible, cell.Visibility));
            });
        }
    }
}
