/*
 * Contract for updating a lab test, with a boolean result.
 */
namespace Zalvotor.Laboratory.Interfaces
{
    public interface IUpdate
    {
        bool UpdateLabTest(ILabTest newTest);
    }
}
