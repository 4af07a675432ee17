using DalriRia.UtilityClasses;

namespace Xamarin.Forms
{
    /// <summary>
    /// The app's reading direction: right-to-left in Hebrew
    /// </summary>
    public class Localization
    {
        public static Localization Current { get; } = new Localization();

        public FlowDirection FlowDirection => SettingsImplementationChanges.Lang == "he" ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
    }
}
