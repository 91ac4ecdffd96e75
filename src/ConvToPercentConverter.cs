/*
 * Turns a pixel value into a percentage of the screen work area for display. The parameter chooses
 * whether width or height is the divisor. Conversion back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;

namespace MadoPitan
{
    class ConvToPercentConverter : IValueConverter
    {
        /// <summary>
        /// The work area size is read once, when the converter is created, so later changes to the
        /// work area are not picked up.
        /// </summary>
        int WorkSpaceWidth = (int)SystemParameters.WorkArea.Width;
        int WorkSpaceHeght = (int)SystemParameters.WorkArea.Height;
        int WorkSpace;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any other parameter keeps the divisor that the previous call left in WorkSpace.
            switch (parameter as string)
            {
                case "WSW":
                    WorkSpace = WorkSpaceWidth;
                    break;
                case "WSH":
                    WorkSpace = WorkSpaceHeght;
                    break;
                case "PosW":
                    WorkSpace = WorkSpaceWidth;
                    break;
                case "PosH":
                    WorkSpace = WorkSpaceHeght;
                    break;
                default:
                    break;
            }

            // Example: value 960 with "WSW" and a 1920-pixel-wide work area gives 960 * 100 / 1920
            // = 50, shown as "50.0%".
            return string.Format("{0:F1}%", System.Convert.ToDouble(System.Convert.ToDouble(value) * 100 / WorkSpace));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
