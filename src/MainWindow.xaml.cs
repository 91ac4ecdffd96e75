/*
 * Binds the window to a MadoPitanMain instance and, from the constructor, wires the Close command
 * and restores user settings. It also applies a shared window style and English resources, but
 * only when their DLLs sit beside the executable. Saved presets go into PreSetItems before the
 * combo box is bound, and MadoPitanMain's load and close handlers are attached last.
 */
using MadoPitan.Properties;
using System;
using System.IO;
using System.Configuration;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;

namespace MadoPitan
{
    ///<summary>Madopitan 的母体</summary>
    public partial class MainWindow : Window
    {
        private readonly MadoPitanMain MPM = new MadoPitanMain();
        ///<summary>構築子</summary>
        public MainWindow()
        {
            InitializeComponent();
            DataContext = MPM;
            MPMStart();
        }
        private void MPMStart()
        {
            MPMenu M = new MPMenu();
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Close, M.Close, M.CanClose));
            try
            {   //config file
                // Upgrade runs only while the per-user roaming config file does not exist yet; the
                // migrated color and English flag are then copied into MPcfg and the menu.
                string conf = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoaming).FilePath;
                if (!File.Exists(conf))
                {
                    Settings.Default.Upgrade();
                    MPcfg.MPCFG.STYLE_COLOR = Settings.Default.Color;
                    M.ChkLngEngT = MPcfg.MPCFG.ChkLngEng = Settings.Default.CheckEnglish;
                }
            }
            catch (Exception e) { MessageBox.Show(e.Message, "Upgrade Configuration", MessageBoxButton.OK, MessageBoxImage.Exclamation); }
            // Sets the non-public static KeyboardNavigation.AlwaysShowFocusVisual through
            // reflection, so focus rectangles show even after mouse input.
            typeof(KeyboardNavigation).GetProperty("AlwaysShowFocusVisual", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true, null);  /*FocusVisualStyle*/
            if (File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "uiutl.dll")))
            {
                // The color is read again here because this branch can run without the upgrade
                // branch above.
                MPcfg.MPCFG.STYLE_COLOR = Settings.Default?.Color;
                try
                {
                    ResourceDictionary res = new ResourceDictionary
                    {
                        Source = new Uri("pack://application:,,,/uiutl;component/UI/WindowStyle.xaml", UriKind.RelativeOrAbsolute)
                    };
                    Application.Current.Resources.MergedDictionaries.Add(res);
                    // The lookup must follow the merge, since WndStyle only exists in the merged
                    // dictionary.
                    Style = Application.Current.FindResource("WndStyle") as Style;  /*ｽﾀｲﾙをこのWindow に適応*/
                    MenuStyle.Visibility = Visibility.Visible;
                    SelectBrush.Current.ChangeStyleColor(MPcfg.MPCFG.STYLE_COLOR);
                }
                catch (Exception e) { MessageBox.Show(e.Message, "MRep Load - UIUTL", MessageBoxButton.OK, MessageBoxImage.Exclamation); }
            }
            // Without the en-US satellite assembly, the language menu items are hidden and
            // ChkLngEng is forced false; otherwise LngEng is executed at startup.
            if (!File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"en-US\MadoPitan.resources.dll"))) { LngSep.Visibility = ENGChk.Visibility = Visibility.Collapsed; MPcfg.MPCFG.ChkLngEng = false; }
            else M.LngEng.Execute(null);
            // PresetItems has no default value, so it stays null until presets are saved. The empty
            // list is then bound.
            if (Settings.Default.PresetItems != null)
            {
                try { PreSetItems.PreSetList = Settings.Default.PresetItems; }
                catch (Exception e) { MessageBox.Show(e.Message, "LOAD - PresetItems", MessageBoxButton.OK, MessageBoxImage.Exclamation); }
            }
            CBox2.ItemsSource = PreSetItems.PreSetList;
            // MWLoad is deferred until the window has loaded.
            Loaded += (s, e) =>
            {
                MPM.MWLoad();
            };
            Closing += MPM.MWClose;
        }
    }
}
