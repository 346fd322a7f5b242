/*
 * Switches the signal generator window's controls to match the waveform chosen in a drop-down. The
 * constructor hooks the drop-down's inner combo box, so each selection change runs one handler.
 * That handler reads the selected index, shows one preview graph and the labels for that choice,
 * and collapses the rest. Index 0 shows the custom group with its rise, high, fall and low time
 * labels. Indexes 1 to 3 share the preset group and period label and differ only in which graph is
 * shown. Any other index collapses everything except graphWaveformNone.
 */
using DalveTra.CoSoG2.BasicWindows;
using DalveTra.CoSoG2.ComControls.BasicPar.Option;
using System.Windows.Controls;
using System.Windows;

namespace DalveTra.CoSoG2.LDD130x
{
    public partial class LddSignalGeneratorWindow : WindowBase
    {
        public LddSignalGeneratorWindow()
        {
            InitializeComponent();

            // initialize the events
            dropDownWaveformFunction.Combo1.SelectionChanged += UpdateSignalGeneratorGraph;
        }

        private void UpdateSignalGeneratorGraph(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Every branch, default included, sets all fourteen controls it manages, so the result
            // depends only on the new index and not on the previous one. For example, going from
            // index 3 to 1 collapses graphWaveformTriangle and shows graphWaveformSine, while the
            // period and amplitude labels stay visible.
            switch ((sender as ComboBox).SelectedIndex)
            {
                // Index 0 hides the preset group, all other graphs and the period label. It shows
                // the custom group and graph with both amplitude labels and all four time labels.
                case 0:
                    {
                        groupBoxWaveformPreset.Visibility = Visibility.Collapsed;

                        graphWaveformNone.Visibility = Visibility.Collapsed;
                        graphWaveformSine.Visibility = Visibility.Collapsed;
                        graphWaveformSquare.Visibility = Visibility.Collapsed;
                        graphWaveformTriangle.Visibility = Visibility.Collapsed;
                        labelSignalPeriod.Visibility = Visibility.Collapsed;

                        groupBoxWaveformCustom.Visibility = Visibility.Visible;
                        graphWaveformCustom.Visibility = Visibility.Visible;
                        labelAmplitudeHigh.Visibility = Visibility.Visible;
                        labelAmplitudeLow.Visibility = Visibility.Visible;
                        labelRiseTime.Visibility = Visibility.Visible;
                        labelHighTime.Visibility = Visibility.Visible;
                        labelFallTime.Visibility = Visibility.Visible;
                        labelLowTime.Visibility = Visibility.Visible;
                        break;
                    }
                // Index 1 shows the preset group with graphWaveformSine, both amplitude labels and
                // the period label, and hides the four time labels.
                case 1:
                    {
                        groupBoxWaveformCustom.Visibility = Visibility.Collapsed;
                        graphWaveformNone.Visibility = Visibility.Collapsed;
                        graphWaveformCustom.Visibility = Visibility.Collapsed;
                        graphWaveformSquare.Visibility = Visibility.Collapsed;
                        graphWaveformTriangle.Visibility = Visibility.Collapsed;

                        labelRiseTime.Visibility = Visibility.Collapsed;
                        labelHighTime.Visibility = Visibility.Collapsed;
                        labelFallTime.Visibility = Visibility.Collapsed;
                        labelLowTime.Visibility = Visibility.Collapsed;

                        groupBoxWaveformPreset.Visibility = Visibility.Visible;
                        graphWaveformSine.Visibility = Visibility.Visible;
                        labelAmplitudeHigh.Visibility = Visibility.Visible;
                        labelAmplitudeLow.Visibility = Visibility.Visible;
                        labelSignalPeriod.Visibility = Visibility.Visible;
                        break;
                    }
                // Index 2 matches index 1 except that graphWaveformSquare is the visible graph.
                case 2:
                    {
                        groupBoxWaveformCustom.Visibility = Visibility.Collapsed;
                        graphWaveformNone.Visibility = Visibility.Collapsed;
                        graphWaveformCustom.Visibility = Visibility.Collapsed;
                        graphWaveformSine.Visibility = Visibility.Collapsed;
                        graphWaveformTriangle.Visibility = Visibility.Collapsed;

                        labelRiseTime.Visibility = Visibility.Collapsed;
                        labelHighTime.Visibility = Visibility.Collapsed;
                        labelFallTime.Visibility = Visibility.Collapsed;
                        labelLowTime.Visibility = Visibility.Collapsed;

                        groupBoxWaveformPreset.Visibility = Visibility.Visible;
                        graphWaveformSquare.Visibility = Visibility.Visible;
                        labelAmplitudeHigh.Visibility = Visibility.Visible;
                        labelAmplitudeLow.Visibility = Visibility.Visible;
                        labelSignalPeriod.Visibility = Visibility.Visible;
                        break;
                    }
                // Index 3 matches index 1 except that graphWaveformTriangle is the visible graph.
                case 3:
                    {
                        groupBoxWaveformCustom.Visibility = Visibility.Collapsed;
                        graphWaveformNone.Visibility = Visibility.Collapsed;
                        graphWaveformCustom.Visibility = Visibility.Collapsed;
                        graphWaveformSine.Visibility = Visibility.Collapsed;
                        graphWaveformSquare.Visibility = Visibility.Collapsed;

                        labelRiseTime.Visibility = Visibility.Collapsed;
                        labelHighTime.Visibility = Visibility.Collapsed;
                        labelFallTime.Visibility = Visibility.Collapsed;
                        labelLowTime.Visibility = Visibility.Collapsed;

                        groupBoxWaveformPreset.Visibility = Visibility.Visible;
                        graphWaveformTriangle.Visibility = Visibility.Visible;
                        labelAmplitudeHigh.Visibility = Visibility.Visible;
                        labelAmplitudeLow.Visibility = Visibility.Visible;
                        labelSignalPeriod.Visibility = Visibility.Visible;
                        break;
                    }
                // Any other index, such as -1 when nothing is selected or an item past index 3,
                // hides both groups and every label.
                default:
                    {
                        groupBoxWaveformCustom.Visibility = Visibility.Collapsed;
                        groupBoxWaveformPreset.Visibility = Visibility.Collapsed;
                        graphWaveformCustom.Visibility = Visibility.Collapsed;
                        graphWaveformSine.Visibility = Visibility.Collapsed;
                        graphWaveformSquare.Visibility = Visibility.Collapsed;
                        graphWaveformTriangle.Visibility = Visibility.Collapsed;

                        labelAmplitudeHigh.Visibility = Visibility.Collapsed;
                        labelAmplitudeLow.Visibility = Visibility.Collapsed;
                        labelRiseTime.Visibility = Visibility.Collapsed;
                        labelHighTime.Visibility = Visibility.Collapsed;
                        labelFallTime.Visibility = Visibility.Collapsed;
                        labelLowTime.Visibility = Visibility.Collapsed;
                        labelSignalPeriod.Visibility = Visibility.Collapsed;

                        // graphWaveformNone is shown only in this branch, so the preview area is
                        // never left empty.
                        graphWaveformNone.Visibility = Visibility.Visible;

                        break;
                    }
            }
        }
    }
}
