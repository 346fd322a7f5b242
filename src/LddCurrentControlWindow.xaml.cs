/*
 * Code-behind for a current-control window: it opens the load-characterization sub-window on a
 * button click and shows or hides six feedforward rows depending on the modeling drop-down's
 * selection.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DalveTra.CoSoG2.ComControls.BasicPar.Option;
using DalveTra.CoSoG2.CoSo;

namespace DalveTra.CoSoG2.LDD130x
{
    /// <summary>
    /// Interaction logic for LddCurrentControlWindow.xaml
    /// </summary>
    public partial class LddCurrentControlWindow
    {
        public LddCurrentControlWindow()
        {
            InitializeComponent();

            // Subscribed after InitializeComponent because the drop-down exists only once the XAML
            // is loaded; the rows change only when the selection changes, not at construction.
            dropDownModelingEnable.Combo1.SelectionChanged += ModelingEnable_SelectionChanged;
        }

        /// <summary>
        /// Casts the application's main window to MainWindow to reach its load-characterization
        /// sub-window, then shows and focuses it.
        /// </summary>
        private void btnLddLoadCharacterizationWindow_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ((MainWindow)System.Windows.Application.Current.MainWindow).SubWindowLddLoadCharacterization.ShowAndFocus();
        }

        public void ModelingEnable_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only index 1 shows the rows. Any other index, including -1 when nothing is selected,
            // collapses them so they take no layout space.
            if ((sender as ComboBox).SelectedIndex == 1)
            {
                this.feedforwardLine1.Visibility = System.Windows.Visibility.Visible;
                this.feedforwardLine2.Visibility = System.Windows.Visibility.Visible;
                this.feedforwardLine3.Visibility = System.Windows.Visibility.Visible;
                this.feedforwardLine4.Visibility = System.Windows.Visibility.Visible;
                this.feedforwardLine5.Visibility = System.Windows.Visibility.Visible;
                this.feedforwardLine6.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.feedforwardLine1.Visibility = System.Windows.Visibility.Collapsed;
                this.feedforwardLine2.Visibility = System.Windows.Visibility.Collapsed;
                this.feedforwardLine3.Visibility = System.Windows.Visibility.Collapsed;
                this.feedforwardLine4.Visibility = System.Windows.Visibility.Collapsed;
                this.feedforwardLine5.Visibility = System.Windows.Visibility.Collapsed;
                this.feedforwardLine6.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
    }
}
