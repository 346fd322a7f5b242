using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalveTra.CoSoG2.ComControls.BasicPar
{
    /// <summary>
    /// A numeric parameter: its name and a text box that shows the value and writes a number
    /// typed into it on Enter.
    /// </summary>
    public class Number : BasicParBase
    {
        private readonly TextBlock label = new TextBlock { MinWidth = 160 };

        public Number()
        {
            var panel = new DockPanel();
            DockPanel.SetDock(this.label, Dock.Left);
            panel.Children.Add(this.label);
            panel.Children.Add(this.TxtInput);
            this.Content = panel;

            this.TxtInput.KeyDown += this.TxtInput_KeyDown;
            DirectAccess.NumbersNoTextUpdateAlways.Add(this);
        }

        public TextBox TxtInput { get; } = new TextBox { MinWidth = 80 };

        /// <summary>
        /// Runs after the markup has set ParName.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            this.label.Text = this.ParName;
        }

        /// <summary>
        /// NaN shows as an empty box, so the text does not change while there is no value. The
        /// text stays as typed while the box has the keyboard focus.
        /// </summary>
        protected override void ShowValue(float value)
        {
            if (!this.TxtInput.IsKeyboardFocused)
            {
                this.TxtInput.Text = float.IsNaN(value) ? string.Empty : value.ToString(CultureInfo.InvariantCulture);
            }
        }

        private void TxtInput_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter && float.TryParse(this.TxtInput.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
            {
                this.WriteValue(value);
            }
        }
    }
}
