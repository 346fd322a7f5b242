/*
 * Code-behind for a window defined in XAML; the constructor only loads that markup.
 */
using System.Windows;
using System.Windows.Controls;
using DalveTra.CoSoG2.BasicWindows;

namespace DalveTra.CoSoG2.LDD130x
{
  /// <summary>
  /// Interaction logic for LddPhotodiodeInputWindow.xaml
  /// </summary>
  public partial class LddPhotodiodeInputWindow : WindowBase
  {
    public LddPhotodiodeInputWindow()
    {
      InitializeComponent();
    }
  }
}
