/*
 * Static helpers for an Android point-of-sale app, grouped into nested classes: constant keys and
 * defaults, image decoding and a circular drawable, device and network checks, broadcast sending,
 * a pager animation, and camera barcode format mapping. PreferenceUtils owns one private
 * shared-preferences file; DecimalUtils and LocaleUtils store their values in it through its
 * accessors, so those keys and the file name must stay in step. DecimalUtils and LocaleUtils also
 * keep static in-memory state (a cached decimal format and a lazily built language list) that
 * lives for the whole process. Image decoding is serialised through one static lock, whether it is
 * called directly or through its async wrapper.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.Provider;
using Android.Views;
using Android.Widget;
using LSPay.Domain.ExternalAccessoryManagement;
using LSRetail.Omni.Domain.DataModel.Base.Utils;
using LSRetail.Omni.Licence;
using Presentation.Utils;
using ZXing;

namespace Presentation.Utils
{
    /// <summary>
    /// The outer class holds no members of its own; it only groups the nested helper classes below,
    /// so callers refer to them as Utils.X.
    /// </summary>
    public class Utils
    {
        /// <summary>
        /// Default configuration values. Because they are const, each value is copied into calling
        /// code when that code is compiled, so changing one here needs the callers rebuilt as well.
        /// </summary>
        public class Settings
        {
            public const bool TrainingMode = false;
            public const bool ContinuousScanning = false;
            public const string StoreId = "S0001";
            public const string TerminalId = "P0032";
            public const int UpdateFrequency = 60;
            public const int BatchSize = 10000;
            public const bool FullReplication = true;
            public const int Timeout = 20;
        }

        /// <summary>
        /// Each constant's value is identical to its own name. Writers and readers of a value
        /// should both use the constant rather than a literal, so a typo can't leave one side using
        /// a different key.
        /// </summary>
        public class BundleUtils
        {
            public const string NumpadMode = "NumpadMode";
            public const string NumpadOriginalAmount = "NumpadOriginalAmount";
            public const string NumpadDefaultAmount = "NumpadDefaultAmount";
            public const string NumpadTitle = "NumpadTitle";
            public const string NumpadPrompt = "NumpadPrompt";
            public const string NumpadMax = "NumpadMax";
            public const string NumpadResult = "NumpadResult";
            public const string NumpadCurrency = "NumpadCurrency";
            public const string NumpadDecimals = "NumpadDecimals";
            public const string NumpadNegative = "NumpadNegative";
            public const string RetailItemId = "RetailItemId";
            public const string RetailItemVariantId = "RetailItemVariantId";
            public const string VariantMode = "VariantMode";
            public const string RetailItemQty = "RetailItemQty";
            public const string RetailItemUomId = "RetailItemUomId";
            public const string SearchMode = "SearchMode";
            public const string RetailItemInventory = "RetailItemInventory";
            public const string RetailItemDescription = "RetailItemDescription";
            public const string RetailItem = "RetailItem";
            public const string SaleLineId = "SaleLineId";
            public const string ShowCoupons = "ShowCoupons";
            public const string LoyaltyContactPhoneNumber = "LoyaltyContactPhoneNumber";
            public const string LoyaltyContactCardId = "LoyaltyContactCardId";
            public const string LoyaltyContactTransaction = "LoyaltyContactTransaction";
            public const string ReceiptNumber = "ReceiptNumber";
            public const string ReturnByReceiptTransaction = "ReturnByReceiptTransaction";
            public const string HasInitialized = "HasInitialized";
            public const string TransactionId = "TransactionId";
            public const string DocumentIdType = "DocumentIdType";
            public const string LogType = "LogType";
            public const string Logoff = "Logoff";
            public const string FirstTimeConfig = "FirstTimeConfig";
            public const string DoLogin = "DoLogin";
            public const string StaffId = "StaffId";
            public const string Password = "Password";
        }

        public class ImageUtils
        {
            /// <summary>
            /// One lock shared by every DecodeImage call, including those that DecodeImageAsync
            /// runs on pool threads, so only one base64 decode and bitmap allocation happens at a
            /// time.
            /// </summary>
            private static object locker = new object();

            /// <summary>
            /// Clears image view
            /// </summary>
            /// <param name="image"></param>
            public static void ClearImageView(ImageView image)
            {
                // The as-cast yields null when the view has no drawable or a non-bitmap one; only
                // bitmap-backed content is released, and any other drawable is simply replaced by
                // the placeholder at the end.
                var drawable = image.Drawable as BitmapDrawable;
                // Made visible even when there is nothing to clear, so the placeholder set below
                // is shown.
                image.Visibility = ViewStates.Visible;
                if (drawable != null)
                {
                    if (drawable.Bitmap != null)
                    {
                        // Recycling frees the native pixel memory, and drawing a recycled bitmap
                        // afterwards fails. A bitmap that is also shown in another view must not
                        // be passed through here.
                        drawable.Bitmap.Recycle();
                    }
                    // Detaching the callback and invalidating both the drawable and the view stops
                    // the view from drawing the recycled bitmap again before the drawable is
                    // disposed and removed.
                    drawable.SetCallback(null);
                    drawable.InvalidateSelf();
                    image.InvalidateDrawable(drawable);
                    drawable.Dispose();
                    image.SetImageDrawable(null);
                    image.Invalidate();
                }
                // The placeholder is always set last, whether or not a bitmap was released.
                image.SetImageResource(Resource.Drawable.NoImg);
            }

            /// <summary>
            /// Decode base64Binary image
            /// </summary>
            /// <param name="decodeString"></param>
            /// <param name="tryAgain"></param>
            /// <returns></returns>
            public static Bitmap DecodeImage(string decodeString, bool tryAgain = true)
            {
                lock (locker)
                {
                    try
                    {
                        // A null or empty string returns null without touching the decoder.
                        if (!string.IsNullOrEmpty(decodeString))
                        {
                            // Text that isn't valid base64 throws here and is handled by the catch
                            // below.
                            var encoded = Android.Util.Base64.Decode(decodeString, Android.Util.Base64Flags.Default);
                            // BitmapFactory returns null rather than throwing when the bytes are
                            // not a recognised image format, so a null result can mean either
                            // empty input or undecodable data.
                            return BitmapFactory.DecodeByteArray(encoded, 0, encoded.Length);
                        }
                        else
                        {
                            return null;
                        }
                    }
                    catch (System.Exception)
                    {
                        // Every exception type lands here, not only memory errors, so malformed
                        // base64 also forces a collection and a second attempt, which fails the
                        // same way and then yields null.
                        GC.Collect(); //When OutOfMemoryException is thrown, memory collection is called by the system

                        // Passing false on the recursive call limits the work to two attempts in
                        // total. The call happens inside the lock, which is re-entrant for the
                        // same thread, so it doesn't deadlock.
                        if (tryAgain)
                        {
                            return DecodeImage(decodeString, false);
                        }

                        return null;
                    }
                }
            }

            /// <summary>
            /// Decode base64Binary image in async
            /// </summary>
            /// <param name="decodeString"></param>
            /// <returns></returns>
            public static async System.Threading.Tasks.Task<Bitmap> DecodeImageAsync(string decodeString)
            {
                // Runs the synchronous decode on the thread pool; it still takes the same lock, so
                // it waits behind any other decode in progress.
                return await System.Threading.Tasks.Task.Run(() =>
                {
                    return DecodeImage(decodeString, true);
                });
            }

            public static ColorFilter GetColorFilter(Color color)
            {
                // With SrcAtop the filter colour is painted only where the drawn image has pixels,
                // so transparent areas stay transparent and the visible shape is tinted with the
                // given colour.
                return new PorterDuffColorFilter(color, PorterDuff.Mode.SrcAtop);
            }

            /// <summary>
            /// Drawable to create a circled image
            /// </summary>
            public class CircleDrawable : Drawable
            {
                /// <summary>
                /// The bitmap is kept only for the intrinsic size; drawing is done entirely through
                /// the shader held in the paint.
                /// </summary>
                Bitmap bmp;
                BitmapShader bmpShader;
                Paint paint;
                RectF oval;

                public CircleDrawable(Bitmap bmp)
                {
                    this.bmp = bmp;
                    // The shader has no matrix, so the bitmap is painted at its own pixel size
                    // from the canvas origin rather than scaled to the bounds; Clamp repeats the
                    // edge pixels wherever the oval reaches past the bitmap.
                    bmpShader = new BitmapShader(bmp, Android.Graphics.Shader.TileMode.Clamp, Android.Graphics.Shader.TileMode.Clamp);
                    paint = new Paint();
                    paint.AntiAlias = true;
                    paint.SetShader(bmpShader);
                    oval = new RectF();
                }

                public override void Draw(Canvas canvas)
                {
                    // The oval stays empty until bounds have been set, so nothing is drawn before
                    // OnBoundsChange has run.
                    canvas.DrawOval(oval, paint);
                }

                protected override void OnBoundsChange(Android.Graphics.Rect bounds)
                {
                    base.OnBoundsChange(bounds);
                    // Insets the longer side so the oval becomes the largest centred circle. For
                    // 200x120 bounds, dx = 40 and the oval is (40, 0, 160, 120), a 120x120 circle.
                    // Integer division means an odd difference leaves it one pixel off round, e.g.
                    // 201x120 gives a width of 121.
                    int dx = 0, dy = 0;
                    if (bounds.Width() > bounds.Height())
                        dx = ((bounds.Width() - bounds.Height()) / 2);
                    else
                        dy = ((bounds.Height() - bounds.Width()) / 2);
                    oval.Set(dx, dy, bounds.Width() - dx, bounds.Height() - dy);
                }

                /// <summary>
                /// Reporting the bitmap's size lets views that wrap their content size themselves
                /// to the bitmap.
                /// </summary>
                public override int IntrinsicWidth
                {
                    get { return bmp.Width; }
                }

                public override int IntrinsicHeight
                {
                    get { return bmp.Height; }
                }

                public override void SetAlpha(int alpha) { }

                public override int Opacity
                {
                    // Translucent tells the framework that some pixels are transparent, here the
                    // corners outside the oval, so whatever lies underneath must still be drawn.
                    get { return (int)Format.Translucent; }
                }

                public override void SetColorFilter(ColorFilter cf) { }
            }
        }

        public class DeviceUtils
        {
            public static string GetUniqueId(ContentResolver contentResolver, string terminalId)
            {
                // The input is "POS", then the device id, then "+", then the terminal id; for
                // device id abc and terminal P0032 that is "POSabc+P0032". A null device id is
                // concatenated as an empty string.
                var id = Encryption.Encrypt("POS" + GetDeviceId(contentResolver) + "+" + terminalId);

                // The result is capped at 80 characters: shorter results are returned unchanged
                // and longer ones are cut to their first 80.
                if (id.Length <= 80)
                {
                    return id;
                }
                else
                {
                    return id.Substring(0, 80);
                }
            }

            public static string GetDeviceId(ContentResolver contentResolver)
            {
                string androidId = Android.Provider.Settings.Secure.GetString(contentResolver, Android.Provider.Settings.Secure.AndroidId);
                return androidId;
            }
        }

        public class AppUtils
        {
            /// <summary>
            /// Any exception means false, including the name-not-found error the package manager
            /// raises for an absent package. The activities flag only adds detail to the returned
            /// info, which is discarded.
            /// </summary>
            public static bool IsPackageInstalled(string packagename, Context context)
            {
                var pm = context.PackageManager;
                try
                {
                    pm.GetPackageInfo(packagename, Android.Content.PM.PackageInfoFlags.Activities);
                    return true;
                }
                catch (System.Exception)
                {
                    return false;
                }
            }
        }

        public class LogUtils
        {
            public static void Log(string text)
            {
                // Null or empty text is dropped; anything else goes to the Android log at debug
                // level under one fixed tag.
                if (!string.IsNullOrEmpty(text))
                {
                    Android.Util.Log.Debug("Contoso POS Log", text);
                }
            }
        }

        public class ViewUtils
        {
            public static View Inflate(LayoutInflater inflater, int resourceId, ViewGroup root = null, bool tryAgain = true)
            {
                try
                {
                    // With attachToRoot false, root only supplies layout parameters for the new
                    // view; the caller must still add it to a parent.
                    return inflater.Inflate(resourceId, root, false);
                }
                catch (System.Exception)
                {
                    // One retry after a forced collection. If the second attempt also fails,
                    // throw; rethrows that exception with its stack trace intact.
                    if (tryAgain)
                    {
                        GC.Collect();
                        return Inflate(inflater, resourceId, root, false);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        public class NetworkUtils
        {
            public static bool NetworkIsOnline(Context context)
            {
                bool online = false;

                // Any failure, such as a missing network-state permission, is reported as offline.
                try
                {
                    ConnectivityManager connMan = (ConnectivityManager)context.GetSystemService(Context.ConnectivityService);
                    NetworkInfo activeConnection = connMan.ActiveNetworkInfo;

                    // ActiveNetworkInfo is null when there is no default network; a network that
                    // is still connecting also counts as offline, because only the Connected state
                    // returns true.
                    if (activeConnection != null &&
                        activeConnection.GetState() == NetworkInfo.State.Connected)
                    {
                        online = true;
                    }
                }
                catch (Exception)
                {
                    online = false;
                }

                return online;
            }
        }

        public class PreferenceUtils
        {
            /// <summary>
            /// Every accessor below opens the same private preferences file by this name; the
            /// public constants are the keys callers pass in.
            /// </summary>
            private const string myPrefs = "LsAndroidLibraryPrefs";

            public const string ContinuousScanning = "ContinuousScanning";
            public const string StoreId = "StoreId";
            public const string TerminalId = "TerminalId";
            public const string UpdateFrequency = "UpdateFrequency";
            public const string BatchSize = "BatchSize";
            public const string Url = "Url";
            public const string LsKey = "LsKey";
            public const string Timeout = "Timeout";

            public const string SettingsAreShown = "SettingsAreShown";

            public const string LastReplication = "LastReplication";
            public const string FullReplicationDone = "FullReplicationDone";

            public const string LogLevelDisplay = "LogLevelDisplay";
            public const string LogLevelLog = "LogLevelLog";

            public const string StaffLoggedIn = "StaffLoggedIn";

            public const string AltaPayFontPath = "AltaPayFontPath";
            public const string SavedLocale = "SavedLocale";

            public const string DecimalFormat = "DecimalFormat";

            public const string LastEftTransactionId = "LastEftTransactionId";

            public const string SelectedExternalAccessory = "SelectedExternalAccessory";

            public const string PrinterBluetoothAddress = "PrinterBluetoothAddress";
            public const string PrinterModel = "PrinterModel";
            public const string PrinterLanguage = "PrinterLanguage";
            public const string PrinterPrintWidth = "PrinterPrintWidth";
            public const string PrinterIpAddress = "PrinterIpAddress";
            public const string SelectedPrinter = "SelectedPrinter";
            public const string PrinterPrintReceiptsWithTransactionReceipt = "PrinterPrintReceiptsWithTransactionReceipt";

            public const string UseLandscape = "UseLandscape";

            public const string ReplicationGuid = "ReplicationGuid";

            /// <summary>
            /// Returns the default when the key is absent. Android's typed getters throw a
            /// ClassCastException when the key holds a value of another type, so one key must keep
            /// one type across all Get and Set calls.
            /// </summary>
            public static bool GetBool(Context context, string key, bool defaultValue = false)
            {
                var prefs = context.GetSharedPreferences(myPrefs, FileCreationMode.Private);
                return prefs.GetBoolean(key, defaultValue);
            }

            public static void SetBool(Context context, string key, bool value)
            {
                var prefs = context.GetSharedPreferences(myPrefs, FileCreationMode.Private);
                var editor = prefs.Edit();
                editor.PutBoolean(key, value);
                // Commit writes to disk synchronously on the calling thread and returns whether it
                // succeeded; that result is ignored here.
                editor.Commit();
            }

            public static string GetString(Context context, string key, string defaultValue = "")
            {
                var prefs = context.GetSharedPreferences(myPrefs, FileCreationMode.Private);
                return prefs.GetString(key, defaultValue);
            }

            public static void SetString(Context context, string key, string value)
            {
                var prefs = context.GetSharedPreferences(myPrefs, FileCreationMode.Private);
                var editor = prefs.Edit();
                editor.PutString(key, value);
                editor.Commit();
            }

            public static int GetInt(Context context, string key, int defaultValue = 0)
            {
                var prefs = context.GetSharedPreferences(myPrefs, FileCreationMode.Private);
                return prefs.GetInt(key, defaultValue);
            }

            public static void SetInt(Context context, string key, int value)
            {
                var prefs = context.GetSharedPreferences(myPrefs, FileCreationMode.Private);
                var editor = prefs.Edit();
                editor.PutInt(key, value);
                editor.Commit();
            }

            public static long GetLong(Context context, string key, long defaultValue = 0)
            {
                var prefs = context.GetSharedPreferences(myPrefs, FileCreationMode.Private);
                return prefs.GetLong(key, defaultValue);
            }

            public static void SetLong(Context context, string key, long value)
            {
                var prefs = context.GetSharedPreferences(myPrefs, FileCreationMode.Private);
                var editor = prefs.Edit();
                editor.PutLong(key, value);
                editor.Commit();
            }

            /// <summary>
            /// After removal every getter returns its default value for this key.
            /// </summary>
            public static void Remove(Context context, string key)
            {
                var prefs = context.GetSharedPreferences(myPrefs, FileCreationMode.Private);
                var editor = prefs.Edit();
                editor.Remove(key);
                editor.Commit();
            }
        }

        public class ViewPagerUtils
        {
            public class ZoomOutPageTransformer : Java.Lang.Object, AndroidX.ViewPager.Widget.ViewPager.IPageTransformer
            {
                private const float MIN_SCALE = 0.85f;
                private const float MIN_ALPHA = 0.5f;

                /// <summary>
                /// Position is the page's offset from the centre in page widths: 0 for the current
                /// page, -1 one page to the left, +1 one page to the right.
                /// </summary>
                public void TransformPage(View page, float position)
                {
                    int pageWidth = page.Width;
                    int pageHeight = page.Height;
                    if (position < -1)
                    { // [-Infinity,-1)
                      // This page is way off-screen to the left.
                        page.Alpha = 0;

                    }
                    else if (position <= 1)
                    { // [-1,1] 
                      // Modify the default slide transition to shrink the page as well
                        float scaleFactor = Math.Max(MIN_SCALE, 1 - Math.Abs(position));
                        // Example: position 0.1 gives scaleFactor max(0.85, 0.9) = 0.9. With a
                        // 600x1000 page, horizontalMargin = 30 and verticalMargin = 50. At 0.15 or
                        // more away from centre the scale is held at 0.85.
                        float verticalMargin = pageHeight * (1 - scaleFactor) / 2;
                        float horizontalMargin = pageWidth * (1 - scaleFactor) / 2;
                        // Scaling shrinks the page around its centre and opens a gap between
                        // neighbours. The translation pulls each page back toward the centre: in
                        // the example above, position 0.1 gives TranslationX = -30 + 50/2 = -5.
                        if (position < 0)
                        {
                            page.TranslationX = horizontalMargin - verticalMargin / 2;
                        }
                        else
                        {
                            page.TranslationX = -horizontalMargin + verticalMargin / 2;
                        }

                        // Scale the page down (between MIN_SCALE and 1)
                        page.ScaleX = scaleFactor;
                        // Both axes use the same factor, so the page keeps its aspect ratio.
                        page.ScaleY = scaleFactor;

                        // Fade the page relative to its size.
                        page.Alpha = MIN_ALPHA +
                                (scaleFactor - MIN_SCALE) /
                                (1 - MIN_SCALE) * (1 - MIN_ALPHA);

                    }
                    else
                    { // (1,+Infinity]
                      // This page is way off-screen to the right.
                        page.Alpha = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Action strings for app-wide broadcasts, together with the lists that receivers register
        /// filters with.
        /// </summary>
        public class BroadcastUtils
        {
            public const string MessageExtra = "MessageExtra";

            public const string NetworkStatusChanged = "Com.Lsretail.Omni.Pos.NetworkStatusChanged";
            public const string TransactionUpdated = "Com.Lsretail.Omni.Pos.TransactionUpdated";
            public const string RetailItemAddedToTransaction = "Com.Lsretail.Omni.Pos.RetailItemAddedToTransaction";
            public const string Logoff = "Com.Lsretail.Omni.Pos.Logoff";

            public const string ReplicationStarted = "Com.Lsretail.Omni.Pos.ReplicationStarted";
            public const string ReplicationStatusUpdated = "Com.Lsretail.Omni.Pos.ReplicationStatusUpdated";
            public const string ReplicationEnded = "Com.Lsretail.Omni.Pos.ReplicationEnded";
            public const string ReplicationError = "ReplicationError";

            public const string Motorola_TC55_Scanner = "LSRetail.Moto.TC55";
            public const string HoneyWell = "lsretail.barcode.honeywell";
            public const string DataLogic = "com.datalogic.decodewedge.decode_action";

            public const string ConnectivityChanged = "android.net.conn.CONNECTIVITY_CHANGE";

            public static string[] BroadcastActions
            {
                // A new array is built on each access, so a caller that changes the returned array
                // doesn't affect other callers.
                get { return new string[] { NetworkStatusChanged, TransactionUpdated, RetailItemAddedToTransaction, Logoff,
                             ReplicationStarted, ReplicationStatusUpdated, ReplicationEnded, ReplicationError,
                             Motorola_TC55_Scanner, HoneyWell, DataLogic, ConnectivityChanged }; }
            }

            public static string[] BroadcastCategories
            {
                get { return new string[] { string.Empty, Android.Content.Intent.CategoryDefault, "com.datalogic.decodewedge.decode_category" }; }
            }

            public static void SendBroadcast(Context context, string action)
            {
                // The intent names no component, so it reaches every registered receiver whose
                // filter matches the action.
                var updateIntent = new Intent();
                updateIntent.SetAction(action);

                context.SendBroadcast(updateIntent);
            }

            public static void SendBroadcast(Context context, string action, string message)
            {
                // A null context is ignored silently here, which the overload without a message
                // doesn't do.
                if (context == null)
                {
                    return;
                }
                var updateIntent = new Intent();
                updateIntent.SetAction(action);
                // The receiver reads the text back from the intent under MessageExtra.
                updateIntent.PutExtra(MessageExtra, message);

                context.SendBroadcast(updateIntent);
            }
        }

        public class DecimalUtils
        {
            /// <summary>
            /// Cached for the life of the process; the enum's zero value marks it as not yet
            /// loaded.
            /// </summary>
            private static LSRetail.Omni.Domain.DataModel.Base.Utils.DecimalUtils.DecimalFormat decimalFormat;
            public static LSRetail.Omni.Domain.DataModel.Base.Utils.DecimalUtils.DecimalFormat GetDecimalFormat(Context context)
            {
                // Only the first call reads preferences; later calls return the cache, so
                // preference writes made without SetDecimalFormat are not seen again. A stored 0
                // or a missing key falls through to the US default, which is then saved.
                if (decimalFormat == 0)
                {
                    decimalFormat = (LSRetail.Omni.Domain.DataModel.Base.Utils.DecimalUtils.DecimalFormat)PreferenceUtils.GetInt(context, PreferenceUtils.DecimalFormat);

                    if (decimalFormat == 0) //default
                    {
                        SetDecimalFormat(context, LSRetail.Omni.Domain.DataModel.Base.Utils.DecimalUtils.DecimalFormat.US);
                    }
                }

                return decimalFormat;
            }

            public static void SetDecimalFormat(Context context, LSRetail.Omni.Domain.DataModel.Base.Utils.DecimalUtils.DecimalFormat newDecimalFormat)
            {
                // Updates the cache and the stored preference together, so later reads in this
                // process and after a restart agree.
                decimalFormat = newDecimalFormat;
                PreferenceUtils.SetInt(context, PreferenceUtils.DecimalFormat, (int)decimalFormat);
            }
        }

        public class LocaleUtils
        {
            #region Properties
            /// <summary>
            /// Built on first read. Assigning null through the setter makes the next read rebuild
            /// the four defaults.
            /// </summary>
            private static List<Language> supportedLanguages;
            public static List<Language> SupportedLanguages
            {
                get
                {
                    if (supportedLanguages == null)
                    {
                        var languages = new List<Language>();

                        languages.Add(new Language() { Code = "en", Name = "English" });
                        languages.Add(new Language() { Code = "cs", Name = "Čeština" });
                        languages.Add(new Language() { Code = "de", Name = "Deutsch" });
                        languages.Add(new Language() { Code = "pl", Name = "Polnisch" });

                        supportedLanguages = languages;
                    }

                    return supportedLanguages;
                }
                set
                {
                    supportedLanguages = value;
                }
            }

            public static Language DefaultLanguage
            {
                get
                {
                    // The first entry of the list; if the setter has installed an empty list, this
                    // throws.
                    return SupportedLanguages[0];
                }
            }
            #endregion

            public static void OnCreate(Context context)
            {
                // Uses the saved language, or the device's current language when none is saved.
                // SetLocale then saves it, so after this call IsLanguageSet is true even if no
                // language was ever picked.
                var deviceLanguage = GetPersistedData(context, Java.Util.Locale.Default.Language);
                SetLocale(context, deviceLanguage);
            }

            public static void OnCreate(Context context, string defaultLanguage)
            {
                var savedLocale = GetPersistedData(context, defaultLanguage);
                SetLocale(context, savedLocale);
            }

            public static bool IsLanguageSet(Context context)
            {
                // An empty saved value counts as not set.
                return !string.IsNullOrEmpty(PreferenceUtils.GetString(context, PreferenceUtils.SavedLocale, string.Empty));
            }

            public static string GetLanguage(Context context)
            {
                // Unlike OnCreate, this only reads; it neither saves nor applies anything.
                return GetPersistedData(context, Java.Util.Locale.Default.Language);
            }

            public static void SetLocale(Context context, string language)
            {
                // Saves first and then applies, so the stored value matches what the resources
                // were switched to.
                Persist(context, language);
                UpdateResources(context, language);
            }

            public static void ClearLocale(Context context)
            {
                // Only the saved value is removed; the process default locale and this context's
                // resources keep the last applied language until SetLocale runs again.
                PreferenceUtils.Remove(context, PreferenceUtils.SavedLocale);
            }

            private static string GetPersistedData(Context context, string defaultLanguage)
            {
                return PreferenceUtils.GetString(context, PreferenceUtils.SavedLocale, defaultLanguage);
            }

            private static void Persist(Context context, string language)
            {
                PreferenceUtils.SetString(context, PreferenceUtils.SavedLocale, language);
            }

            private static void UpdateResources(Context context, string language)
            {
                // The locale is built from the language code alone. It also becomes the
                // process-wide default locale, which affects locale-dependent formatting
                // everywhere else in the app.
                Java.Util.Locale locale = new Java.Util.Locale(language);
                Java.Util.Locale.Default = locale;

                Android.Content.Res.Resources resources = context.Resources;
                Android.Content.Res.Configuration config = resources.Configuration;
                // The context's own configuration object is changed in place before it is pushed
                // back, so the change applies only to resources reached through this context.
                config.Locale = locale;

                resources.UpdateConfiguration(config, resources.DisplayMetrics);
            }

            public class Language
            {
                public string Code { get; set; }
                public string Name { get; set; }
            }
        }

        public class CameraBarcodeScannerUtils
        {
            /// <summary>
            /// A new list is returned on each call, so callers can change it without affecting
            /// other callers.
            /// </summary>
            public static List<BarcodeFormat> GetSupportedBarcodeFormats()
            {
                List<BarcodeFormat> supportedFormats = new List<BarcodeFormat>();

                supportedFormats.Add(BarcodeFormat.EAN_8);
                supportedFormats.Add(BarcodeFormat.EAN_13);
                supportedFormats.Add(BarcodeFormat.CODE_39);
                supportedFormats.Add(BarcodeFormat.CODE_93);
                supportedFormats.Add(BarcodeFormat.CODE_128);
                supportedFormats.Add(BarcodeFormat.QR_CODE);

                return supportedFormats;
            }

            /// <summary>
            /// Only QR_CODE maps to QRCode; every other format, including EAN_13 and CODE_128, maps
            /// to Standard.
            /// </summary>
            public static BarcodeType BarcodeFormatToBarcodeType(BarcodeFormat barcodeFormat)
            {
                if (barcodeFormat == BarcodeFormat.QR_CODE)
                {
                    return BarcodeType.QRCode;
                }

                return BarcodeType.Standard;
            }
        }

        public class MotorolaUtils
        {
            public const string BarcodeTypeQrCode = "LABEL-TYPE-QRCODE";
            public const string BarcodeTypeUpca = "LABEL-TYPE-UPCA";
            public const string BarcodeTypeEan13 = "LABEL-TYPE-EAN13";
            public const string BarcodeTypeUpce0 = "LABEL-TYPE-UPCE0";
            public const string BarcodeTypeEan128 = "LABEL-TYPE-EAN128";
        }
    }
}
