// Stand-in for Xamarin.Android's Android.Runtime (no Android here): what the Resource.Designer partials call.
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>On Android this swaps in the ids of library resources; the partials' ids stay as written here.</summary>
        public static void UpdateIdValues()
        {
        }
    }
}
