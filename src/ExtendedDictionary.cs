using System.Collections.Generic;

namespace NORLELIO.Framework.Utility
{
    /// <summary>
    /// The parameters of IService.Execute.
    /// </summary>
    public class ExtendedDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
