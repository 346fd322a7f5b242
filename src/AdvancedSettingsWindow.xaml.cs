/*
 * Builds the window's XAML-defined content through InitializeComponent and adds no logic of its
 * own.
 */
using DalveTra.CoSoG2.BasicWindows;
using System.Windows;

namespace DalveTra.CoSoG2.LDD130x
{
    public partial class AdvancedSettingsWindow : WindowBase
    {
        public AdvancedSettingsWindow()
        {
            InitializeComponent();
        }
    }
}
