// The caller's part: an in-memory stand-in for a database DAO provider, with one DAO, "orders".
using System.Collections.Generic;
using System.Linq;
using NORLELIO.Framework.Data;
using NORLELIO.Framework.DataAccess;

namespace NORLELIO.Framework.Example
{
    /// <summary>
    /// Hands out the in-memory DAOs of site "example".
    /// </summary>
    public class MemoryDaoProvider : IDaoProvider
    {
        /// <summary>
        /// One store behind every GetDao("orders") call, so rows persist across lookups.
        /// </summary>
        private IDao m_Orders = new MemoryDao();

        /// <summary>
        /// Site
        /// </summary>
        public string Site
        {
            get { return "example"; }
        }

        /// <summary>
        /// Get DAO with name, or null.
        /// </summary>
        public IDao GetDao(string name)
        {
            return name == "orders" ? m_Orders : null;
        }
    }

    /// <summary>
    /// Keeps rows in a list; a row matches when it holds every given value. Each Ext call does
    /// what its plain one does.
    /// </summary>
    public class MemoryDao : IDao
    {
        /// <summary>
        /// Kept in insertion order, so FindById and GetDetail return the first match.
        /// </summary>
        private List<DataObject> m_Rows = new List<DataObject>();

        /// <summary>
        /// Every parameter key must be in the row, with a value equal by object.Equals. An empty
        /// dictionary matches every row, and a boxed int 1 doesn't equal a boxed long 1.
        /// </summary>
        private static bool Matches(DataObject row, IDictionary<string, object> parameters)
        {
            return parameters.All(p => row.ContainsKey(p.Key) && Equals(row[p.Key], p.Value));
        }

        /// <summary>
        /// Matches on "Id" alone, and throws KeyNotFoundException when the parameters lack it.
        /// </summary>
        private DataObject FindById(IDictionary<string, object> parameters)
        {
            return m_Rows.FirstOrDefault(r => Equals(r["Id"], parameters["Id"]));
        }

        public IList<DataObject> GetList(IDictionary<string, object> parameters)
        {
            return m_Rows.Where(r => Matches(r, parameters)).ToList();
        }

        public IList<DataObject> GetAll()
        {
            // A new list over the same rows: adding to or removing from it leaves the store alone,
            // but editing a row changes the stored one.
            return new List<DataObject>(m_Rows);
        }

        public IList<DataObject> ExtGetList(IDictionary<string, object> parameters)
        {
            return GetList(parameters);
        }

        public IList<DataObject> ExtGetAll()
        {
            return GetAll();
        }

        public IList<DataObject> QueryForList(string name, IDictionary<string, object> parameters)
        {
            return GetList(parameters);
        }

        public DataObject GetDetail(IDictionary<string, object> parameters)
        {
            return m_Rows.FirstOrDefault(r => Matches(r, parameters));
        }

        public DataObject ExtGetDetail(IDictionary<string, object> parameters)
        {
            return GetDetail(parameters);
        }

        /// <summary>
        /// Stores a row holding only the Id, then Update copies every parameter into it and returns
        /// it. If that Id is already stored, Update finds the earlier row, so that one is
        /// overwritten and the new row keeps just its Id.
        /// </summary>
        public object Add(IDictionary<string, object> parameters)
        {
            DataObject row = new DataObject();
            row["Id"] = parameters["Id"];
            m_Rows.Add(row);
            return Update(parameters);
        }

        public object Update(IDictionary<string, object> parameters)
        {
            // Null when no row has the Id; then nothing changes and null comes back.
            DataObject row = FindById(parameters);
            if (row != null)
            {
                foreach (KeyValuePair<string, object> p in parameters) row[p.Key] = p.Value;
            }
            return row;
        }

        public object ExtUpdate(IDictionary<string, object> parameters)
        {
            return Update(parameters);
        }

        public object Delete(IDictionary<string, object> parameters)
        {
            // With no match, FindById gives null, which Remove doesn't find, so the result is a
            // boxed false.
            return m_Rows.Remove(FindById(parameters));
        }

        public object QueryForObject(string name, IDictionary<string, object> parameters)
        {
            // Ignores the parameters; "count" gives the number of rows and any other name gives
            // null.
            return name == "count" ? (object)m_Rows.Count : null;
        }
    }
}
