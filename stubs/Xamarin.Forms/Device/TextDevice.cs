// Stand-in for the phone's screen and touch (no device here): the text device shows the page on top as text and takes typed commands.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Rg.Plugins.Popup.Services;

namespace Xamarin.Forms.Platform
{
    public class TextDevice
    {
        static readonly List<string> toasts = new List<string>();
        Application app;
        bool quit;

        /// <summary>Shows a toast on the next screen.</summary>
        public static void Toast(string message)
        {
            lock (toasts)
                toasts.Add(message);
        }

        public void LoadApplication(Application application)
        {
            app = application;
            app.SendStart();
            Settle();
        }

        public Page TopPage => (Page)PopupNavigation.Instance.PopupStack.LastOrDefault() ?? app.NavigationProxy.TopPage;

        /// <summary>Ends Run after the command in hand, as closing the app on the phone does.</summary>
        public void Quit() => quit = true;

        /// <summary>Lets queued work and due timers run for the given time.</summary>
        public void Wait(double seconds) => Device.MainLoop.Pump(TimeSpan.FromSeconds(seconds));

        /// <summary>Lets queued work and timers run until the condition holds or the time is up.</summary>
        public bool WaitFor(Func<bool> condition, double seconds = 5)
        {
            Device.MainLoop.Pump(TimeSpan.FromSeconds(seconds), condition);
            return condition();
        }

        /// <summary>Tells whether the other side (a server) still has the device's requests in hand.</summary>
        public Func<bool> Busy { get; set; }

        /// <summary>
        /// Lets a command's work settle: until no queued work has come for a moment and nothing is in hand elsewhere (at most 3 s)
        /// </summary>
        void Settle()
        {
            var end = DateTime.UtcNow.AddSeconds(3);
            Wait(0.2);
            while (DateTime.UtcNow < end && (DateTime.UtcNow - Device.MainLoop.LastWork < TimeSpan.FromMilliseconds(150) || Busy?.Invoke() == true))
                Wait(0.05);
        }

        /// <summary>Reads commands from input until quit or end of input, writing each screen to output.</summary>
        public void Run(TextReader input, TextWriter output)
        {
            var lines = new BlockingCollection<string>();
            var reader = new Thread(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null)
                    lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true };
            reader.Start();
            output.WriteLine(Show());
            output.WriteLine("commands: show | tap <name or text> | type <name> <text> | pick <name or title> <item> | rotate <name> | back | wait [seconds] | quit");
            while (!quit)
            {
                Device.MainLoop.Pump(TimeSpan.FromMilliseconds(200), () => lines.Count > 0 || lines.IsCompleted);
                if (lines.TryTake(out var command))
                    output.WriteLine(Execute(command));
                else if (lines.IsCompleted)
                    break;
            }
        }

        /// <summary>Carries out one typed command and returns what the screen shows after it.</summary>
        public string Execute(string command)
        {
            var parts = command.Trim().Split(new[] { ' ' }, 2);
            var verb = parts[0].ToLowerInvariant();
            var rest = parts.Length > 1 ? parts[1].Trim() : "";
            string error = null;
            Device.MainLoop.Enter();
            try
            {
                switch (verb)
                {
                    case "":
                    case "show":
                        break;
                    case "tap":
                        error = Tap(rest);
                        break;
                    case "type":
                    case "pick":
                        var args = verb == "pick" ? NameAndItem(rest) : rest.Split(new[] { ' ' }, 2);
                        var element = Find(args[0]);
                        if (element == null)
                            error = "nothing named '" + args[0] + "' on the screen";
                        else if (verb == "type")
                            element.GetType().GetProperty("Text").SetValue(element, args.Length > 1 ? args[1] : "");
                        else
                            error = Pick(element, args.Length > 1 ? args[1] : "");
                        break;
                    case "rotate":
                        error = Rotate(rest);
                        break;
                    case "back":
                        Back();
                        break;
                    case "wait":
                        Wait(rest.Length > 0 ? double.Parse(rest, System.Globalization.CultureInfo.InvariantCulture) : 1);
                        break;
                    case "quit":
                        Quit();
                        break;
                    default:
                        error = "unknown command '" + verb + "'";
                        break;
                }
                Settle();
            }
            catch (Exception ex)
            {
                error = ex.GetType().Name + ": " + ex.Message;
            }
            return quit ? "bye" : (error != null ? "! " + error + "\n" : "") + Show();
        }

        string Tap(string target)
        {
            var tabbed = Visible(TopPage).OfType<TabbedPage>().FirstOrDefault(t => t.Children.Any(c => c.Title == target));
            if (tabbed != null)
            {
                tabbed.CurrentPage = tabbed.Children.First(c => c.Title == target);
                return null;
            }
            var element = Find(target);
            if (element == null)
                return "nothing named '" + target + "' on the screen";
            for (Element e = element; e != null; e = e.Parent)
                if (e is VisualElement v && v.IsEnabled && (v.OnDeviceTap() || Over(v)?.OnDeviceTap() == true))
                    return null;
            return "'" + target + "' does not answer a tap";
        }

        /// <summary>A later view of the same grid cell that answers taps: it is drawn over the element and takes the touch.</summary>
        static View Over(VisualElement element) => element.Parent is Grid grid && element is View view
            ? grid.Children.Skip(grid.Children.IndexOf(view) + 1).FirstOrDefault(o => o.IsVisible && o.IsEnabled && o.GestureRecognizers.Count > 0 && Grid.GetRow(o) == Grid.GetRow(view)
                && Grid.GetColumn(o) <= Grid.GetColumn(view) && Grid.GetColumn(view) < Grid.GetColumn(o) + (int)o.GetValue(Grid.ColumnSpanProperty))
            : null;

