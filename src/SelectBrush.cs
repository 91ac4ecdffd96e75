/*
 * Switches the colour theme by loading a brush dictionary from the UIUTL assembly into the
 * application resources. It also records the chosen name in the config.
 */
using System;
using System.Windows;

namespace MadoPitan
{
    public class SelectBrush
    {
        public static SelectBrush Current { get; } = new SelectBrush();

        private SelectBrush()
        {
        }

        public void ChangeStyleColor(string BrushName)
        {
            ResourceDictionary dict = new ResourceDictionary();
            // A new dictionary is merged on every call. Later merged dictionaries win on lookup,
            // so the newest theme takes effect.
            Application.Current.Resources.MergedDictionaries.Add(dict);
            string styleName;
            switch (BrushName)
            {
                case "Blue":
                    styleName = "BrushBlue";
                    break;
                case "Green":
                    styleName = "BrushGreen";
                    break;
                case "Orange":
                    styleName = "BrushOrange";
                    break;
                case "Purple":
                    styleName = "BrushPurple";
                    break;
                case "SkyBlue":
                    styleName = "BrushSkyBlue";
                    break;
                case "Red":
                    styleName = "BrushRed";
                    break;
                case "Yellow":
                    styleName = "BrushYellow";
                    break;
                default:
                    // Any unrecognised name, null included, loads BrushNone.
                    styleName = "BrushNone";
                    break;
            }
            try
            {
                dict.Source = new Uri("pack://application:,,,/UIUTL;component/Styles/" + styleName + ".xaml", UriKind.RelativeOrAbsolute);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,
                    "Component - Style", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }

            // The name is stored as passed, not the style name, and it is stored even if loading
            // failed.
            MPcfg.MPCFG.STYLE_COLOR = BrushName;
        }
    }
}
