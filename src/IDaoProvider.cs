namespace NORLELIO.Framework.DataAccess
{
    /// <summary>
    /// Hands out the DAOs of a site; implemented by the library's caller.
    /// </summary>
    public interface IDaoProvider
    {
        /// <summary>
        /// Site
        /// </summary>
        string Site { get; }

        /// <summary>
        /// Get DAO with name, or null when the site has none of that name.
        /// </summary>
        IDao GetDao(string name);
    }
}
