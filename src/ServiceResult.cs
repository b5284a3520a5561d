namespace NORLELIO.Framework.DataService
{
    /// <summary>
    /// The result of IService.Execute.
    /// </summary>
    public class ServiceResult
    {
    }
}
