using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using AndroidScreenCast;
using AndroidScreenCast.WPFApp;

namespace AndroidScreenCast.WPFApp
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        private MainViewModel viewModel;
        private DefaultConnectionProcess autoProcess;

        public MainWindow()
        {
            ProcessExecution.SetExecuter(new WinProcessExecuter());

            InitializeComponent();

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

            // The connection helper reports progress through SetUserMessage, so it is created
            // after InitializeComponent, once message_Label exists.
            this.autoProcess = new DefaultConnectionProcess(viewModel, SetUserMessage);
        }

        protected override void OnClosed(EventArgs e)
        {
            // This mirrors the other main window: adb is cleared on close without waiting for it
            // to finish.
            this.viewModel?.ADBClear().ConfigureAwait(false);

            base.OnClosed(e);
        }

        private void SetUserMessage(string msgStr)
        {
            this.message_Label.Content = msgStr;
        }

        private void StartProcessButton_OnClick(object sender, RoutedEventArgs e)
        {

        }
    }
}
