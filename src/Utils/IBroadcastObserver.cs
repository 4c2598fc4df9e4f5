using Android.Content;

namespace Presentation.Utils
{
    /// <summary>
    /// Delivery is decided by the hosting activity, so not every broadcast reaches implementers.
    /// </summary>
    public interface IBroadcastObserver
    {
        /// <summary>
        ///     View who implement this method will receive the broadcast, but this depends on the activity
        /// </summary>
        /// <param name="intent"></param>
        void BroadcastReceived(Intent intent);
    }
}
