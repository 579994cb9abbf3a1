/*
 * Maps a Visibility to a bool and back for bindings, returning fixed fallbacks instead of throwing
 * on wrong types.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;


namespace MusicTag {
    public class VisabilityToBooleanConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            try {
                // Hidden and Collapsed both give false; a non-Visibility value makes the cast
                // throw, which also yields false.
                if ((int)(Visibility)value == (int)Visibility.Visible) {
                    return true;
                }
                else {
                    return false;
                }
            }
            catch {
                return false;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            try {
                // False maps to Collapsed; a null or non-bool value falls to Visible.
                if ((bool) value) {
                    return Visibility.Visible;
                }
                else {
                    return Visibility.Collapsed;
                }
            }
            catch {
                return Visibility.Visible;
            }
        }
    }

}
