/*
 * Builds the window's XAML-defined content through InitializeComponent and adds no logic of its
 * own.
 */
using DalveTra.CoSoG2.BasicWindows;
using DalveTra.Core.PropHelper;
using System.Windows;

namespace DalveTra.CoSoG2.LDD130x
{
    public partial class CommunicationWindow : WindowBase
    {
        public CommunicationWindow()
        {
            InitializeComponent();
        }
    }
}
