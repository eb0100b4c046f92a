// Stand-in for Android.Views.LayoutInflater (not served here): builds view trees from the app's res/layout XML, with ids from its Resource class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        protected internal LayoutInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        /// <summary>Asked first for every element; a null answer lets the inflater create the view.</summary>
        public IFactory Factory { get; set; }

        public IFactory2 Factory2 { get; set; }

        public static LayoutInflater From(Context context) => context is Activity activity ? activity.LayoutInflater : new LayoutInflater(context);

        public virtual LayoutInflater CloneInContext(Context newContext) => new LayoutInflater(newContext) { Factory = Factory, Factory2 = Factory2 };

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        /// <summary>Parses res/layout/&lt;name&gt;.xml: each element becomes a view, children go into their ViewGroup.</summary>
        public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            // Reads the plain XML file under res/layout from disk, where Android inflates the
            // compiled binary layout from the app's resources.
            var element = XDocument.Load(ResourceTable.LayoutFile(resource)).Root;
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                    throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                // InflateChildren ends with root.FinishInflate(), so here the root gets that call
                // for a merge as well, while Android skips OnFinishInflate on the root when it
                // inflates a merge.
                InflateChildren(element, root);
                return root;
            }
            var view = CreateViewFromElement(root, element);
            InflateChildren(element, view);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        /// <summary>Creates the view of a tag: a short name is an Android.Widget/Webkit/Views class; a dotted name
        /// is the class of that full name (namespace case ignored) or Java name ([Register]) in any loaded assembly.</summary>
        public View CreateView(string name, string prefix, IAttributeSet attrs)
        {
            var type = ViewTypes.Resolve((prefix ?? "") + name) ?? throw new InflateException($"Error inflating class {name}: no such view class.");
            var withAttrs = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            var plain = type.GetConstructor(new[] { typeof(Context) });
            try
            {
                if (withAttrs != null)
                    return (View)withAttrs.Invoke(new object[] { Context, attrs });
                // The (Context) constructor is a fallback only in this stub: Android requires the
                // (Context, IAttributeSet) constructor and fails inflation without it.
                if (plain != null)
                    return (View)plain.Invoke(new object[] { Context });
            }
            catch (TargetInvocationException e)
            {
                // The view constructor's own exception is rethrown as it is, where Android wraps
                // it in an InflateException that names the class.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            throw new InflateException($"Error inflating class {name}: {type.FullName} has no (Context[, IAttributeSet]) constructor.");
        }

        private void InflateChildren(XElement element, View parent)
        {
            foreach (var child in element.Elements())
            {
                var group = parent as ViewGroup ?? throw new InflateException($"{parent.GetType().Name} cannot hold child views.");
                if (child.Name.LocalName == "include")
                {
                    // Only android:id is copied from the include tag, and only when exactly one
                    // view was added; Android also applies the include's layout_width,
                    // layout_height and visibility to the included root.
                    int layout = ResourceTable.Resolve((string)child.Attribute("layout") ?? throw new InflateException("<include> needs a layout."));
                    int count = group.ChildCount;
                    Inflate(layout, group, true);
                    string id = new XmlAttributeSet(child).GetAttributeValue(XmlAttributeSet.AndroidNs, "id");
                    if (id != null && group.ChildCount == count + 1)
                        group.GetChildAt(count).Id = ResourceTable.Resolve(id);
                    continue;
                }
                var view = CreateViewFromElement(parent, child);
                InflateChildren(child, view);
                group.AddView(view);
            }
            parent.FinishInflate();
        }

        private View CreateViewFromElement(View parent, XElement element)
        {
            var attrs = new XmlAttributeSet(element);
            string name = element.Name.LocalName == "view" ? (string)element.Attribute("class") : element.Name.LocalName;
            // Android creates the fragment that a fragment tag names; in this stub that tag always
            // throws.
            if (name == "fragment")
                throw new InflateException("<fragment> in layouts is not supported here; add fragments with a FragmentTransaction.");
            var view = Factory2?.OnCreateView(parent, name, Context, attrs) ?? Factory?.OnCreateView(name, Context, attrs) ?? CreateView(name, null, attrs);
            string id = attrs.GetAttributeValue(XmlAttributeSet.AndroidNs, "id");
            if (view.Id == View.NoId && id != null)
                view.Id = ResourceTable.Resolve(id);
            // Layout params are always a plain ViewGroup.LayoutParams holding width, height and
            // gravity, and this holds for the root with attachToRoot false too; Android asks the
            // parent's GenerateLayoutParams, so margins, weights and other layout_ attributes are
            // dropped here.
            view.LayoutParameters = new ViewGroup.LayoutParams(
                Size(attrs.GetAttributeValue(XmlAttributeSet.AndroidNs, "layout_width")),
                Size(attrs.GetAttributeValue(XmlAttributeSet.AndroidNs, "layout_height")))
            {
                Gravity = Gravity(attrs.GetAttributeValue(XmlAttributeSet.AndroidNs, "layout_gravity")),
            };
            return view;
        }

        private static GravityFlags Gravity(string value)
        {
            GravityFlags gravity = 0;
            foreach (var part in (value ?? "").Split('|'))
                if (Enum.TryParse<GravityFlags>(part.Replace("_", ""), true, out var flag))
                    gravity |= flag;
            return gravity;
        }

        private int Size(string value)
        {
            var metrics = Context.Resources.DisplayMetrics;
            // A missing size gives WrapContent and a @dimen reference is not resolved; Android
            // throws when layout_width or layout_height is absent and reads the dimension that the
            // reference names.
            if (value == null || value.StartsWith("@"))
                return ViewGroup.LayoutParams.WrapContent;
            if (value == "match_parent" || value == "fill_parent")
                return ViewGroup.LayoutParams.MatchParent;
            if (value == "wrap_content")
                return ViewGroup.LayoutParams.WrapContent;
            string number = new string(value.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            float.TryParse(number, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var n);
            string unit = value.Substring(number.Length);
            // Units other than dp, dip and sp, such as pt, in or mm, are taken as pixels, and the
            // result is truncated, while Android converts every unit and rounds to the nearest
            // pixel; for example, 1.7dp at density 1.5 gives 2.55, which is 2 here but 3 on
            // Android.
            return (int)(unit == "dp" || unit == "dip" ? n * metrics.Density : unit == "sp" ? n * metrics.ScaledDensity : n);
        }

        public interface IFactory
        {
            View OnCreateView(string name, Context context, IAttributeSet attrs);
        }

        public interface IFactory2 : IFactory
        {
            View OnCreateView(View parent, string name, Context context, IAttributeSet attrs);
        }
    }

    /// <summary>Finds the class a layout tag names.</summary>
    internal static class ViewTypes
    {
        private static readonly Dictionary<string, Type> byName = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        private static int indexedAssemblies;

        public static Type Resolve(string name)
        {
            if (!name.Contains('.'))
            {
                foreach (var ns in new[] { "Android.Widget.", "Android.Webkit.", "Android.Views." })
                    if (typeof(View).Assembly.GetType(ns + name) is Type type && typeof(View).IsAssignableFrom(type))
                        return type;
                return null;
            }
            return Lookup(name) ?? (name.StartsWith("com.", StringComparison.OrdinalIgnoreCase) ? Lookup(name.Substring(4)) : null);
        }

        private static Type Lookup(string name)
        {
            lock (byName)
            {
                if (!byName.TryGetValue(name, out var type) && AppDomain.CurrentDomain.GetAssemblies().Length != indexedAssemblies)
                {
                    Index();
                    byName.TryGetValue(name, out type);
                }
                return type;
            }
        }

        private static void Index()
        {
            if (ResourceTable.AppAssembly is Assembly app)
                foreach (var reference in app.GetReferencedAssemblies())
                {
                    try
                    {
                        Assembly.Load(reference);
                    }
                    catch (Exception)
                    {
                    }
                }
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            indexedAssemblies = assemblies.Length;
            foreach (var assembly in assemblies)
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (var type in types)
                {
                    if (type.IsAbstract || type.IsGenericType || !typeof(View).IsAssignableFrom(type))
                        continue;
                    byName[type.FullName.Replace('+', '.')] = type;
                    if (type.GetCustomAttribute<Runtime.RegisterAttribute>(false) is Runtime.RegisterAttribute register)
                        byName[register.Name] = type;
                }
            }
        }
    }

    /// <summary>The attributes of one layout element.</summary>
    internal sealed class XmlAttributeSet : IAttributeSet
    {
        public const string AndroidNs = "http://schemas.android.com/apk/res/android";
        private readonly List<XAttribute> attributes;

        public XmlAttributeSet(XElement element)
        {
            attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList();
        }

        public int AttributeCount => attributes.Count;

        public string GetAttributeName(int index) => attributes[index].Name.LocalName;

        public string GetAttributeNamespace(int index) => attributes[index].Name.NamespaceName;

        public string GetAttributeValue(int index) => attributes[index].Value;

        public string GetAttributeValue(string namespaceUri, string name) =>
            attributes.FirstOrDefault(a => a.Name.LocalName == name && (namespaceUri == null || a.Name.NamespaceName == namespaceUri))?.Value;
    }
}

