/*
 * Holds one test method; UpdateLabTest writes both properties through "AddLabTestMethod".
 */
using Zalvotor.Laboratory.Interfaces;
using System;

namespace Zalvotor.Laboratory.Classes
{
    [Serializable()]
    public class LabTestMethod : ILabTestMethod
    {
        Guid ILabTestMethod.LabTestId { get; set; }
        string ILabTestMethod.LabTestMethod { get; set; }
    }
}
