/*
 * View model of the preset dialog. MPMenu fills the static Temp fields, and each new instance
 * copies them into its Set properties, clamping sizes and positions to the screen work area. The
 * OK command parses the dialog's boxes and asks before replacing a preset of the same name. It
 * then inserts the new preset at the top of the shared list, selects it in the main window and
 * closes the dialog.
 */
using System.Windows;
using System.Windows.Input;

namespace MadoPitan
{
    class PreSetMain
    {
        /// <summary>
        /// Handed over from MPMenu before the dialog is created, and read only in the constructor.
        /// </summary>
        public static int TempHeight { get; set; }
        public static int TempWidth { get; set; }
        public static int TempLeft { get; set; }
        public static int TempTop { get; set; }

        public static string TempTitle { get; set; }
        public static bool OKButtonYN { get; set; }

        public PreSetMain()
        {
            SetVal();
        }

        /// <summary>
        /// Used by BtnOK to select the newly inserted preset in the main window's combo box.
        /// </summary>
        private MainWindow MW = (MainWindow)Application.Current.MainWindow;

        private void SetVal()
        {
            SetWidth = TempWidth;
            SetHeight = TempHeight;
            SetLeft = TempLeft;
            SetTop = TempTop;
            SetTitle = TempTitle;
        }

        private double _setWidth;
        public double SetWidth
        {
            get { return _setWidth; }
            // Clamped to the range 0 to the work area width. For example, with a 1920-pixel work
            // area, 2500 becomes 1920 and -10 becomes 0.
            set
            {
                if (value < 0) value = 0;
                if (value > (int)SystemParameters.WorkArea.Width)
                    value = (int)SystemParameters.WorkArea.Width;
                _setWidth = value;
            }
        }
        private double _setHeight;
        public double SetHeight
        {
            get { return _setHeight; }
            set
            {
                if (value < 0) value = 0;
                if (value > (int)SystemParameters.WorkArea.Height)
                    value = (int)SystemParameters.WorkArea.Height;
                _setHeight = value;
            }
        }

        private double _setLeft;
        public double SetLeft
        {
            get { return _setLeft; }
            set
            {
                if (value < 0) value = 0;
                // The horizontal position uses the width bound; the vertical one below uses the
                // height bound.
                if (value > (int)SystemParameters.WorkArea.Width)
                    value = (int)SystemParameters.WorkArea.Width;
                _setLeft = value;
            }
        }
        private double _setTop;
        public double SetTop
        {
            get { return _setTop; }
            set
            {
                if (value < 0) value = 0;
                if (value > (int)SystemParameters.WorkArea.Height)
                    value = (int)SystemParameters.WorkArea.Height;
                _setTop = value;
            }
        }

        private string _setTitle;
        public string SetTitle
        {
            get { return _setTitle; }
            set
            {
                _setTitle = value;
            }
        }

        private ICommand _btnOK;
        public ICommand BtnOK => _btnOK ?? (_btnOK = new RelayCommand<Window2>(
        //mehod
        param =>
        {
            // The name is taken as typed; canExecute already requires it to be non-blank.
            var IN = param.W2TBoxN.Text;
            int IW, IH, IT, IL;
            try
            {
                // int.Parse throws FormatException on non-numeric text and OverflowException on a
                // value above int.MaxValue.
                IW = int.Parse(param.W2TBoxW.Text);
                IH = int.Parse(param.W2TBoxH.Text);
                IT = int.Parse(param.W2TBoxT.Text);
                IL = int.Parse(param.W2TBoxL.Text);
            }
            catch (System.Exception ex)
            {
                // Empty or non-numeric text leaves the dialog open with no change to the list.
                MessageBox.Show(ex.Message,
                "PreSetData - Input", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            //同名データがないかチェック
            for (int i = 0; i < PreSetItems.PreSetList.Count; i++)
            {
                // Names match case-insensitively under the current culture, so "Home" and "HOME"
                // count as the same preset.
                if (PreSetItems.PreSetList[i].NAME.Equals(IN, System.StringComparison.CurrentCultureIgnoreCase))
                {
                    if (MessageBox.Show(string.Format(Properties.Resources.MsgBox_NameCheck, IN),
                        "Confirmation - Name | add data" + i.ToString(), MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
                    {
                        try
                        {
                            PreSetItems.PreSetList.RemoveAt(i);
                        }
                        catch (System.Exception ex)
                        {
                            MessageBox.Show(ex.Message,
                            "PreSetData - RemoveAt", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        // Only the first match is handled; the loop stops after the removal, so
                        // the index is not reused.
                        break;
                    }
                    else
                    {
                        // Declining keeps the existing preset and leaves the dialog open for a
                        // different name.
                        return;
                    }
                }
            }

            //PreSetData.PreSetListに新たに登録
            try
            {
                // New presets go to index 0, so the list runs newest first.
                PreSetItems.PreSetList.Insert(0,
                    new PreSetItem
                    {
                        NAME = IN,
                        WIDTH = IW,
                        HEIGHT = IH,
                        TOP = IT,
                        LEFT = IL
                    }
                );
                // Selecting index 0 shows the new preset in the main window's combo box.
                MW.CBox2.SelectedIndex = 0;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message,
                "PreSetData - Insert", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }

            // The dialog closes after an insert, even one that reported an error.
            param.PSWnd.Close();
        },

        //canExecute
        param =>
        {
            // OK stays disabled until the name box holds a non-whitespace character.
            if (string.IsNullOrWhiteSpace(param.W2TBoxN.Text)) return false;
            return true;
        }));
    }
}
