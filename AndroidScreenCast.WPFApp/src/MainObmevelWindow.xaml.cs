/*
 * Sets up the main window. It installs the Windows process runner and points the view model at the
 * adb and scrcpy executables in a scrcpy subfolder beside the program. It then hands the view
 * model to a connection process that reports status through the message label. The Start button
 * runs that process, another button shows or hides the parameter panel, and closing the window
 * asks the view model to clear adb.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;

namespace AndroidScreenCast.WPFApp
{
    /// <summary>
    /// Interaction logic for MainObmevelWindow.xaml
    /// </summary>
    public partial class MainObmevelWindow : Window
    {
        private MainViewModel viewModel;
        private DefaultConnectionProcess autoProcess;

        public MainObmevelWindow()
        {
            // Registered ahead of InitializeComponent, which creates the data context this window
            // then casts to its view model.
            ProcessExecution.SetExecuter(new WinProcessExecuter());

            InitializeComponent();

            // The cast throws if the XAML sets a data context of another type.
            this.viewModel = (MainViewModel)this.DataContext;
            this.viewModel.SetAdbBaseProcess(new ProcessStartInfo()
            {
                FileName = Path.Combine(WinAppUtility.GetCurrentExePath(), @"scrcpy\adb.exe"),
                WorkingDirectory = Path.Combine(WinAppUtility.GetCurrentExePath(), @"scrcpy\"),
            });
            this.viewModel.SetScrcpyBaseProcess(new ProcessStartInfo()
            {
                FileName = Path.Combine(WinAppUtility.GetCurrentExePath(), @"scrcpy\scrcpy.exe"),
                WorkingDirectory = Path.Combine(WinAppUtility.GetCurrentExePath(), @"scrcpy\"),
            });

            // The advanced parameter panel starts collapsed, and ShowAdvance_Click toggles it.
            this.parameter_Panel.Visibility = Visibility.Collapsed;

            this.autoProcess = new DefaultConnectionProcess(viewModel, SetUserMessage);
        }

        protected override void OnClosed(EventArgs e)
        {
            // Not awaited, so closing goes on without waiting for the adb cleanup to finish.
            this.viewModel?.ADBClear().ConfigureAwait(false);

            base.OnClosed(e);
        }

        private void SetUserMessage(string msgStr)
        {
            this.message_Label.Content = msgStr;
        }

        private async void StartProcessButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Start stays disabled while the connection runs, so a second click cannot start a
            // second process beside it.
            this.start_Button.IsEnabled = false;
            try
            {
                await this.autoProcess.StartProcess(CancellationToken.None);
            }
            finally
            {
                this.start_Button.IsEnabled = true;
            }
        }

        private void ShowAdvance_Click(object sender, RoutedEventArgs e)
        {
            switch (this.parameter_Panel.Visibility)
            {
                case Visibility.Collapsed:
                // Hidden counts as not shown, so a click from either Collapsed or Hidden makes the
                // panel visible.
                case Visibility.Hidden:  
                    this.parameter_Panel.Visibility = Visibility.Visible;
                    break;
                case Visibility.Visible:  
                    this.parameter_Panel.Visibility = Visibility.Collapsed;
                    break;
                default:
                    break;
            }
        }

        private void OpenAboutDialog_Click(object sender, RoutedEventArgs e)
        {
            // With this window as Owner, the modal dialog stays above it, and ShowDialog blocks
            // until the dialog closes.
            AboutDialog aboutDialog = new AboutDialog { Owner = this };

            aboutDialog.ShowDialog();
        }
    }
}
