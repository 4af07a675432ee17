// Stand-in for Xamarin.Forms (not served here): visual elements, layouts and controls, headless (no pixels, no layout pass).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Xamarin.Forms
{
    static class Bp
    {
        public static BindableProperty Create<TOwner, T>(string name, T defaultValue = default(T), BindableProperty.BindingPropertyChangedDelegate changed = null, BindingMode mode = BindingMode.OneWay)
        {
            return BindableProperty.Create(name, typeof(T), typeof(TOwner), defaultValue, mode, propertyChanged: changed);
        }
    }

    public class VisualElement : Element
    {
        public static readonly BindableProperty IsVisibleProperty = Bp.Create<VisualElement, bool>("IsVisible", true);
        public static readonly BindableProperty IsEnabledProperty = Bp.Create<VisualElement, bool>("IsEnabled", true);
        public static readonly BindableProperty OpacityProperty = Bp.Create<VisualElement, double>("Opacity", 1d);
        public static readonly BindableProperty BackgroundColorProperty = Bp.Create<VisualElement, Color>("BackgroundColor");
        public static readonly BindableProperty WidthRequestProperty = Bp.Create<VisualElement, double>("WidthRequest", -1d);
        public static readonly BindableProperty HeightRequestProperty = Bp.Create<VisualElement, double>("HeightRequest", -1d);
        public static readonly BindableProperty ScaleProperty = Bp.Create<VisualElement, double>("Scale", 1d);
        public static readonly BindableProperty TranslationXProperty = Bp.Create<VisualElement, double>("TranslationX");
        public static readonly BindableProperty TranslationYProperty = Bp.Create<VisualElement, double>("TranslationY");
        public static readonly BindableProperty RotationProperty = Bp.Create<VisualElement, double>("Rotation");
        public static readonly BindableProperty InputTransparentProperty = Bp.Create<VisualElement, bool>("InputTransparent");
        public static readonly BindableProperty FlowDirectionProperty = Bp.Create<VisualElement, FlowDirection>("FlowDirection");
        /// <summary>
        /// Only the new style's setters are applied, and values set by the previous style stay on
        /// the element. Xamarin.Forms takes the old style off before applying the new one.
        /// </summary>
        public static readonly BindableProperty StyleProperty = Bp.Create<VisualElement, Style>("Style", null, (b, o, n) => ((Style)n)?.Apply(b));
        internal ResourceDictionary ResourcesIfAny;
        IList<TriggerBase> triggers;

        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }
        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty); set => SetValue(IsEnabledProperty, value); }
        public double Opacity { get => (double)GetValue(OpacityProperty); set => SetValue(OpacityProperty, value); }
        public Color BackgroundColor { get => (Color)GetValue(BackgroundColorProperty); set => SetValue(BackgroundColorProperty, value); }
        public double WidthRequest { get => (double)GetValue(WidthRequestProperty); set => SetValue(WidthRequestProperty, value); }
        public double HeightRequest { get => (double)GetValue(HeightRequestProperty); set => SetValue(HeightRequestProperty, value); }
        public double Scale { get => (double)GetValue(ScaleProperty); set => SetValue(ScaleProperty, value); }
        public double TranslationX { get => (double)GetValue(TranslationXProperty); set => SetValue(TranslationXProperty, value); }
        public double TranslationY { get => (double)GetValue(TranslationYProperty); set => SetValue(TranslationYProperty, value); }
        public double Rotation { get => (double)GetValue(RotationProperty); set => SetValue(RotationProperty, value); }
        public bool InputTransparent { get => (bool)GetValue(InputTransparentProperty); set => SetValue(InputTransparentProperty, value); }
        public Style Style { get => (Style)GetValue(StyleProperty); set => SetValue(StyleProperty, value); }
        public FlowDirection FlowDirection { get => (FlowDirection)GetValue(FlowDirectionProperty); set => SetValue(FlowDirectionProperty, value); }

        /// <summary>No layout pass: the size is the request, else the device's screen.</summary>
        public double Width => WidthRequest >= 0 ? WidthRequest : Device.ScreenWidth;
        public double Height => HeightRequest >= 0 ? HeightRequest : Device.ScreenHeight;

        public ResourceDictionary Resources
        {
            get { return ResourcesIfAny ?? (ResourcesIfAny = new ResourceDictionary()); }
            set { ResourcesIfAny = value; }
        }

        public IList<TriggerBase> Triggers
        {
            get
            {
                if (triggers == null)
                {
                    var list = new ObservableCollection<TriggerBase>();
                    list.CollectionChanged += (s, e) =>
                    {
                        // Triggers removed from this list stay attached here. Xamarin.Forms
                        // detaches a trigger when it leaves the collection.
                        foreach (TriggerBase t in e.NewItems ?? new List<TriggerBase>())
                            t.Attach(this);
                    };
                    triggers = list;
                }
                return triggers;
            }
        }

        /// <summary>
        /// Always reports success and moves no focus. In Xamarin.Forms the result says whether the
        /// platform actually took focus.
        /// </summary>
        public bool Focus() => true;

        /// <summary>No keyboard focus moves on the text device.</summary>
        public event EventHandler<FocusEventArgs> Unfocused { add { } remove { } }

        /// <summary>A tap from the text device: returns true when something handled it.</summary>
        internal virtual bool OnDeviceTap() => false;
    }

    public class View : VisualElement
    {
        public static readonly BindableProperty MarginProperty = Bp.Create<View, Thickness>("Margin");
        public static readonly BindableProperty HorizontalOptionsProperty = Bp.Create<View, LayoutOptions>("HorizontalOptions", LayoutOptions.Fill);
        public static readonly BindableProperty VerticalOptionsProperty = Bp.Create<View, LayoutOptions>("VerticalOptions", LayoutOptions.Fill);

        public Thickness Margin { get => (Thickness)GetValue(MarginProperty); set => SetValue(MarginProperty, value); }
        public LayoutOptions HorizontalOptions { get => (LayoutOptions)GetValue(HorizontalOptionsProperty); set => SetValue(HorizontalOptionsProperty, value); }
        public LayoutOptions VerticalOptions { get => (LayoutOptions)GetValue(VerticalOptionsProperty); set => SetValue(VerticalOptionsProperty, value); }
        public IList<IGestureRecognizer> GestureRecognizers { get; } = new List<IGestureRecognizer>();

        /// <summary>The view's gesture recognizers bind against its BindingContext.</summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            foreach (var recognizer in GestureRecognizers.OfType<Element>())
                recognizer.SetInheritedBindingContext(BindingContext);
        }

        internal override bool OnDeviceTap()
        {
            var taps = GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
            foreach (var tap in taps)
                tap.SendTapped(this);
            return taps.Count > 0;
        }
    }

    public interface IGestureRecognizer
    {
    }

    public class TapGestureRecognizer : Element, IGestureRecognizer
    {
        public static readonly BindableProperty CommandProperty = Bp.Create<TapGestureRecognizer, ICommand>("Command");

        public event EventHandler Tapped;
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get; set; }
        /// <summary>
        /// Not read in this stub: each tap from the device fires once. Xamarin.Forms fires only
        /// after this many taps.
        /// </summary>
        public int NumberOfTapsRequired { get; set; } = 1;

        internal void SendTapped(View sender)
        {
            var parameter = CommandParameter;
            if (Command != null && Command.CanExecute(parameter))
                Command.Execute(parameter);
            Tapped?.Invoke(sender, new TappedEventArgs(parameter));
        }
    }

    public class TappedEventArgs : EventArgs
    {
        public TappedEventArgs(object parameter)
        {
            Parameter = parameter;
        }

        public object Parameter { get; }
    }

    public class Command : ICommand
    {
        readonly Action<object> execute;
        readonly Func<object, bool> canExecute;

        public Command(Action<object> execute, Func<object, bool> canExecute = null)
        {
            // A null execute is accepted here and fails only when Execute runs. Xamarin.Forms'
            // Command throws ArgumentNullException in the constructor.
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public Command(Action execute, Func<bool> canExecute = null) : this(o => execute(), canExecute == null ? (Func<object, bool>)null : o => canExecute())
        {
        }

        public event EventHandler CanExecuteChanged;
        public bool CanExecute(object parameter) => canExecute == null || canExecute(parameter);
        public void Execute(object parameter) => execute(parameter);
        public void ChangeCanExecute() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    public abstract class Layout : View
    {
        public static readonly BindableProperty PaddingProperty = Bp.Create<Layout, Thickness>("Padding");

        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
    }

    [ContentProperty("Children")]
    public abstract class Layout<T> : Layout where T : View
    {
        readonly ObservableCollection<T> children = new ObservableCollection<T>();

        protected Layout()
        {
            children.CollectionChanged += (s, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Reset)
                    foreach (var child in LogicalChildrenList.ToList())
                        OnChildRemoved(child);
                foreach (Element child in e.OldItems ?? new List<T>())
                    OnChildRemoved(child);
                foreach (Element child in e.NewItems ?? new List<T>())
                    OnChildAdded(child);
            };
        }

        public virtual IList<T> Children => children;
    }

    public class StackLayout : Layout<View>
    {
        public static readonly BindableProperty OrientationProperty = Bp.Create<StackLayout, StackOrientation>("Orientation");
        public static readonly BindableProperty SpacingProperty = Bp.Create<StackLayout, double>("Spacing", 6d);

        public StackOrientation Orientation { get => (StackOrientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
        public double Spacing { get => (double)GetValue(SpacingProperty); set => SetValue(SpacingProperty, value); }
    }

    public sealed class RowDefinition : BindableObject
    {
        public static readonly BindableProperty HeightProperty = Bp.Create<RowDefinition, GridLength>("Height", GridLength.Star);

        public GridLength Height { get => (GridLength)GetValue(HeightProperty); set => SetValue(HeightProperty, value); }
    }

    public sealed class ColumnDefinition
    {
        public GridLength Width { get; set; } = GridLength.Star;
    }

    public sealed class RowDefinitionCollection : List<RowDefinition>
    {
    }

    public sealed class ColumnDefinitionCollection : List<ColumnDefinition>
    {
        /// <summary>XAML's "50*,Auto,20": a column per width.</summary>
        public static implicit operator ColumnDefinitionCollection(string widths)
        {
            var columns = new ColumnDefinitionCollection();
            columns.AddRange(widths.Split(',').Select(w => new ColumnDefinition { Width = GridLength.Parse(w) }));
            return columns;
        }
    }

    public class Grid : Layout<View>
    {
        public static readonly BindableProperty RowProperty = BindableProperty.CreateAttached("Row", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty ColumnProperty = BindableProperty.CreateAttached("Column", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty RowSpanProperty = BindableProperty.CreateAttached("RowSpan", typeof(int), typeof(Grid), 1);
        public static readonly BindableProperty ColumnSpanProperty = BindableProperty.CreateAttached("ColumnSpan", typeof(int), typeof(Grid), 1);
        public static readonly BindableProperty RowSpacingProperty = Bp.Create<Grid, double>("RowSpacing", 6d);
        public static readonly BindableProperty ColumnSpacingProperty = Bp.Create<Grid, double>("ColumnSpacing", 6d);

        public RowDefinitionCollection RowDefinitions { get; set; } = new RowDefinitionCollection();
        public ColumnDefinitionCollection ColumnDefinitions { get; set; } = new ColumnDefinitionCollection();
        public double RowSpacing { get => (double)GetValue(RowSpacingProperty); set => SetValue(RowSpacingProperty, value); }
        public double ColumnSpacing { get => (double)GetValue(ColumnSpacingProperty); set => SetValue(ColumnSpacingProperty, value); }

        public static int GetRow(BindableObject b) => (int)b.GetValue(RowProperty);
        public static int GetColumn(BindableObject b) => (int)b.GetValue(ColumnProperty);
        public static void SetRow(BindableObject b, int value) => b.SetValue(RowProperty, value);
        public static void SetColumn(BindableObject b, int value) => b.SetValue(ColumnProperty, value);
        public static void SetRowSpan(BindableObject b, int value) => b.SetValue(RowSpanProperty, value);
        public static void SetColumnSpan(BindableObject b, int value) => b.SetValue(ColumnSpanProperty, value);
    }

    [ContentProperty("Content")]
    public class ContentView : Layout
    {
        public static readonly BindableProperty ContentProperty = Bp.Create<ContentView, View>("Content", null, (b, o, n) =>
        {
            var view = (ContentView)b;
            view.OnChildRemoved((View)o);
            view.OnChildAdded((View)n);
        });

        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
    }

    public enum FontAttributes
    {
        None,
        Bold,
        Italic
    }

    public enum LineBreakMode
    {
        NoWrap,
        WordWrap,
        CharacterWrap,
        HeadTruncation,
        TailTruncation,
        MiddleTruncation
    }

    public class Label : View
    {
        public static readonly BindableProperty LineBreakModeProperty = Bp.Create<Label, LineBreakMode>("LineBreakMode", LineBreakMode.WordWrap);
        public static readonly BindableProperty TextProperty = Bp.Create<Label, string>("Text");
        public static readonly BindableProperty MaxLinesProperty = Bp.Create<Label, int>("MaxLines", -1);
        public static readonly BindableProperty TextColorProperty = Bp.Create<Label, Color>("TextColor");
        public static readonly BindableProperty FontSizeProperty = Bp.Create<Label, double>("FontSize", 14d);
        public static readonly BindableProperty FontAttributesProperty = Bp.Create<Label, FontAttributes>("FontAttributes");
        public static readonly BindableProperty HorizontalTextAlignmentProperty = Bp.Create<Label, TextAlignment>("HorizontalTextAlignment");
        public static readonly BindableProperty VerticalTextAlignmentProperty = Bp.Create<Label, TextAlignment>("VerticalTextAlignment");
        public static readonly BindableProperty FormattedTextProperty = Bp.Create<Label, FormattedString>("FormattedText", null, (b, o, n) => ((FormattedString)n)?.AttachTo((Label)b));

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public int MaxLines { get => (int)GetValue(MaxLinesProperty); set => SetValue(MaxLinesProperty, value); }
        public LineBreakMode LineBreakMode { get => (LineBreakMode)GetValue(LineBreakModeProperty); set => SetValue(LineBreakModeProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        public FontAttributes FontAttributes { get => (FontAttributes)GetValue(FontAttributesProperty); set => SetValue(FontAttributesProperty, value); }
        public TextAlignment HorizontalTextAlignment { get => (TextAlignment)GetValue(HorizontalTextAlignmentProperty); set => SetValue(HorizontalTextAlignmentProperty, value); }
        public TextAlignment VerticalTextAlignment { get => (TextAlignment)GetValue(VerticalTextAlignmentProperty); set => SetValue(VerticalTextAlignmentProperty, value); }
        public FormattedString FormattedText { get => (FormattedString)GetValue(FormattedTextProperty); set => SetValue(FormattedTextProperty, value); }
    }

    public class Image : View
    {
        public static readonly BindableProperty SourceProperty = Bp.Create<Image, ImageSource>("Source");
        public static readonly BindableProperty AspectProperty = Bp.Create<Image, Aspect>("Aspect");

        public ImageSource Source { get => (ImageSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public Aspect Aspect { get => (Aspect)GetValue(AspectProperty); set => SetValue(AspectProperty, value); }
    }

    public class BoxView : View
    {
        public static readonly BindableProperty ColorProperty = Bp.Create<BoxView, Color>("Color");
        public static readonly BindableProperty CornerRadiusProperty = Bp.Create<BoxView, double>("CornerRadius");

        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
        public double CornerRadius { get => (double)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
    }

    public static class ViewExtensions
    {
        static Task<bool> Done(VisualElement view, BindableProperty property, double value)
        {
            // The value is set at once, length and easing are ignored, and the task gives true. In
            // Xamarin.Forms these methods animate over length milliseconds, and true means the
            // animation was cancelled.
            view.SetValue(property, value);
            return Task.FromResult(true);
        }

        public static Task<bool> FadeTo(this VisualElement view, double opacity, uint length = 250, Easing easing = null) => Done(view, VisualElement.OpacityProperty, opacity);
        public static Task<bool> ScaleTo(this VisualElement view, double scale, uint length = 250, Easing easing = null) => Done(view, VisualElement.ScaleProperty, scale);
        public static Task<bool> RotateTo(this VisualElement view, double rotation, uint length = 250, Easing easing = null) => Done(view, VisualElement.RotationProperty, rotation);

        public static Task<bool> TranslateTo(this VisualElement view, double x, double y, uint length = 250, Easing easing = null)
        {
            view.TranslationX = x;
            return Done(view, VisualElement.TranslationYProperty, y);
        }
    }
}
