// Stand-in for Xamarin.Forms.Xaml (not served here): markup-extension syntax, the built-in extensions, and templates.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Xaml
{
    /// <summary>Parses "{Type positional, Name=Value, Name={Nested}}" into the object it names, its members set.</summary>
    static class MarkupParser
    {
        public static object Parse(string text, XamlLoader loader)
        {
            int pos = 0;
            return ParseExtension(text, ref pos, loader);
        }

        static object ParseExtension(string text, ref int pos, XamlLoader loader)
        {
            pos++; // '{'
            int start = pos;
            while (pos < text.Length && !char.IsWhiteSpace(text[pos]) && text[pos] != '}' && text[pos] != ',')
                pos++;
            var type = loader.Resolve(text.Substring(start, pos - start));
            var instance = Activator.CreateInstance(type);
            while (pos < text.Length && text[pos] != '}')
            {
                if (text[pos] == ',' || char.IsWhiteSpace(text[pos]))
                {
                    pos++;
                    continue;
                }
                string name = null;
                object value = ParseValue(text, ref pos, loader);
                SkipSpaces(text, ref pos);
                if (pos < text.Length && text[pos] == '=' && value is string)
                {
                    name = ((string)value).Trim();
                    pos++;
                    SkipSpaces(text, ref pos);
                    value = ParseValue(text, ref pos, loader);
                }
                if (name == null)
                {
                    for (var t = type; t != null && name == null; t = t.BaseType)
                        name = t.GetCustomAttribute<ContentPropertyAttribute>(false)?.Name;
                }
                var property = type.GetProperty(name);
                if (value is IMarkupExtension extension && !(value is BindingBase))
                    value = extension.ProvideValue(loader);
                property.SetValue(instance, TypeConversion.ConvertTo(value is string s ? s.Trim() : value, property.PropertyType));
            }
            pos++; // '}'
            return instance;
        }

        static void SkipSpaces(string text, ref int pos)
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos]))
                pos++;
        }

        static object ParseValue(string text, ref int pos, XamlLoader loader)
        {
            if (text[pos] == '{')
                return ParseExtension(text, ref pos, loader);
            if (text[pos] == '\'' || text[pos] == '"')
            {
                char quote = text[pos];
                int end = text.IndexOf(quote, pos + 1);
                var quoted = text.Substring(pos + 1, end - pos - 1);
                pos = end + 1;
                return quoted;
            }
            int start = pos;
            while (pos < text.Length && text[pos] != ',' && text[pos] != '}' && text[pos] != '=')
                pos++;
            return text.Substring(start, pos - start);
        }
    }

    [ContentProperty("Member")]
    public class StaticExtension : IMarkupExtension
    {
        public string Member { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            int dot = Member.LastIndexOf('.');
            var type = ((IXamlTypeResolver)serviceProvider.GetService(typeof(IXamlTypeResolver))).Resolve(Member.Substring(0, dot));
            var name = Member.Substring(dot + 1);
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;
            var property = type.GetProperty(name, flags);
            if (property != null)
                return property.GetValue(null);
            var field = type.GetField(name, flags);
            if (field == null)
                throw new XamlParseException("No static member found for " + Member);
            return field.GetValue(null);
        }
    }

    [ContentProperty("Key")]
    public sealed class StaticResourceExtension : IMarkupExtension
    {
        public string Key { get; set; }

        /// <summary>"{StaticResource ResourceKey=X}" names the key too.</summary>
        public string ResourceKey { get => Key; set => Key = value; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            var stack = ((IElementStackProvider)serviceProvider.GetService(typeof(IElementStackProvider))).Stack.Reverse();
            foreach (var item in stack)
            {
                var resources = (item as VisualElement)?.ResourcesIfAny ?? item as ResourceDictionary;
                if (resources != null && resources.TryGetValue(Key, out var value))
                    return value;
            }
            var root = ((IRootObjectProvider)serviceProvider.GetService(typeof(IRootObjectProvider))).RootObject as Element;
            object found;
            if (root != null ? root.TryFindResource(Key, out found) : Application.Current != null && Application.Current.Resources.TryGetValue(Key, out found))
                return found;
            throw new XamlParseException("StaticResource not found for key " + Key);
        }
    }

    [ContentProperty("Key")]
    public sealed class DynamicResourceExtension : IMarkupExtension
    {
        public string Key { get; set; }

        /// <summary>
        /// Returns the extension itself, which XamlLoader.SetMember turns into a SetDynamicResource
        /// call, whereas the real extension returns a DynamicResource object for the key.
        /// </summary>
        public object ProvideValue(IServiceProvider serviceProvider) => this;
    }

    public sealed class OnPlatformExtension : IMarkupExtension
    {
        public object Android { get; set; }
        public object iOS { get; set; }
        public object Default { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // The running platform is never checked: Android wins whenever it is set, so iOS is
            // never returned, whereas the real extension picks the value for
            // Device.RuntimePlatform and also has properties for further platforms.
            var value = Android ?? Default;
            if (value != null)
                return value;
            var target = ((IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget))).TargetProperty;
            return (target as BindableProperty)?.DefaultValue;
        }
    }
}

namespace Xamarin.Forms
{
    public abstract class ElementTemplate
    {
        internal Func<object> loadTemplate;

        protected ElementTemplate(Func<object> loadTemplate)
        {
            this.loadTemplate = loadTemplate;
        }

        public object CreateContent() => loadTemplate();
    }

    public class DataTemplate : ElementTemplate, Internals.IDataTemplate
    {
        public DataTemplate() : base(null)
        {
        }

        Func<object> Internals.IDataTemplate.LoadTemplate { get => loadTemplate; set => loadTemplate = value; }

        public DataTemplate(Func<object> loadTemplate) : base(loadTemplate)
        {
        }

        public DataTemplate(Type type) : base(() => Activator.CreateInstance(type))
        {
        }
    }

    public abstract class DataTemplateSelector : DataTemplate
    {
        protected DataTemplateSelector() : base(() => null)
        {
        }

        public DataTemplate SelectTemplate(object item, BindableObject container)
        {
            var template = OnSelectTemplate(item, container);
            // A selector returned by OnSelectTemplate is asked again here, whereas Xamarin.Forms
            // throws NotSupportedException when OnSelectTemplate returns another
            // DataTemplateSelector.
            return template is DataTemplateSelector selector ? selector.SelectTemplate(item, container) : template;
        }

        protected abstract DataTemplate OnSelectTemplate(object item, BindableObject container);
    }

    public class ControlTemplate : ElementTemplate
    {
        public ControlTemplate(Func<object> loadTemplate) : base(loadTemplate)
        {
        }
    }
}
