/*
 * Part of a partial margin converter. Converting back is not supported and just returns null.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace MusicTag
{
    public partial class TaggedDataDisplayMarginConverter : IValueConverter
    {
        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
