/*
 * Turns a boolean binding value into an opacity. False dims to 0.4, while true, null or any
 * non-boolean value gives full opacity 1.0.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace MusicTag
{
    public class EnabledToOpacityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool? v = value as bool?;
            if (v != null)
            {
                bool check = (bool)v;
                if (check)
                    return 1.0;
                else
                    return 0.4;
            }

            return 1.0;
        }

        /// <summary>
        /// Whatever value comes back, it reports true.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return true;
        }
    }
}
