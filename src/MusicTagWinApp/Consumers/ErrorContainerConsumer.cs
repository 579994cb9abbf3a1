using System;
using System.ComponentModel;

namespace MusicTag.Consumers
{
    internal static class ErrorContainerConsumer
    {
        /// <summary>
        /// The display name of an enum value: its Description, or its name when it has none.
        /// </summary>
        public static string PrepareComparator(Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attribute = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attribute?.Description ?? value.ToString();
        }
    }
}
