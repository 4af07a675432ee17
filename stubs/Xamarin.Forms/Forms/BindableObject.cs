// Stand-in for Xamarin.Forms (not served here): bindable properties, bindable objects and bindings, headless.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public enum BindingMode
    {
        Default,
        TwoWay,
        OneWay,
        OneWayToSource,
        OneTime
    }

    public sealed class BindableProperty
    {
        public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue);
        public delegate bool ValidateValueDelegate(BindableObject bindable, object value);
        public delegate object CoerceValueDelegate(BindableObject bindable, object value);
        public delegate object CreateDefaultValueDelegate(BindableObject bindable);

        public string PropertyName { get; private set; }
        public Type ReturnType { get; private set; }
        public Type DeclaringType { get; private set; }
        public object DefaultValue { get; private set; }
        public BindingMode DefaultBindingMode { get; private set; }
        internal BindingPropertyChangedDelegate PropertyChanged;
        internal CoerceValueDelegate CoerceValue;
        internal CreateDefaultValueDelegate DefaultValueCreator;

        /// <summary>
        /// validateValue and propertyChanging are accepted but never used in this stub, so no value
        /// is rejected and no pre-change callback runs; Xamarin.Forms throws ArgumentException when
        /// validateValue returns false and calls propertyChanging before each change.
        /// </summary>
        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null, BindingMode defaultBindingMode = BindingMode.OneWay,
            ValidateValueDelegate validateValue = null, BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangedDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
        {
            if (defaultValue == null && returnType.IsValueType)
                defaultValue = Activator.CreateInstance(returnType);
            return new BindableProperty
            {
                PropertyName = propertyName,
                ReturnType = returnType,
                DeclaringType = declaringType,
                DefaultValue = defaultValue,
                DefaultBindingMode = defaultBindingMode == BindingMode.Default ? BindingMode.OneWay : defaultBindingMode,
                PropertyChanged = propertyChanged,
                CoerceValue = coerceValue,
                DefaultValueCreator = defaultValueCreator
            };
        }

        public static BindableProperty CreateAttached(string propertyName, Type returnType, Type declaringType, object defaultValue, BindingMode defaultBindingMode = BindingMode.OneWay,
            ValidateValueDelegate validateValue = null, BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangedDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
        {
            return Create(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue, propertyChanged, propertyChanging, coerceValue, defaultValueCreator);
        }

        public override string ToString() => DeclaringType.Name + "." + PropertyName;
    }

    public abstract class BindableObject : INotifyPropertyChanged
    {
        public static readonly BindableProperty BindingContextProperty = BindableProperty.Create("BindingContext", typeof(object), typeof(BindableObject), null,
            propertyChanged: (b, o, n) => b.OnBindingContextChanged());

        readonly Dictionary<BindableProperty, object> values = new Dictionary<BindableProperty, object>();
        readonly Dictionary<BindableProperty, BindingBase> bindings = new Dictionary<BindableProperty, BindingBase>();
        internal bool BindingContextSetExplicitly;

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler BindingContextChanged;

        protected BindableObject() => Device.MainLoop.Enter();

        public object BindingContext
        {
            get { return GetValue(BindingContextProperty); }
            set
            {
                BindingContextSetExplicitly = value != null;
                SetValue(BindingContextProperty, value);
            }
        }

        internal void SetInheritedBindingContext(object context)
        {
            if (BindingContextSetExplicitly || bindings.ContainsKey(BindingContextProperty))
                return;
            SetValueCore(BindingContextProperty, context, false);
        }

        public object GetValue(BindableProperty property)
        {
            Device.MainLoop.Enter();
            object value;
            if (values.TryGetValue(property, out value))
                return value;
            if (property.DefaultValueCreator != null)
            {
                value = property.DefaultValueCreator(this);
                values[property] = value;
                return value;
            }
            return property.DefaultValue;
        }

        public bool IsSet(BindableProperty property) => values.ContainsKey(property);

        public void SetValue(BindableProperty property, object value) => SetValueCore(property, value, true);

        internal void SetValueFromBinding(BindableProperty property, object value) => SetValueCore(property, value, false);

        void SetValueCore(BindableProperty property, object value, bool pushToSource)
        {
            value = TypeConversion.ConvertTo(value, property.ReturnType);
            if (property.CoerceValue != null)
                value = property.CoerceValue(this, value);
            object old = GetValue(property);
            values[property] = value;
            if (Equals(old, value))
                return;
            OnPropertyChanging(property.PropertyName);
            property.PropertyChanged?.Invoke(this, old, value);
            OnPropertyChanged(property.PropertyName);
            BindingBase binding;
            if (pushToSource && bindings.TryGetValue(property, out binding))
                binding.PushToSource(value);
        }

        public void ClearValue(BindableProperty property)
        {
            object old = GetValue(property);
            values.Remove(property);
            if (!Equals(old, property.DefaultValue))
            {
                property.PropertyChanged?.Invoke(this, old, property.DefaultValue);
                OnPropertyChanged(property.PropertyName);
            }
        }

        public void SetBinding(BindableProperty targetProperty, BindingBase binding)
        {
            RemoveBinding(targetProperty);
            bindings[targetProperty] = binding;
            binding.Attach(this, targetProperty);
        }

        public void RemoveBinding(BindableProperty property)
        {
            BindingBase old;
            if (bindings.TryGetValue(property, out old))
            {
                old.Detach();
                bindings.Remove(property);
            }
        }

        protected virtual void OnBindingContextChanged()
        {
            foreach (var binding in new List<BindingBase>(bindings.Values))
                binding.Apply();
            BindingContextChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Empty here, and this stub has no PropertyChanging event, unlike Xamarin.Forms, whose
        /// BindableObject raises PropertyChanging before each change.
        /// </summary>
        protected virtual void OnPropertyChanging(string propertyName = null)
        {
        }

        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class BindingBase
    {
        public BindingMode Mode { get; set; }
        public string StringFormat { get; set; }
        protected BindableObject Target;
        protected BindableProperty TargetProperty;

        internal void Attach(BindableObject target, BindableProperty property)
        {
            Target = target;
            TargetProperty = property;
            Apply();
        }

        internal abstract void Apply();
        internal abstract void Detach();
        internal abstract void PushToSource(object value);

        protected BindingMode EffectiveMode => Mode == BindingMode.Default ? TargetProperty.DefaultBindingMode : Mode;
    }

    [ContentProperty("Path")]
    public class Binding : BindingBase
    {
        public const string SelfPath = ".";
        public string Path { get; set; } = ".";
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public object Source { get; set; }
        readonly List<Tuple<INotifyPropertyChanged, PropertyChangedEventHandler>> listeners = new List<Tuple<INotifyPropertyChanged, PropertyChangedEventHandler>>();

        public Binding()
        {
        }

        public Binding(string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null, object converterParameter = null, string stringFormat = null, object source = null)
        {
            Path = path;
            Mode = mode;
            Converter = converter;
            ConverterParameter = converterParameter;
            StringFormat = stringFormat;
            Source = source;
        }

        object Root => Source ?? (TargetProperty == BindableObject.BindingContextProperty && Target is Element e && e.Parent != null ? e.Parent.BindingContext : Target.BindingContext);

        string[] Parts => string.IsNullOrWhiteSpace(Path) || Path.Trim() == "." ? new string[0] : Path.Trim().Split('.');

        internal override void Apply()
        {
            Detach();
            object current = Root;
            bool resolved = current != null;
            var parts = Parts;
            for (int i = 0; i < parts.Length && resolved; i++)
            {
                Listen(current, parts[i]);
                resolved = TryGetMember(current, parts[i], out current);
            }
            // In OneWayToSource mode this stub writes nothing when the binding is applied;
            // Xamarin.Forms instead copies the target's current value to the source at that point.
            if (EffectiveMode == BindingMode.OneWayToSource)
                return;
            // A path member that cannot be found leaves the target untouched in this stub, whereas
            // Xamarin.Forms then applies the binding's FallbackValue or the property's default;
            // this Binding has no FallbackValue at all.
            if (!resolved)
                return;
            object value = current;
            if (Converter != null)
                value = Converter.Convert(value, TargetProperty.ReturnType, ConverterParameter, CultureInfo.CurrentUICulture);
            if (StringFormat != null)
                value = string.Format(CultureInfo.CurrentUICulture, StringFormat, value);
            Target.SetValueFromBinding(TargetProperty, value);
        }

        void Listen(object source, string member)
        {
            var npc = source as INotifyPropertyChanged;
            if (npc == null || EffectiveMode == BindingMode.OneTime)
                return;
            string name = member.Split('[')[0];
            PropertyChangedEventHandler handler = (s, e) =>
            {
                if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name)
                    Apply();
            };
            npc.PropertyChanged += handler;
            listeners.Add(Tuple.Create(npc, handler));
        }

        internal override void Detach()
        {
            foreach (var l in listeners)
                l.Item1.PropertyChanged -= l.Item2;
            listeners.Clear();
        }

        internal override void PushToSource(object value)
        {
            var mode = EffectiveMode;
            if (mode != BindingMode.TwoWay && mode != BindingMode.OneWayToSource)
                return;
            var parts = Parts;
            if (parts.Length == 0)
                return;
            object current = Root;
            for (int i = 0; i < parts.Length - 1 && current != null; i++)
                TryGetMember(current, parts[i], out current);
            if (current == null)
                return;
            var prop = current.GetType().GetProperty(parts[parts.Length - 1]);
            if (prop == null || !prop.CanWrite)
                return;
            if (Converter != null)
                value = Converter.ConvertBack(value, prop.PropertyType, ConverterParameter, CultureInfo.CurrentUICulture);
            prop.SetValue(current, TypeConversion.ConvertTo(value, prop.PropertyType));
        }

        static bool TryGetMember(object source, string member, out object value)
        {
            value = null;
            if (source == null)
                return false;
            string name = member;
            string index = null;
            int open = member.IndexOf('[');
            if (open >= 0)
            {
                name = member.Substring(0, open);
                index = member.Substring(open + 1, member.IndexOf(']') - open - 1);
            }
            object current = source;
            if (name.Length > 0)
            {
                var prop = current.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
                if (prop == null)
                    return false;
                current = prop.GetValue(current);
            }
            if (index != null && current != null)
            {
                // Only a property literally named Item is used as the indexer, so array indexes
                // fail in this stub, while Xamarin.Forms indexes arrays and finds indexers through
                // DefaultMemberAttribute.
                var indexer = current.GetType().GetProperty("Item");
                if (indexer == null)
                    return false;
                var argType = indexer.GetIndexParameters()[0].ParameterType;
                current = indexer.GetValue(current, new[] { TypeConversion.ConvertTo(index, argType) });
            }
            value = current;
            return true;
        }
    }
}
