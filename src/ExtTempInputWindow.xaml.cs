/*
 * Shows a window for one channel, chosen by ChannelNr (default 1). The window is its own
 * DataContext, so XAML bindings can read ChannelNr.
 */
using DalveTra.CoSoG2.BasicWindows;
using DalveTra.Core.PropHelper;
using System.Windows;

namespace DalveTra.CoSoG2.LDD130x
{
    public partial class ExtTempInputWindow : WindowBase
    {
        public byte ChannelNr { get; set; }

        public ExtTempInputWindow(byte channelNr = 1)
        {
            ChannelNr = channelNr;

            DataContext = this;

            InitializeComponent();
        }
    }
}