namespace Android
{
    /// <summary>The app's resources as registered by the host: names and ids from its Resource class, files from res/.</summary>
    internal static class ResourceTable
    {
        private static readonly Dictionary<string, string> kinds = new Dictionary<string, string>
        {
            ["id"] = "Id", ["layout"] = "Layout", ["drawable"] = "Drawable", ["raw"] = "Raw", ["color"] = "Color",
            ["attr"] = "Attribute", ["style"] = "Style", ["string"] = "String", ["dimen"] = "Dimension", ["mipmap"] = "Mipmap",
        };
        private static readonly Dictionary<string, Dictionary<string, int>> tables = new Dictionary<string, Dictionary<string, int>>();
        private static string resDirectory;
        private static Type resourceClass;

        public static Assembly AppAssembly => resourceClass?.Assembly;

        public static string PackageName => resourceClass?.Namespace?.ToLowerInvariant() ?? "app";

        public static void Use(string directory, Type resourceType)
        {
            lock (tables)
            {
                resDirectory = directory;
                resourceClass = resourceType;
                tables.Clear();
            }
        }

        private static Dictionary<string, int> Table(string kind)
        {
            lock (tables)
            {
                if (tables.TryGetValue(kind, out var table))
                    return table;
                table = new Dictionary<string, int>();
                string nested = kinds.TryGetValue(kind, out var n) ? n : kind;
                var type = resourceClass?.GetNestedType(nested);
                if (type != null)
                    foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
                        if (field.FieldType == typeof(int))
                            table[field.Name] = (int)field.GetValue(null);
                return tables[kind] = table;
            }
        }

