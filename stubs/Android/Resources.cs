/* Stands in for Android's resource system on the device: resource names from the app's
   Resource class, values/*.xml strings and dimensions, and layout/*.xml inflated into views. */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Xml.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AndroidHost
{
    /// <summary>The app's resource ids by kind (Layout, Id, String, ...) and its values files.</summary>
    internal sealed class ResourceTable
    {
        private static readonly string _root = Path.Combine(AppContext.BaseDirectory, "Resources");
        private readonly Dictionary<string, Dictionary<string, int>> _ids = new Dictionary<string, Dictionary<string, int>>();
        private Dictionary<string, string> _values;

        public ResourceTable(Assembly app)
        {
            var resource = app.GetTypes().FirstOrDefault(t => t.Name == "Resource" && !t.IsNested);
            foreach (var kind in resource?.GetNestedTypes() ?? Type.EmptyTypes)
            {
                _ids[kind.Name] = kind.GetFields(BindingFlags.Public | BindingFlags.Static)
                    .Where(f => f.FieldType == typeof(int))
                    .ToDictionary(f => f.Name, f => (int)f.GetValue(null));
            }
            if (!_ids.ContainsKey("Id"))
            {
                _ids["Id"] = new Dictionary<string, int>();
            }
            _ids["Id"]["text1"] = Android.Resource.Id.Text1;
        }

        public int? Value(string kind, string name) => _ids.TryGetValue(kind, out var names) && names.TryGetValue(name, out var value) ? value : (int?)null;

        public string Name(string kind, int value) => _ids.TryGetValue(kind, out var names) ? names.FirstOrDefault(n => n.Value == value).Key : null;

        public string IdName(int id) => Name("Id", id) ?? "#" + id;

        /// <summary>The name of a drawable, mipmap or colour resource, for the console.</summary>
        public string NameOf(int value) => Name("Drawable", value) ?? Name("Mipmap", value) ?? Name("Color", value) ?? $"#0x{value:x}";

        public string GetString(int id)
        {
            var name = Name("String", id);
            return name != null && Values.TryGetValue("string/" + name, out var text) ? text : throw NotFound(id);
        }

        public int GetDimensionPixelSize(int id)
        {
            var name = Name("Dimension", id);
            if (name == null || !Values.TryGetValue("dimen/" + name, out var text))
            {
                throw NotFound(id);
            }
            // One pixel per dp or sp: "16dp" is 16.
            var number = new string(text.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            return (int)float.Parse(number, CultureInfo.InvariantCulture);
        }

        /// <summary>A literal text, or the value of an "@string/name" reference.</summary>
        public string ResolveText(string text) =>
            text != null && text.StartsWith("@string/", StringComparison.Ordinal) && Values.TryGetValue(text.Substring(1), out var value) ? value : text;

        public string LayoutPath(string name)
        {
            var folder = Path.Combine(_root, "layout");
            var path = Path.Combine(folder, name + ".xml");
            if (!File.Exists(path) && Directory.Exists(folder))
            {
                // Falls back to a case-insensitive match of the file name, where Android matches
                // resource names exactly.
                path = Directory.EnumerateFiles(folder, "*.xml").FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)) ?? path;
            }
            return File.Exists(path) ? path : throw new Java.Lang.Exception("Layout file not found: " + path);
        }

        /// <summary>
        /// A missing string, dimension or layout id throws a plain Java.Lang.Exception here, where
        /// Android throws Resources.NotFoundException.
        /// </summary>
        private static Java.Lang.Exception NotFound(int id) => new Java.Lang.Exception($"Resource ID #0x{id:x} not found");

        /// <summary>Every string and dimen of Resources/values/*.xml, keyed "string/name" and "dimen/name".</summary>
        private Dictionary<string, string> Values
        {
            get
            {
                if (_values != null)
                {
                    return _values;
                }
                var values = new Dictionary<string, string>();
                var folder = Path.Combine(_root, "values");
                var files = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.xml") : Array.Empty<string>();
                foreach (var element in files.SelectMany(f => XDocument.Load(f).Root.Elements()))
                {
                    var name = (string)element.Attribute("name");
                    if (name != null && (element.Name == "string" || element.Name == "dimen"))
                    {
                        values[element.Name + "/" + name] = Unescape(element.Value);
                    }
                }
                return _values = values;
            }
        }

        private static string Unescape(string text)
        {
            if (text.Length > 1 && text[0] == '"' && text[text.Length - 1] == '"')
            {
                text = text.Substring(1, text.Length - 2);
            }
            return text.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\@", "@");
        }
    }

    /// <summary>Builds views from the app's layout files, as Android's LayoutInflater does.</summary>
    internal static class Layouts
    {
        private static readonly XNamespace _android = "http://schemas.android.com/apk/res/android";

        public static View Inflate(Context context, int layout)
        {
            // Both built-in list layouts become a plain TextView with id text1, while Android's
            // single-choice item is a CheckedTextView.
            if (layout == Android.Resource.Layout.SimpleListItem1 || layout == Android.Resource.Layout.SimpleListItemSingleChoice)
            {
                return new TextView(context) { Id = Android.Resource.Id.Text1 };
            }
            var table = Device.Require().Resources;
            var name = table.Name("Layout", layout) ?? throw new Java.Lang.Exception($"Resource ID #0x{layout:x} is not a layout");
            return InflateFile(context, table, name);
        }

        private static View InflateFile(Context context, ResourceTable table, string name) =>
            Create(context, table, XDocument.Load(table.LayoutPath(name), LoadOptions.SetLineInfo).Root, name);

        private static View Create(Context context, ResourceTable table, XElement element, string file)
        {
            if (element.Name.LocalName == "include")
            {
                var layout = (string)element.Attribute("layout") ?? "";
                var included = InflateFile(context, table, layout.Substring(layout.IndexOf('/') + 1));
                // Apply also copies enabled, src, text and hint from the include tag, while
                // Android's include overrides only id, visibility and layout_ attributes.
                Apply(included, element, table);
                return included;
            }
            var type = FindType(element.Name.LocalName)
                ?? throw new Java.Lang.Exception($"{file}.xml line #{((System.Xml.IXmlLineInfo)element).LineNumber}: Error inflating class {element.Name.LocalName}");
            View view = null;
            try
            {
                view = (View)Activator.CreateInstance(type, context, new AttributeSet(element));
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            Apply(view, element, table);
            if (view is ViewGroup group)
            {
                // requestFocus tags are dropped instead of giving the enclosing view focus as
                // Android does.
                foreach (var child in element.Elements().Where(e => e.Name.LocalName != "requestFocus"))
                {
                    group.AddView(Create(context, table, child, file));
                }
            }
            return view;
        }

        /// <summary>
        /// Only id, visibility, enabled, src, text and hint are set on the view; Android's inflater
        /// and widgets read many more, which here reach the view only through the AttributeSet
        /// passed to its constructor.
        /// </summary>
        private static void Apply(View view, XElement element, ResourceTable table)
        {
            var id = (string)element.Attribute(_android + "id");
            if (id != null)
            {
                var name = id.Substring(id.IndexOf('/') + 1);
                view.Id = table.Value("Id", name) ?? throw new Java.Lang.Exception($"Resource.Id has no member {name} (used as {id})");
            }
            switch ((string)element.Attribute(_android + "visibility"))
            {
                case "gone":
                    view.Visibility = ViewStates.Gone;
                    break;
                case "invisible":
                    view.Visibility = ViewStates.Invisible;
                    break;
            }
            if ((string)element.Attribute(_android + "enabled") == "false")
            {
                view.Enabled = false;
            }
            var source = (string)element.Attribute(_android + "src");
            if (view is ImageView image && source != null)
            {
                image.Image = source.Substring(source.IndexOf('/') + 1);
            }
            if (view is TextView text)
            {
                text.Text = table.ResolveText((string)element.Attribute(_android + "text")) ?? text.Text;
                text.Hint = table.ResolveText((string)element.Attribute(_android + "hint")) ?? text.Hint;
            }
        }

        /// <summary>An Android widget by its short name, or any view class by its full name.</summary>
        private static Type FindType(string name)
        {
            if (!name.Contains('.'))
            {
                var stubs = typeof(View).Assembly;
                return stubs.GetType("Android.Widget." + name) ?? stubs.GetType("Android.Views." + name) ?? stubs.GetType("Android.Webkit." + name);
            }
            return AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType(name, false, true))
                .FirstOrDefault(t => t != null && typeof(View).IsAssignableFrom(t));
        }

        private sealed class AttributeSet : Java.Lang.Object, IAttributeSet
        {
            private readonly XAttribute[] _attributes;

            public AttributeSet(XElement element)
            {
                _attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToArray();
            }

            public int AttributeCount => _attributes.Length;

            public string GetAttributeValue(string namespaceUri, string name) =>
                _attributes.FirstOrDefault(a => a.Name.LocalName == name && a.Name.NamespaceName == (namespaceUri ?? ""))?.Value;
        }
    }
}
