/*
 * Holds one panel link; UpdateLabTest writes all three ids and names through "AddLabTestPanel".
 */
using Zalvotor.Laboratory.Interfaces;
using System;

namespace Zalvotor.Laboratory.Classes
{
    [Serializable()]
    public class LabTestPanel : ILabTestPanel
    {
        string ILabTestPanel.LabTestPanelName { get; set; }
        Guid ILabTestPanel.ParentId { get; set; }
        Guid ILabTestPanel.LabTestId { get; set; }
    }
}
