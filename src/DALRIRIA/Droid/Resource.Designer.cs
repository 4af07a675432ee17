namespace DalriRia.Droid {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.2.120")]
    public partial class Resource {
        static Resource() {
            Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
    }
}
