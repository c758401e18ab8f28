using Zalvotor.Laboratory.Interfaces;
using System;

namespace Zalvotor.Laboratory.Classes
{
    /// <summary>
    /// Plain data holder. Its members can only be reached through an ILabTestImage reference.
    /// </summary>
    [Serializable()]
    public class LabTestImage : ILabTestImage
    {
        byte[] ILabTestImage.LabImage { get; set; }
        string ILabTestImage.LabImageDescription { get; set; }
        string ILabTestImage.LabImageName { get; set; }
        int ILabTestImage.LabImageTypeId { get; set; }
    }
}
