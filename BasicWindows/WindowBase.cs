using DalveTra.WpfCore.WindowPlace;
using System.ComponentModel;
using System.Windows;

namespace DalveTra.CoSoG2.BasicWindows
{
    /// <summary>
    /// Root of every sub window. Closing hides the window, so that it can be shown again; WPF
    /// ignores that cancel when the program shuts down.
    /// </summary>
    public class WindowBase : Window
    {
        /// <summary>
        /// Shows the window, un-minimises and activates it. A hidden window opens at its stored
        /// position while the window settings ask for that.
        /// </summary>
        public void ShowAndFocus()
        {
            var place = WindowPositionHandler.Instance.WindowPlace;
            if (!this.IsVisible && place.WindowSettings.RestoreWindowPositions && place.Positions.TryGetValue(this.GetType().Name, out var position))
            {
                this.WindowStartupLocation = WindowStartupLocation.Manual;
                this.Left = position.Left;
                this.Top = position.Top;
            }

            this.Show();
            if (this.WindowState == WindowState.Minimized)
            {
                this.WindowState = WindowState.Normal;
            }

            this.Activate();
        }

        /// <summary>
        /// Stores the position of a visible window before it hides, and saves it while the window
        /// settings restore positions.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (this.IsVisible)
            {
                var place = WindowPositionHandler.Instance.WindowPlace;
                place.Positions[this.GetType().Name] = new WindowPosition { Left = this.Left, Top = this.Top };
                if (place.WindowSettings.RestoreWindowPositions)
                {
                    place.Save();
                }
            }

            e.Cancel = true;
            this.Hide();
        }
    }
}
