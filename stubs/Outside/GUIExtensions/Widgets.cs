// Stand-in for the LS Omni GUI extensions library: the list item spacing (Widget.RecyclerView), the
// library's own string resource (Resources) and the namespaces the app imports without using them.
using global::Android.Graphics;
using global::Android.Views;
using global::AndroidX.RecyclerView.Widget;

namespace LSRetail.Omni.GUIExtensions.Android.Widget.RecyclerView
{
    public class DefaultItemDecoration : global::AndroidX.RecyclerView.Widget.RecyclerView.ItemDecoration
    {
        private readonly int spacing;

        public DefaultItemDecoration(int spacing)
        {
            this.spacing = spacing;
        }

        public override void GetItemOffsets(Rect outRect, View view, global::AndroidX.RecyclerView.Widget.RecyclerView parent, global::AndroidX.RecyclerView.Widget.RecyclerView.State state)
        {
            outRect.Bottom = spacing;
        }
    }
}

namespace LSRetail.Omni.GUIExtensions.Android.Resources
{
    // The text is in the app's strings.xml under the same name; the value collides with no app id.
    public partial class Resource
    {
        public partial class String
        {
            public const int opening_ped_connection = 0x7f1e0001;
        }
    }
}

namespace LSRetail.Omni.GUIExtensions.Android.Text
{
    internal static class Placeholder
    {
    }
}

namespace LSRetail.Omni.GUIExtensions.NetStandard
{
    internal static class Placeholder
    {
    }
}

namespace GUIExtensions
{
    internal static class Placeholder
    {
    }
}
