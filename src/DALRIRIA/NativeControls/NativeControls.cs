/*
 * Entry, label, cell, image and web view subclasses that carry flags. Of these, only NativeEntry
 * has behaviour of its own: with IsOnlyNumbers set, it undoes edits that bring in non-digits.
 */
using Xamarin.Forms;

namespace DalriRia.NativeControls
{
    /// <summary>An entry drawn by the platform: the backgrounds and borders are the platform's; with IsOnlyNumbers it takes digits only.</summary>
    public class NativeEntry : Entry
    {
        public NativeEntry()
        {
            TextChanged += (s, e) =>
            {
                // Empty text passes, so clearing works. Typing 'a' into '12' sets Text back to
                // '12', which raises TextChanged again and passes; signs and decimal points are
                // refused.
                if (IsOnlyNumbers && !string.IsNullOrEmpty(e.NewTextValue) && !System.Linq.Enumerable.All(e.NewTextValue, char.IsDigit))
                    Text = e.OldTextValue;
            };
        }

        public bool IsCustomtPassword { get; set; }
        public bool IsLoginPassBG { get; set; }
        public bool IsShowBG { get; set; }
        public bool IsShowBGC { get; set; }
        public bool IsBorderless { get; set; }
        public bool IsOnlyNumbers { get; set; }
        public bool IsPlayerEntry { get; set; }
    }

    public class NativeLabel : Label
    {
    }

    public class NativeViewCell : ViewCell
    {
    }

    public class RippleViewCell : ViewCell
    {
    }

    public class NativeProfileImage : Image
    {
    }

    public class NativeWebView : WebView
    {
    }
}
