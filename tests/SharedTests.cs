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
            Assert.Equal("General Settings", (string)((IMarkupExtension)new TranslateExtension { Text = "lblGnrlSettHeader" }).ProvideValue(null));
            Assert.Equal("noSuchKey", App.translateExtension.TranslateTextValue("noSuchKey"));
        }
    }

    public class SettingsTests
    {
        [Fact]
        public void ASettingIsReadBackAfterTheStoreIsReopened()
        {
            var file = Path.Combine(Path.GetTempPath(), "dalriria-tests", Guid.NewGuid() + ".json");
            CrossSettings.Current = new JsonFileSettings(file);
            Assert.Equal("GameTable1", SettingsImplementationChanges.TABLENAME);
            SettingsImplementationChanges.TABLENAME = "GameTable3";
            SettingsImplementationChanges.IsMuteAll = false;
            SettingsImplementationChanges.GiftVersionCode = 7;

            CrossSettings.Current = new JsonFileSettings(file);

            Assert.Equal("GameTable3", SettingsImplementationChanges.TABLENAME);
            Assert.False(SettingsImplementationChanges.IsMuteAll);
            Assert.Equal(7, SettingsImplementationChanges.GiftVersionCode);
        }

        [Fact]
        public void HebrewTurnsTheReadingDirectionAndMirrorsBiDiMargins()
        {
            CrossSettings.Current = new JsonFileSettings(Path.Combine(Path.GetTempPath(), "dalriria-tests", Guid.NewGuid() + ".json"));
            var label = new Label();
            label.SetValue(BiDi.MarginProperty, new Thickness(10, 0, -10, 0));
            Assert.Equal(FlowDirection.LeftToRight, Localization.Current.FlowDirection);
            Assert.Equal(10, label.Margin.Left);

            SettingsImplementationChanges.Lang = "he";
            label.SetValue(BiDi.MarginProperty, new Thickness(40, 30, 20, 0));

            Assert.Equal(FlowDirection.RightToLeft, App.FlowDirection);
            Assert.Equal(20, label.Margin.Left);
            Assert.Equal(40, label.Margin.Right);
        }
    }
}

namespace DalriRia.Tests
{
    using System.Globalization;
    using DalriRia.UtilityClasses;
    using Xamarin.Forms;
    using Xunit;

    public class ConverterTests
    {
        static object Convert(IValueConverter converter, object value, object parameter = null, System.Type target = null)
            => converter.Convert(value, target ?? typeof(string), parameter, CultureInfo.InvariantCulture);

        [Fact]
        public void AmountsAreShortenedAndFormatted()
        {
            var kmb = new BigNumberToKMBConverter();
            Assert.Equal("999", Convert(kmb, 999));
            Assert.Equal("1.5K", Convert(kmb, 1500));
            Assert.Equal("2M", Convert(kmb, 2000000));
            Assert.Equal("500/1K", Convert(kmb, "500/1000"));
            Assert.Equal("1,500.5 JC", Convert(new CurrencyConverter(), "1500.5", "JC"));
            Assert.Equal("n/a", Convert(new CurrencyConverter(), "n/a"));
        }

        [Fact]
        public void FlagsFollowTheirValue()
        {
            Assert.Equal(false, Convert(new InverseBooleanConverter(), true));
            Assert.Equal(true, Convert(new InverseBooleanConverter(), "False"));
            Assert.Equal(true, Convert(new StringToBooleanConverter(), "PREPLAY", "PREPLAY"));
            Assert.Equal(false, Convert(new StringToBooleanConverter(), null, "PREPLAY"));
            Assert.Equal(true, Convert(new StringToBooleanConverter2(), "F,L,R", "L"));
            Assert.Equal(false, Convert(new StringToBooleanConverter2(), "F,R", "L"));
        }

        [Fact]
        public void DesignPixelsBecomeDpAndRowHeights()
        {
            Assert.Equal(App.ConvertWidthPixelsToDp(120), Convert(new DSFValueConverter(), 120, "W", typeof(double)));
            var row = Assert.IsType<GridLength>(Convert(new DSFValueConverter(), 80, "H", typeof(GridLength)));
            Assert.Equal(App.ConvertHeightPixelsToDp(80), row.Value);
            Assert.Equal(Color.White, Convert(new GameLobbyColorConverter(), ""));
            Assert.Equal(Color.FromHex("#FFD700"), Convert(new GameLobbyColorConverter(), "#FFD700"));
        }
    }
}