        /// <summary>The two-finger rotation over an element: the nearest layout that answers it raises Rotated.</summary>
        string Rotate(string target)
        {
            for (Element e = Find(target); e != null; e = e.Parent)
                if (e is MR.Gestures.RelativeLayout layout)
                {
                    // The turn is always 90 degrees here, whereas a real two-finger gesture
                    // reports the angle the fingers actually turned.
                    layout.SendRotated(90);
                    return null;
                }
            return "'" + target + "' does not answer a rotation";
        }

        /// <summary>A picker is named by its x:Name or its title, which may hold spaces: the longest leading words that name a view on the screen, then the item.</summary>
        string[] NameAndItem(string rest)
        {
            var words = rest.Split(' ');
            for (int n = words.Length - 1; n > 1; n--)
            {
                var name = string.Join(" ", words.Take(n));
                if (Find(name) != null)
                    return new[] { name, string.Join(" ", words.Skip(n)) };
            }
            return rest.Split(new[] { ' ' }, 2);
        }

        static string Pick(Element element, string item)
        {
            // a picker made in code has no name: pick in the named view that holds it
            if (element.GetType().GetProperty("SelectedIndex") == null)
                element = Visible(element).FirstOrDefault(e => e.GetType().GetProperty("SelectedIndex") != null) ?? element;
            var items = (element.GetType().GetProperty("ItemsSource")?.GetValue(element) ?? element.GetType().GetProperty("Items")?.GetValue(element)) as IEnumerable;
            int index = items == null ? -1 : items.Cast<object>().Select(o => o?.ToString()).ToList().IndexOf(item);
            if (index < 0)
                return "no item '" + item + "'";
            // The item is chosen without opening the picker's list, so no Focused or Unfocused
            // events fire as they would when a phone user picks.
            element.GetType().GetProperty("SelectedIndex").SetValue(element, index);
            return null;
        }

        void Back()
        {
            var top = TopPage;
            if (top.SendBackButtonPressed())
                return;
            if (PopupNavigation.Instance.PopupStack.Contains(top))
                PopupNavigation.Instance.RemovePageAsync((Rg.Plugins.Popup.Pages.PopupPage)top);
            else if (app.NavigationProxy.ModalStack.Contains(top))
                app.NavigationProxy.PopModalAsync();
            else
                app.NavigationProxy.PopAsync();
        }

        static IEnumerable<Element> Visible(Element element)
        {
            if (element is VisualElement v && !v.IsVisible)
                yield break;
            yield return element;
            foreach (var child in element.VisualChildren)
                foreach (var e in Visible(child))
                    yield return e;
        }

        Element Find(string target)
        {
            var visible = Visible(TopPage).ToList();
            return visible.FirstOrDefault(e => e.StyleId == target)
                ?? visible.FirstOrDefault(e => string.Equals(TextOf(e), target, StringComparison.OrdinalIgnoreCase))
                ?? visible.FirstOrDefault(e => (e as Image)?.Source?.ToString() == target);
        }

        static string TextOf(Element e) => e is Picker picker ? picker.Title : e.GetType().GetProperty("Text")?.GetValue(e)?.ToString();

        /// <summary>The page on top as an indented list of its visible elements.</summary>
        public string Show()
        {
            var text = new StringBuilder();
            var top = TopPage;
            if (top == null)
                return "(no page)";
            Render(top, 0, text);
            lock (toasts)
            {
                foreach (var toast in toasts)
                    text.AppendLine("[toast] " + toast);
                toasts.Clear();
            }
            return text.ToString().TrimEnd();
        }

        static void Render(Element element, int depth, StringBuilder text)
        {
            if (element is VisualElement v && (!v.IsVisible || v.Opacity == 0))
                return;
            if (element is Layout && element.StyleId == null)
            {
                foreach (var child in element.VisualChildren)
                    Render(child, depth, text);
                return;
            }
            var line = new StringBuilder(new string(' ', depth * 2)).Append(element.GetType().Name);
            if (element.StyleId != null)
                line.Append(" #").Append(element.StyleId);
            if (element is Page page && page.Title != null)
                line.Append(" title=\"").Append(page.Title).Append('"');
            if (element is TabbedPage tabs)
                line.Append(" tabs: ").Append(string.Join(" | ", tabs.Children.Select(c => c == tabs.CurrentPage ? "[" + c.Title + "]" : c.Title)));
            var shown = TextOf(element);
            if (element is Entry entry && entry.IsPassword && shown != null)
                shown = new string('*', shown.Length);
            if (!string.IsNullOrEmpty(shown))
                line.Append(" \"").Append(shown).Append('"');
            var placeholder = element.GetType().GetProperty("Placeholder")?.GetValue(element) as string;
            if (!string.IsNullOrEmpty(placeholder) && string.IsNullOrEmpty(shown))
                line.Append(" (").Append(placeholder).Append(')');
            var source = (object)(element as Image)?.Source ?? (element as WebView)?.Source;
            if (source != null)
                line.Append(" [").Append(source).Append(']');
            if (element is VisualElement ve && !ve.IsEnabled)
                line.Append(" (disabled)");
            text.AppendLine(line.ToString());
            foreach (var child in element.VisualChildren)
                Render(child, depth + 1, text);
        }
    }
}
