// Stand-in for Xamarin.Forms (not served here): the element tree, name scopes, resources, styles and triggers, headless.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public string Name { get; }

        public ContentPropertyAttribute(string name)
        {
            Name = name;
        }
    }

    public abstract class Element : BindableObject
    {
        Element parent;
        internal INameScope NameScope;
        internal readonly List<Element> LogicalChildrenList = new List<Element>();
        Dictionary<BindableProperty, string> dynamicResources;

        public string StyleId { get; set; }
        public string AutomationId { get; set; }
        public string ClassId { get; set; }

        public Element Parent
        {
            get { return parent; }
            set
            {
                if (parent == value)
                    return;
                parent = value;
                if (value != null)
                    SetInheritedBindingContext(value.BindingContext);
                ApplyDynamicResources();
                OnParentSet();
            }
        }

        /// <summary>What the text device shows under this element.</summary>
        internal virtual IEnumerable<Element> VisualChildren => LogicalChildrenList;

        protected virtual void OnParentSet()
        {
        }

        protected void OnChildAdded(Element child)
        {
            if (child == null)
                return;
            LogicalChildrenList.Add(child);
            child.Parent = this;
        }

        protected void OnChildRemoved(Element child)
        {
            if (child == null)
                return;
            LogicalChildrenList.Remove(child);
            if (child.Parent == this)
                child.Parent = null;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            foreach (var child in LogicalChildrenList.ToList())
                child.SetInheritedBindingContext(BindingContext);
        }

        public object FindByName(string name)
        {
            for (Element e = this; e != null; e = e.Parent)
                if (e.NameScope != null)
                    return e.NameScope.FindByName(name);
            return null;
        }

        public void SetDynamicResource(BindableProperty property, string key)
        {
            if (dynamicResources == null)
            {
                dynamicResources = new Dictionary<BindableProperty, string>();
                ResourceDictionary.AnyChanged += ApplyDynamicResources;
            }
            dynamicResources[property] = key;
            ApplyDynamicResources();
        }

        void ApplyDynamicResources()
        {
            if (dynamicResources == null)
                return;
            foreach (var pair in dynamicResources.ToList())
            {
                object value;
                if (TryFindResource(pair.Value, out value))
                    SetValue(pair.Key, value);
            }
        }

        internal bool TryFindResource(string key, out object value)
        {
            for (Element e = this; e != null; e = e.Parent)
            {
                var resources = (e as VisualElement)?.ResourcesIfAny ?? (e as Application)?.Resources;
                if (resources != null && resources.TryGetValue(key, out value))
                    return true;
            }
            value = null;
            var app = Application.Current;
            return app != null && app.Resources.TryGetValue(key, out value);
        }
    }

    public static class NameScopeExtensions
    {
        public static T FindByName<T>(this Element element, string name) => (T)element.FindByName(name);
    }

    public class ResourceDictionary : IDictionary<string, object>
    {
        readonly Dictionary<string, object> items = new Dictionary<string, object>();
        internal static event Action AnyChanged;

        public ICollection<ResourceDictionary> MergedDictionaries { get; } = new Collection<ResourceDictionary>();

        public object this[string key]
        {
            get
            {
                if (TryGetValue(key, out var value))
                    return value;
                throw new KeyNotFoundException("The resource '" + key + "' is not present in the dictionary.");
            }
            set
            {
                items[key] = value;
                AnyChanged?.Invoke();
            }
        }

        /// <summary>
        /// Adding a key that is already present overwrites its value here. Xamarin.Forms'
        /// ResourceDictionary.Add throws ArgumentException for a duplicate key.
        /// </summary>
        public void Add(string key, object value) => this[key] = value;

        public void Add(Style implicitStyle) => this[implicitStyle.TargetType.FullName] = implicitStyle;

        public bool TryGetValue(string key, out object value)
        {
            if (items.TryGetValue(key, out value))
                return true;
            foreach (var merged in MergedDictionaries)
                if (merged.TryGetValue(key, out value))
                    return true;
            return false;
        }

        public bool ContainsKey(string key) => TryGetValue(key, out _);
        public bool Remove(string key) => items.Remove(key);
        public ICollection<string> Keys => items.Keys;
        public ICollection<object> Values => items.Values;
        public int Count => items.Count;
        public bool IsReadOnly => false;
        public void Add(KeyValuePair<string, object> item) => Add(item.Key, item.Value);
        public void Clear() => items.Clear();
        /// <summary>
        /// Only the key is compared here, so a pair whose value differs still counts as contained.
        /// The library's dictionary compares both key and value.
        /// </summary>
        public bool Contains(KeyValuePair<string, object> item) => items.ContainsKey(item.Key);
        public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex) => ((IDictionary<string, object>)items).CopyTo(array, arrayIndex);
        public bool Remove(KeyValuePair<string, object> item) => items.Remove(item.Key);
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    [ContentProperty("Setters")]
    public sealed class Style
    {
        public Style(Type targetType)
        {
            TargetType = targetType;
        }

        public Type TargetType { get; }
        public Style BasedOn { get; set; }
        public IList<Setter> Setters { get; } = new List<Setter>();

        internal void Apply(BindableObject target)
        {
            BasedOn?.Apply(target);
            foreach (var setter in Setters)
                setter.Apply(target);
        }
    }

    [ContentProperty("Value")]
    public sealed class Setter
    {
        public BindableProperty Property { get; set; }
        public object Value { get; set; }
        /// <summary>The property's name as XAML wrote it, resolved against the style's or trigger's target type.</summary>
        internal string PropertyName { get; set; }

        internal BindableProperty Resolve(Type targetType)
        {
            if (Property == null && PropertyName != null)
                Property = BindablePropertyLookup.Find(targetType, PropertyName.Substring(PropertyName.IndexOf('.') + 1));
            return Property;
        }

        internal void Apply(BindableObject target)
        {
            var property = Resolve(target.GetType());
            if (property == null)
                return;
            if (Value is BindingBase binding)
                target.SetBinding(property, binding);
            else
                target.SetValue(property, Value);
        }
    }

    public abstract class TriggerBase : BindableObject
    {
        public Type TargetType { get; protected set; }
        public IList<Setter> Setters { get; } = new List<Setter>();

        internal abstract void Attach(VisualElement element);
    }

    [ContentProperty("Setters")]
    public sealed class DataTrigger : TriggerBase
    {
        public DataTrigger(Type targetType)
        {
            TargetType = targetType;
        }

        public BindingBase Binding { get; set; }
        public object Value { get; set; }

        internal override void Attach(VisualElement element)
        {
            var watcher = new TriggerWatcher(this, element);
            watcher.BindingContext = element.BindingContext;
            element.BindingContextChanged += (s, e) => watcher.BindingContext = element.BindingContext;
            watcher.SetBinding(TriggerWatcher.ValueProperty, Binding);
        }

        sealed class TriggerWatcher : BindableObject
        {
            public static readonly BindableProperty ValueProperty = BindableProperty.Create("Value", typeof(object), typeof(TriggerWatcher), null,
                propertyChanged: (b, o, n) => ((TriggerWatcher)b).Update(n));
            readonly DataTrigger trigger;
            readonly VisualElement element;
            readonly Dictionary<BindableProperty, object> saved = new Dictionary<BindableProperty, object>();

            public TriggerWatcher(DataTrigger trigger, VisualElement element)
            {
                this.trigger = trigger;
                this.element = element;
            }

            void Update(object value)
            {
                var expected = trigger.Value == null || value == null ? trigger.Value : TypeConversion.ConvertTo(trigger.Value, value.GetType());
                bool active = Equals(value, expected);
                foreach (var setter in trigger.Setters)
                {
                    var property = setter.Resolve(trigger.TargetType ?? element.GetType());
                    if (active)
                    {
                        if (!saved.ContainsKey(property))
                            saved[property] = element.GetValue(property);
                        element.SetValue(property, setter.Value);
                    }
                    else if (saved.TryGetValue(property, out var old))
                    {
                        element.SetValue(property, old);
                        saved.Remove(property);
                    }
                }
            }
        }
    }

    public static class BindablePropertyLookup
    {
        public static BindableProperty Find(Type type, string name)
        {
            var field = type.GetField(name + "Property", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.FlattenHierarchy);
            return field?.GetValue(null) as BindableProperty;
        }
    }
}

namespace Xamarin.Forms.Internals
{
    public interface INameScope
    {
        object FindByName(string name);
        void RegisterName(string name, object scopedElement);
    }

    public class NameScope : INameScope
    {
        readonly Dictionary<string, object> names = new Dictionary<string, object>();

        public object FindByName(string name) => names.TryGetValue(name, out var o) ? o : null;

        public static void SetNameScope(BindableObject bindable, INameScope scope) => ((Element)bindable).NameScope = scope;

        public void RegisterName(string name, object scopedElement)
        {
            // A name registered a second time replaces the earlier entry here. Xamarin.Forms'
            // NameScope throws ArgumentException for a duplicate name.
            names[name] = scopedElement;
            if (scopedElement is Element e)
                e.StyleId = name;
        }
    }
}
