/*
 * Two tests that construct no AppTest. TranslationTests checks that keys translate both through
 * App.translateExtension and through TranslateExtension as XAML would call it, and that an unknown
 * key comes back unchanged. SettingsTests checks that setting the language to Hebrew turns the
 * flow direction right-to-left and swaps the left and right values of margins set through
 * BiDi.MarginProperty.
 */
using System;
using System.IO;
using DalriRia.LanguageHelpers;
using DalriRia.UtilityClasses;
using Plugin.Settings;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xunit;

namespace DalriRia.Tests
{
    public class TranslationTests
    {
        [Fact]
        public void UsedKeysTranslateInEveryFormTheCodeUses()
        {
            Assert.Equal("Coming soon", App.translateExtension.TranslateTextValue("toastMsgComingSoon"));
            Assert.Equal("General Settings", (string)new TranslateExtension { Text = "lblGnrlSettHeader" }.ProvideValue(null));
            Assert.Equal("noSuchKey", App.translateExtension.TranslateTextValue("noSuchKey"));
        }
    }

    public class SettingsTests
    {
        [Fact]
        public void HebrewTurnsTheReadingDirectionAndMirrorsBiDiMargins()
        {
            // A new settings file with a GUID name under the temp folder starts the test from
            // default settings.
            CrossSettings.Current = new JsonFileSettings(Path.Combine(Path.GetTempPath(), "dalriria-tests", Guid.NewGuid() + ".json"));
            var label = new Label();
            label.SetValue(BiDi.MarginProperty, new Thickness(10, 0, -10, 0));
            Assert.Equal(FlowDirection.LeftToRight, Localization.Current.FlowDirection);
            Assert.Equal(10, label.Margin.Left);

            SettingsImplementationChanges.Lang = "he";
            // Under Hebrew, (40, 30, 20, 0) becomes Left 20 and Right 40.
            label.SetValue(BiDi.MarginProperty, new Thickness(40, 30, 20, 0));

            Assert.Equal(FlowDirection.RightToLeft, App.FlowDirection);
            Assert.Equal(20, label.Margin.Left);
            Assert.Equal(40, label.Margin.Right);
        }
    }
}
