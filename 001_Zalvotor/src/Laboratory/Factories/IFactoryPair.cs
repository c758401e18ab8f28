/*
 * Contract that pairs two untyped objects, an interface and a class.
 */
namespace Zalvotor.Laboratory.Factories
{
    public interface IFactoryPair
    {
        object TheInterface { get; set; }
        object TheClass { get; set; }
    }
}
