using Xamarin.Forms.Platform;

namespace DalriRia.UtilityClasses
{
    /// <summary>
    /// Toast messages: the device shows them over the page
    /// </summary>
    public static class CustomToast
    {
        public static void LongMessage(string message)
        {
            TextDevice.Toast(message);
        }

        public static void ShortMessage(string message)
        {
            TextDevice.Toast(message);
        }
    }
}
