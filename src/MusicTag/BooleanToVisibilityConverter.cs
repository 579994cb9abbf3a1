/*
 * Maps a Boolean binding value to a Visibility. True shows the element, and false collapses it so
 * it takes no layout space. A value that fails the Boolean cast leaves it visible, and converting
 * back throws.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace MusicTag
{
    class BooleanToVisibilityConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if ((Boolean)value == true)
                    return Visibility.Visible;
                else return Visibility.Collapsed;
            }
            catch (Exception exception)
            {
                // Unlike false, a bad input keeps the element shown rather than hiding it.
                return Visibility.Visible;
            }
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
