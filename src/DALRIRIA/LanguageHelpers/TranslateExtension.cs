using System;
using System.Globalization;
using DalriRia.Droid;
using DalriRia.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.LanguageHelpers
{
    /// <summary>
    /// {i18n:Translate key}: the text of a key from AppResources in the language of the settings
    /// </summary>
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return TranslateTextValue(Text);
        }

        public string TranslateTextValue(string key)
        {
            if (key == null)
            {
                return "";
            }
            var culture = CultureInfo.GetCultureInfo(SettingsImplementationChanges.Lang);
            return AppResources.ResourceManager.GetString(key, culture) ?? key;
        }
    }
}
