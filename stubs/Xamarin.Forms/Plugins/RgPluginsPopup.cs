// Stand-in for Rg.Plugins.Popup (not served here): popup pages shown above the app's pages, their animations and PopupNavigation.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Enums
{
    public enum MoveAnimationOptions
    {
        Center,
        Left,
        Right,
        Top,
        Bottom
    }
}

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupAnimation
    {
    }

    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
        Task PopAllAsync(bool animate = true);
        Task RemovePageAsync(PopupPage page, bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Animations
{
    /// <summary>Animations end at their target at once: only the values XAML sets are kept.</summary>
    public class ScaleAnimation : IPopupAnimation
    {
        public Enums.MoveAnimationOptions PositionIn { get; set; }
        public Enums.MoveAnimationOptions PositionOut { get; set; }
        public double ScaleIn { get; set; }
        public double ScaleOut { get; set; }
        public uint DurationIn { get; set; }
        public uint DurationOut { get; set; }
        public Easing EasingIn { get; set; }
        public Easing EasingOut { get; set; }
        public bool HasBackgroundAnimation { get; set; }
    }
}

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public static readonly BindableProperty CloseWhenBackgroundIsClickedProperty = BindableProperty.Create("CloseWhenBackgroundIsClicked", typeof(bool), typeof(PopupPage), true);
        public static readonly BindableProperty HasKeyboardOffsetProperty = BindableProperty.Create("HasKeyboardOffset", typeof(bool), typeof(PopupPage), true);
        public static readonly BindableProperty AnimationProperty = BindableProperty.Create("Animation", typeof(IPopupAnimation), typeof(PopupPage), null);

        public bool CloseWhenBackgroundIsClicked { get => (bool)GetValue(CloseWhenBackgroundIsClickedProperty); set => SetValue(CloseWhenBackgroundIsClickedProperty, value); }
        public bool HasKeyboardOffset { get => (bool)GetValue(HasKeyboardOffsetProperty); set => SetValue(HasKeyboardOffsetProperty, value); }
        public IPopupAnimation Animation { get => (IPopupAnimation)GetValue(AnimationProperty); set => SetValue(AnimationProperty, value); }

        protected virtual bool OnBackgroundClicked() => CloseWhenBackgroundIsClicked;
    }
}

namespace Rg.Plugins.Popup.Services
{
    public static class PopupNavigation
    {
        sealed class Navigation : IPopupNavigation
        {
            readonly List<PopupPage> stack = new List<PopupPage>();

            public IReadOnlyList<PopupPage> PopupStack => stack.ToList();

            /// <summary>
            /// The animate argument is ignored and the page is only parented to the application,
            /// stacked and sent Appearing, whereas the real plugin shows the page on the platform
            /// above the app's pages and plays its Animation when animate is true.
            /// </summary>
            public Task PushAsync(PopupPage page, bool animate = true)
            {
                page.Parent = Application.Current;
                stack.Add(page);
                page.SendAppearing();
                return Task.CompletedTask;
            }

            public Task PopAsync(bool animate = true) => stack.Count == 0 ? Task.CompletedTask : RemovePageAsync(stack[stack.Count - 1], animate);

            public async Task PopAllAsync(bool animate = true)
            {
                while (stack.Count > 0)
                    await PopAsync(animate);
            }

            public Task RemovePageAsync(PopupPage page, bool animate = true)
            {
                if (stack.Remove(page))
                    page.SendDisappearing();
                return Task.CompletedTask;
            }
        }

        public static IPopupNavigation Instance { get; } = new Navigation();

        public static Task PushAsync(PopupPage page, bool animate = true) => Instance.PushAsync(page, animate);

        public static Task PopAllAsync(bool animate = true) => Instance.PopAllAsync(animate);
    }
}
