namespace DalriRia.UtilityClasses
{
    /// <summary>Ends the program; the platform registers its implementation with DependencyService.</summary>
    public interface ICloseApplication
    {
        void closeApplication();
    }
}
