/*
 * Lets the user browse the graph parameter list, filter it by name, save the general window
 * settings and switch one per-user registry value. The general-settings group is bound at
 * construction to the shared window-placement settings object, and the save checkbox writes that
 * same object. Initialize must be called to fill the parameter grid. After that, the search button
 * and the Enter key set the grid's ItemsSource to a filtered view, and the reset button sets it
 * back to the full list.
 */
using DalveTra.CoSoG2.BasicWindows;
using DalveTra.CoSoG2.ComControls;
using DalveTra.CoSoG2.ComControls.BasicPar;
using DalveTra.Core.PropHelper;
using DalveTra.WpfCore.WindowPlace;
using Microsoft.Win32;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalveTra.CoSoG2.LDD130x
{
    public partial class ApplicationSettingsWindow : WindowBase
    {
        protected NotifyProperty Props;

        public ApplicationSettingsWindow()
        {
            InitializeComponent();
            // The group edits this shared settings instance directly, so
            // cbSaveGeneralSettings_Click persists whatever the user changed here.
            gbGeneralSettings.DataContext = WindowPositionHandler.Instance.WindowPlace.WindowSettings;
        }

        public void Initialize()
        {
            // The constructor does not set the grid's ItemsSource, so the grid shows no parameters
            // until this runs.
            dataGridGraphParameters.ItemsSource = DirectAccess.NumbersNoTextUpdateAlways;
        }

        private void btnSearchParameter_Click(object sender, RoutedEventArgs e)
        {
            FilterGraphParametersDataGrid();
        }

        private void tbSearchParameter_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter applies the filter, and other keys just edit the search text.
            if (e.Key == Key.Enter)
            {
                FilterGraphParametersDataGrid();
            }
        }

        private void FilterGraphParametersDataGrid()
        {
            // This is a case-insensitive substring match on ParName under the current culture, so
            // the text "temp" keeps a name such as "ExtTemp". An empty search text matches every
            // item. Where returns a lazy query, so the grid enumerates the list again through the
            // filter.
            dataGridGraphParameters.ItemsSource = DirectAccess.NumbersNoTextUpdateAlways.Where(i => i.ParName.Contains(tbSearchParameter.Text, StringComparison.CurrentCultureIgnoreCase));
        }

        private void btnSearchParameterReset_Click(object sender, RoutedEventArgs e)
        {
            // The full list is restored first, and then the search text is cleared so the box
            // matches what the grid shows.
            dataGridGraphParameters.ItemsSource = DirectAccess.NumbersNoTextUpdateAlways;
            tbSearchParameter.Clear();
        }

        private void cbSaveGeneralSettings_Click(object sender, RoutedEventArgs e)
        {
            WindowPositionHandler.Instance.WindowPlace.Save();
        }

        private void btnDisableIME(object sender, RoutedEventArgs e)
        {
            // Create key path and objects
            string sRegKey = @"Software\Microsoft\CTF";
            // The key is opened writable, and created when missing, because SetValue needs write
            // access. The int argument is stored as a DWORD under the current user only.
            using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(sRegKey, true))
            {
                // Change key value
                rk.SetValue("Disable Thread Input Manager", 1);
            }
        }

        /// <summary>
        /// This opens or creates the same key in the same way as the disable handler and writes 0
        /// where that handler writes 1.
        /// </summary>
        private void btnEnableIME(object sender, RoutedEventArgs e)
        {
            // Create key path and objects
            string sRegKey = @"Software\Microsoft\CTF";
            using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(sRegKey, true))
            {
                // Change key value
                rk.SetValue("Disable Thread Input Manager", 0);
            }
        }
    }
}
