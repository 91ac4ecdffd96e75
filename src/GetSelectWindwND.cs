/*
 * Lists the visible top-level windows of the desktop through Win32 calls, reads the details of one
 * chosen window, and restores or moves that window. GetWindwTitle clears the shared static
 * AppliTitles and has EnumWindows call EnumerateWindowTitle for each top-level window. That
 * callback passes visible windows to PrintCaption, which drops tool windows, untitled windows,
 * cloaked windows and the desktop shell, and swaps ApplicationFrameHost for the process behind the
 * hosted app. GetAppliInfo stores one window's details in the static Appli_Info, and
 * SetAppliWindow applies a new position and size. Both statics are shared by every instance, so a
 * later call replaces what an earlier one stored.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;


namespace MadoPitan
{
    /// <summary>
    /// Window情報取得
    /// </summary>
    public class GetSelectWindowNativeMethods
    {
        /// <summary>
        /// 共通変数
        /// </summary>
        private List<AppliInfo> AppliList_T { set; get; }
        /// <summary>
        /// Details of the window last passed to GetAppliInfo. Because it is static, every instance
        /// and the view model read the same object, and it stays null until the first call.
        /// </summary>
        static public AppliInfo Appli_Info { set; get; }
        [DllImport("user32", EntryPoint = "EnumWindows")]
        private static extern bool EnumWindows(WNDENUMPROC lpEnumFunc, IntPtr lParam);

        /// <summary>
        /// Callback signature for EnumWindows; returning false would stop the enumeration early.
        /// </summary>
        private delegate bool WNDENUMPROC(IntPtr hWnd, IntPtr lParam);
        [DllImport("user32", EntryPoint = "IsWindowVisible")]
        private static extern bool IsWindowVisible(IntPtr hWnd);
        [DllImport("user32", EntryPoint = "IsWindowEnabled")]
        private static extern bool IsWindowEnabled(IntPtr hWnd);
        [DllImport("user32", EntryPoint = "IsWindowUnicode")]
        private static extern bool IsWindowUnicode(IntPtr hWnd);
        [DllImport("user32", EntryPoint = "IsIconic")]
        private static extern bool IsIconic(IntPtr hWnd);
        [DllImport("user32", EntryPoint = "IsZoomed")]
        private static extern bool IsZoomed(IntPtr hWnd);
        [DllImport("user32", EntryPoint = "IsWindow")]
        private static extern Boolean IsWindow(IntPtr hWnd);
        [DllImport("user32", EntryPoint = "GetWindowText", CharSet = CharSet.Unicode)]
        private static extern int GetWindowText(IntPtr hWnd, System.Text.StringBuilder lpString, int nMaxCount);
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern int GetClassName(IntPtr hWnd, System.Text.StringBuilder lpClassName, int nMaxCount);
        [DllImport("user32", EntryPoint = "GetWindowThreadProcessId")]
        private static extern int GetWindowThreadProcessId(IntPtr hWnd, out int lpdwProcessId);
        [DllImport("USER32.DLL", CharSet = CharSet.Auto)]
        private static extern int ShowWindow(IntPtr hWnd, int nCmdShow);
        /// <summary>
        /// Show command that activates a minimized or maximized window and restores it to normal
        /// size; SetAppliWindow uses it before moving the window.
        /// </summary>
        private const int SW_NORMAL = 1;
        /// <summary>
        /// キャプションのないウィンドウの位置とサイズを変更するための関数
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int MoveWindow(IntPtr hwnd, int x, int y, int nWidth, int nHeight, int bRepaint);
        [DllImport("User32.Dll", EntryPoint = "GetWindowRect")]
        private static extern int GetWindowRect(IntPtr hWnd, out RECT rect);
        /// <summary>
        /// Edges in screen coordinates as GetWindowRect fills them, so width is right minus left.
        /// It also serves as the output buffer for DwmGetWindowAttribute, where only the first
        /// field receives data.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        private struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }
        /// <summary>
        /// プロセスのパス取得
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError = true)]
        static extern uint QueryFullProcessImageName([In] IntPtr hProcess, [In] uint flags, [Out] StringBuilder text, [Out] out uint size);
        /// <summary>
        /// Returns the executable's full path for proc. A null proc gives an empty string, and a
        /// failed query gives an error text holding the last Win32 error code. The buffer holds 256
        /// characters.
        /// </summary>
        private string GetPathToApp(Process proc)
        {
            string s = string.Empty;
            if (proc != null)
            {
                uint nCap = 256; // 最初にバッファーのサイズを256文字で指定する
                StringBuilder sbText = new StringBuilder((int)nCap);
                uint Result = 0;

                // If reading proc.Handle or the call itself throws, a warning box appears and
                // Result stays 0, so the error text below is returned instead of a path.
                try
                {
                    // プロセスIDからプロセスのハンドルを取得しているので、プロセスハンドルからプロセス全パスが取得できます
                    Result = QueryFullProcessImageName((IntPtr)proc.Handle, 0, sbText, out nCap);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + "\n" + Result.ToString(), "FullProcessImageName", MessageBoxButton.OK, MessageBoxImage.Warning);
                }

                if (Result != 0)
                {
                    s = sbText.ToString();
                }
                else
                {
                    // Reads the code saved because the import sets SetLastError.
                    int LError = Marshal.GetLastWin32Error();
                    s = "Error = " + LError.ToString() + " when calling GetProcessImageFileName";
                }
            }
            return s;
        }
        /// <summary>
        /// Primary screen and work area sizes, in WPF device-independent units, read once when the
        /// class is first used; later display changes are not picked up. TaskBarHeight is the
        /// height difference, e.g. 1080 - 1040 = 40, and a taskbar on the left or right gives 0.
        /// </summary>
        public static int DispWidth    = (int)SystemParameters.PrimaryScreenWidth;
        public static int DispHeight   = (int)SystemParameters.PrimaryScreenHeight;
        public static int WorkSpaceWidth = (int)SystemParameters.WorkArea.Width;
        public static int WorkSpaceHeight  = (int)SystemParameters.WorkArea.Height; 
        public static int TaskBarHeight = DispHeight - WorkSpaceHeight;
        /// <summary>
        /// Shared list of windows for display. GetWindwTitle refills it, so an index into it is
        /// only valid until the next refresh.
        /// </summary>
        public static ObservableCollection<WindowTitleH> AppliTitles { get; set; } = new ObservableCollection<WindowTitleH>();
        /// <summary>
        /// Rebuilds AppliTitles in enumeration order. EnumWindows calls back synchronously on this
        /// thread, so the list is complete when the call returns.
        /// </summary>
        public void GetWindwTitle()
        {
            AppliTitles?.Clear();
            try
            {
                // The delegate only has to stay alive for this call, because the enumeration
                // finishes before EnumWindows returns.
                EnumWindows(new WNDENUMPROC(EnumerateWindowTitle), IntPtr.Zero);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "EnumWindows", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
        /// <summary>
        /// Runs once per top-level window. It always returns true, so the enumeration covers every
        /// window even when one is skipped.
        /// </summary>
        private static bool EnumerateWindowTitle(IntPtr hWnd, IntPtr lParam)
        {
            if (IsWindowVisible(hWnd))
            {
                // A window whose process exits meanwhile is left out, and the listing goes on.
                try { PrintCaption(hWnd); }
                catch (ArgumentException) { }
                catch (InvalidOperationException) { }
            }
            return true;
        }
        /// <summary>
        /// GWL_EXSTYLE selects the extended style word, and WS_EX_TOOLWINDOW marks floating tool
        /// windows, which are left out of the list.
        /// </summary>
        private const int GWL_EXSTYLE = -20;
        private const int WS_EX_TOOLWINDOW = 0x00000080;
        /// <summary>
        /// 32-bit user32 exports only GetWindowLong, while 64-bit exports GetWindowLongPtr.
        /// PrintCaption picks one by Environment.Is64BitProcess.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        private static extern int GetWindowLongPtr32(IntPtr hWnd, int nIndex);
        [DllImport("user32.dll", EntryPoint = "GetWindowLongPtr")]
        private static extern int GetWindowLongPtr64(IntPtr hWnd, int nIndex);
        [DllImport("dwmapi.dll")]
        private static extern int DwmGetWindowAttribute(IntPtr hWnd, int dwAttribute, out RECT lpRect, int cbAttribute);
        /// <summary>
        /// Applies the filters in order and adds one WindowTitleH entry for each window that passes
        /// them all. The cheap style and title checks run before the process is opened.
        /// </summary>
        private static void PrintCaption(IntPtr hWnd)
        {
            int nStyle;
            if (Environment.Is64BitProcess)
            {
                nStyle = GetWindowLongPtr64(hWnd, GWL_EXSTYLE);
            }
            else
            {
                nStyle = GetWindowLongPtr32(hWnd, GWL_EXSTYLE);
            }
            //ツールウィンドウの場合は、スキップ
            if ((nStyle & WS_EX_TOOLWINDOW) != 0)
            {
                return;
            }

            // The capacity includes the terminator, so titles longer than 4095 characters are cut
            // off.
            System.Text.StringBuilder lptrString = new System.Text.StringBuilder(4096);
            GetWindowText(hWnd, lptrString, lptrString.Capacity);

            //タイトル無しは、スキップ
            if (String.IsNullOrEmpty(lptrString.ToString()))
            {
                return;
            }

            //不要なウィンドウを抜く
            if (lptrString.ToString() == "Program Manager")
            {
                return;
            }


            int ProcId;
            // Only the process id written to ProcId is used; the returned thread id is ignored.
            GetWindowThreadProcessId(hWnd, out ProcId);
            // Throws if the process has already exited between enumeration and this call; the
            // exception is caught by EnumerateWindowTitle, which leaves this window out.
            Process p = System.Diagnostics.Process.GetProcessById(ProcId);
            //ウィンドウがクローク (DWMWA_CLOAKED) されているかで判断
            RECT DwmRect;
            // Attribute 14 (DWMWA_CLOAKED) writes one DWORD, into left; a cloaked window gives
            // non-zero and is skipped here.
            DwmGetWindowAttribute(hWnd, 14, out DwmRect, Marshal.SizeOf(typeof(int)));
            if (DwmRect.left != 0)
            {
                return;
            }

            //MicrosoftのModern UIアプリはプロセス名がApplicationFrameHostになるので本プロセスを探す
            if (p.ProcessName == "ApplicationFrameHost")
            {
                // The frame window belongs to ApplicationFrameHost, while the app's own process
                // owns the CoreWindow child, so that child's owner replaces ProcId.
                GetWindowThreadProcessId(FindWindowEx(hWnd, IntPtr.Zero, "Windows.UI.Core.CoreWindow", null), out ProcId);
                p = System.Diagnostics.Process.GetProcessById(ProcId);
            }

            // The handle is kept so that a later selection queries this exact window through
            // GetAppliInfo.
            AppliTitles.Add(new WindowTitleH
            {
                AppWndTitle = lptrString.ToString(),
                AppWndProcess = p.ProcessName,
                AppWndHandle = hWnd
            });
        }
        /// <summary>
        /// When WndMinMax is true, the window is first restored to its normal state. It is then
        /// moved and sized in screen pixels, and the last argument 1 asks it to repaint.
        /// </summary>
        public void SetAppliWindow(IntPtr hWnd, bool WndMinMax, int WndPosL, int WndPosT, int WndW, int WndH)
        {
            if (WndMinMax)
            {
                ShowWindow(hWnd, SW_NORMAL);
            }
            MoveWindow(hWnd, WndPosL, WndPosT, WndW, WndH, 1);
        }

        /// <summary>
        /// Window Top left bottom right
        /// Window Title
        /// プロセス名,タイトル,class名,プロセスファイル名,プロセスPID,プロセスハンドル,IsWIndow,IsVisible,IsEnabled,IsUnicode
        /// </summary>
        /// <param name="hWnd"></param>
        /// <returns></returns>
        public List<AppliInfo> GetAppliInfo(IntPtr hWnd)
        {
            // A new list on each call. The window's details go to the static Appli_Info, which
            // callers such as CBox1SelItem read after this returns.
            AppliList_T = new List<AppliInfo>();
            System.Text.StringBuilder itemText = new System.Text.StringBuilder(4096);
            GetWindowText(hWnd, itemText, itemText.Capacity);
            System.Text.StringBuilder className = new System.Text.StringBuilder(256);
            GetClassName(hWnd, className, className.Capacity);
            int ProcId;
            GetWindowThreadProcessId(hWnd, out ProcId);
            // Throws ArgumentException if the process has already ended; nothing in this method
            // catches it, so it reaches the caller.
            Process p = System.Diagnostics.Process.GetProcessById(ProcId);
            //ウィンドウがクローク (DWMWA_CLOAKED) されているかで判断
            RECT DwmRect;
            DwmGetWindowAttribute(hWnd, 14, out DwmRect, Marshal.SizeOf(typeof(int)));

            //MicrosoftのModern UIアプリはプロセス名がApplicationFrameHostになるので本プロセスを探す
            if ((DwmRect.left == 0) && (p.ProcessName == "ApplicationFrameHost"))
            {
                // Same substitution as in PrintCaption, but only for an uncloaked frame; a cloaked
                // frame keeps ApplicationFrameHost as its process.
                GetWindowThreadProcessId(FindWindowEx(hWnd, IntPtr.Zero, "Windows.UI.Core.CoreWindow", null), out ProcId);
                p = System.Diagnostics.Process.GetProcessById(ProcId);
            }

            RECT WinItemRect;
            // Outer bounds in screen coordinates; the view model derives width and height from
            // them.
            GetWindowRect(hWnd, out WinItemRect);

            // Built in full before assignment, so readers of Appli_Info never see a half-filled
            // object. GetPathToApp and the id are read while p is still open.
            Appli_Info = new AppliInfo
            {
                AppWndProcess = p.ProcessName,
                AppWndTitle = itemText.ToString(),
                AppWndClass = className.ToString(),
                AppPath = GetPathToApp(p),
                AppPId = p.Id.ToString(),
                AppWndHandle = hWnd,
                AppWndIsWindow = IsWindow(hWnd),
                AppWndIsWindowVisible = IsWindowVisible(hWnd),
                AppWndIsWindowEnabled = IsWindowEnabled(hWnd),
                AppWndIsWindowUnicode = IsWindowUnicode(hWnd),
                AppWndIsIconic = IsIconic(hWnd),
                AppWndIsZoomed= IsZoomed(hWnd),
                AppWndTop = WinItemRect.top,
                AppWndLeft = WinItemRect.left,
                AppWndBottom = WinItemRect.bottom,
                AppWndRight = WinItemRect.right,
                DispW = DispWidth,
                DispH = DispHeight,
                WorkSpaceW = WorkSpaceWidth,
                WorkSpaceH = WorkSpaceHeight,
                TaskBarH = TaskBarHeight
            };
            // Runs only after every field that reads p has been set; the snapshot keeps strings,
            // not the Process.
            p.Dispose();

            return AppliList_T;
        }
        /// <summary>
        /// True while the handle still names an existing window; a handle from an older listing
        /// whose window has closed gives false.
        /// </summary>
        public bool HasWindow(IntPtr hWnd)
        {
            return IsWindow(hWnd);
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);
    }
    /// <summary>
    /// One row of the window list: the title as shown, the owning process name after the
    /// ApplicationFrameHost substitution, and the handle.
    /// </summary>
    public class WindowTitleH
    {
        public string AppWndTitle { get; set; }
        public IntPtr AppWndHandle { get; set; }
        public string AppWndProcess { get; set; }
    }
    /// <summary>
    /// Snapshot of one window taken by GetAppliInfo; its values do not follow later changes to the
    /// window.
    /// </summary>
    public class AppliInfo
    {
        public string AppWndProcess { get; set; }
        public string AppWndTitle { get; set; }
        public string AppWndClass { get; set; }
        public string AppPath { get; set; }
        /// <summary>
        /// Process id stored as text.
        /// </summary>
        public string AppPId { get; set; }
        public IntPtr AppWndHandle { get; set; }
        public bool AppWndIsWindow { get; set; }
        public bool AppWndIsWindowVisible { get; set; }
        public bool AppWndIsWindowEnabled { get; set; }
        public bool AppWndIsWindowUnicode { get; set; }
        public bool AppWndIsIconic { get; set; }
        public bool AppWndIsZoomed { get; set; }
        /// <summary>
        /// Edges from GetWindowRect in screen pixels; width is AppWndRight - AppWndLeft, e.g. 900 -
        /// 100 = 800.
        /// </summary>
        public int AppWndTop { get; set; }
        public int AppWndBottom { get; set; }
        public int AppWndLeft { get; set; }
        public int AppWndRight { get; set; }
        /// <summary>
        /// Copies of the static screen and work area sizes at snapshot time, in WPF units.
        /// </summary>
        public int DispW { get; set; }
        public int DispH { get; set; }
        public int WorkSpaceW { get; set; }
        public int WorkSpaceH { get; set; }
        public int TaskBarH { get; set; }
    }
}
