using System.Collections.Generic;
using System.Reflection;
using NORLELIO.Framework.Data;
using NORLELIO.Framework.DataAccess;

namespace NORLELIO.Framework.Tests
{
    // The caller's DAO provider for site "test": its one DAO, "orders", records each call.
    public class RecordingDaoProvider : IDaoProvider
    {
        public IDao Dao = DispatchProxy.Create<IDao, RecordingDao>();

        public string Site
        {
            get { return "test"; }
        }

        public IDao GetDao(string name)
        {
            return name == "orders" ? Dao : null;
        }
    }

    // Records which IDao method was called with which arguments and returns Result (in a list
    // where the method returns one).
    public class RecordingDao : DispatchProxy
    {
        public string Called;
        public object[] Arguments;
        public DataObject Result = new DataObject();

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            Called = targetMethod.Name;
            Arguments = args;
            if (targetMethod.ReturnType == typeof(IList<DataObject>)) return new List<DataObject> { Result };
            return Result;
        }
    }
}
