/*
 * A single shared source of localised strings that notifies listeners when the culture changes, so
 * bound texts can re-read them.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;

namespace MadoPitan
{
    class ResourceService : INotifyPropertyChanged
    {
        static readonly ResourceService current = new ResourceService();
        public static ResourceService Current { get { return current; } }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling member's name when no name is passed.
        /// </summary>
        protected virtual void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        readonly Properties.Resources resources = new Properties.Resources();
        public Properties.Resources Resources { get { return resources; } }

        public void ChangeCulture(string name)
        {
            try
            {
                // GetCultureInfo throws CultureNotFoundException for an unknown name; the culture
                // then stays as it was.
                Properties.Resources.Culture = CultureInfo.GetCultureInfo(name);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,
                    "GetCultureInfo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            // Raised even after a failure; anything bound through Resources re-reads its strings
            // under the current culture.
            RaisePropertyChanged("Resources");
        }
    }
}
