using System.Windows.Threading;
using System.Windows;

namespace MadoPitan
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(App_DispatcherUnhandledException);
        }

        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // TargetSite can be null, for example with some exceptions thrown from outside managed
            // code; the name is then left empty.
            var tsName = e.Exception.TargetSite?.Name;
            var emMsg = e.Exception.Message;

            if (MessageBox.Show(string.Format(MadoPitan.Properties.Resources.MsgBox_ExceptionMsg, tsName, emMsg),
                "DispatcherUnhandledException", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
            {
                // Yes keeps the app running; No leaves the exception unhandled, which ends the
                // process.
                e.Handled = true;
            }
        }
    }
}
