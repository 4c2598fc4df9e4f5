// Stands in for Android.Content and Android.Content.Res: contexts, intents, broadcasts, shared preferences and resources (backed by the host runtime).
using System;
using System.Collections.Generic;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 1,
        SingleTop = 536870912,
        NewTask = 268435456,
        ClearTop = 67108864
    }

    public enum TrimMemory
    {
        UiHidden = 20
    }

    [Flags]
    public enum FileCreationMode
    {
        Private = 0
    }

    public abstract class Context : Java.Lang.Object
    {
        public const string ConnectivityService = "connectivity";
        public const string ActivityService = "activity";

        public virtual Context ApplicationContext => AppHost.Application;

        public virtual Resources Resources => AppHost.Resources;

        public virtual PackageManager PackageManager { get; } = new HostPackageManager();

        public virtual ContentResolver ContentResolver { get; } = new ContentResolver();

        public virtual AssetManager Assets { get; } = new AssetManager();

        public virtual string PackageName => AppHost.PackageName;

        public virtual Java.IO.File FilesDir => Dir("files");

        public virtual string GetString(int resId)
        {
            return Resources.GetString(resId);
        }

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                // In this stub each call builds a new manager object, and only these two names
                // give one. Android hands back its own system service for these and many other
                // names.
                case ConnectivityService:
                    return new Android.Net.ConnectivityManager();
                case ActivityService:
                    return new Android.App.ActivityManager();
                default:
                    return null;
            }
        }

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            return SharedPreferences.Get(name);
        }

        public virtual void SendBroadcast(Intent intent)
        {
            AppHost.SendBroadcast(intent);
        }

        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            AppHost.RegisterReceiver(this, receiver, filter);
            // Always returns null in this stub, whereas Android returns the current sticky
            // broadcast that matches the filter, if there is one.
            return null;
        }

        public virtual void UnregisterReceiver(BroadcastReceiver receiver)
        {
            AppHost.UnregisterReceiver(receiver);
        }

        public virtual void StartActivity(Intent intent)
        {
            AppHost.StartActivity(this, intent, -1, null);
        }

        public virtual Java.IO.File GetDir(string name, FileCreationMode mode)
        {
            return Dir("app_" + name);
        }

        public virtual Java.IO.File GetExternalFilesDir(string type)
        {
            // The type is ignored and one folder is returned for all types, whereas Android gives
            // a subfolder named by the type when it is not null.
            return Dir("external/files");
        }

        public TypedArray ObtainStyledAttributes(int[] attrs)
        {
            return new TypedArray(attrs);
        }

        private static Java.IO.File Dir(string name)
        {
            var path = AppHost.DataPath(name);
            System.IO.Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }
    }

    public class ContextWrapper : Context
    {
    }

    public class ContentResolver : Java.Lang.Object
    {
        public ParcelFileDescriptor OpenFileDescriptor(Android.Net.Uri uri, string mode)
        {
            var path = uri.ToString();
            if (path.StartsWith("file://"))
            {
                path = path.Substring(7);
            }
            if (!System.IO.File.Exists(path))
            {
                throw new Java.IO.FileNotFoundException(path);
            }
            return new ParcelFileDescriptor(path);
        }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class IntentFilter : Java.Lang.Object
    {
        internal readonly List<string> Actions = new List<string>();
        internal readonly List<string> Categories = new List<string>();

        public IntentFilter()
        {
        }

        public IntentFilter(string action)
        {
            Actions.Add(action);
        }

        public void AddAction(string action)
        {
            Actions.Add(action);
        }

        public void AddCategory(string category)
        {
            Categories.Add(category);
        }

        /// <summary>
        /// Only action and categories are checked, whereas Android also matches the intent's data
        /// and type against the filter.
        /// </summary>
        internal bool Matches(Intent intent)
        {
            if (!Actions.Contains(intent.Action))
            {
                return false;
            }
            foreach (var category in intent.Categories)
            {
                if (!Categories.Contains(category))
                {
                    return false;
                }
            }
            return true;
        }
    }

    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendMultiple = "android.intent.action.SEND_MULTIPLE";
        public const string ActionOpenDocument = "android.intent.action.OPEN_DOCUMENT";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryOpenable = "android.intent.category.OPENABLE";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        private const string ExtraTitle = "android.intent.extra.TITLE";

        private Bundle extras;
        internal readonly List<string> Categories = new List<string>();

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(Intent o)
        {
            Action = o.Action;
            Component = o.Component;
            Data = o.Data;
            Type = o.Type;
            Flags = o.Flags;
            Categories.AddRange(o.Categories);
            if (o.extras != null)
            {
                extras = new Bundle(o.extras);
            }
        }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; private set; }

        internal string Type { get; private set; }

        public ActivityFlags Flags { get; private set; }

        public Bundle Extras => extras == null ? null : new Bundle(extras);

        internal Type Component { get; set; }

        private Bundle Put()
        {
            return extras ?? (extras = new Bundle());
        }

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.Put().Values[ExtraIntent] = target;
            chooser.Put().Values[ExtraTitle] = title;
            return chooser;
        }

        public Intent SetClass(Context packageContext, Type cls)
        {
            Component = cls;
            return this;
        }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent AddCategory(string category)
        {
            Categories.Add(category);
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            Put().Values[name] = value;
            return this;
        }

        public Intent PutExtra(string name, int value)
        {
            Put().Values[name] = value;
            return this;
        }

        public Intent PutExtra(string name, bool value)
        {
            Put().Values[name] = value;
            return this;
        }

        public Intent PutExtra(string name, IParcelable value)
        {
            Put().Values[name] = value;
            return this;
        }

        public Intent PutParcelableArrayListExtra(string name, IList<IParcelable> value)
        {
            Put().Values[name] = value;
            return this;
        }

        public Intent PutExtras(Bundle extras)
        {
            if (extras != null)
            {
                foreach (var pair in extras.Values)
                {
                    Put().Values[pair.Key] = pair.Value;
                }
            }
            return this;
        }

        public string GetStringExtra(string name)
        {
            return extras?.GetString(name);
        }

        public Java.Lang.Object GetParcelableExtra(string name)
        {
            return extras != null && extras.Values.TryGetValue(name, out var value) ? value as Java.Lang.Object : null;
        }

        public IList<IParcelable> GetParcelableArrayListExtra(string name)
        {
            return extras != null && extras.Values.TryGetValue(name, out var value) ? value as IList<IParcelable> : null;
        }

        public override string ToString()
        {
            return "Intent { " + (Action != null ? "act=" + Action + " " : string.Empty) + (Component != null ? "cmp=" + Component.Name + " " : string.Empty) + (Data != null ? "dat=" + Data + " " : string.Empty) + "}";
        }
    }

    public interface ISharedPreferences
    {
        bool GetBoolean(string key, bool defValue);

        string GetString(string key, string defValue);

        int GetInt(string key, int defValue);

        long GetLong(string key, long defValue);

        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);

        ISharedPreferencesEditor PutString(string key, string value);

        ISharedPreferencesEditor PutInt(string key, int value);

        ISharedPreferencesEditor PutLong(string key, long value);

        ISharedPreferencesEditor Remove(string key);

        bool Commit();
    }
}

