/*
 * Contract for adding a lab test, with a boolean result.
 */
namespace Zalvotor.Laboratory.Interfaces
{
    public interface IInsert
    {
        bool AddLabTest(ILabTest newTest);
    }
}
