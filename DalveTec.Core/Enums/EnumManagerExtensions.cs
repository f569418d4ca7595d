/*
 * Turns a description-to-number dictionary, such as GetList builds, into combo items created
 * lazily, one per key, in the dictionary's enumeration order.
 */
using System.Collections.Generic;

namespace DalveTec.Core.Enums {
    public static class EnumManagerExtensions {
        public static IEnumerable<T> EnumToCombo<T>(this Dictionary<string,int> dic) where T : IComboData<string,int>, new()
        {
            foreach (string item in dic.Keys)
            {
                T castedItem = new T();
                castedItem.key = item;
                castedItem.value = dic[item];
                yield return castedItem;
            }
        }
    }
}
