using System.Collections.Generic;
using NORLELIO.Framework.Data;
using NORLELIO.Framework.DataAccess;
using NORLELIO.Framework.DataService;

namespace NORLELIO.Framework.Example
{
    /// <summary>
    /// A service that routes its actions to the DAO helpers of ServiceBase.
    /// </summary>
    public class OrderService : ServiceBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public OrderService(IServiceProvider svcProvider, IDaoProvider daoProvider) : base(svcProvider, daoProvider)
        {
        }

        /// <summary>
        /// Lists through GetObjectList.
        /// </summary>
        public override IList<DataObject> ExecuteForList(string targetDao, string action, IDictionary<string, object> parameters)
        {
            return GetObjectList(targetDao, action, parameters);
        }

        /// <summary>
        /// "get", "add", "update" and "delete" go to their helpers, any other action to QueryObject.
        /// </summary>
        public override object ExecuteForObject(string targetDao, string action, IDictionary<string, object> parameters)
        {
            switch (action)
            {
                case "get": return GetObject(targetDao, parameters);
                case "add": return AddObject(targetDao, parameters);
                case "update": return UpdateObject(targetDao, parameters);
                case "delete": return DeleteObject(targetDao, parameters);
                default: return QueryObject(targetDao, action, parameters);
            }
        }
    }
}
