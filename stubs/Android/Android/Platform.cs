// Stands in for the small Xamarin.Android namespaces: Android (Manifest, framework Resource ids), Android.Runtime attributes, Android.OS, Android.Util, Android.Text, Android.Provider, Android.Net, Android.Bluetooth, Android.Media, Android.Content.PM.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;

namespace Android
{
    public class Manifest
    {
        public static class Permission
        {
            public const string Camera = "android.permission.CAMERA";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string ReadPhoneState = "android.permission.READ_PHONE_STATE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }

    public class Resource
    {
        public static class Id
        {
            public const int Content = 16908290;
            public const int Home = 16908332;
        }

        public static class Layout
        {
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
        }

        public static class Style
        {
            public const int AnimationToast = 16973828;
        }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2
    }

    public class RaiseThrowableEventArgs : EventArgs
    {
        public RaiseThrowableEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }

        public bool Handled { get; set; }
    }

    public static class AndroidEnvironment
    {
        public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

        internal static void Raise(Exception e)
        {
            UnhandledExceptionRaiser?.Invoke(null, new RaiseThrowableEventArgs(e));
        }
    }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.OS
{
    public interface IParcelable
    {
    }

    public interface IBinder
    {
    }

    public class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public Bundle()
        {
        }

        public Bundle(Bundle other)
        {
            foreach (var pair in other.Values)
            {
                Values[pair.Key] = pair.Value;
            }
        }

        public bool ContainsKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public void Remove(string key)
        {
            Values.Remove(key);
        }

        public string GetString(string key)
        {
            return Values.TryGetValue(key, out var value) ? value as string : null;
        }

        public string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out var value) && value is string s ? s : defaultValue;
        }

        public bool GetBoolean(string key)
        {
            return GetBoolean(key, false);
        }

        public bool GetBoolean(string key, bool defaultValue)
        {
            return Values.TryGetValue(key, out var value) && value is bool b ? b : defaultValue;
        }

        public int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out var value) && value is int i ? i : defaultValue;
        }

        public void PutString(string key, string value)
        {
            Values[key] = value;
        }

        public void PutBoolean(string key, bool value)
        {
            Values[key] = value;
        }

        public void PutInt(string key, int value)
        {
            Values[key] = value;
        }

        internal object Get(string key)
        {
            return Values.TryGetValue(key, out var value) ? value : null;
        }
    }

    public enum BuildVersionCodes
    {
        Lollipop = 21,
        Q = 29
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Android reports the device's real API level here, but this stub always returns Q
            /// (29), so any code that branches on the SDK version only ever takes the Q path.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Q;
        }
    }

    public class Environment
    {
        /// <summary>
        /// On Android this is the device's shared external storage. This stub instead builds a new
        /// File each time, pointing at an "sdcard" folder under AppHost.DataPath.
        /// </summary>
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(AppHost.DataPath("sdcard"));
    }

    public class ParcelFileDescriptor : Java.Lang.Object
    {
        internal ParcelFileDescriptor(string path)
        {
            FileDescriptor = new Java.IO.FileDescriptor { FilePath = path };
        }

        public Java.IO.FileDescriptor FileDescriptor { get; }

        /// <summary>
        /// This Close is empty, so nothing is released, whereas Android's closes the underlying
        /// descriptor.
        /// </summary>
        public void Close()
        {
        }
    }
}

namespace Android.Util
{
    public interface IAttributeSet
    {
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// An Android DisplayMetrics starts at zero until a display fills it in. Every instance of
        /// this stub starts with a fixed 1080x1920 screen at density 2.625.
        /// </summary>
        public int WidthPixels { get; set; } = 1080;

        public int HeightPixels { get; set; } = 1920;

        public float Density { get; set; } = 2.625f;

        public float ScaledDensity { get; set; } = 2.625f;
    }

    [Flags]
    public enum Base64Flags
    {
        Default = 0
    }

    public class Base64
    {
        /// <summary>
        /// The flags argument is ignored, and decoding follows Convert.FromBase64String.
        /// </summary>
        public static byte[] Decode(string str, Base64Flags flags)
        {
            return Convert.FromBase64String(str);
        }
    }

