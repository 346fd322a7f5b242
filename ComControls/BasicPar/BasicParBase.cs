using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Threading;

namespace DalveTra.CoSoG2.ComControls.BasicPar
{
    /// <summary>
    /// Base of the parameter controls. A control reads its parameter when it is loaded and then
    /// on one shared timer; a control with no ParID reads and writes nothing.
    /// </summary>
    public abstract class BasicParBase : UserControl
    {
        private static readonly List<BasicParBase> controls = new List<BasicParBase>();

        private static readonly DispatcherTimer updateTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };

        static BasicParBase()
        {
            updateTimer.Tick += (sender, e) => WriteConfigTrigger();
            updateTimer.Start();
        }

        protected BasicParBase()
        {
            controls.Add(this);
            this.Loaded += (sender, e) => this.ReadValue();
        }

        public ushort ParID { get; set; }

        public byte ParInst { get; set; } = 1;

        public string ParName { get; set; }

        /// <summary>
        /// Makes every control read its parameter again at once.
        /// </summary>
        public static void WriteConfigTrigger()
        {
            foreach (var control in controls)
            {
                control.ReadValue();
            }
        }

        protected abstract void ShowValue(float value);

        protected void WriteValue(float value)
        {
            if (this.ParID != 0)
            {
                DirectAccess.SetValue(this.ParID, this.ParInst, value);
            }
        }

        private void ReadValue()
        {
            if (this.ParID != 0)
            {
                this.ShowValue(DirectAccess.GetValue(this.ParID, this.ParInst));
            }
        }
    }
}
