/*
 * A user control that shows and hides itself through VisibilityMode, which starts as Collapsed and
 * is stored through the NotifyProperty helper. Show, Hide and Toggle only set that property, and
 * the close button calls Hide.
 */
using DalveTra.Core.PropHelper;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace DalveTra.CoSoG2.LDD130x
{
    public partial class LddChannelConfigPopup : UserControl, INotifyPropertyChanged
    {
        public Visibility VisibilityMode
        {
            get => Props.Get(Visibility.Collapsed);
            set => Props.Set(value);
        }

        protected NotifyProperty Props;

        /// <summary>
        /// The empty delegate keeps the event non-null, so it can be raised without a null check.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public LddChannelConfigPopup() : base()
        {
            // The helper is created before InitializeComponent because the VisibilityMode getter
            // and setter both go through it.
            Props = new NotifyProperty(this);
            InitializeComponent();
        }

        public void Show()
        {
            VisibilityMode = Visibility.Visible;
        }

        public void Hide()
        {
            VisibilityMode = Visibility.Collapsed;
        }

        public void Toggle()
        {
            // Any value other than Visible, including Hidden, toggles to Visible.
            if (VisibilityMode == Visibility.Visible)
                VisibilityMode = Visibility.Collapsed;
            else
                VisibilityMode = Visibility.Visible;
        }

        private void btnCloseWindow_Click(object sender, RoutedEventArgs e)
        {
            Hide();
        }
    }
}
