/*
 * Carries the name, description and active flag used to create a lab test, with no id field and no
 * collections.
 */
namespace Zalvotor.Laboratory.Classes
{
    public class LabTestNewTest : Zalvotor.Laboratory.Interfaces.ILabTestNewTest
    {
        string Zalvotor.Laboratory.Interfaces.ILabTestNewTest.LabTestName { get; set; }
        string Zalvotor.Laboratory.Interfaces.ILabTestNewTest.LabTestDescription { get; set; }
        bool Zalvotor.Laboratory.Interfaces.ILabTestNewTest.LabTestIsActive { get; set; }

    }
}
