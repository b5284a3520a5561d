/*
 * Plays a caller's ServiceBase subclass for the tests. Initialize keeps its parameters and logs a
 * line, and Report raises the progress event. The two Execute methods pick a ServiceBase helper by
 * action, and any unknown object action, null included, is treated as a named query.
 */
using System.Collections.Generic;
using System.ComponentModel;
using NORLELIO.Framework.Data;
using NORLELIO.Framework.DataAccess;
using NORLELIO.Framework.DataService;
using IServiceProvider = NORLELIO.Framework.DataService.IServiceProvider;

namespace NORLELIO.Framework.Tests
{
    // The caller's service: lists go to GetObjectList (a null action to its two-argument form),
    // single records to the helper that the action names.
    public class TestService : ServiceBase
    {
        /// <summary>
        /// The dictionary last passed to Initialize, kept by reference so tests can check identity.
        /// </summary>
        public IDictionary<string, object> InitializedWith;

        public TestService(IServiceProvider svcProvider, IDaoProvider daoProvider) : base(svcProvider, daoProvider)
        {
        }

        public override void Initialize(IDictionary<string, object> parameters)
        {
            InitializedWith = parameters;
            Logger.Info("initialized");
        }

        /// <summary>
        /// Lets tests reach OnProgressUpdated from outside with a percentage and user state.
        /// </summary>
        public void Report(int percent, object state)
        {
            OnProgressUpdated(new ProgressChangedEventArgs(percent, state));
        }

        public override IList<DataObject> ExecuteForList(string targetDao, string action, IDictionary<string, object> parameters)
        {
            // A null action takes the overload without an action; the tests expect it to reach
            // IDao.GetList.
            if (action == null) return GetObjectList(targetDao, parameters);
            return GetObjectList(targetDao, action, parameters);
        }

        public override object ExecuteForObject(string targetDao, string action, IDictionary<string, object> parameters)
        {
            switch (action)
            {
                case "get": return GetObject(targetDao, parameters);
                case "extget": return ExtGetObject(targetDao, parameters);
                case "add": return AddObject(targetDao, parameters);
                case "update": return UpdateObject(targetDao, parameters);
                case "extupdate": return ExtUpdateObject(targetDao, parameters);
                case "delete": return DeleteObject(targetDao, parameters);
                // A null action matches no case and lands here too, going to QueryObject with null
                // as the query name.
                default: return QueryObject(targetDao, action, parameters);
            }
        }
    }
}
