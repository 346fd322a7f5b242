using System;
using System.Windows.Controls;

namespace DalveTra.CoSoG2.ComControls.BasicPar.Option
{
    /// <summary>
    /// An option parameter: a drop-down with the option list of its ParID, whose selected index
    /// is the device value.
    /// </summary>
    public class DropDownOption : BasicParBase
    {
        /// <summary>
        /// Set while a read selects the index, so that only a selection the user makes is written.
        /// </summary>
        private bool reading;

        public DropDownOption()
        {
            this.Content = this.Combo1;
            this.Combo1.SelectionChanged += this.Combo1_SelectionChanged;
        }

        public ComboBox Combo1 { get; } = new ComboBox();

        /// <summary>
        /// Runs after the markup has set ParID.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            if (DirectAccess.Options.TryGetValue(this.ParID, out var options))
            {
                this.Combo1.ItemsSource = options;
            }
        }

        protected override void ShowValue(float value)
        {
            if (!float.IsNaN(value))
            {
                this.reading = true;
                this.Combo1.SelectedIndex = (int)value;
                this.reading = false;
            }
        }

        private void Combo1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!this.reading)
            {
                this.WriteValue(this.Combo1.SelectedIndex);
            }
        }
    }
}
