/*
 * Adapts a delegate to BroadcastReceiver so broadcasts can be handled by a lambda. The context is
 * dropped, and a null delegate ignores intents.
 */
using System;
using Android.Content;

namespace Presentation.Utils
{
    public class Receiver : BroadcastReceiver
    {
        private readonly Action<Intent> onReceive;

        public Receiver(Action<Intent> onReceive)
        {
            this.onReceive = onReceive;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            onReceive?.Invoke(intent);
        }
    }
}
