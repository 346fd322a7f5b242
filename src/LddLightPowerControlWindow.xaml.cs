/*
 * Code-behind for a window whose content and behaviour come from its XAML; the constructor only
 * loads that markup.
 */
using System.Windows;
using System.Windows.Controls;
using DalveTra.CoSoG2.BasicWindows;

namespace DalveTra.CoSoG2.LDD130x
{
  /// <summary>
  /// Interaction logic for LddLightPowerControlWindow.xaml
  /// </summary>
  public partial class LddLightPowerControlWindow : WindowBase
  {
    public LddLightPowerControlWindow()
    {
      InitializeComponent();
    }
  }
}
