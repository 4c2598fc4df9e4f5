// Stands in for the Android resource system: ids of every loaded Resource class mapped to names, values from Resources/values/*.xml, layouts and menus by name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.Util;

namespace Android.Runtime
{
    internal static class ResourceTable
    {
        private static readonly object gate = new object();
        private static bool loaded;
        private static readonly Dictionary<int, List<KeyValuePair<string, string>>> byId = new Dictionary<int, List<KeyValuePair<string, string>>>();
        private static readonly Dictionary<string, int> byName = new Dictionary<string, int>(StringComparer.Ordinal);
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.Ordinal);
        private static int nextId = 0x7f990000;

        internal static void Reset()
        {
            lock (gate)
            {
                loaded = false;
                byId.Clear();
                byName.Clear();
                values.Clear();
            }
        }

        internal static string ResourcesFolder => Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static void Load()
        {
            lock (gate)
            {
                if (loaded)
                {
                    return;
                }
                loaded = true;
                var classes = HostTypes.All.Where(x => x.Name == "Resource" && !x.IsNested).OrderBy(x => x.Namespace == "Presentation" ? 0 : x == typeof(Android.Resource) ? 2 : 1);
                foreach (var resource in classes)
                {
                    foreach (var kind in resource.GetNestedTypes())
                    {
                        foreach (var field in kind.GetFields(BindingFlags.Public | BindingFlags.Static))
                        {
                            if (field.FieldType != typeof(int))
                            {
                                continue;
                            }
                            int value = field.IsLiteral ? (int)field.GetRawConstantValue() : (int)field.GetValue(null);
                            var name = resource == typeof(Android.Resource) ? ToSnake(field.Name) : field.Name;
                            if (!byId.TryGetValue(value, out var names))
                            {
                                byId[value] = names = new List<KeyValuePair<string, string>>();
                            }
                            names.Add(new KeyValuePair<string, string>(kind.Name, name));
                            var key = kind.Name + "/" + name;
                            if (!byName.ContainsKey(key))
                            {
                                byName[key] = value;
                            }
                        }
                    }
                }
                var folder = Path.Combine(ResourcesFolder, "values");
                if (Directory.Exists(folder))
                {
                    foreach (var file in Directory.GetFiles(folder, "*.xml"))
                    {
                        try
                        {
                            LoadValues(XDocument.Load(file));
                        }
                        catch (Exception e)
                        {
                            AppHost.Emit("error: " + Path.GetFileName(file) + ": " + e.Message);
                        }
                    }
                }
            }
        }

        private static string ToSnake(string name)
        {
            return Regex.Replace(name, "(?<=[a-z0-9])([A-Z])", "_$1").ToLowerInvariant();
        }

        private static void LoadValues(XDocument document)
        {
            foreach (var element in document.Root.Elements())
            {
                var name = (string)element.Attribute("name");
                if (name == null)
                {
                    continue;
                }
                string kind = element.Name.LocalName;
                if (kind == "item")
                {
                    kind = (string)element.Attribute("type") ?? "item";
                }
                if (kind == "string")
                {
                    values["string/" + name] = Unescape(element);
                }
                else if (kind == "color" || kind == "dimen" || kind == "bool" || kind == "integer")
                {
                    values[kind + "/" + name] = element.Value.Trim();
                }
            }
        }