namespace Android.Content.Res
{
    public class Configuration : Java.Lang.Object
    {
        public Java.Util.Locale Locale { get; set; }
    }

    public class Resources : Java.Lang.Object
    {
        public class NotFoundException : Java.Lang.Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }

        public Configuration Configuration { get; } = new Configuration { Locale = Java.Util.Locale.Default };

        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();

        public string GetString(int id)
        {
            return ResourceTable.GetString(id);
        }

        public string GetString(int id, params object[] formatArgs)
        {
            return ResourceTable.Format(ResourceTable.GetString(id), formatArgs);
        }

        public bool GetBoolean(int id)
        {
            return ResourceTable.GetBoolean(id);
        }

        public int GetDimensionPixelSize(int id)
        {
            return (int)Math.Round(ResourceTable.GetDimension(id, DisplayMetrics));
        }

        public void UpdateConfiguration(Configuration config, Android.Util.DisplayMetrics metrics)
        {
            // Only the locale is copied and the metrics are ignored, whereas Android applies the
            // whole configuration and the given metrics.
            Configuration.Locale = config.Locale;
        }
    }

    public class TypedArray : Java.Lang.Object
    {
        private readonly int[] attrs;

        internal TypedArray(int[] attrs)
        {
            this.attrs = attrs;
        }

        public int GetDimensionPixelSize(int index, int defValue)
        {
            // Both arguments are ignored and 56 density-scaled pixels always come back. Android
            // instead reads the styled attribute at the index and falls back to the default.
            return (int)(56 * AppHost.Resources.DisplayMetrics.Density);
        }

        public void Recycle()
        {
        }
    }

    public class AssetManager : Java.Lang.Object
    {
        public System.IO.Stream Open(string fileName)
        {
            var path = System.IO.Path.Combine(AppContext.BaseDirectory, "Assets", fileName);
            if (!System.IO.File.Exists(path))
            {
                throw new Java.IO.FileNotFoundException(fileName);
            }
            return System.IO.File.OpenRead(path);
        }
    }
}
