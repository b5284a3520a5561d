using System.Collections.Generic;

namespace NORLELIO.Framework.Data
{
    /// <summary>
    /// A record that a DAO returns, as field names and values.
    /// </summary>
    public class DataObject : Dictionary<string, object>
    {
    }
}
