/*
 * Code-behind for a window with three actions. Two buttons copy values read through DirectAccess
 * to other parameter ids and then call WriteConfigTrigger. A text-change handler on the numeric
 * input shows one read value on a progress bar.
 */
using System.Windows;
using System.Windows.Controls;
using DalveTra.CoSoG2.BasicWindows;
using DalveTra.CoSoG2.ComControls;

namespace DalveTra.CoSoG2.LDD130x
{
  /// <summary>
  /// Interaction logic for LddLoadCharacterizationWindow.xaml
  /// </summary>
  public partial class LddLoadCharacterizationWindow : WindowBase
  {

    public LddLoadCharacterizationWindow()
    {
      InitializeComponent();

      // The progress bar is refreshed only when the input's text changes.
      numberAutoCharacterization.TxtInput.TextChanged += UpdateAutoCharacterizationProgress;
    }

    private void btnWriteLinearResults_Click(object sender, RoutedEventArgs e)
    {
      // Reads ids 10204 and 10205 at instance 1 and copies them to 10004 and 10005.
      float linearValue = DirectAccess.GetValue(10204, 1);
      float linearOffset = DirectAccess.GetValue(10205, 1);

      // A NaN reading is skipped, so that target keeps its old value; WriteConfigTrigger still
      // runs even when both copies were skipped.
      if (!float.IsNaN(linearValue))
        DirectAccess.SetValue(10004, 1, linearValue);

      if (!float.IsNaN(linearOffset))
        DirectAccess.SetValue(10005, 1, linearOffset);

      ComControls.BasicPar.BasicParBase.WriteConfigTrigger();
    }

    private void btnWriteNonLinearResults_Click(object sender, RoutedEventArgs e)
    {
      // Same pattern for three values: 10207, 10208 and 10212 are copied to 10007, 10008 and
      // 10012, skipping each NaN reading.
      float nonlinearPoint1 = DirectAccess.GetValue(10207, 1);
      float nonlinearPoint2 = DirectAccess.GetValue(10208, 1);
      float nonlinearPoint3 = DirectAccess.GetValue(10212, 1);

      if (!float.IsNaN(nonlinearPoint1))
        DirectAccess.SetValue(10007, 1, nonlinearPoint1);

      if (!float.IsNaN(nonlinearPoint2))
        DirectAccess.SetValue(10008, 1, nonlinearPoint2);

      if (!float.IsNaN(nonlinearPoint3))
        DirectAccess.SetValue(10012, 1, nonlinearPoint3);

      ComControls.BasicPar.BasicParBase.WriteConfigTrigger();
    }

    private void UpdateAutoCharacterizationProgress(object sender, TextChangedEventArgs e)
    {
      // Reads id 53002 at instance 1 and assigns it to the bar unchanged.
      progAutoCharacterization.Value = DirectAccess.GetValue(53002, 1);
    }
  }
}
