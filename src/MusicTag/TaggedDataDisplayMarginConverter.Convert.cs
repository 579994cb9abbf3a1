using System;
using System.Windows;

namespace MusicTag
{
    public partial class TaggedDataDisplayMarginConverter
    {
        /// <summary>
        /// Turns the visibility of the top navigation bar into the top margin of the tag content:
        /// the bar's height (the parameter) while it is visible, nothing when it is not.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            double height = parameter == null ? 0 : System.Convert.ToDouble(parameter, System.Globalization.CultureInfo.InvariantCulture);
            return new Thickness(0, (value is Visibility && (Visibility)value == Visibility.Visible) ? height : 0, 0, 0);
        }
    }
}
