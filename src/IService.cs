using System.Collections.Generic;
using System.ComponentModel;
using NORLELIO.Framework.Data;
using NORLELIO.Framework.Utility;

namespace NORLELIO.Framework.DataService
{
    /// <summary>
    /// Handles the progress updates that a service raises.
    /// </summary>
    /// <param name="sender">The service.</param>
    /// <param name="e">The percentage and user state.</param>
    public delegate void ProgressUpdatedEventHandler(object sender, ProgressChangedEventArgs e);

    /// <summary>
    /// A service that ServiceProvider finds, creates and hands out.
    /// </summary>
    public interface IService
    {
        /// <summary>
        /// This event occurs when the progress of background operation will be update.
        /// </summary>
        event ProgressUpdatedEventHandler ProgressUpdated;

        /// <summary>
        /// Initialize service.
        /// </summary>
        /// <param name="parameters"></param>
        void Initialize(IDictionary<string, object> parameters);

        /// <summary>
        /// Runs an action of the service.
        /// </summary>
        ServiceResult Execute(string target, string action, ExtendedDictionary<string, object> parameters);

        /// <summary>
        /// Runs an action that returns a list.
        /// </summary>
        IList<DataObject> ExecuteForList(string targetDao, string action, IDictionary<string, object> parameters);

        /// <summary>
        /// Runs an action that returns a single value.
        /// </summary>
        object ExecuteForObject(string targetDao, string action, IDictionary<string, object> parameters);
    }
}
