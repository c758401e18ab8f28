/*
 * Abstract base class that gives every subclass a publicly readable and settable 64-bit Id.
 */
namespace Example.DTOs
{
    public abstract class DtoPadrao
    {
        public long Id { get; set; }
    }
}
