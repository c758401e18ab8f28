/*
 * Abstract base class that gives every subclass a publicly readable and settable 64-bit Id.
 */
namespace Example.Objects
{
    public abstract class ObjetoPersistido
    {
        public long Id { get; set; }
    }
}
