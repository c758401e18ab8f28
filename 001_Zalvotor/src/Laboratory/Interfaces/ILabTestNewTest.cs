/*
 * Name, description and active flag supplied for a new lab test.
 */
namespace Zalvotor.Laboratory.Interfaces
{
    public interface ILabTestNewTest
    {
        string LabTestName { get; set; }
        string LabTestDescription { get; set; }
        bool LabTestIsActive { get; set; }
    }
}
