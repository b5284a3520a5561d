/*
 * Checks how ServiceProvider finds and looks up services and how ServiceBase routes actions to
 * IDao, using TestService and the recording DAO. xUnit builds a fresh instance for each test, so
 * each test starts with a new RecordingDao whose Called and Arguments show only that test's calls.
 * Start gives an initialized provider, Traced captures Trace output around one action, and
 * AssertCalled compares what the DAO recorded with what the action should have sent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using NORLELIO.Framework.Data;
using NORLELIO.Framework.DataService;
using Xunit;

namespace NORLELIO.Framework.Tests
{
    public class ServiceTests
    {
        private RecordingDaoProvider m_Daos = new RecordingDaoProvider();
        /// <summary>
        /// The one parameter set every test sends; AssertCalled expects this same dictionary back
        /// among the DAO's arguments.
        /// </summary>
        private Dictionary<string, object> m_Parameters = new Dictionary<string, object> { { "Id", 7 } };

        private ServiceProvider Start()
        {
            ServiceProvider provider = new ServiceProvider(m_Daos, AppContext.BaseDirectory, "site");
            provider.Initialize();
            return provider;
        }

        /// <summary>
        /// Trace.Listeners is shared by the whole process, so anything written through Trace while
        /// the action runs is captured, not only the action's own lines.
        /// </summary>
        private static string Traced(Action action)
        {
            StringWriter writer = new StringWriter();
            TextWriterTraceListener listener = new TextWriterTraceListener(writer);
            Trace.Listeners.Add(listener);
            action();
            Trace.Listeners.Remove(listener);
            return writer.ToString();
        }

        // The named IDao method got the action as a query's name, the parameters but where it
        // takes none, and its result came back.
        private void AssertCalled(string called, string action, object result)
        {
            RecordingDao dao = (RecordingDao)m_Daos.Dao;
            Assert.Equal(called, dao.Called);
            // Methods ending in "All" take no parameters, and the QueryFor methods take the action
            // as the query name first. Action "count" expects {"count", m_Parameters}, while "get"
            // expects {m_Parameters}.
            object[] arguments = called.EndsWith("All") ? new object[0] : new object[] { m_Parameters };
            if (called.StartsWith("QueryFor")) arguments = new object[] { action, m_Parameters };
            Assert.Equal(arguments, dao.Arguments);
            Assert.Same(dao.Result, result);
        }

        [Fact]
        public void InitializeRegistersConcreteServicesOfTheFolder()
        {
            ServiceProvider provider = new ServiceProvider(m_Daos, AppContext.BaseDirectory, "site");
            Assert.Null(provider.GetService("TestService"));
            // A file in the folder that isn't a managed assembly. Initialize is expected to pass
            // over it and still register TestService, while ServiceBase itself gets no entry.
            File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "native.dll"), "not managed");
            provider.Initialize();
            Assert.IsType<TestService>(provider.GetService("TestService"));
            Assert.Null(provider.GetService("ServiceBase"));
        }

        [Fact]
        public void GetServiceCreatesOnceInAnyCaseAndReportsUnknownNames()
        {
            ServiceProvider provider = Start();
            TestService service = (TestService)provider.GetService("testservice");
            // Lookup ignores case and creates the service once, so every form of the name returns
            // the same instance.
            Assert.Same(service, provider["TESTSERVICE"]);
            Assert.Same(service, provider.GetServiceInfo("TestService").Service);
            Assert.Same(provider, service.Provider);
            Assert.Same(m_Daos, service.DaoProvider);
            // Seeded with a non-null value, so Assert.Null proves the indexer returned null.
            IService missing = service;
            string traced = Traced(delegate { missing = provider["nosuch"]; });
            Assert.Null(missing);
            Assert.Contains("Service 'nosuch' is not found!", traced);
        }

        /// <summary>
        /// "List" differs from "list" only in case and is expected to go to QueryForList as a named
        /// query. A null action reaches the two-argument GetObjectList.
        /// </summary>
        [Theory]
        [InlineData("list", "GetList")]
        [InlineData(null, "GetList")]
        [InlineData("listall", "GetAll")]
        [InlineData("extlist", "ExtGetList")]
        [InlineData("extlistall", "ExtGetAll")]
        [InlineData("List", "QueryForList")]
        public void GetObjectListRoutesEachActionToItsDaoCall(string action, string called)
        {
            IService service = Start()["TestService"];
            IList<DataObject> list = service.ExecuteForList("orders", action, m_Parameters);
            AssertCalled(called, action, list[0]);
            // The message is the DAO provider's Site, "test", then the DAO name, "missing".
            ArgumentException e = Assert.Throws<ArgumentException>(delegate { service.ExecuteForList("missing", action, m_Parameters); });
            Assert.Equal("test/missing not found!", e.Message);
        }

        [Theory]
        [InlineData("get", "GetDetail")]
        [InlineData("extget", "ExtGetDetail")]
        [InlineData("add", "Add")]
        [InlineData("update", "Update")]
        [InlineData("extupdate", "ExtUpdate")]
        [InlineData("delete", "Delete")]
        [InlineData("count", "QueryForObject")]
        public void ObjectHelpersRouteToTheirDaoCall(string action, string called)
        {
            object result = Start()["TestService"].ExecuteForObject("orders", action, m_Parameters);
            AssertCalled(called, action, result);
        }

        [Fact]
        public void InitializeReachesTheServiceAndExecuteIsNotImplemented()
        {
            TestService service = (TestService)Start()["TestService"];
            service.Initialize(m_Parameters);
            Assert.Same(m_Parameters, service.InitializedWith);
            NotImplementedException e = Assert.Throws<NotImplementedException>(delegate { service.Execute("orders", "list", null); });
            Assert.Equal("The service 'TestService.Execute()' is not implemented.", e.Message);
        }

        [Fact]
        public void LoggerWritesThroughTraceUnderTheServiceNamespace()
        {
            IService service = Start()["TestService"];
            string traced = Traced(delegate { service.Initialize(m_Parameters); });
            // Trace puts the category, here the service's namespace, before the level and message.
            Assert.Contains("NORLELIO.Framework.Tests: INFO initialized", traced);
        }

        [Fact]
        public void ProgressUpdatedReachesTheSubscriber()
        {
            TestService service = (TestService)Start()["TestService"];
            object heardFrom = null;
            ProgressChangedEventArgs heard = null;
            ((IService)service).ProgressUpdated += delegate(object sender, ProgressChangedEventArgs e) { heardFrom = sender; heard = e; };
            // The subscriber should get the service as sender, with the percentage and state
            // unchanged.
            service.Report(40, "half");
            Assert.Same(service, heardFrom);
            Assert.Equal(40, heard.ProgressPercentage);
            Assert.Equal("half", heard.UserState);
        }

        [Fact]
        public void DisposeClearsTheRegistry()
        {
            ServiceProvider provider = Start();
            provider.Dispose();
            // The test expects Dispose to drop the registry, so a later lookup throws instead of
            // returning null.
            Assert.Throws<NullReferenceException>(delegate { provider.GetService("TestService"); });
        }
    }
}
