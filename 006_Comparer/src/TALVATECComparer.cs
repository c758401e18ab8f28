/*
 * Subclass of CompareLogic whose constructor presets Config, so every instance starts with the
 * same comparison settings.
 */
using KellermanSoftware.CompareNetObjects;

namespace Comparer
{
    public class TALVATECComparer : CompareLogic
    {
        public TALVATECComparer()
        {
            // 增加对比属性检查的数量
            Config.MaxDifferences = 50;
            // Properties marked with CompareIgnoreAttribute are left out of comparisons.
            Config.AttributesToIgnore.Add(typeof(CompareIgnoreAttribute));
        }
    }
}
