namespace NORLELIO.Framework.DataService
{
    /// <summary>
    /// What the provider holds for a registered service.
    /// </summary>
    public interface IServiceInfo
    {
        /// <summary>
        /// The service instance.
        /// </summary>
        IService Service { get; }
    }
}
