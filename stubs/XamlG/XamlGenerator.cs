// Stand-in for Xamarin.Forms' XamlG build step (not served here): for every .xaml with an x:Class, generates the
// class's other part: a field per x:Name, typed by its element, and InitializeComponent() loading the embedded XAML.
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.CodeAnalysis;

namespace XamlG
{
    [Generator]
    public sealed class XamlGenerator : IIncrementalGenerator
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2009/xaml";

        public void Initialize(IncrementalGeneratorInitializationContext context)
        {
            var files = context.AdditionalTextsProvider.Where(f => f.Path.EndsWith(".xaml"));
            context.RegisterSourceOutput(files, (spc, file) =>
            {
                var text = file.GetText(spc.CancellationToken)?.ToString();
                if (text == null)
                    return;
                var root = XDocument.Parse(text).Root;
                var fullName = (string)root.Attribute(X + "Class");
                if (fullName == null)
                    return;
                int dot = fullName.LastIndexOf('.');
                var source = new StringBuilder();
                source.AppendLine("namespace " + fullName.Substring(0, dot));
                source.AppendLine("{");
                source.AppendLine("    partial class " + fullName.Substring(dot + 1));
                source.AppendLine("    {");
                var named = root.Descendants()
                    .Where(e => e.Attribute(X + "Name") != null && !e.Ancestors().Any(a => a.Name.LocalName == "DataTemplate" || a.Name.LocalName == "ControlTemplate"))
                    .ToList();
                foreach (var e in named)
                    source.AppendLine("        private " + TypeName(e) + " " + (string)e.Attribute(X + "Name") + ";");
                source.AppendLine("        private void InitializeComponent()");
                source.AppendLine("        {");
                source.AppendLine("            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(" + fullName.Substring(dot + 1) + "));");
                foreach (var e in named)
                {
                    var name = (string)e.Attribute(X + "Name");
                    source.AppendLine("            " + name + " = global::Xamarin.Forms.NameScopeExtensions.FindByName<" + TypeName(e) + ">(this, \"" + name + "\");");
                }
                source.AppendLine("        }");
                source.AppendLine("    }");
                source.AppendLine("}");
                spc.AddSource(fullName + ".xaml.g.cs", source.ToString());
            });
        }

        static string TypeName(XElement e)
        {
            var ns = e.Name.NamespaceName;
            // Elements with no clr-namespace get Xamarin.Forms whatever their xmlns, where XamlG
            // resolves each namespace through its XmlnsDefinition mappings.
            var clrNs = ns.StartsWith("clr-namespace:") ? ns.Substring("clr-namespace:".Length).Split(';')[0] : "Xamarin.Forms";
            return "global::" + clrNs + "." + e.Name.LocalName;
        }
    }
}
