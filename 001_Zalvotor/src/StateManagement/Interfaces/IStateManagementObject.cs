/*
 * Holds a name, a description and a list of untyped items as private auto-properties.
 */
using System.Collections;
using System.Collections.Generic;

namespace Zalvotor.StateManagement.Interfaces
{
    public class IStateManagementObject
    {
        string IStateManagedObjectName { get; set; }
        string IStateManagedObjectDescription { get; set; }
        IList<object> StateManagedObjectItemList { get; set; }
    }
}
