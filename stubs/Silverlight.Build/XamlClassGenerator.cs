// Stand-in for Silverlight's XAML build step: for each .xaml with x:Class it writes the partial
// class, one internal field per x:Name and InitializeComponent.
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.CodeAnalysis;

namespace Silverlight.Build
{
    /// <summary>
    /// Generates, for each .xaml additional file whose root has x:Class, a partial class with one
    /// internal field per x:Name and an InitializeComponent. That method loads the XAML through its
    /// component URI and then fills the fields through FindName. An element whose type the
    /// compilation cannot resolve gets a field typed object.
    /// </summary>
    [Generator]
    public sealed class XamlClassGenerator : IIncrementalGenerator
    {
        private const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly string[] DefaultNamespaces =
        {
            "System.Windows", "System.Windows.Controls", "System.Windows.Controls.Primitives", "System.Windows.Media",
            "System.Windows.Media.Animation", "System.Windows.Media.Imaging", "System.Windows.Shapes",
        };

        public void Initialize(IncrementalGeneratorInitializationContext context)
        {
            var files = context.AdditionalTextsProvider
                .Where(f => f.Path.EndsWith(".xaml"))
                .Combine(context.AnalyzerConfigOptionsProvider)
                .Select((pair, token) =>
                {
                    pair.Right.GetOptions(pair.Left).TryGetValue("build_metadata.AdditionalFiles.ComponentPath", out string path);
                    pair.Right.GlobalOptions.TryGetValue("build_property.AssemblyName", out string assembly);
                    return (Text: pair.Left.GetText(token)?.ToString(), Uri: "/" + assembly + ";component/" + path.Replace('\\', '/'));
                });
            context.RegisterSourceOutput(files.Combine(context.CompilationProvider), (spc, pair) =>
            {
                XElement root = XElement.Parse(pair.Left.Text);
                string cls = (string)root.Attribute(X + "Class");
                if (cls != null)
                    spc.AddSource(cls + ".g.cs", Generate(root, cls, pair.Left.Uri, pair.Right));
            });
        }

        private static string Generate(XElement root, string cls, string uri, Compilation compilation)
        {
            int dot = cls.LastIndexOf('.');
            var named = root.Descendants().Where(e => e.Attribute(X + "Name") != null)
                .Select(e => (Name: (string)e.Attribute(X + "Name"), Type: Resolve(e.Name, compilation))).ToList();
            var code = new StringBuilder();
            code.AppendLine("namespace " + cls.Substring(0, dot) + " {");
            code.AppendLine("partial class " + cls.Substring(dot + 1) + " {");
            foreach (var n in named)
                code.AppendLine("internal " + n.Type + " " + n.Name + ";");
            code.AppendLine("private bool _contentLoaded;");
            code.AppendLine("public void InitializeComponent() {");
            code.AppendLine("if (_contentLoaded) return;");
            code.AppendLine("_contentLoaded = true;");
            code.AppendLine("global::System.Windows.Application.LoadComponent(this, new global::System.Uri(\"" + uri + "\", global::System.UriKind.Relative));");
            foreach (var n in named)
                code.AppendLine("this." + n.Name + " = (" + n.Type + ")this.FindName(\"" + n.Name + "\");");
            code.AppendLine("}").AppendLine("}").AppendLine("}");
            return code.ToString();
        }

        /// <summary>The element's type: the default xmlns means the runtime's namespaces; clr-namespace:N means N.</summary>
        private static string Resolve(XName name, Compilation compilation)
        {
            var candidates = name.NamespaceName == Presentation
                ? DefaultNamespaces.Select(n => n + "." + name.LocalName)
                : new[] { name.NamespaceName.Substring("clr-namespace:".Length).Split(';')[0] + "." + name.LocalName };
            INamedTypeSymbol type = candidates.Select(compilation.GetTypeByMetadataName).FirstOrDefault(t => t != null);
            return type == null ? "object" : "global::" + type.ToDisplayString();
        }
    }
}
