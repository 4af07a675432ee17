// Stand-in for Xamarin.Forms (not served here): pages, tabs, navigation and the application, headless.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public class Page : VisualElement
    {
        public static readonly BindableProperty TitleProperty = Bp.Create<Page, string>("Title");
        public static readonly BindableProperty PaddingProperty = Bp.Create<Page, Thickness>("Padding");
        public static readonly BindableProperty IsBusyProperty = Bp.Create<Page, bool>("IsBusy");
        public static readonly BindableProperty BackgroundImageProperty = Bp.Create<Page, string>("BackgroundImage");
        internal bool IsShown;

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
        public bool IsBusy { get => (bool)GetValue(IsBusyProperty); set => SetValue(IsBusyProperty, value); }

        public event EventHandler Appearing;
        public event EventHandler Disappearing;

        public INavigation Navigation => Application.Current?.NavigationProxy;

        protected virtual void OnAppearing()
        {
        }

        protected virtual void OnDisappearing()
        {
        }

        protected virtual bool OnBackButtonPressed() => false;

        public bool SendBackButtonPressed() => OnBackButtonPressed();

        public void SendAppearing()
        {
            if (IsShown)
                return;
            IsShown = true;
            OnAppearing();
            Appearing?.Invoke(this, EventArgs.Empty);
            foreach (var child in ShownChildren)
                child.SendAppearing();
        }

        public void SendDisappearing()
        {
            if (!IsShown)
                return;
            IsShown = false;
            OnDisappearing();
            Disappearing?.Invoke(this, EventArgs.Empty);
            foreach (var child in ShownChildren)
                child.SendDisappearing();
        }

        internal virtual IEnumerable<Page> ShownChildren => Enumerable.Empty<Page>();

        public Task DisplayAlert(string title, string message, string cancel) => DisplayAlert(title, message, null, cancel).ContinueWith(t => { });

        /// <summary>
        /// No dialog is shown: the title and message go to the text device as a toast, and the
        /// answer is always false. Xamarin.Forms waits for the user's choice and gives true for
        /// accept.
        /// </summary>
        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            Platform.TextDevice.Toast(title + ": " + message);
            return Task.FromResult(false);
        }
    }

    [ContentProperty("Content")]
    public class ContentPage : Page
    {
        public static readonly BindableProperty ContentProperty = Bp.Create<ContentPage, View>("Content", null, (b, o, n) =>
        {
            var page = (ContentPage)b;
            page.OnChildRemoved((View)o);
            page.OnChildAdded((View)n);
        });
        /// <summary>The page shows through its template, whose ContentPresenter shows the content.</summary>
        public static readonly BindableProperty ControlTemplateProperty = Bp.Create<ContentPage, ControlTemplate>("ControlTemplate", null, (b, o, n) => ((ContentPage)b).ApplyTemplate((ControlTemplate)n));
        Element templateRoot;

        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public ControlTemplate ControlTemplate { get => (ControlTemplate)GetValue(ControlTemplateProperty); set => SetValue(ControlTemplateProperty, value); }

        void ApplyTemplate(ControlTemplate template)
        {
            OnChildRemoved(templateRoot);
            templateRoot = (Element)template?.CreateContent();
            OnChildAdded(templateRoot);
        }

        internal override IEnumerable<Element> VisualChildren => templateRoot != null ? new[] { templateRoot } : base.VisualChildren;
    }

    public abstract class MultiPage<T> : Page where T : Page
    {
        readonly ObservableCollection<T> children = new ObservableCollection<T>();
        T currentPage;

        protected MultiPage()
        {
            // Children added here never become CurrentPage on their own. Xamarin.Forms' MultiPage
            // makes the first child current when no page is current.
            children.CollectionChanged += (s, e) =>
            {
                foreach (Element child in e.OldItems ?? new List<T>())
                    OnChildRemoved(child);
                foreach (Element child in e.NewItems ?? new List<T>())
                    OnChildAdded(child);
            };
        }

        public IList<T> Children => children;

        public event EventHandler CurrentPageChanged;

        public T CurrentPage
        {
            get { return currentPage; }
            set
            {
                if (currentPage == value)
                    return;
                var old = currentPage;
                currentPage = value;
                if (IsShown)
                {
                    old?.SendDisappearing();
                    value?.SendAppearing();
                }
                OnPropertyChanged(nameof(CurrentPage));
                CurrentPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal override IEnumerable<Element> VisualChildren => currentPage == null ? Enumerable.Empty<Element>() : new Element[] { currentPage };
        internal override IEnumerable<Page> ShownChildren => currentPage == null ? Enumerable.Empty<Page>() : new Page[] { currentPage };
    }

    public class TabbedPage : MultiPage<Page>
    {
    }

    public interface INavigation
    {
        IReadOnlyList<Page> NavigationStack { get; }
        IReadOnlyList<Page> ModalStack { get; }
        Task PushAsync(Page page);
        Task PushAsync(Page page, bool animated);
        Task<Page> PopAsync();
        Task<Page> PopAsync(bool animated);
        Task PushModalAsync(Page page);
        Task PushModalAsync(Page page, bool animated);
        Task<Page> PopModalAsync();
        Task<Page> PopModalAsync(bool animated);
        Task PopToRootAsync();
        void RemovePage(Page page);
    }

    /// <summary>One navigation for the application: pushed pages and modal pages above the main page.</summary>
    public class NavigationProxy : INavigation
    {
        readonly List<Page> stack = new List<Page>();
        readonly List<Page> modals = new List<Page>();
        readonly Application app;

        internal NavigationProxy(Application app)
        {
            this.app = app;
        }

        public IReadOnlyList<Page> NavigationStack => new[] { app.MainPage }.Concat(stack).Where(p => p != null).ToList();
        public IReadOnlyList<Page> ModalStack => modals.ToList();

        internal Page TopPage => modals.LastOrDefault() ?? stack.LastOrDefault() ?? app.MainPage;

        /// <summary>
        /// The animated argument of the overloads below is ignored, so every push and pop here
        /// takes effect at once. Xamarin.Forms animates the transition when asked to.
        /// </summary>
        Task Push(List<Page> list, Page page)
        {
            var old = TopPage;
            page.Parent = app;
            list.Add(page);
            old?.SendDisappearing();
            page.SendAppearing();
            return Task.CompletedTask;
        }

        Task<Page> Pop(List<Page> list)
        {
            var page = list.LastOrDefault();
            if (page == null)
                return Task.FromResult<Page>(null);
            list.RemoveAt(list.Count - 1);
            page.SendDisappearing();
            TopPage?.SendAppearing();
            return Task.FromResult(page);
        }

        public Task PushAsync(Page page) => Push(stack, page);
        public Task PushAsync(Page page, bool animated) => Push(stack, page);
        public Task<Page> PopAsync() => Pop(stack);
        public Task<Page> PopAsync(bool animated) => Pop(stack);
        public Task PushModalAsync(Page page) => Push(modals, page);
        public Task PushModalAsync(Page page, bool animated) => Push(modals, page);
        public Task<Page> PopModalAsync() => Pop(modals);
        public Task<Page> PopModalAsync(bool animated) => Pop(modals);

        public async Task PopToRootAsync()
        {
            while (stack.Count > 0)
                await Pop(stack);
        }

        public void RemovePage(Page page)
        {
            if (stack.LastOrDefault() == page)
                Pop(stack);
            else
                stack.Remove(page);
        }
    }

    public class Application : Element
    {
        Page mainPage;
        ResourceDictionary resources;

        public Application()
        {
            Current = this;
            NavigationProxy = new NavigationProxy(this);
        }

        public static Application Current { get; set; }

        internal NavigationProxy NavigationProxy { get; }

        /// <summary>
        /// Kept only in memory for this run. Xamarin.Forms persists these values between runs of
        /// the app.
        /// </summary>
        public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();

        public ResourceDictionary Resources
        {
            get { return resources ?? (resources = new ResourceDictionary()); }
            set { resources = value; }
        }

        public Page MainPage
        {
            get { return mainPage; }
            // Null is accepted here and just clears the main page. Xamarin.Forms throws
            // ArgumentNullException when MainPage is set to null.
            set
            {
                var old = mainPage;
                mainPage = value;
                if (old != null)
                {
                    old.SendDisappearing();
                    OnChildRemoved(old);
                }
                OnChildAdded(value);
                value?.SendAppearing();
            }
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnSleep()
        {
        }

        protected virtual void OnResume()
        {
        }

        internal void SendStart() => OnStart();
    }
}
