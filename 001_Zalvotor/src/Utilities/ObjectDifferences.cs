/*
 * Holds one changed item's name with its original and new values as text.
 */
namespace Zalvotor.Utilities
{
    public class ObjectDifferences
    {
        public string ItemChanged { get; set; }
        public string OriginalValue { get; set; }
        public string NewValue { get; set; }
    }
}