    public class Log
    {
        /// <summary>
        /// This stub writes nothing and returns 0, whereas Android writes to the system log and
        /// returns the number of bytes written.
        /// </summary>
        public static int Debug(string tag, string msg)
        {
            return 0;
        }
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2
    }
}

namespace Android.Text
{
    public class TextUtils
    {
        public static bool IsEmpty(string str)
        {
            return string.IsNullOrEmpty(str);
        }
    }

    public interface IEditable : Java.Lang.ICharSequence
    {
    }

    internal class Editable : Java.Lang.String, IEditable
    {
        internal Editable(string text) : base(text)
        {
        }
    }

    public interface ITextWatcher
    {
        void AfterTextChanged(IEditable s);

        void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after);

        void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count);
    }

    [Flags]
    public enum InputTypes
    {
        ClassText = 1,
        ClassNumber = 2,
        NumberFlagDecimal = 8192,
        TextVariationPassword = 128,
        NumberVariationPassword = 16
    }
}

namespace Android.Provider
{
    public class Settings
    {
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";

        public class Secure
        {
            public const string AndroidId = "android_id";

            public static string GetString(ContentResolver resolver, string name)
            {
                // The resolver is ignored. Android looks the name up in the device's secure
                // settings, but here the AndroidId key always gives the same fixed string and
                // every other name gives null.
                return name == AndroidId ? "0123456789abcdef" : null;
            }
        }
    }
}

namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        public static Uri FromParts(string scheme, string ssp, string fragment)
        {
            return new StringUri(scheme + ":" + ssp + (fragment != null ? "#" + fragment : string.Empty));
        }

        internal static Uri Parse(string uriString)
        {
            return new StringUri(uriString);
        }

        public string Scheme => ToString().Contains(':') ? ToString().Substring(0, ToString().IndexOf(':')) : null;
    }

    internal class StringUri : Uri
    {
        private readonly string text;

        internal StringUri(string text)
        {
            this.text = text;
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";

        public NetworkInfo ActiveNetworkInfo => AppHost.NetworkOn ? new NetworkInfo() : null;
    }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnectedOrConnecting => AppHost.NetworkOn;

        public State GetState()
        {
            return AppHost.NetworkOn ? State.Connected : State.Disconnected;
        }

        public sealed class State
        {
            public static readonly State Connected = new State();
            public static readonly State Disconnected = new State();

            private State()
            {
            }
        }
    }
}

namespace Android.Bluetooth
{
    public class BluetoothAdapter : Java.Lang.Object
    {
        /// <summary>
        /// DefaultAdapter is never null here, unlike Android on a device without Bluetooth.
        /// BondedDevices always gives a new empty list rather than the paired devices.
        /// </summary>
        public static BluetoothAdapter DefaultAdapter { get; } = new BluetoothAdapter();

        public ICollection<BluetoothDevice> BondedDevices => new List<BluetoothDevice>();
    }

    public class BluetoothDevice : Java.Lang.Object
    {
        public string Name { get; internal set; }

        public string Address { get; internal set; }
    }
}

namespace Android.Media
{
    public class AudioManager : Java.Lang.Object
    {
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 1
    }

    [Flags]
    public enum ConfigChanges
    {
        KeyboardHidden = 32,
        Orientation = 128,
        ScreenSize = 1024
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; internal set; }

        public int VersionCode { get; internal set; }
    }

    public abstract class PackageManager : Java.Lang.Object
    {
        public abstract PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags);

        public abstract Intent GetLaunchIntentForPackage(string packageName);

        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string name) : base(name)
            {
            }
        }
    }

    internal class HostPackageManager : PackageManager
    {
        public override PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            // Android answers for any installed package. This stub knows only AppHost.PackageName,
            // throws NameNotFoundException for every other name, and ignores the flags.
            if (packageName != AppHost.PackageName)
            {
                throw new NameNotFoundException(packageName);
            }
            return new PackageInfo { VersionName = AppHost.VersionName, VersionCode = AppHost.VersionCode };
        }

        public override Intent GetLaunchIntentForPackage(string packageName)
        {
            // Android returns a launch intent for an installed launchable package, but this stub
            // always returns null.
            return null;
        }
    }
}
