namespace NORLELIO.Framework.DataService
{
    /// <summary>
    /// Hands out services by name.
    /// </summary>
    public interface IServiceProvider
    {
        /// <summary>
        /// Site
        /// </summary>
        string Site { get; }

        /// <summary>
        /// Get service instance with name.
        /// </summary>
        IService this[string name] { get; }

        /// <summary>
        /// Get service instance with name
        /// </summary>
        IService GetService(string name);

        /// <summary>
        /// Get service information
        /// </summary>
        IServiceInfo GetServiceInfo(string name);
    }
}
