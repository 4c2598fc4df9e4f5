// Stands in for Android's layout and menu inflation: Resources/layout/NAME.xml and Resources/menu/NAME.xml become view trees and menu items.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Runtime
{
    internal class XmlAttributes : IAttributeSet
    {
        internal readonly Dictionary<string, string> Values = new Dictionary<string, string>();
    }

    internal class LayoutInflaterImpl : LayoutInflater
    {
        private static readonly Dictionary<string, XDocument> cache = new Dictionary<string, XDocument>();
        private static Dictionary<string, Type> viewTypes;
        private readonly Context context;

        internal static void Reset()
        {
            lock (cache)
            {
                cache.Clear();
                viewTypes = null;
            }
        }

        internal LayoutInflaterImpl(Context context)
        {
            this.context = context;
        }

        private static XDocument Load(string folder, string name)
        {
            lock (cache)
            {
                var key = folder + "/" + name;
                if (!cache.TryGetValue(key, out var document))
                {
                    cache[key] = document = ResourceTable.LoadXml(folder, name);
                }
                return document;
            }
        }

        public override View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var name = ResourceTable.LayoutName(resource);
            if (name == null)
            {
                throw new Android.Content.Res.Resources.NotFoundException("Layout resource ID #0x" + resource.ToString("x"));
            }
            var element = Load("layout", name).Root;
            // A merge root is added to root here even when attachToRoot is false, and a null root
            // throws NullReferenceException once there is a child. Android throws InflateException
            // in both cases.
            if (element.Name.LocalName == "merge")
            {
                foreach (var child in element.Elements())
                {
                    var view = Create(child);
                    if (view != null)
                    {
                        root.AddView(view);
                    }
                }
                return root;
            }
            var result = Create(element);
            // When root is given but attachToRoot is false, Android still builds layout params
            // from root. Here root is ignored and the view keeps the MarginLayoutParams set by
            // Apply, which Android would not give a view inflated without a root.
            if (attachToRoot && root != null)
            {
                root.AddView(result);
                return root;
            }
            return result;
        }

        private View Create(XElement element)
        {
            var tag = element.Name.LocalName;
            // These tags are dropped. Android gives focus to the parent for requestFocus and sets
            // the parent's tag for tag.
            if (tag == "requestFocus" || tag == "tag")
            {
                return null;
            }
            var attributes = new XmlAttributes();
            foreach (var attribute in element.Attributes())
            {
                if (attribute.Name.Namespace != XNamespace.Xmlns && attribute.Name.LocalName != "xmlns")
                {
                    attributes.Values[attribute.Name.LocalName] = attribute.Value;
                }
            }
            if (tag == "include")
            {
                attributes.Values.TryGetValue("layout", out var layout);
                var included = Load("layout", layout.Substring(layout.IndexOf('/') + 1)).Root;
                var view = Create(included);
                if (view != null)
                {
                    foreach (var pair in attributes.Values)
                    {
                        view.Attributes[pair.Key] = pair.Value;
                    }
                    Apply(view, attributes.Values);
                }
                return view;
            }
            if (tag == "view")
            {
                attributes.Values.TryGetValue("class", out tag);
            }
            var type = ViewType(tag, element.HasElements);
            var created = Construct(type, attributes);
            created.Attributes = attributes.Values;
            Apply(created, attributes.Values);
            if (created is ViewGroup group)
            {
                foreach (var child in element.Elements())
                {
                    var view = Create(child);
                    if (view != null)
                    {
                        group.AddView(view);
                    }
                }
            }
            return created;
        }

        /// <summary>
        /// Falls back to a Context-only constructor. LayoutInflater requires the (Context,
        /// IAttributeSet) constructor.
        /// </summary>
        private View Construct(Type type, XmlAttributes attributes)
        {
            var withAttributes = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            if (withAttributes != null)
            {
                return (View)Invoke(withAttributes, new object[] { context, attributes });
            }
            var plain = type.GetConstructor(new[] { typeof(Context) });
            if (plain != null)
            {
                return (View)Invoke(plain, new object[] { context });
            }
            throw new InvalidOperationException("No view constructor on " + type.FullName);
        }

        private static object Invoke(ConstructorInfo constructor, object[] arguments)
        {
            try
            {
                return constructor.Invoke(arguments);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the constructor's own exception, where LayoutInflater would wrap it in
                // an InflateException.
                throw e.InnerException;
            }
        }

        private void Apply(View view, Dictionary<string, string> attributes)
        {
            foreach (var pair in attributes)
            {
                var value = pair.Value;
                switch (pair.Key)
                {
                    case "id":
                        if (value.StartsWith("@"))
                        {
                            var name = value.Substring(value.IndexOf('/') + 1);
                            int id = value.StartsWith("@android:") ? ResourceTable.Find("Id", name) : ResourceTable.IdOf(name);
                            view.Id = id != 0 ? id : ResourceTable.NewId(name);
                        }
                        break;
                    case "visibility":
                        view.Visibility = value == "gone" ? ViewStates.Gone : value == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
                        break;
                    case "enabled":
                        view.Enabled = value != "false";
                        break;
                    case "text":
                        if (view is TextView text)
                        {
                            text.Text = ResourceTable.Text(value);
                        }
                        break;
                    case "hint":
                        if (view is TextView hinted)
                        {
                            hinted.Hint = ResourceTable.Text(value);
                        }
                        else if (view is Google.Android.Material.TextField.TextInputLayout layout)
                        {
                            layout.Hint = ResourceTable.Text(value);
                        }
                        break;
                    case "queryHint":
                        if (view is AndroidX.AppCompat.Widget.SearchView search)
                        {
                            search.QueryHint = ResourceTable.Text(value);
                        }
                        break;
                    case "checked":
                        if (view is CompoundButton button)
                        {
                            button.Checked = value == "true";
                        }
                        break;
                    case "imeOptions":
                        if (view is TextView edit && value.Contains("actionDone"))
                        {
                            edit.ImeOptions = Android.Views.InputMethods.ImeAction.Done;
                        }
                        break;
                }
            }
            if (view.LayoutParameters == null)
            {
                view.LayoutParameters = new ViewGroup.MarginLayoutParams(Size(attributes, "layout_width"), Size(attributes, "layout_height"));
            }
        }

        private static int Size(Dictionary<string, string> attributes, string key)
        {
            // A missing layout_width or layout_height becomes match_parent here. Android throws
            // for a child view that lacks either one.
            if (!attributes.TryGetValue(key, out var value) || value == "match_parent" || value == "fill_parent")
            {
                return ViewGroup.LayoutParams.MatchParent;
            }
            if (value == "wrap_content")
            {
                return ViewGroup.LayoutParams.WrapContent;
            }
            return (int)ResourceTable.ParseDimension(value, AppHost.Resources.DisplayMetrics);
        }

        private static Type ViewType(string tag, bool hasChildren)
        {
            lock (cache)
            {
                if (viewTypes == null)
                {
                    viewTypes = new Dictionary<string, Type>();
                    foreach (var type in HostTypes.All.Where(x => typeof(View).IsAssignableFrom(x) && !x.IsAbstract && !x.IsNested).OrderBy(x => x.Assembly == typeof(View).Assembly ? 0 : 1))
                    {
                        var full = type.FullName.ToLowerInvariant();
                        viewTypes[full] = type;
                        if (full.StartsWith("com."))
                        {
                            viewTypes[full.Substring(4)] = type;
                        }
                        var simple = "#" + type.Name.ToLowerInvariant();
                        if (!viewTypes.ContainsKey(simple) || type.Namespace == "Android.Widget" || type.Namespace == "Android.Views")
                        {
                            viewTypes[simple] = type;
                        }
                    }
                }
                var key = tag.ToLowerInvariant();
                if (key.StartsWith("com."))
                {
                    key = key.Substring(4);
                }
                if (viewTypes.TryGetValue(key, out var found) || viewTypes.TryGetValue("#" + key.Substring(key.LastIndexOf('.') + 1), out found))
                {
                    return found;
                }
                // Android fails with InflateException on an unknown class name. Here the name
                // falls back by suffix instead: a custom "my.app.FancyEditText" becomes an
                // EditText, any other unknown tag with children becomes a FrameLayout, and
                // anything else becomes a plain View.
                var last = key.Substring(key.LastIndexOf('.') + 1);
                if (last.EndsWith("edittext"))
                {
                    return typeof(EditText);
                }
                if (last.EndsWith("checkbox") || last.Contains("switch") || last.EndsWith("radiobutton") || last.EndsWith("togglebutton"))
                {
                    return typeof(CheckBox);
                }
                if (last.EndsWith("imagebutton"))
                {
                    return typeof(ImageButton);
                }
                if (last.EndsWith("button"))
                {
                    return typeof(Button);
                }
                if (last.EndsWith("textview"))
                {
                    return typeof(TextView);
                }
                if (last.EndsWith("imageview"))
                {
                    return typeof(ImageView);
                }
                if (last.EndsWith("linearlayout") || last.EndsWith("linearlayoutcompat"))
                {
                    return typeof(LinearLayout);
                }
                if (hasChildren || last.EndsWith("layout") || last.EndsWith("scrollview"))
                {
                    return typeof(FrameLayout);
                }
                return typeof(View);
            }
        }

        internal static void InflateMenu(Context context, int menuRes, Menu menu)
        {
            var name = ResourceTable.MenuName(menuRes);
            if (name == null)
            {
                throw new Android.Content.Res.Resources.NotFoundException("Menu resource ID #0x" + menuRes.ToString("x"));
            }
            AddItems(context, Load("menu", name).Root, menu);
        }

        private static void AddItems(Context context, XElement parent, Menu menu)
        {
            foreach (var element in parent.Elements())
            {
                if (element.Name.LocalName == "group")
                {
                    AddItems(context, element, menu);
                    continue;
                }
                if (element.Name.LocalName != "item")
                {
                    continue;
                }
                string Attribute(string key) => element.Attributes().FirstOrDefault(x => x.Name.LocalName == key)?.Value;
                int id = 0;
                var idText = Attribute("id");
                if (idText != null)
                {
                    var idName = idText.Substring(idText.IndexOf('/') + 1);
                    id = ResourceTable.IdOf(idName);
                    if (id == 0)
                    {
                        id = ResourceTable.NewId(idName);
                    }
                }
                var item = new MenuItem(context, id, ResourceTable.Text(Attribute("title")) ?? string.Empty);
                item.Visible = Attribute("visible") != "false";
                item.Enabled = Attribute("enabled") != "false";
                menu.Items.Add(item);
                // A nested menu's items are added flat into the same menu, where Android puts them
                // under a SubMenu.
                var sub = element.Elements().FirstOrDefault(x => x.Name.LocalName == "menu");
                if (sub != null)
                {
                    AddItems(context, sub, menu);
                }
            }
        }
    }
}
