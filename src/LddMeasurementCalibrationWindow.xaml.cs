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
  /// Interaction logic for LddMeasurementCalibrationWindow.xaml
  /// </summary>
  public partial class LddMeasurementCalibrationWindow : WindowBase
  {

    public LddMeasurementCalibrationWindow()
    {
      InitializeComponent();
    }
  }
}
