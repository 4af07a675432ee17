// Stand-in for Xamarin.Forms.Xaml (not served here): loads an embedded .xaml into its object at run time.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Xaml
{
    public enum XamlCompilationOptions
    {
        Skip = 1,
        Compile = 2
    }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class, Inherited = false)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        /// <summary>
        /// The option is discarded, so XAML is always parsed at run time through LoadFromXaml,
        /// whereas the real attribute keeps it in its XamlCompilationOptions property.
        /// </summary>
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions)
        {
        }
    }

    public class XamlParseException : Exception
    {
        public XamlParseException(string message, Exception inner = null) : base(message, inner)
        {
        }
    }

    public interface IMarkupExtension
    {
        object ProvideValue(IServiceProvider serviceProvider);
    }

    public interface IMarkupExtension<out T> : IMarkupExtension
    {
        new T ProvideValue(IServiceProvider serviceProvider);
    }

    public interface IProvideValueTarget
    {
        object TargetObject { get; }
        object TargetProperty { get; }
    }

    public interface IXamlTypeResolver
    {
        Type Resolve(string qualifiedTypeName, IServiceProvider serviceProvider = null);
    }

    public interface IRootObjectProvider
    {
        object RootObject { get; }
    }

    /// <summary>The objects being loaded, innermost last: StaticResource looks up their resources.</summary>
    public interface IElementStackProvider
    {
        IEnumerable<object> Stack { get; }
    }

    public static class Extensions
    {
        static readonly ConcurrentDictionary<Type, XDocument> documents = new ConcurrentDictionary<Type, XDocument>();

        public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType)
        {
            var doc = documents.GetOrAdd(callingType, FindXaml);
            new XamlLoader(view).LoadRoot(doc.Root);
            return view;
        }

        static XDocument FindXaml(Type type)
        {
            var assembly = type.Assembly;
            foreach (var name in assembly.GetManifestResourceNames().Where(n => n.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase)))
            {
                using (var stream = assembly.GetManifestResourceStream(name))
                {
                    var doc = XDocument.Load(stream, LoadOptions.SetLineInfo);
                    if ((string)doc.Root.Attribute(XamlLoader.X + "Class") == type.FullName)
                        return doc;
                }
            }
            throw new XamlParseException("No embedded XAML found for " + type.FullName);
        }
    }

    sealed class XamlLoader : IServiceProvider, IProvideValueTarget, IXamlTypeResolver, IRootObjectProvider, IElementStackProvider
    {
        public static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2009/xaml";
        const string FormsNs = "http://xamarin.com/schemas/2014/forms";
        readonly object root;
        readonly List<object> stack = new List<object>();
        INameScope scope;
        XElement current;
        object targetObject;
        object targetProperty;

        public XamlLoader(object root, INameScope scope = null)
        {
            this.root = root;
            this.scope = scope;
        }

        public object RootObject => root;
        public object TargetObject => targetObject;
        public object TargetProperty => targetProperty;
        public IEnumerable<object> Stack => stack;

        public object GetService(Type serviceType) => serviceType.IsInstanceOfType(this) ? this : null;

        public void LoadRoot(XElement element)
        {
            scope = new NameScope();
            if (root is Element e)
                e.NameScope = scope;
            Fill(root, element);
        }

        /// <summary>Builds a template's content: a fresh name scope, handlers still on the page that holds it.</summary>
        public static object LoadTemplate(object root, XElement element, IEnumerable<object> outer)
        {
            var loader = new XamlLoader(root, new NameScope());
            loader.stack.AddRange(outer);
            var content = loader.Create(element);
            if (content is Element e)
                e.NameScope = loader.scope;
            return content;
        }

        XamlParseException Error(string message, Exception inner = null)
        {
            var info = (System.Xml.IXmlLineInfo)current;
            return new XamlParseException(string.Format("Position {0}:{1}. {2}", info?.LineNumber, info?.LinePosition, message), inner);
        }

        public Type ResolveType(XNamespace ns, string name)
        {
            string uri = ns.NamespaceName;
            // x:Static is the only x: extension known here, whereas Xamarin.Forms also offers
            // x:Type, x:Null, x:Reference and x:Array.
            if (uri == X.NamespaceName && name == "Static")
                return typeof(StaticExtension);
            // For a clr-namespace URI the ;assembly= part is dropped and every loaded assembly is
            // searched, whereas Xamarin.Forms looks the type up in the named assembly.
            IEnumerable<string> namespaces = uri == FormsNs
                ? new[] { "Xamarin.Forms", "Xamarin.Forms.Xaml" }
                : new[] { uri.Substring("clr-namespace:".Length).Split(';')[0] };
            foreach (var clrNs in namespaces)
                foreach (var candidate in new[] { name, name + "Extension" })
                    foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        var type = assembly.GetType(clrNs + "." + candidate);
                        if (type != null)
                            return type;
                    }
            throw Error("Type " + name + " not found in xmlns " + uri);
        }

        public Type Resolve(string qualifiedTypeName, IServiceProvider serviceProvider = null)
        {
            int colon = qualifiedTypeName.IndexOf(':');
            var ns = colon < 0 ? current.GetDefaultNamespace() : current.GetNamespaceOfPrefix(qualifiedTypeName.Substring(0, colon));
            return ResolveType(ns, qualifiedTypeName.Substring(colon + 1));
        }

        object Create(XElement element)
        {
            current = element;
            var type = ResolveType(element.Name.Namespace, element.Name.LocalName);
            if (type == typeof(DataTemplate) || type == typeof(ControlTemplate))
            {
                var content = element.Elements().First();
                var outer = stack.ToList();
                var template = type == typeof(DataTemplate)
                    ? (ElementTemplate)new DataTemplate(() => LoadTemplate(root, content, outer))
                    : new ControlTemplate(() => LoadTemplate(root, content, outer));
                Fill(template, new XElement(element.Name, element.Attributes()));
                return template;
            }
            object instance;
            if (type.IsValueType && !element.HasElements)
                instance = TypeConversion.ConvertTo(element.Value.Trim(), type);
            else if (type == typeof(DataTrigger) || type == typeof(Style))
                instance = Activator.CreateInstance(type, Resolve((string)element.Attribute("TargetType")));
            else
                instance = Activator.CreateInstance(type);
            Fill(instance, element);
            return instance;
        }

        void Fill(object instance, XElement element)
        {
            current = element;
            stack.Add(instance);
            try
            {
                var name = (string)element.Attribute(X + "Name");
                if (name != null)
                    scope.RegisterName(name, instance);
                foreach (var attribute in element.Attributes())
                {
                    // All x: attributes are skipped, with x:Name read above and x:Key read in
                    // AddItems, so x:FactoryMethod and x:TypeArguments have no effect here,
                    // whereas Xamarin.Forms honours them.
                    if (attribute.IsNamespaceDeclaration || attribute.Name.Namespace == X || (instance is TriggerBase || instance is Style) && attribute.Name.LocalName == "TargetType")
                        continue;
                    current = element;
                    var prefix = attribute.Name.Namespace == XNamespace.None ? null : element.GetPrefixOfNamespace(attribute.Name.Namespace);
                    SetMember(instance, prefix == null ? attribute.Name.LocalName : prefix + ":" + attribute.Name.LocalName, attribute.Value, element, true);
                }
                var contentItems = new List<object>();
                foreach (var child in element.Elements())
                {
                    // x: child elements such as x:Arguments are dropped, so constructor arguments
                    // are never read, whereas Xamarin.Forms passes them to a matching constructor.
                    if (child.Name.Namespace == X)
                        continue;
                    string local = child.Name.LocalName;
                    int dot = local.IndexOf('.');
                    if (dot > 0)
                    {
                        var owner = ResolveType(child.Name.Namespace, local.Substring(0, dot));
                        var property = local.Substring(dot + 1);
                        var values = child.Elements().Select(Create).ToList();
                        current = child;
                        if (owner.IsInstanceOfType(instance) && IsCollectionProperty(instance, property))
                            AddItems(instance, GetProperty(instance, property), values);
                        else
                            SetMember(instance, property, values.Count == 1 ? values[0] : values.FirstOrDefault(), child, owner.IsInstanceOfType(instance), owner);
                    }
                    else
                    {
                        contentItems.Add(Create(child));
                    }
                }
                current = element;
                if (contentItems.Count > 0)
                    SetContent(instance, contentItems);
                if (instance is Setter setter && setter.Value is string && setter.PropertyName != null)
                {
                    var targetType = stack.Select(o => (o as DataTrigger)?.TargetType ?? (o as Style)?.TargetType).LastOrDefault(t => t != null);
                    var property = setter.Resolve(targetType ?? typeof(VisualElement));
                    if (property != null)
                        setter.Value = TypeConversion.ConvertTo(setter.Value, property.ReturnType);
                }
            }
            finally
            {
                stack.RemoveAt(stack.Count - 1);
            }
        }

        static string ContentPropertyName(Type type)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var attribute = t.GetCustomAttribute<ContentPropertyAttribute>(false);
                if (attribute != null)
                    return attribute.Name;
            }
            return null;
        }

        void SetContent(object instance, List<object> items)
        {
            if (instance is ResourceDictionary || instance is IList && !(instance is Array))
            {
                AddItems(instance, instance, items);
                return;
            }
            var property = ContentPropertyName(instance.GetType());
            if (property == null)
                throw Error("No content property on " + instance.GetType().Name);
            if (IsCollectionProperty(instance, property))
                AddItems(instance, GetProperty(instance, property), items);
            else
                SetMember(instance, property, items[0], current, true);
        }

        static object GetProperty(object instance, string name) => instance.GetType().GetProperty(name).GetValue(instance);

        static bool IsCollectionProperty(object instance, string name)
        {
            var property = instance.GetType().GetProperty(name);
            return property != null && (typeof(IList).IsAssignableFrom(property.PropertyType) || typeof(ResourceDictionary) == property.PropertyType
                || property.PropertyType.GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ICollection<>)));
        }

        void AddItems(object owner, object collection, List<object> items)
        {
            var elements = current.Elements().Where(e => e.Name.Namespace != X).ToList();
            for (int i = 0; i < items.Count; i++)
            {
                var item = ProvideIfExtension(items[i], owner, null, null);
                if (collection is ResourceDictionary dictionary)
                {
                    var key = (string)elements.ElementAtOrDefault(i)?.Attribute(X + "Key");
                    // A keyless entry that is neither a Style nor a ResourceDictionary is dropped
                    // without error, whereas Xamarin.Forms rejects it with a XamlParseException
                    // asking for an x:Key.
                    if (key != null)
                        dictionary[key] = item;
                    else if (item is Style style)
                        dictionary.Add(style);
                    else if (item is ResourceDictionary merged)
                        dictionary.MergedDictionaries.Add(merged);
                    continue;
                }
                var add = collection.GetType().GetMethods().First(m => m.Name == "Add" && m.GetParameters().Length == 1);
                add.Invoke(collection, new[] { TypeConversion.ConvertTo(item, add.GetParameters()[0].ParameterType) });
            }
        }

        object ProvideIfExtension(object value, object target, object property, Type propertyType)
        {
            var extension = value as IMarkupExtension;
            if (extension == null || value is BindingBase)
                return value;
            targetObject = target;
            targetProperty = property;
            var result = extension.ProvideValue(this);
            return propertyType == null ? result : TypeConversion.ConvertTo(result, propertyType);
        }

        void SetMember(object instance, string name, object value, XElement element, bool ownMember, Type attachedOwner = null)
        {
            int dot = name.IndexOf('.');
            if (dot > 0)
            {
                int colon = name.IndexOf(':');
                var ns = colon < 0 ? element.GetDefaultNamespace() : element.GetNamespaceOfPrefix(name.Substring(0, colon));
                attachedOwner = ResolveType(ns, name.Substring(colon + 1, dot - colon - 1));
                name = name.Substring(dot + 1);
                ownMember = false;
            }
            var type = instance.GetType();
            var bindable = BindablePropertyLookup.Find(ownMember ? type : attachedOwner ?? type, name);
            var clr = ownMember ? type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance) : null;

            var text = value as string;
            if (text != null && text.StartsWith("{") && !text.StartsWith("{}"))
                value = MarkupParser.Parse(text, this);
            else if (text != null && text.StartsWith("{}"))
                value = text.Substring(2);

            if (instance is Setter setter && name == "Property")
            {
                setter.PropertyName = (string)value;
                return;
            }
            if (ownMember && value is string handler)
            {
                var ev = type.GetEvent(name);
                if (ev != null)
                {
                    var method = FindHandler(root, handler, ev.EventHandlerType);
                    if (method == null)
                        throw Error("No method " + handler + " with a matching signature found on type " + root.GetType().FullName + " for event " + name);
                    ev.AddEventHandler(instance, method);
                    return;
                }
            }

            var bindableObject = instance as BindableObject;
            if (value is DynamicResourceExtension dynamic && bindable != null && instance is Element e)
            {
                e.SetDynamicResource(bindable, dynamic.Key);
                return;
            }
            if (value is BindingBase binding && bindable != null && bindableObject != null)
            {
                bindableObject.SetBinding(bindable, binding);
                return;
            }
            var propertyType = bindable?.ReturnType ?? clr?.PropertyType;
            value = ProvideIfExtension(value, instance, (object)bindable ?? clr, propertyType);
            try
            {
                if (bindable != null && bindableObject != null)
                    bindableObject.SetValue(bindable, value);
                else if (clr != null && clr.CanWrite)
                    clr.SetValue(instance, TypeConversion.ConvertTo(value, clr.PropertyType));
                else
                    throw Error("No property, bindable property, or event found for '" + name + "' on " + type.Name);
            }
            catch (XamlParseException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw Error("Cannot assign property \"" + name + "\": " + (ex.InnerException ?? ex).Message, ex);
            }
        }

        static Delegate FindHandler(object root, string name, Type handlerType)
        {
            for (var t = root.GetType(); t != null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly).Where(m => m.Name == name))
                {
                    var handler = Delegate.CreateDelegate(handlerType, m.IsStatic ? null : root, m, false);
                    if (handler != null)
                        return handler;
                }
            return null;
        }
    }
}