        /// <summary>The id of a resource of a kind ("id", "drawable", …) by its field name; exact case first.</summary>
        public static int? Find(string kind, string name)
        {
            var table = Table(kind);
            if (table.TryGetValue(name, out var id))
                return id;
            foreach (var pair in table)
                if (string.Equals(pair.Key, name, StringComparison.OrdinalIgnoreCase) || pair.Key == name.Replace('.', '_'))
                    return pair.Value;
            return null;
        }

        public static string NameOf(string kind, int id)
        {
            foreach (var pair in Table(kind))
                if (pair.Value == id)
                    return pair.Key;
            return null;
        }

        public static string NameOf(int id)
        {
            foreach (var kind in kinds.Keys)
                if (NameOf(kind, id) is string name)
                    return name;
            return null;
        }

        /// <summary>The id a reference names: "@+id/title", "@id/title", "@layout/x", "@android:id/home".</summary>
        public static int Resolve(string reference)
        {
            string text = reference.TrimStart('@', '+');
            int slash = text.IndexOf('/');
            if (slash < 0)
                throw new InflateException($"Not a resource reference: \"{reference}\".");
            string kind = text.Substring(0, slash), name = text.Substring(slash + 1);
            if (kind.StartsWith("android:"))
            {
                var field = typeof(Resource).GetNestedType(kinds.TryGetValue(kind.Substring(8), out var n) ? n : kind)?
                    .GetFields().FirstOrDefault(f => string.Equals(f.Name, name.Replace("_", ""), StringComparison.OrdinalIgnoreCase));
                return field != null ? (int)field.GetValue(null) : throw new InflateException($"Unknown platform resource \"{reference}\".");
            }
            if (resourceClass == null)
                throw new InvalidOperationException("The app's resources are not registered: call AndroidHost.UseResources first.");
            return Find(kind, name) ?? throw new InflateException($"No resource \"{reference}\" in {resourceClass.FullName}.{(kinds.TryGetValue(kind, out var k) ? k : kind)}.");
        }

        /// <summary>The file of a layout id: res/layout/&lt;field name in lower case&gt;.xml.</summary>
        public static string LayoutFile(int layoutId)
        {
            if (resourceClass == null)
                throw new InvalidOperationException("The app's resources are not registered: call AndroidHost.UseResources first.");
            string name = NameOf("layout", layoutId) ?? throw new InflateException($"No layout with id {layoutId} in {resourceClass.FullName}.Layout.");
            string directory = Path.Combine(resDirectory, "layout");
            return Directory.EnumerateFiles(directory, "*.xml").FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase))
                ?? throw new InflateException($"No file for layout {name} in {directory}.");
        }

        /// <summary>The attribute name at an index of a styleable array, from the Resource.Styleable fields
        /// (array DorrerioViewPager, index field DorrerioViewPager_allowSwipe → "allowSwipe").</summary>
        public static string StyleableAttributeName(int[] styleable, int index)
        {
            var type = resourceClass?.GetNestedType("Styleable");
            if (type == null)
                return null;
            var fields = type.GetFields(BindingFlags.Public | BindingFlags.Static);
            var array = fields.FirstOrDefault(f => f.FieldType == typeof(int[]) && (ReferenceEquals(f.GetValue(null), styleable) || ((int[])f.GetValue(null)).SequenceEqual(styleable)));
            if (array == null)
                return null;
            var entry = fields.FirstOrDefault(f => f.FieldType == typeof(int) && f.Name.StartsWith(array.Name + "_") && (int)f.GetValue(null) == index);
            return entry?.Name.Substring(array.Name.Length + 1);
        }
    }
}
