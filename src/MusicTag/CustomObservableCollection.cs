using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace MusicTag
{
    /// <summary>
    /// <see cref="ObservableCollection{T}"/> implementation whose change notifications can be suppressed while many elements of the list change.
    /// </summary>
    /// <typeparam name="T">Multiple item supporting collection/list</typeparam>
    public class CustomObservableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Field for storing the current value of the suspension state
        /// </summary>
        bool isSuspended;
        /// <summary>
        /// Gets the current value of the suspension state
        /// </summary>
        internal bool NotificationsSuppressed
        {
            get { return isSuspended; }
        }
        /// <summary>
        /// Sets the state whether CollectionChanged processing is wanted or not, called externally to avoid CollectionChanged processing
        /// </summary>
        /// <param name="suspend">true if suspend wanted</param>
        /// <returns>Returns true if CollectionChanged processing state is suspended</returns>
        internal bool SetNotificationsSuppressed(bool suspend)
        {
            // Set the flag
            isSuspended = suspend;

            // Notices raised while suspended were dropped, not queued, so one Reset tells
            // listeners to re-read the whole list. Passing false when not suspended still raises a
            // Reset.
            if (!suspend) // If CollectionChanged processing is resumed
            {
                // Construct new NotifyCollectionChangedEventArgs
                var resetArgs = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
                // Notify that the whole collection may have changed
                OnCollectionChanged(resetArgs);
            }

            // This only echoes the value passed in.
            return isSuspended;
        } // End of method SetNotificationsSuppressed
        /// <summary>
        /// Overrides the OnCollectionChanged method for enabling the suspension
        /// </summary>
        /// <param name="e">System.Collections.Specialized.NotifyCollectionChangedEventArgs <see cref="NotifyCollectionChangedEventArgs"/></param>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Every CollectionChanged notice is discarded while suspended, including those from
            // Add, Remove and Clear. PropertyChanged for Count and the indexer is raised
            // separately by ObservableCollection and is not suppressed.
            if (!isSuspended) // If not suspended 
                base.OnCollectionChanged(e); // Call the wanted method otherwise not
        }

    } // End of class definition of CustomObservableCollection

}
