using System.Collections.Generic;
using NORLELIO.Framework.Data;

namespace NORLELIO.Framework.DataAccess
{
    /// <summary>
    /// Reads and writes the records of one source; implemented by the library's caller.
    /// </summary>
    public interface IDao
    {
        /// <summary>
        /// Records that match the parameters.
        /// </summary>
        IList<DataObject> GetList(IDictionary<string, object> parameters);

        /// <summary>
        /// All records.
        /// </summary>
        IList<DataObject> GetAll();

        /// <summary>
        /// Extended variant of GetList.
        /// </summary>
        IList<DataObject> ExtGetList(IDictionary<string, object> parameters);

        /// <summary>
        /// Extended variant of GetAll.
        /// </summary>
        IList<DataObject> ExtGetAll();

        /// <summary>
        /// Runs the named query for a list.
        /// </summary>
        IList<DataObject> QueryForList(string name, IDictionary<string, object> parameters);

        /// <summary>
        /// One record that matches the parameters.
        /// </summary>
        DataObject GetDetail(IDictionary<string, object> parameters);

        /// <summary>
        /// Extended variant of GetDetail.
        /// </summary>
        DataObject ExtGetDetail(IDictionary<string, object> parameters);

        /// <summary>
        /// Adds a record.
        /// </summary>
        object Add(IDictionary<string, object> parameters);

        /// <summary>
        /// Updates a record.
        /// </summary>
        object Update(IDictionary<string, object> parameters);

        /// <summary>
        /// Extended variant of Update.
        /// </summary>
        object ExtUpdate(IDictionary<string, object> parameters);

        /// <summary>
        /// Deletes a record.
        /// </summary>
        object Delete(IDictionary<string, object> parameters);

        /// <summary>
        /// Runs the named query for a single value.
        /// </summary>
        object QueryForObject(string name, IDictionary<string, object> parameters);
    }
}
