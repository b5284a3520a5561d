using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using NORLELIO.Framework.DataAccess;
using NORLELIO.Framework.Utility;

namespace NORLELIO.Framework.DataService
{
    /// <summary>
    /// The default implementation of service provider.
    /// </summary>
    public class ServiceProvider : IServiceProvider, IDisposable
    {
        private Dictionary<string, ServiceEntity> m_Services;
        private IDaoProvider m_DaoProvider = null;
        private string m_SiteName;
        private string m_Path;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="daoProvider"></param>
        /// <param name="path"></param>
        /// <param name="siteName"></param>
        public ServiceProvider(IDaoProvider daoProvider, string path, string siteName)
        {
            m_DaoProvider = daoProvider;
            m_Path = path;
            m_SiteName = siteName;
            // A null path becomes the current folder before Initialize passes it to
            // Directory.GetFiles.
            if (m_Path == null) m_Path = ".";
            m_Services = new Dictionary<string, ServiceEntity>();
        }

        /// <summary>
        /// Site
        /// </summary>
        public string Site
        {
            get { return m_SiteName; }
        }

        /// <summary>
        /// Get service instance with name. 
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public IService this[string name]
        {
            get
            {       
                return GetService(name);
            }
        }

        /// <summary>
        /// Get service instance with name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public IService GetService(string name)
        {
            IServiceInfo serviceInfo = GetServiceInfo(name);
            return (serviceInfo != null ? serviceInfo.Service : null);

        }

        /// <summary>
        /// Initialize
        /// </summary>
        public virtual void Initialize()
        {
            // Only the top level of the folder is searched; every managed .dll there is loaded,
            // whether or not it holds services.
            string[] files =  System.IO.Directory.GetFiles(m_Path, "*.dll");
            Initialize(files);
        }


        #region protected virtual void Initialize(string[] svcFiles)
        /// <summary>
        /// Registers the service types found in the given assembly files.
        /// </summary>
        /// <param name="svcFiles"></param>
        protected virtual void Initialize(string[] svcFiles)
        {
            foreach (string svcFile in svcFiles)
            {
                Assembly assembly = null;
                try
                {
                    assembly = Assembly.LoadFrom(svcFile);
                }
                catch (BadImageFormatException)
                {
                    // Not a managed assembly, such as a native library.
                    continue;
                }
                IEnumerable<Type> svcTypes = null;
                try
                {
                    svcTypes = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    // When some types fail to load, the array holds null entries for them, and
                    // IsAssignableFrom returns false for null, so the filter below drops those
                    // entries.
                    svcTypes = e.Types;
                }

                svcTypes =
                    svcTypes.Where(
                        x => (typeof(IService).IsAssignableFrom(x) && !x.IsAbstract));
                if (svcTypes.Count() > 0)
                {
                    foreach (Type t in svcTypes)
                    {
                        ServiceEntity svcEntity = new ServiceEntity();
                        svcEntity.Type = t;
                        svcEntity.Service = null;
                        // Keys are upper-cased type names without the namespace, so lookups ignore
                        // case. Two services with the same short name in any loaded files make Add
                        // throw, as does calling Initialize twice.
                        m_Services.Add(t.Name.ToUpper(), svcEntity);
                    }
                }
            }
        }
        #endregion
  
        #region IDisposable Members
        /// <summary>
        /// IDispose method
        /// </summary>
        public void Dispose()
        {
            // After Dispose, GetServiceInfo and Initialize fail because the dictionary is null.
            if (m_Services != null) m_Services.Clear();
            m_Services = null;
        }
        #endregion

        /// <summary>
        /// Get service information 
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public IServiceInfo GetServiceInfo(string name)
        {
            ServiceEntity svcEntity = null;

            // The name is upper-cased the same way as the keys; a null name throws here.
            if (m_Services.TryGetValue(name.ToUpper(), out svcEntity))
            {
                if (svcEntity.Service == null)
                {
                    // Created on first request with (this, DAO provider), so every service type
                    // needs a public constructor of that shape. After that the same instance is
                    // returned. The check and the assignment are not locked, so concurrent first
                    // calls can create more than one instance.
                    svcEntity.Service = Activator.CreateInstance(svcEntity.Type, new object[] { this, m_DaoProvider }) as IService;
                }
            }
            else
            {
                // An unknown name returns null rather than throwing; GetService passes that null
                // on to the caller.
                DebuggerUtility.DebugException(string.Format("Service '{0}' is not found!", name), null);
            }
            return svcEntity;
        }

        [System.Diagnostics.DebuggerDisplay("{Type.Name}")]
        private class ServiceEntity : IServiceInfo
        {
            public Type Type;

            private IService _Service = null;
            public string Url { get; set; }
            public IService Service
            {
                get
                {
                    return _Service;
                }
                set
                {
                    _Service = value;
                }
            }
        }
    }
}