        private static string Unescape(XElement element)
        {
            var text = string.Concat(element.Nodes().Select(x => x is XText t ? t.Value : x is XElement e ? e.Value : string.Empty));
            if (text.Length >= 2 && text.StartsWith("\"") && text.EndsWith("\""))
            {
                text = text.Substring(1, text.Length - 2);
            }
            else
            {
                text = Regex.Replace(text, "\\s+", " ").Trim();
            }
            var builder = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\' && i + 1 < text.Length)
                {
                    i++;
                    builder.Append(text[i] == 'n' ? '\n' : text[i] == 't' ? '\t' : text[i]);
                }
                else
                {
                    builder.Append(text[i]);
                }
            }
            return builder.ToString();
        }

        private static string NameOf(int id, string kind)
        {
            Load();
            if (byId.TryGetValue(id, out var names))
            {
                foreach (var pair in names)
                {
                    if (kind == null || pair.Key == kind)
                    {
                        return pair.Value;
                    }
                }
            }
            return null;
        }

        private static string ValueOf(int id, string kind, string valueKind)
        {
            Load();
            if (byId.TryGetValue(id, out var names))
            {
                foreach (var pair in names)
                {
                    if (pair.Key == kind && values.TryGetValue(valueKind + "/" + pair.Value, out var value))
                    {
                        return value;
                    }
                }
            }
            return null;
        }

        internal static string Name(int id)
        {
            return NameOf(id, null) ?? id.ToString(CultureInfo.InvariantCulture);
        }

        internal static string IdName(int id)
        {
            return id == 0 ? null : NameOf(id, "Id") ?? NameOf(id, null);
        }

        internal static string LayoutName(int id)
        {
            return NameOf(id, "Layout");
        }

        internal static string MenuName(int id)
        {
            return NameOf(id, "Menu");
        }

        internal static int IdOf(string name)
        {
            return Find("Id", name);
        }

        internal static int Find(string kind, string name)
        {
            Load();
            lock (gate)
            {
                if (byName.TryGetValue(kind + "/" + name, out var id))
                {
                    return id;
                }
                // Falls back to a case-insensitive match, whereas Android's
                // Resources.GetIdentifier matches only the exact name.
                var match = byName.FirstOrDefault(x => string.Equals(x.Key, kind + "/" + name, StringComparison.OrdinalIgnoreCase));
                return match.Key != null ? match.Value : 0;
            }
        }

        internal static int NewId(string name)
        {
            lock (gate)
            {
                var id = nextId++;
                byId[id] = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("Id", name) };
                byName["Id/" + name] = id;
                return id;
            }
        }

        internal static string GetString(int id)
        {
            var value = ValueOf(id, "String", "string");
            if (value != null)
            {
                return Text(value);
            }
            var name = NameOf(id, "String") ?? NameOf(id, null);
            if (name == null)
            {
                throw new Android.Content.Res.Resources.NotFoundException("String resource ID #0x" + id.ToString("x"));
            }
            // A string id with no value falls back to its name with underscores turned into
            // spaces, so app_name gives "app name". Android throws Resources.NotFoundException.
            return name.Replace('_', ' ');
        }

        internal static string StringByName(string name)
        {
            Load();
            return values.TryGetValue("string/" + name, out var value) ? Text(value) : name.Replace('_', ' ');
        }

        internal static string Text(string value)
        {
            if (value == null)
            {
                return null;
            }
            if (value.StartsWith("@string/") || value.StartsWith("@android:string/"))
            {
                return StringByName(value.Substring(value.IndexOf('/') + 1));
            }
            return value;
        }

        /// <summary>
        /// A missing value gives false here, and GetColor and GetDimension below give opaque black
        /// and 0. Android throws Resources.NotFoundException for all three.
        /// </summary>
        internal static bool GetBoolean(int id)
        {
            var value = ValueOf(id, "Boolean", "bool");
            return value != null && Resolve(value, "bool") == "true";
        }

        internal static int GetColor(int id)
        {
            var value = ValueOf(id, "Color", "color");
            return value != null ? ParseColor(Resolve(value, "color")) : unchecked((int)0xFF000000);
        }

        internal static float GetDimension(int id, DisplayMetrics metrics)
        {
            var value = ValueOf(id, "Dimension", "dimen");
            return value != null ? ParseDimension(Resolve(value, "dimen"), metrics) : 0;
        }

        private static string Resolve(string value, string kind)
        {
            for (int i = 0; i < 10 && value.StartsWith("@"); i++)
            {
                var name = value.Substring(value.IndexOf('/') + 1);
                if (!values.TryGetValue(kind + "/" + name, out value))
                {
                    return string.Empty;
                }
            }
            return value;
        }

        private static int ParseColor(string value)
        {
            if (!value.StartsWith("#"))
            {
                return unchecked((int)0xFF000000);
            }
            var hex = value.Substring(1);
            if (hex.Length == 3 || hex.Length == 4)
            {
                hex = string.Concat(hex.Select(c => new string(c, 2)));
            }
            if (hex.Length == 6)
            {
                hex = "FF" + hex;
            }
            return uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var argb) ? unchecked((int)argb) : unchecked((int)0xFF000000);
        }

        internal static float ParseDimension(string value, DisplayMetrics metrics)
        {
            var match = Regex.Match(value ?? string.Empty, "^(-?[0-9.]+)\\s*([a-z]*)$");
            if (!match.Success)
            {
                return 0;
            }
            float number = float.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
            switch (match.Groups[2].Value)
            {
                case "dp":
                case "dip":
                    return number * metrics.Density;
                case "sp":
                    return number * metrics.ScaledDensity;
                case "pt":
                    return number * metrics.Density * 160 / 72;
                // Unknown units, including in and mm, are taken as pixels, so "2in" gives 2.
                // Android scales in, mm and pt by the screen's xdpi, while pt here uses density.
                default:
                    return number;
            }
        }

        /// <summary>
        /// Covers only part of Java's String.format. Flags, width, and precision on anything but f
        /// are ignored, so "%05d" with 42 gives "42" rather than "00042". %x prints the argument in
        /// decimal rather than hex. A missing argument leaves the specifier text in place, where
        /// Java throws. With no arguments, %% stays as %%, where Java gives %.
        /// </summary>
        internal static string Format(string format, object[] args)
        {
            if (format == null || args == null || args.Length == 0)
            {
                return format;
            }
            int next = 0;
            return Regex.Replace(format, "%(?:(\\d+)\\$)?([-#+ 0,(]*)(\\d*)(?:\\.(\\d+))?([sdfx%])", m =>
            {
                if (m.Groups[5].Value == "%")
                {
                    return "%";
                }
                int index = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++;
                if (index < 0 || index >= args.Length)
                {
                    return m.Value;
                }
                var arg = args[index];
                if (m.Groups[5].Value == "f" && m.Groups[4].Success)
                {
                    return Convert.ToDouble(arg, CultureInfo.InvariantCulture).ToString("F" + m.Groups[4].Value, CultureInfo.InvariantCulture);
                }
                return Convert.ToString(arg, CultureInfo.InvariantCulture);
            });
        }

        internal static XDocument LoadXml(string folder, string name)
        {
            var path = Path.Combine(ResourcesFolder, folder, name + ".xml");
            if (!File.Exists(path))
            {
                var match = Directory.Exists(Path.GetDirectoryName(path)) ? Directory.GetFiles(Path.GetDirectoryName(path), "*.xml").FirstOrDefault(x => string.Equals(Path.GetFileNameWithoutExtension(x), name, StringComparison.OrdinalIgnoreCase)) : null;
                if (match == null)
                {
                    throw new Android.Content.Res.Resources.NotFoundException("Resources/" + folder + "/" + name + ".xml");
                }
                path = match;
            }
            return XDocument.Load(path);
        }
    }

    internal static class HostTypes
    {
        private static List<Type> all;

        internal static IEnumerable<Type> All
        {
            get
            {
                if (all == null)
                {
                    var types = new List<Type>();
                    foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        if (assembly.IsDynamic)
                        {
                            continue;
                        }
                        var name = assembly.GetName().Name;
                        if (name.StartsWith("System") || name.StartsWith("Microsoft") || name == "mscorlib" || name == "netstandard")
                        {
                            continue;
                        }
                        try
                        {
                            types.AddRange(assembly.GetTypes());
                        }
                        catch (ReflectionTypeLoadException e)
                        {
                            types.AddRange(e.Types.Where(x => x != null));
                        }
                        catch (Exception)
                        {
                        }
                    }
                    all = types;
                }
                return all;
            }
        }

        internal static IEnumerable<Type> Activities => All.Where(x => typeof(Android.App.Activity).IsAssignableFrom(x) && !x.IsAbstract);

        internal static void LoadAssemblies()
        {
            foreach (var file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                try
                {
                    var name = AssemblyName.GetAssemblyName(file);
                    if (!AppDomain.CurrentDomain.GetAssemblies().Any(x => x.GetName().Name == name.Name))
                    {
                        Assembly.Load(name);
                    }
                }
                catch (Exception)
                {
                }
            }
            all = null;
        }
    }
}
