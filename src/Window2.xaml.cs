/*
 * Dialog for naming and saving a preset. Its data context is a fresh PreSetMain built from the
 * values MPMenu left in PreSetMain's statics.
 */
using System.Windows;
using System.Windows.Controls;

namespace MadoPitan
{
    public partial class Window2 : Window
    {
        public Window2()
        {
            InitializeComponent();
            STT();
        }
        private void STT()
        {
            DataContext = new PreSetMain();
        }
    }
}
