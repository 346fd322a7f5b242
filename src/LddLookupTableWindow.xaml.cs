/*
 * Lets the user pick a CSV lookup table and send it to the connected unit on a background thread.
 * Selecting a file stores its path in a notifying property and enables the start button. Start
 * creates one ThreadCreator that runs DownloadDataThread, which parses the file, sends the first
 * parsed table as 32-bit list data and triggers a save to flash. Progress, status and errors go
 * back to the UI through dispatcher posts. Initialize must have run first, since it builds the
 * command objects from the query set.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DalveTra.CoSoG2.BasicWindows;
using DalveTra.Core.Threading;
using DalveTra.Core.PropHelper;
using DalveTra.MeCom.Core;
using DalveTra.MeCom.LDD.LookupTable;
using Microsoft.Win32;
using System.Diagnostics;

namespace DalveTra.CoSoG2.LDD130x
{
  public partial class LddLookupTableWindow : WindowBase, INotifyPropertyChanged
  {
    #region LookupTable.Download

    /// <summary>
    /// Non-null while a download thread exists; it is cleared in that thread's finally block so
    /// that another download can start.
    /// </summary>
    private ThreadCreator threadCreatorDownload;

    #endregion

    private MeComQuerySet querySet;

    private MeComBasicCmd basicCmd;

    private MeComG2Cmd lutCmd;
    protected NotifyProperty Props;
    public string SelectedLookupTableFile
    {
      set { this.Props.Set(value, "SelectedLookupTableFile"); }
      // Defaults to C:\\ until set; the same value serves as the file path and as the dialog's
      // start directory.
      get { return this.Props.Get("C:\\", "SelectedLookupTableFile"); }
    }

    /// <summary>
    /// Initialized with an empty delegate so that raising the event needs no null check.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged = delegate { };

    public LddLookupTableWindow(MeComQuerySet querySet)
    {
      // Created first so that the property getter works as soon as anything reads it.
      Props = new NotifyProperty(this);
      InitializeComponent();
      Initialize(querySet);
    }

    public void Initialize(MeComQuerySet querySet)
    {
      this.querySet = querySet;
      this.basicCmd = new MeComBasicCmd(querySet);
      this.lutCmd = new MeComG2Cmd(querySet);
    }

    private void DownloadDataThread()
    {
      try
      {
        if (!this.querySet.IsReady)
        {
          this.ShowErrorMessageBox("The Configuration Software must be connected to start the Lookup Table download!");
          return;
        }

        // WPF clamps a value below the bar's minimum, so this resets the bar before parsing.
        this.SetFileDownloadProgress(-1d);

        this.SetFileDownloadStatus("Parsing file...");

        var lutEntries = LutParseFile.ParseCSV(this.SelectedLookupTableFile, LutLimits.LUT130x_LIMITS);
        this.SetFileDownloadStatus("Downloading table instance 1");
        // Only lutEntries[0] is sent, to id 3200 (1200 + 2000) at instance 1, with
        // SetFileDownloadProgress as the progress callback.
        this.lutCmd.SetBigData(null, 1200 + 2000, 1, MeComG2Cmd.MeParType.LIST_32BIT, lutEntries[0].GetLUTRecords().ToArray(), this.SetFileDownloadProgress);
        // Reached only if SetBigData returned without throwing.
        this.basicCmd.TriggerParameterSaveToFlash();

        this.SetFileDownloadProgress(100);
        this.SetFileDownloadStatus("Download successful");
      }
      catch (FileNotFoundException fnfe)
      {
        // A missing file shows its message and ends the thread normally, while any other exception
        // shows the generic box and is then rethrown.
        this.ShowErrorMessageBox(fnfe.Message);
      }
      catch
      {
        this.ShowErrorMessageBox(null);
        throw;
      }
      finally
      {
        // Runs on every exit path, including the early not-connected return, so that the start
        // button works again.
        this.threadCreatorDownload = null;
      }
    }

    #region Events handler

    private void btnSelectFile_Click(object sender, RoutedEventArgs e)
    {
      OpenFileDialog openFileDialog = new OpenFileDialog
                                      {
                                          Filter = "Lookup Table file (.csv)|*.csv",
                                      };

      // A path that is not an existing file is reset to C:\\ before it is used as the dialog's
      // start directory.
      if (!File.Exists(this.SelectedLookupTableFile))
      {
        this.SelectedLookupTableFile = "C:\\";
      }

      openFileDialog.InitialDirectory = this.SelectedLookupTableFile;

      if (openFileDialog.ShowDialog() == true)
      {
        this.SelectedLookupTableFile = openFileDialog.FileName;
        this.btnStartDownload.IsEnabled = true;
        ScrollTextBoxToEnd();
      }
    }

    private void btnStartDownload_Click(object sender, RoutedEventArgs e)
    {
      // Clicks are ignored while a download is running.
      if (this.threadCreatorDownload == null)
      {
        this.threadCreatorDownload = new ThreadCreator(DownloadDataThread, "Lookup Table, Download");
        this.threadCreatorDownload.Start();
      }
    }

    private void parent_ContentRendered(object sender, EventArgs e)
    {
      ScrollTextBoxToEnd();
      btnSelectFile.Focus();
    }

    #endregion


    #region Some Helpers

    private void ScrollTextBoxToEnd()
    {
      this.txtSelectedFile.Focus();
      // Puts the caret after the last character so that the end of a long path stays visible.
      this.txtSelectedFile.SelectionStart = this.SelectedLookupTableFile.Length;
    }

    private void SetFileDownloadProgress(double percent)
    {
      // Called from the worker thread, so the update is posted to the UI dispatcher instead of
      // touching the control directly.
      Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.DataBind, new Action(() => this.progFileDownload.Value = percent));
    }

    private void SetFileDownloadStatus(string status)
    {
      Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.DataBind, new Action(() => this.txtDownloadStatus.Text = status));

    }

    private void ShowErrorMessageBox(string message)
    {
      Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.DataBind, new Action(() =>
      {
        // Null selects the generic text used by the catch-all handler.
        if (message == null)
        {
          message = "An unexpected error occurred during the Lookup Table process!\nPlease check the Trace and the Update Status for additional information.\n\nYou may need to Reset your system to reset the error condition!";
        }
        MessageBox.Show(message, 
                        Application.Current.MainWindow.Title, 
                        MessageBoxButton.OK,
                        MessageBoxImage.Error);
      }));
    }

    #endregion
  }
}
