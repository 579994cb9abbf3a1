/*
 * Maps a Boolean binding value to a text brush: true gives gray and false gives black. A value
 * that fails the Boolean cast also gives black, and converting back throws.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace MusicTag
{
    class BooleanToFontColourConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // A null or non-Boolean value makes this cast throw, which is caught below.
                if ((Boolean)value == true)
                    return Brushes.Gray;
                else return Brushes.Black;
            }
            catch (Exception exception)
            {
                return Brushes.Black;
            }
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
