// Stand-in for Xamarin.Forms (not served here): the animation call, the content presenter, the navigation bar and iOS safe-area settings that the cashier uses, headless.
using System;

namespace Xamarin.Forms
{
    public static class AnimationExtensions
    {
        /// <summary>Animations end at their target at once.</summary>
        public static void Animate(this VisualElement self, string name, Action<double> callback, double start = 0, double end = 1, uint rate = 16, uint length = 250, Easing easing = null, Action<double, bool> finished = null)
        {
            callback(end);
            finished?.Invoke(end, false);
        }

        public static void Animate(this VisualElement self, string name, Animation animation, uint rate = 16, uint length = 250, Easing easing = null, Action<double, bool> finished = null, Func<bool> repeat = null)
        {
            animation.Finish();
            finished?.Invoke(1, false);
        }
    }

    /// <summary>Where a control template shows the page's content.</summary>
    public class ContentPresenter : Layout
    {
        internal override System.Collections.Generic.IEnumerable<Element> VisualChildren
        {
            get
            {
                for (Element e = Parent; e != null; e = e.Parent)
                    if (e is ContentPage page)
                        return page.Content == null ? new Element[0] : new Element[] { page.Content };
                return new Element[0];
            }
        }
    }

    /// <summary>Only the attached navigation-bar setting: no navigation bar is drawn here.</summary>
    public class NavigationPage : Page
    {
        public static readonly BindableProperty HasNavigationBarProperty = BindableProperty.CreateAttached("HasNavigationBar", typeof(bool), typeof(NavigationPage), true);
    }
}

namespace Xamarin.Forms.PlatformConfiguration.iOSSpecific
{
    public static class Page
    {
        public static readonly BindableProperty UseSafeAreaProperty = BindableProperty.CreateAttached("UseSafeArea", typeof(bool), typeof(Page), false);
    }
}
