/*
 * Builds one link to the driver, hands it to DirectAccess and creates every sub window once in the
 * constructor, keeping each in a get-only property. The markup binds to these properties, and a
 * button click shows the window in its Tag through ShowAndFocus. Closing a sub window only hides
 * it, so the same instance serves every later click. After an INI import, all parameter controls
 * read their values back at once.
 */
using DalveTra.CoSoG2.BasicWindows;
using DalveTra.CoSoG2.ComControls;
using DalveTra.CoSoG2.ComControls.BasicPar;
using DalveTra.CoSoG2.LDD130x;
using DalveTra.MeCom.Core;
using Microsoft.Win32;
using System.Windows;

namespace DalveTra.CoSoG2.CoSo
{
    /// <summary>
    /// The program's main window: it connects to the driver, creates every sub window once and
    /// shows a button for each.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            // This one link serves the whole program; DirectAccess and the lookup table window
            // share it.
            var querySet = new MeComQuerySet();
            // Comes before the windows, whose parameter controls start the shared one-second read
            // timer when the first one is built; until Initialize runs, every read gives NaN.
            DirectAccess.Initialize(querySet);

            this.SubWindowAdvancedSettings = new AdvancedSettingsWindow();
            this.SubWindowApplicationSettings = new ApplicationSettingsWindow();
            this.SubWindowCommunication = new CommunicationWindow();
            this.SubWindowExtTempInput1 = new ExtTempInputWindow(1);
            this.SubWindowExtTempInput2 = new ExtTempInputWindow(2);
            // Positions are stored under the type name, so both fan windows open wherever one of
            // them was last closed.
            this.SubWindowFan1 = new FanWindow(1);
            this.SubWindowFan2 = new FanWindow(2);
            this.SubWindowLddAnalogInterfaces = new LddAnalogInterfacesWindow();
            this.SubWindowLddCurrentControl = new LddCurrentControlWindow();
            this.SubWindowLddLightPowerControl = new LddLightPowerControlWindow();
            this.SubWindowLddLoadCharacterization = new LddLoadCharacterizationWindow();
            // This is the only sub window here that is given the link itself.
            this.SubWindowLddLookupTable = new LddLookupTableWindow(querySet);
            this.SubWindowLddMeasurementCalibration = new LddMeasurementCalibrationWindow();
            this.SubWindowLddPhotodiodeInput = new LddPhotodiodeInputWindow();
            this.SubWindowLddSignalGenerator = new LddSignalGeneratorWindow();
            this.SubWindowLddTemperatureCorrection = new LddTemperatureCorrectionWindow();

            // The parameter grid lists the Number controls of all the windows created above.
            this.SubWindowApplicationSettings.Initialize();

            // Set before the markup loads: the get-only SubWindow properties raise no change
            // event, so bindings must find them already filled.
            this.DataContext = this;
            InitializeComponent();
        }

        public AdvancedSettingsWindow SubWindowAdvancedSettings { get; }

        public ApplicationSettingsWindow SubWindowApplicationSettings { get; }

        public CommunicationWindow SubWindowCommunication { get; }

        public ExtTempInputWindow SubWindowExtTempInput1 { get; }

        public ExtTempInputWindow SubWindowExtTempInput2 { get; }

        public FanWindow SubWindowFan1 { get; }

        public FanWindow SubWindowFan2 { get; }

        public LddAnalogInterfacesWindow SubWindowLddAnalogInterfaces { get; }

        public LddCurrentControlWindow SubWindowLddCurrentControl { get; }

        public LddLightPowerControlWindow SubWindowLddLightPowerControl { get; }

        public LddLoadCharacterizationWindow SubWindowLddLoadCharacterization { get; }

        public LddLookupTableWindow SubWindowLddLookupTable { get; }

        public LddMeasurementCalibrationWindow SubWindowLddMeasurementCalibration { get; }

        public LddPhotodiodeInputWindow SubWindowLddPhotodiodeInput { get; }

        public LddSignalGeneratorWindow SubWindowLddSignalGenerator { get; }

        public LddTemperatureCorrectionWindow SubWindowLddTemperatureCorrection { get; }

        /// <summary>
        /// Each sub window button carries its window in Tag.
        /// </summary>
        private void SubWindowButton_Click(object sender, RoutedEventArgs e)
        {
            ((WindowBase)((FrameworkElement)e.OriginalSource).Tag).ShowAndFocus();
        }

        /// <summary>
        /// Imports the chosen INI file, then makes the open windows show the imported values.
        /// </summary>
        private void btnImportIniFile_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog { Filter = "INI File (*.ini)|*.ini" };
            // Anything but true means no file was chosen, and nothing is imported.
            if (dialog.ShowDialog() == true)
            {
                IniImport.RunIniImport(dialog);
                // Reads every parameter now instead of on the next timer tick; a Number box that
                // has keyboard focus keeps its typed text.
                BasicParBase.WriteConfigTrigger();
            }
        }

        private void btnChannelConfig_Click(object sender, RoutedEventArgs e)
        {
            this.channelConfigPopup.Toggle();
        }
    }
}
