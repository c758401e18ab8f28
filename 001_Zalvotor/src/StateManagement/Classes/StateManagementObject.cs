using System.Collections;
using System.Collections.Generic;

using KellermanSoftware.CompareNetObjects;

using Zalvotor.StateManagement.Interfaces;

namespace Zalvotor.StateManagement.Classes
{
    /// <summary>
    /// Implements the type from Zalvotor.StateManagement.Interfaces and repeats its name,
    /// description and item list members.
    /// </summary>
    public class StateManagementObject : Zalvotor.StateManagement.Interfaces.IStateManagementObject
    {
        /// <summary>
        /// These members have no access modifier, so they are private to this class.
        /// </summary>
        string IStateManagedObjectName { get; set; }
        string IStateManagedObjectDescription { get; set; }
        IList<object> StateManagedObjectItemList { get; set; }
    }
}
