/*
 * Event argument that carries one CustomTagValue to handlers. The parameterless constructor leaves
 * the value null, and it can be set later through the property.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace MusicTag
{
    public class CustomTagEventArgs : EventArgs
    {
        private CustomTagValue customTagValue;

        public CustomTagValue CustomTagValue
        {
            get
            {
                return customTagValue;
            }

            set
            {
                customTagValue = value;
            }
        }

        public CustomTagEventArgs() : base() {}

        public CustomTagEventArgs(CustomTagValue customTagValue)
        {
                this.CustomTagValue = customTagValue;
        }
    }
}
