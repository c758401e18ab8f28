/*
 * Pairs an interface object with a class object, both untyped, accessible only through
 * IFactoryPair.
 */
namespace Zalvotor.Laboratory.Factories
{
    public class FactoryPair : IFactoryPair
    {
        object IFactoryPair.TheInterface { get; set; }
        object IFactoryPair.TheClass { get; set; }
    }
}
