/*
 * Holds the commands behind the main window's menu and preset controls: colour theme, adding and
 * deleting presets, help, version information, language switch and closing. Adding a preset first
 * copies the main window's size and place boxes into PreSetMain's static fields, then opens
 * Window2. Window2's view model reads those fields when it is built, so the copy must come first.
 * Deleting removes the selected entry from the shared PreSetItems list. The language and colour
 * choices are also written back to MPcfg.MPCFG.
 */
using System;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace MadoPitan
{
    public class MPMenu
    {
        /// <summary>
        /// Read once when MPMenu is constructed; Close acts on this window.
        /// </summary>
        private MainWindow MW = (MainWindow)Application.Current.MainWindow;

        /// <summary>
        /// Starts from the saved language setting. LngEng reads it to choose the culture and then
        /// stores it back.
        /// </summary>
        public bool ChkLngEngT { get; set; } = MPcfg.MPCFG.ChkLngEng;

        private ICommand _colorSelect;
        /// <summary>
        /// Each command is created on first access and reused after that.
        /// </summary>
        public ICommand ColorSelect => _colorSelect ?? (_colorSelect = new RelayCommand<string>(

        //mehod
        param =>
        {
            SelectBrush.Current.ChangeStyleColor(param);
        },
        //canExecute
        param => { return true; }));

        #region ---Preset

        private ICommand _preSetReg;
        public ICommand PreSetReg => _preSetReg ?? (_preSetReg = new RelayCommand<MainWindow>(

        //mehod
        param =>
        {
            // Allows at most 20 presets: registering stops once the list holds 20 or more.
            if (PreSetItems.PreSetList.Count > 19)
            {
                MessageBox.Show(Properties.Resources.MsgBox_ListMax,
                    "PreSetList - Index Max", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            try
            {
                // These statics must be set before Window2 is created, because its PreSetMain
                // copies them in its constructor.
                PreSetMain.TempWidth = Convert.ToInt32(param.TBox1.Text);
                PreSetMain.TempHeight = Convert.ToInt32(param.TBox2.Text);
                PreSetMain.TempLeft = Convert.ToInt32(param.TBox3.Text);
                PreSetMain.TempTop = Convert.ToInt32(param.TBox4.Text);
            }
            catch (Exception ex)
            {
                // An empty or non-numeric size or place box opens no dialog.
                MessageBox.Show(ex.Message,
                    "PreSetList - Input", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            // With no preset selected, the dialog's name starts empty; otherwise it starts with
            // the selected preset's name.
            PreSetMain.TempTitle = param.CBox2.SelectedIndex == -1 ? "" : PreSetItems.PreSetList[param.CBox2.SelectedIndex].NAME;

            // The dialog is owned by the main window and shown modally, so the command returns
            // only after the dialog closes.
            Window2 win = new Window2 { Owner = param.MWindow };
            win.W2TBoxN.Focus();
            win.ShowDialog();
        },

        //canExecute
        param => { return true; }));

        private ICommand _preSetDel;
        public ICommand PreSetDel => _preSetDel ?? (_preSetDel = new RelayCommand<MainWindow>(

        //mehod
        param =>
        {
            // Runs only with a selection, because the canExecute below requires SelectedIndex to
            // be 0 or more.
            if (MessageBox.Show(string.Format(Properties.Resources.MsgBox_DelData, PreSetItems.PreSetList[param.CBox2.SelectedIndex]?.NAME),
            "Delete - Data", MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
            {
                try
                {
                    PreSetItems.PreSetList.RemoveAt(param.CBox2.SelectedIndex);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message,
                    "DELETE - PresetItem", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
        },

        //canExecute
        param =>
        {
            if (param.CBox2.SelectedIndex <= -1) return false;
            return true;
        }));
        #endregion

        private ICommand _helpOpen;
        public ICommand HelpOpen => _helpOpen ?? (_helpOpen = new RelayCommand(
        () =>
        {
            MadoPitanMain MPM = new MadoPitanMain();
            // CurDir comes from MadoPitanMain; the help page is looked for in a help folder under
            // it.
            var file = MPM.CurDir + @"\help\index.html";

            if (System.IO.File.Exists(file))
            {
                //シェル経由で関連付けされているファイルを開く
                try
                {
                    System.Diagnostics.Process.Start(file);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message,
                    "HELP Files - Open", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
            else
            {
                MessageBox.Show(Properties.Resources.MsgBox_HelpNotFound,
                "HELP", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        },
        //canExecute
        () => { return true; }));

        private ICommand _verInfo;
        public ICommand VerInfo => _verInfo ?? (_verInfo = new RelayCommand(

        //mehod
        () =>
        {
            StringBuilder sbVer = new StringBuilder();
            Assembly appAssembly = Assembly.GetExecutingAssembly();

            // The first block holds the assembly name and version, followed by a blank line. The
            // rest adds OS and process bitness, process name and id, culture, machine name and
            // user name.
            sbVer.Append(string.Format(Properties.Resources.MsgBox_VInfo_AppName, appAssembly.GetName().Name) + "Version : " + appAssembly.GetName().Version + Environment.NewLine + "\r\n");

            if (Environment.Is64BitOperatingSystem)
                sbVer.Append("64bit OS / ");
            else
                sbVer.Append("32bit OS / ");

            System.Diagnostics.Process process = System.Diagnostics.Process.GetCurrentProcess();
            if (Environment.Is64BitProcess)
                sbVer.Append("64bit " + string.Format(Properties.Resources.MsgBox_VInfo_Process, process.ProcessName, process.Id) + Environment.NewLine);
            else
                sbVer.Append("32bit " + string.Format(Properties.Resources.MsgBox_VInfo_Process, process.ProcessName, process.Id) + Environment.NewLine);

            sbVer.Append(string.Format(Properties.Resources.MsgBox_VInfo_Culture, Thread.CurrentThread.CurrentCulture.DisplayName));
            sbVer.Append(string.Format(Properties.Resources.MsgBox_VInfo_MachineName, Environment.MachineName));
            sbVer.Append(string.Format(Properties.Resources.MsgBox_VInfo_UserName, Environment.UserName.ToString()));
            MessageBox.Show(sbVer.ToString(), Properties.Resources.Wnd_Title + " - Version");
        },
        //canExecute
        () => { return true; }));

        private ICommand _lngEng;
        public ICommand LngEng => _lngEng ?? (_lngEng = new RelayCommand(
        () =>
        {
            if (ChkLngEngT)
            {
                // When the option is checked, English is selected; unchecked returns to Japanese.
                ResourceService.Current.ChangeCulture("en-US");
            }
            else
            {
                ResourceService.Current.ChangeCulture("ja-JP"); ;
            }

            // The choice is saved even if ChangeCulture reported an error.
            MPcfg.MPCFG.ChkLngEng = ChkLngEngT;

        },
        () => { if (!System.IO.File.Exists(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"en-US\MadoPitan.resources.dll"))) { return false; } else { return true; } }));

        /// <summary>
        /// Handler for a routed close command; it closes the main window captured above.
        /// </summary>
        public void Close(object sender, ExecutedRoutedEventArgs e)
        {
            MW.Close();
        }

        public void CanClose(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
    }
}
