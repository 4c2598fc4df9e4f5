// Stands in for Android shared preferences: one XML file per name under the app's data folder (shared_prefs/NAME.xml).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using Android.Runtime;

namespace Android.Content
{
    internal class SharedPreferences : ISharedPreferences
    {
        private static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly string path;

        private SharedPreferences(string path)
        {
            this.path = path;
            if (File.Exists(path))
            {
                foreach (var element in XDocument.Load(path).Root.Elements())
                {
                    var key = (string)element.Attribute("name");
                    var value = (string)element.Attribute("value");
                    switch (element.Name.LocalName)
                    {
                        case "boolean":
                            values[key] = value == "true";
                            break;
                        case "int":
                            values[key] = int.Parse(value, CultureInfo.InvariantCulture);
                            break;
                        case "long":
                            values[key] = long.Parse(value, CultureInfo.InvariantCulture);
                            break;
                        // Element types other than boolean, int and long are kept as the element's
                        // text, so float and string-set entries, which Android reads back by type,
                        // are treated as strings in this stub.
                        default:
                            values[key] = element.Value;
                            break;
                    }
                }
            }
        }

        internal static ISharedPreferences Get(string name)
        {
            var path = AppHost.DataPath(Path.Combine("shared_prefs", name + ".xml"));
            lock (open)
            {
                if (!open.TryGetValue(path, out var preferences))
                {
                    open[path] = preferences = new SharedPreferences(path);
                }
                return preferences;
            }
        }

        internal static void Reset()
        {
            lock (open)
            {
                open.Clear();
            }
        }

        private T Read<T>(string key, T defValue)
        {
            lock (values)
            {
                // A stored value whose type differs from the one asked for gives defValue here,
                // whereas Android's typed getters throw ClassCastException for such a key.
                return values.TryGetValue(key, out var value) && value is T typed ? typed : defValue;
            }
        }

        public bool GetBoolean(string key, bool defValue)
        {
            return Read(key, defValue);
        }

        public string GetString(string key, string defValue)
        {
            return Read(key, defValue);
        }

        public int GetInt(string key, int defValue)
        {
            return Read(key, defValue);
        }

        public long GetLong(string key, long defValue)
        {
            return Read(key, defValue);
        }

        public ISharedPreferencesEditor Edit()
        {
            return new Editor(this);
        }

        private void Save()
        {
            var root = new XElement("map");
            foreach (var pair in values)
            {
                switch (pair.Value)
                {
                    case bool b:
                        root.Add(new XElement("boolean", new XAttribute("name", pair.Key), new XAttribute("value", b ? "true" : "false")));
                        break;
                    case int i:
                        root.Add(new XElement("int", new XAttribute("name", pair.Key), new XAttribute("value", i.ToString(CultureInfo.InvariantCulture))));
                        break;
                    case long l:
                        root.Add(new XElement("long", new XAttribute("name", pair.Key), new XAttribute("value", l.ToString(CultureInfo.InvariantCulture))));
                        break;
                    default:
                        root.Add(new XElement("string", new XAttribute("name", pair.Key), pair.Value as string));
                        break;
                }
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            new XDocument(root).Save(path);
        }

        private class Editor : ISharedPreferencesEditor
        {
            private readonly SharedPreferences owner;
            private readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            private readonly List<string> removed = new List<string>();

            internal Editor(SharedPreferences owner)
            {
                this.owner = owner;
            }

            private ISharedPreferencesEditor Put(string key, object value)
            {
                changes[key] = value;
                removed.Remove(key);
                return this;
            }

            public ISharedPreferencesEditor PutBoolean(string key, bool value)
            {
                return Put(key, value);
            }

            public ISharedPreferencesEditor PutString(string key, string value)
            {
                if (value == null)
                {
                    return Remove(key);
                }
                return Put(key, value);
            }

            public ISharedPreferencesEditor PutInt(string key, int value)
            {
                return Put(key, value);
            }

            public ISharedPreferencesEditor PutLong(string key, long value)
            {
                return Put(key, value);
            }

            public ISharedPreferencesEditor Remove(string key)
            {
                changes.Remove(key);
                removed.Add(key);
                return this;
            }

            public bool Commit()
            {
                lock (owner.values)
                {
                    foreach (var key in removed)
                    {
                        owner.values.Remove(key);
                    }
                    foreach (var pair in changes)
                    {
                        owner.values[pair.Key] = pair.Value;
                    }
                    owner.Save();
                }
                // This always returns true. A failed write throws from Save instead of giving the
                // false result that Android's commit returns when it cannot write the file.
                return true;
            }
        }
    }
}
