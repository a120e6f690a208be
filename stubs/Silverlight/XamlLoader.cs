// Stand-in for the Silverlight runtime: the XAML loader behind LoadComponent and
// ResourceDictionary.Source, reading only what the project's XAML files use.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace System.Windows.Markup
{
    /// <summary>
    /// Only child elements are read here, so text written between an element's tags is dropped in
    /// this stub, whereas Silverlight assigns such text to the element's content property.
    /// </summary>
    internal static class XamlLoader
    {
        private const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly string[] DefaultNamespaces =
        {
            "System.Windows", "System.Windows.Controls", "System.Windows.Controls.Primitives", "System.Windows.Media",
            "System.Windows.Media.Animation", "System.Windows.Media.Imaging", "System.Windows.Shapes",
        };

        /// <summary>Reads the embedded XAML at /Assembly;component/path into the component.</summary>
        public static void Load(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString;
            XElement root;
            using (var stream = Application.FindAssembly(path.Substring(1, path.IndexOf(';') - 1)).GetManifestResourceStream(path))
                root = XElement.Load(stream ?? throw new ArgumentException("No XAML resource " + path));
            var scope = new Dictionary<string, object>();
            if (component is DependencyObject d)
                d.NameScope = scope;
            Fill(component, root, new Context { Root = component, Scope = scope, Local = component.GetType().Assembly });
        }

        private class Context
        {
            public object Root;
            public Dictionary<string, object> Scope;
            public Assembly Local;
        }

        private static object Create(XElement element, Context context)
        {
            object obj = Activator.CreateInstance(ResolveType(element.Name, context.Local));
            if (obj is DependencyObject d && d.NameScope == null)
                d.NameScope = context.Scope;
            Fill(obj, element, context);
            return obj;
        }

        private static void Fill(object obj, XElement element, Context context)
        {
            Type type = obj.GetType();
            foreach (XAttribute a in element.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name != X + "Class" && a.Name != X + "Key"))
            {
                string name = a.Name.LocalName;
                int dot = name.IndexOf('.');
                EventInfo ev = type.GetEvent(name);
                if (a.Name == X + "Name")
                {
                    type.GetProperty("Name")?.SetValue(obj, a.Value);
                    context.Scope[a.Value] = obj;
                }
                else if (dot > 0)
                {
                    MethodInfo setter = ResolveType(XName.Get(name.Substring(0, dot), Presentation), context.Local).GetMethod("Set" + name.Substring(dot + 1));
                    setter.Invoke(null, new[] { obj, Convert(a.Value, setter.GetParameters()[1].ParameterType) });
                }
                else if (ev != null)
                {
                    MethodInfo handler = context.Root.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).First(m => m.Name == a.Value);
                    ev.AddEventHandler(obj, Delegate.CreateDelegate(ev.EventHandlerType, context.Root, handler));
                }
                else
                {
                    PropertyInfo property = type.GetProperty(name);
                    property.SetValue(obj, Convert(a.Value, property.PropertyType));
                }
            }
            foreach (XElement child in element.Elements())
            {
                string name = child.Name.LocalName;
                if (name.Contains('.'))
                {
                    PropertyInfo property = type.GetProperty(name.Substring(name.IndexOf('.') + 1));
                    foreach (XElement item in child.Elements())
                        AddOrSet(obj, property, item, context);
                }
                else
                {
                    string content = type.GetCustomAttribute<ContentPropertyAttribute>(true).Name;
                    AddOrSet(obj, type.GetProperty(content), child, context);
                }
            }
        }

        /// <summary>Adds to a dictionary (keyed by x:Key or x:Name) or a list, else sets the property.</summary>
        private static void AddOrSet(object obj, PropertyInfo property, XElement element, Context context)
        {
            object value = Create(element, context);
            object current = property.GetValue(obj);
            if (current is IDictionary dictionary)
                dictionary.Add((string)element.Attribute(X + "Key") ?? (string)element.Attribute(X + "Name"), value);
            else if (current is IList list)
                list.Add(value);
            else
                property.SetValue(obj, value);
        }

        private static Type ResolveType(XName name, Assembly local)
        {
            string ns = name.NamespaceName;
            if (ns == Presentation)
                return DefaultNamespaces.Select(n => typeof(XamlLoader).Assembly.GetType(n + "." + name.LocalName)).First(t => t != null);
            string[] parts = ns.Substring("clr-namespace:".Length).Split(";assembly=");
            Assembly assembly = parts.Length > 1 ? Application.FindAssembly(parts[1]) : local;
            return assembly.GetType(parts[0] + "." + name.LocalName, true);
        }

        /// <summary>Text to string, number, bool, enum, or a type with a static Parse(string).</summary>
        private static object Convert(string text, Type type)
        {
            // Attribute text reaches this conversion literally in this stub, so a markup extension
            // such as {StaticResource ...} or {Binding ...} becomes plain text; Silverlight
            // evaluates markup extensions and uses type converters for values such as brushes and
            // thicknesses.
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(object) || type == typeof(string))
                return text;
            if (type.IsEnum)
                return Enum.Parse(type, text);
            if (typeof(IConvertible).IsAssignableFrom(type))
                return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            return type.GetMethod("Parse", new[] { typeof(string) }).Invoke(null, new object[] { text });
        }
    }
}
