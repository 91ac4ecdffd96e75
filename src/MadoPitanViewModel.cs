/*
 * View model of the main window: it lists windows, shows the details of the chosen one, and edits
 * a target position and size that ApplySizPos applies. Choosing an index sets CBox1SelItem, which
 * calls GetAppliInfo, reads the shared Appli_Info, and fills SelectedWindowData and the four
 * geometry properties. If that window has gone, it refreshes the list and resets everything
 * instead. The SetPos commands compute centre or corner positions from the work area and the
 * current size. PreSetSizPos copies a stored preset into the text boxes, and MWClose saves colour,
 * language and presets to the settings.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Diagnostics;
using System.IO;


namespace MadoPitan
{
    public class MadoPitanMain : INotifyPropertyChanged
    {
        /// <summary>
        /// SelectedItemChangedだと、選択しなおしができず
        /// </summary>
        private static readonly PropertyChangedEventArgs SelectedWindowDataChangedEventArgs = new PropertyChangedEventArgs(nameof(SelectedWindowData));
        /// <summary>
        /// Cached event arguments, one per notifying property, so raising a change allocates
        /// nothing.
        /// </summary>
        private static readonly PropertyChangedEventArgs CBox1SelItemChangedEventArgs = new PropertyChangedEventArgs(nameof(CBox1SelItem));
        private static readonly PropertyChangedEventArgs CBox2SelItemChangedEventArgs = new PropertyChangedEventArgs(nameof(CBox2SelItem));
        private static readonly PropertyChangedEventArgs AppliWidthChangedEventArgs = new PropertyChangedEventArgs(nameof(AppliWidth));
        private static readonly PropertyChangedEventArgs AppliHeightChangedEventArgs = new PropertyChangedEventArgs(nameof(AppliHeight));
        private static readonly PropertyChangedEventArgs WndInfoChangedEventArgs = new PropertyChangedEventArgs(nameof(WndInfo));
        private static readonly PropertyChangedEventArgs AppliTopChangedEventArgs = new PropertyChangedEventArgs(nameof(AppliTop));
        private static readonly PropertyChangedEventArgs AppliLeftChangedEventArgs = new PropertyChangedEventArgs(nameof(AppliLeft));

        public MPMenu MpMenu { get; private set; } = new MPMenu();
        /// <summary>
        /// Folder of the executable, set in the constructor.
        /// </summary>
        public string CurDir = "";
        /// <summary>
        /// Screen sizes read once at type load. TaskBarH relies on DispH and WorkSpaceH being set
        /// first, which holds because static initialisers run in text order.
        /// </summary>
        static public int DispW{ get; set; } = (int)SystemParameters.PrimaryScreenWidth;
        static public int DispH { get; set; } = (int)SystemParameters.PrimaryScreenHeight;
        static public int WorkSpaceW { get; set; } = (int)SystemParameters.WorkArea.Width;
        static public int WorkSpaceH { get; set; } = (int)SystemParameters.WorkArea.Height;
        static public int TaskBarH { get; set; } = DispH - WorkSpaceH; 

        /// <summary>
        /// Used for listing, existence checks and moving; the window details themselves live in
        /// static members of that class.
        /// </summary>
        GetSelectWindowNativeMethods gsWnd = new GetSelectWindowNativeMethods();

        /// <summary>
        /// -1 means no selection, matching the value WPF uses for SelectedIndex when nothing is
        /// chosen.
        /// </summary>
        private string _selectedWindowData = "";
        private int _cBox1SelItem = -1;
        private int _cBox2SelItem = -1;

        public MadoPitanMain()
        {
            // args[0] is the program path, so CurDir becomes its folder.
            string[] args = System.Environment.GetCommandLineArgs();
            CurDir = System.IO.Path.GetDirectoryName(args[0]);

        }
        /// <summary>
        /// Fills the window list once at start-up.
        /// </summary>
        public void MWLoad()
        {
            gsWnd.GetWindwTitle();
        }
        private System.Windows.Input.ICommand _reGetVisibleWindow;
        public ICommand ReGetVisibleWindow
        {
            //System.Windows.Input.ICommand型のpublicプロパティを定義しておきます。このとき、実際に返す値は、自動生成されたRelayCommand型のインスタンスになります。

            get
            {
                // Created on first access and cached, so every binding gets the same command
                // instance.
                return _reGetVisibleWindow ??
                    (_reGetVisibleWindow = new RelayCommand(() =>
                    {
                        // Refreshes the list and then clears the selection and details. Setting
                        // CBox1SelItem to -1 returns early in its setter without looking up a
                        // window.
                        gsWnd.GetWindwTitle();
                        // string選択しているアイテム情報
                        SelectedWindowData = "";
                        // ComboBox1選択インデックス番号
                        CBox1SelItem = -1;
                        WndInfo = "";
                        // The geometry setters ignore negative values, so 0 is the lowest value
                        // they can take.
                        AppliWidth = 0;
                        AppliHeight = 0;
                        AppliTop = 0;
                        AppliLeft = 0;
                        return;

                    }, () =>
                    {
                        // The refresh is always enabled.
                        return true;
                    }));
            }
        }
        private ICommand _setPosCenter;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Multiline text describing the chosen window. A null value is ignored, so the previous
        /// text stays.
        /// </summary>
        public string SelectedWindowData
        {
            get { return _selectedWindowData; }
            set
            {
                if (_selectedWindowData != value && value != null)
                {
                    _selectedWindowData = value;
                    PropertyChanged?.Invoke(this, SelectedWindowDataChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Index into AppliTitles of the chosen window. A new index reads that window's details and
        /// copies its geometry into AppliWidth, AppliHeight, AppliTop and AppliLeft; -1 only stores
        /// the value. The change event comes last, after all other properties are set.
        /// </summary>
        public int CBox1SelItem
        {
            get { return _cBox1SelItem; }
            set
            {
                if (_cBox1SelItem != value)
                {
                    _cBox1SelItem = value;
                    if (_cBox1SelItem == -1)
                        return;

                    // A fresh instance is enough because GetAppliInfo writes the static
                    // Appli_Info, which the next line reads.
                    GetSelectWindowNativeMethods gsWndh = new GetSelectWindowNativeMethods();
                    // Throws if value is outside AppliTitles or the window's process has ended;
                    // the setter does not catch either case.
                    gsWndh.GetAppliInfo(GetSelectWindowNativeMethods.AppliTitles[value].AppWndHandle);
                    AppliInfo InfoTemp = GetSelectWindowNativeMethods.Appli_Info;

                    // Checked after the lookup: a handle that no longer names a window leads to a
                    // message, a fresh list and a full reset.
                    if(!gsWnd.HasWindow(GetSelectWindowNativeMethods.AppliTitles[value].AppWndHandle))
                    {
                        MessageBox.Show(
                            string.Format ("{0}\nProcess : {1}\nTitle : {2}\nHandle : {3}",
                            MadoPitan.Properties.Resources.MsgBox_NotFoundWnd,
                            GetSelectWindowNativeMethods.AppliTitles[value].AppWndProcess,
                            GetSelectWindowNativeMethods.AppliTitles[value].AppWndTitle,
                            GetSelectWindowNativeMethods.AppliTitles[value].AppWndHandle),
                            "Missing", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        // The refresh replaces AppliTitles, so the old index means nothing any
                        // more; the -1 below is stored without a lookup.
                        gsWnd.GetWindwTitle();
                        // string選択しているアイテム情報
                        SelectedWindowData = "";
                        // ComboBox1選択インデックス番号
                        CBox1SelItem = -1;
                        WndInfo = "";
                        AppliWidth = 0;
                        AppliHeight = 0;
                        AppliTop = 0;
                        AppliLeft = 0;
                        return;
                    }

                    // Width and height are derived from the edges, e.g. left 100 and right 900
                    // give width 800.
                    SelectedWindowData =
                        "Process : " + InfoTemp.AppWndProcess +
                        "\nTITLE : " + InfoTemp.AppWndTitle +
                        "\nClass : " + InfoTemp.AppWndClass +
                        "\nPath : " + InfoTemp.AppPath +
                        "\nPID : " + InfoTemp.AppPId + "\n" +
                        string.Format("Handle : {0}\n", InfoTemp.AppWndHandle) +
                        string.Format("Is Window : {0}\n", InfoTemp.AppWndIsWindow) +
                        string.Format("Is Window Visible : {0}\n", InfoTemp.AppWndIsWindowVisible) +
                        string.Format("Is Window Enabled : {0}\n", InfoTemp.AppWndIsWindowEnabled) +
                        string.Format("Is Window Unicode : {0}\n", InfoTemp.AppWndIsWindowUnicode) +
                        string.Format("Is Iconic : {0}\n", InfoTemp.AppWndIsIconic) +
                        string.Format("Is Zoomed : {0}\n", InfoTemp.AppWndIsZoomed) +
                        string.Format("Window Width : {0}\n", InfoTemp.AppWndRight - InfoTemp.AppWndLeft) +
                        string.Format("Window Heght : {0}\n", InfoTemp.AppWndBottom - InfoTemp.AppWndTop) +
                        string.Format("Window Top : {0}\n", InfoTemp.AppWndTop) +
                        string.Format("Window Bottom : {0}\n", InfoTemp.AppWndBottom) +
                        string.Format("Window Left : {0}\n", InfoTemp.AppWndLeft) +
                        string.Format("Window Right : {0}\n", InfoTemp.AppWndRight) +
                        string.Format("Display Width : {0}\n", InfoTemp.DispW) +
                        string.Format("Display Height : {0}\n", InfoTemp.DispH) +
                        string.Format("WorkSpace Width : {0}\n", InfoTemp.WorkSpaceW) +
                        string.Format("WorkSpacey Height : {0}\n", InfoTemp.WorkSpaceH) +
                        string.Format("TaskBar Height : {0}\n", InfoTemp.TaskBarH);

                    // Copies the edges into the editable values. A negative top or left, as for a
                    // window partly off screen, is rejected by the setter, which keeps its
                    // previous value.
                    AppliWidth = InfoTemp.AppWndRight - InfoTemp.AppWndLeft;
                    AppliHeight = InfoTemp.AppWndBottom - InfoTemp.AppWndTop;
                    AppliTop = InfoTemp.AppWndTop;
                    AppliLeft = InfoTemp.AppWndLeft;
                    WndInfo = "";
                    // For a minimized window all four values go to 0 and WndInfo shows the
                    // minimized text. For a maximized window only top and left go to 0, and the
                    // size is kept.
                    if (InfoTemp.AppWndIsIconic == true)
                    {
                        AppliTop = 0;
                        AppliLeft = 0;
                        AppliWidth = 0;
                        AppliHeight = 0;
                        WndInfo = MadoPitan.Properties.Resources.WndTextMsg_Min;
                    }
                    else if(InfoTemp.AppWndIsZoomed == true)
                    {
                        WndInfo = MadoPitan.Properties.Resources.WndTextMsg_Max;
                        AppliTop = 0;
                        AppliLeft = 0;
                    }

                    // Raised last, so listeners see the new details and geometry already in place.
                    PropertyChanged?.Invoke(this, CBox1SelItemChangedEventArgs);
                }
            }
        }
        /// <summary>
        /// Centres the window in the work area using the current size; e.g. (1040 - 600) / 2 = 220
        /// for top. The division is in double, so an odd difference keeps a half. A window larger
        /// than the work area gives a negative result, which the setter ignores.
        /// </summary>
        public ICommand SetPosCenter
        {
            get { 
                return _setPosCenter ?? (_setPosCenter = new RelayCommand<MainWindow>(param=>
                    {
                        AppliTop = (GetSelectWindowNativeMethods.WorkSpaceHeight - AppliHeight) / 2;
                        AppliLeft = (GetSelectWindowNativeMethods.WorkSpaceWidth - AppliWidth) / 2;
                    },
                    param => {
                        // Enabled only while CBox1 of the passed MainWindow has a selection; param
                        // is dereferenced directly.
                        if (param.CBox1.SelectedIndex == -1)
                            return false;
                        return true;
                    }
            ));
            }
        }
        private ICommand _setPosLB;
        public ICommand SetPosLB
        {
            get
            {
                return _setPosLB ?? (_setPosLB = new RelayCommand<MainWindow>(param => {
                    // Bottom-left of the work area: top is work height minus window height, e.g.
                    // 1040 - 600 = 440.
                    AppliTop = GetSelectWindowNativeMethods.WorkSpaceHeight - AppliHeight;
                    AppliLeft = 0;
                    },
                    param => {
                        if (param.CBox1.SelectedIndex == -1)
                            return false;
                        return true;
                    }
            ));
            }

        }
         private ICommand _setPosRT;
        public ICommand SetPosRT
        {
            get
            {
                return _setPosRT ?? (_setPosRT = new RelayCommand<MainWindow>(param => {
                    AppliTop = 0;
                    // Top-right: left is work width minus window width, e.g. 1920 - 800 = 1120.
                    AppliLeft = GetSelectWindowNativeMethods.WorkSpaceWidth - AppliWidth;
                },
                    param => {
                        if (param.CBox1.SelectedIndex == -1)
                            return false;
                        return true;
                    }

            ));
            }
        }
        private ICommand _setPosRB;
        public ICommand SetPosRB
        {
            get
            {
                return _setPosRB ?? (_setPosRB = new RelayCommand<MainWindow>(param => {
                    // Bottom-right combines both formulas.
                    AppliTop = GetSelectWindowNativeMethods.WorkSpaceHeight - AppliHeight;
                    AppliLeft = GetSelectWindowNativeMethods.WorkSpaceWidth - AppliWidth;
                },
                param => {
                        if (param.CBox1.SelectedIndex == -1)
                            return false;
                        return true;
                    }
            ));
            }
        }
        private ICommand _preSetSizPos;
        public ICommand PreSetSizPos
        {
            get
            {
                return _preSetSizPos ?? (_preSetSizPos = new RelayCommand<MainWindow>(param => {
                    // Copies width, height, left and top of the chosen preset into the four text
                    // boxes.
                    int index_t = param.CBox2.SelectedIndex;
                    param.TBox1.Text = PreSetItems.PreSetList[index_t].WIDTH.ToString();
                    param.TBox2.Text = PreSetItems.PreSetList[index_t].HEIGHT.ToString();
                    param.TBox3.Text = PreSetItems.PreSetList[index_t].LEFT.ToString();
                    param.TBox4.Text = PreSetItems.PreSetList[index_t].TOP.ToString();
                    // A preset chosen below the top is moved to index 0 and selected there, so the
                    // most recently used preset comes first. Index 0 stays where it is.
                    if (index_t > 0)
                    {
                        PreSetItems.PreSetList.Move(index_t, 0);
                        CBox2SelItem = 0;
                    }
                }, 
                param => {
                        // Disabled while CBox2 has no selection, so index_t is never -1 when the
                        // action runs.
                        if (param.CBox2.SelectedIndex <= -1)
                            return false;
                        return true;
                    }
            ));
            }
        }
        private ICommand _applySizPos;
        public ICommand ApplySizPos
        {
            get
            {
                return _applySizPos ?? (_applySizPos = new RelayCommand<MainWindow>(param => {
                    // Works on the window last read by GetAppliInfo, not on the current list
                    // entry.
                    AppliInfo pWndInfo = GetSelectWindowNativeMethods.Appli_Info;
                    if (gsWnd.HasWindow(pWndInfo.AppWndHandle))
                    {
                        // Restores the window first if the snapshot said minimized or maximized.
                        // The doubles are cast to int, dropping any fraction, e.g. 219.5 becomes
                        // 219.
                        gsWnd.SetAppliWindow(
                            GetSelectWindowNativeMethods.Appli_Info.AppWndHandle,
                            GetSelectWindowNativeMethods.Appli_Info.AppWndIsIconic || GetSelectWindowNativeMethods.Appli_Info.AppWndIsZoomed,
                            (int)AppliLeft,
                            (int)AppliTop,
                            (int)AppliWidth,
                            (int)AppliHeight
                            );
                    }
                    else
                    {
                        // The window has gone: show a message, refresh the list and reset the same
                        // way the refresh command does.
                        MessageBox.Show(
                            string.Format("{0}\nProcess : {1}\nTitle : {2}\nHandle : {3}",
                            MadoPitan.Properties.Resources.MsgBox_NotFoundWnd,
                            pWndInfo.AppWndProcess,
                            pWndInfo.AppWndTitle,
                            pWndInfo.AppWndHandle),
                            "Missing",MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        gsWnd.GetWindwTitle();
                        // string選択しているアイテム情報
                        SelectedWindowData = "";
                        // ComboBox1選択インデックス番号
                        CBox1SelItem = -1;
                        WndInfo = "";
                        AppliWidth = 0;
                        AppliHeight = 0;
                        AppliTop = 0;
                        AppliLeft = 0;
                        return;
                    }
                  },
                param => {
                        if (param.CBox1.SelectedIndex == -1)
                            return false;
                        return true;
                    }
            ));
            }
        }
        /// <summary>
        /// Index of the chosen preset; -1 is stored without raising the change event.
        /// </summary>
        public int CBox2SelItem
        {
            get { return _cBox2SelItem; }
            set
            {
                if (_cBox2SelItem != value)
                {
                    _cBox2SelItem = value;
                    if (_cBox2SelItem == -1)
                        return;
                    PropertyChanged?.Invoke(this, CBox2SelItemChangedEventArgs);
                }
            }
        }
        /// <summary>
        /// Target width in pixels. Unchanged or negative values are ignored and raise no event.
        /// </summary>
        private double _appliWidth;

        public double AppliWidth
        {
            get { return _appliWidth; }
            set
            {
                if (_appliWidth != value && value >= 0)
                {
                    _appliWidth = value;
                    PropertyChanged?.Invoke(this, AppliWidthChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Target height; the same rules as AppliWidth apply.
        /// </summary>
        private double _appliHeight;
        public double AppliHeight
        {
            get { return _appliHeight; }
            set
            {
                if (_appliHeight != value && value >= 0)
                {
                    _appliHeight = value;
                    PropertyChanged?.Invoke(this, AppliHeightChangedEventArgs);
                }
            }
        }
        /// <summary>
        /// Note on the window state: empty, or the minimized or maximized text from resources.
        /// </summary>
        private string _wndInfo;
        public string WndInfo
        {
            get { return _wndInfo; }
            set
            {
                if (_wndInfo != value)
                {
                    _wndInfo = value;
                    PropertyChanged?.Invoke(this, WndInfoChangedEventArgs);
                }
            }
        }
        /// <summary>
        /// Target top edge; negative values are ignored.
        /// </summary>
        private double _appliTop;
        public double AppliTop
        {
            get { return _appliTop; }
            set
            {
                if (_appliTop != value && value >= 0)
                {
                    _appliTop = value;
                    PropertyChanged?.Invoke(this, AppliTopChangedEventArgs);
                }
            }
        }
        /// <summary>
        /// Target left edge; negative values are ignored.
        /// </summary>
        private double _appliLeft;
        public double AppliLeft
        {
            get { return _appliLeft; }
            set
            {
                if (_appliLeft != value && value >= 0)
                {
                    _appliLeft = value;
                    PropertyChanged?.Invoke(this, AppliLeftChangedEventArgs);
                }
            }
        }
        /// <summary>
        /// Handles the window closing: copies colour, language choice and presets into the user
        /// settings and saves them. The close is never cancelled here.
        /// </summary>
        public void MWClose(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Properties.Settings.Default.Color = MPcfg.MPCFG.STYLE_COLOR;
            Properties.Settings.Default.CheckEnglish = MPcfg.MPCFG.ChkLngEng;
            Properties.Settings.Default.PresetItems = PreSetItems.PreSetList;
            Properties.Settings.Default.Save();
        }

    }
    /// <summary>
    /// Single instance holding the style colour and language choice; the private constructor leaves
    /// MPCFG as the only instance. ChkLngEng starts from the saved setting, while STYLE_COLOR
    /// starts at None.
    /// </summary>
    public class MPcfg
    {
        public string STYLE_COLOR { get; set; } = "None";
        public bool ChkLngEng { get; set;} = Properties.Settings.Default.CheckEnglish;


        private MPcfg() { }

        public static MPcfg MPCFG { get; } = new MPcfg();
    }
}
