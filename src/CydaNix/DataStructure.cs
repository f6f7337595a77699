/*
 * CustomDimMet pairs a name with a numeric slot index. EnumUtil returns an enum's declared values
 * as a typed sequence.
 */
using System.Linq;
using System.Collections.Generic;

namespace CydaNix {

    public struct CustomDimMet {
        public string Key;
        public int Index;
        public CustomDimMet(string k, int i) {
            Key = k;
            Index = i;
        }
    }

    public static class EnumUtil
    {
        public static IEnumerable<T> GetValues<T>()
        {
            return System.Enum.GetValues(typeof(T)).Cast<T>();
        }
    }
}
