/*
 * Base class for services that read and write data through named DAOs. The service provider and
 * DAO provider come in through the constructor and are only read afterwards. Each protected helper
 * looks up a DAO by name from the DAO provider and forwards the parameters to one DAO method.
 * GetObjectList also maps action keywords to DAO list methods. A subclass must implement
 * ExecuteForList and ExecuteForObject, and it must override Execute if it wants that method to do
 * anything other than throw.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using NORLELIO.Framework.DataAccess;
using NORLELIO.Framework.Data;
using NORLELIO.Framework.Utility;
using System.Diagnostics;

namespace NORLELIO.Framework.DataService
{
	/// <summary>
	/// Base class of service
	/// </summary>
	public abstract class ServiceBase : IService
    {
        /// <summary>
        /// Every data helper below gets its DAO through this provider, so a null provider makes
        /// them throw NullReferenceException on the first lookup.
        /// </summary>
        private IDaoProvider m_DaoProvider = null;
        private IServiceProvider m_SvcProvider = null;
        /// <summary>
        /// Hidden from the debugger's variable views; it stays null until the Logger property first
        /// fills it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private NORLELIO.Framework.Utility.ILogger m_logger;

		/// <summary>
		/// This event occurs when the progress of background operation will be update.
		/// </summary>
		public event ProgressUpdatedEventHandler ProgressUpdated;

        /// <summary>
        /// Raises ProgressUpdated with this service as the sender.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnProgressUpdated(ProgressChangedEventArgs e)
        {
            // The handler list is copied to a local first, so a handler removed between the null
            // check and the call cannot cause a null invocation.
            ProgressUpdatedEventHandler handler = ProgressUpdated;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="svcProvider"></param>
        /// <param name="daoProvider"></param>
        public ServiceBase(IServiceProvider svcProvider, IDaoProvider daoProvider)
        {
            m_SvcProvider = svcProvider;
            m_DaoProvider = daoProvider;
        }

        /// <summary>
        /// DAO provider
        /// </summary>
        public IDaoProvider DaoProvider
        {
            get
            {
                return m_DaoProvider;
            }
        }

        /// <summary>
        /// Service provider
        /// </summary>
        public IServiceProvider Provider
        {
            get
            {
                return m_SvcProvider;
            }
        }

        /// <summary>
        /// Logger
        /// </summary>
        protected NORLELIO.Framework.Utility.ILogger Logger
        {
            get
            {
                // The logger is created on first use and named after the runtime type's namespace.
                // Subclasses in different namespaces therefore get different loggers.
                if (m_logger == null) m_logger = LogManager.GetLogger(GetType().Namespace);
                return m_logger;
            }
        }

        /// <summary>
        /// Initialize service.
        /// </summary>
        /// <param name="parameters"></param>
		public virtual void Initialize(IDictionary<string, object> parameters)
        {
        }

        /// <summary>
        /// The action string picks the DAO method. "list" calls GetList(parameters), "listall"
        /// calls GetAll and ignores parameters, and "extlist" and "extlistall" call the Ext
        /// variants. Any other string is passed to QueryForList as a query name. Matching is
        /// case-sensitive, so "List" runs as a named query. A name that GetDao cannot resolve
        /// throws ArgumentException with the site and DAO name, for example "MySite/orderDao not
        /// found!".
        /// </summary>
        protected virtual IList<DataObject> GetObjectList(string targetDao, string action, IDictionary<string, object> parameters)
        {
            IList<DataObject> returnObject = null;
            IDao objDao = DaoProvider.GetDao(targetDao);
            if (objDao == null)
            {
                throw new ArgumentException(DaoProvider.Site + "/" + targetDao + " not found!");
            }
            switch (action)
            {
                case "list":
                    returnObject = objDao.GetList(parameters);
                    break;
                case "listall":
                    returnObject = objDao.GetAll();
                    break;
                case "extlist":
                    returnObject = objDao.ExtGetList(parameters);
                    break;
                case "extlistall":
                    returnObject = objDao.ExtGetAll();
                    break;
                default:
                    returnObject = objDao.QueryForList(action, parameters);
                    break;
            }
            return returnObject;
        }

        /// <summary>
        /// Shorthand for the "list" action. Because the call goes through the virtual overload, a
        /// subclass override of the three-argument version also applies here.
        /// </summary>
        protected IList<DataObject> GetObjectList(string targetDao, IDictionary<string, object> parameters)
        {
           return GetObjectList(targetDao, "list", parameters);
        }

        /// <summary>
        /// Single-record read through the DAO's GetDetail. The result is returned as it comes,
        /// including null.
        /// </summary>
        protected DataObject GetObject(string targetDao, IDictionary<string, object> parameters)
        {
            DataObject returnObject = null;
            IDao objDao = DaoProvider.GetDao(targetDao);
            returnObject = objDao.GetDetail(parameters);
            return returnObject;
        }

        /// <summary>
        /// Add, Update, ExtUpdate, Delete and ExtGetObject all follow one pattern. Each resolves
        /// the DAO by name and returns that DAO method's result unchanged.
        /// </summary>
        protected virtual object AddObject(string targetDao, IDictionary<string, object> parameters)
        {
            object returnObject = null;
            IDao objDao = DaoProvider.GetDao(targetDao);
            returnObject = objDao.Add(parameters);
            return returnObject;
        }

        protected virtual object UpdateObject(string targetDao, IDictionary<string, object> parameters)
        {
            object returnObject = null;
            IDao objDao = DaoProvider.GetDao(targetDao);
            returnObject = objDao.Update(parameters);
            return returnObject;
        }

        protected virtual object ExtUpdateObject(string targetDao, IDictionary<string, object> parameters)
        {
            object returnObject = null;
            IDao objDao = DaoProvider.GetDao(targetDao);
            returnObject = objDao.ExtUpdate(parameters);
            return returnObject;
        }

        protected virtual object DeleteObject(string targetDao, IDictionary<string, object> parameters)
        {
            object returnObject = null;
            IDao objDao = DaoProvider.GetDao(targetDao);
            returnObject = objDao.Delete(parameters);
            return returnObject;
        }

        protected virtual DataObject ExtGetObject(string targetDao, IDictionary<string, object> parameters)
        {
            DataObject returnObject = null;
            IDao objDao = DaoProvider.GetDao(targetDao);
            returnObject = objDao.ExtGetDetail(parameters);
            return returnObject;
        }

        /// <summary>
        /// Unlike GetObjectList, no keywords are mapped here: the action always goes straight to
        /// QueryForObject as the query name.
        /// </summary>
        protected virtual object QueryObject(string targetDao, string action, IDictionary<string, object> parameters)
        {
            object returnObject = null;
            IDao objDao = DaoProvider.GetDao(targetDao);
            returnObject = objDao.QueryForObject(action, parameters);
            return returnObject;
        }

        /// <summary>
        /// Unless overridden, this throws with the concrete type's name, for example "The service
        /// 'OrderService.Execute()' is not implemented."
        /// </summary>
        public virtual ServiceResult Execute(string target, string action, ExtendedDictionary<string, object> parameters)
        {
            throw new NotImplementedException(string.Format("The service '{0}.Execute()' is not implemented.", GetType().Name));
        }
        /// <summary>
        /// Every concrete service must supply both Execute methods below, since only non-abstract
        /// types can be instantiated.
        /// </summary>
        public abstract IList<DataObject> ExecuteForList(string targetDao, string action, IDictionary<string, object> parameters);

        public abstract object ExecuteForObject(string targetDao, string action , IDictionary<string, object> parameters);

    }
}
