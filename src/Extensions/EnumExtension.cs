using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Garretor.Dispenser.Extensions
{
    public static class EnumExtension
    {
        /// <summary>
        /// One entry per value of the enum, in value order: the first declared name of the value and
        /// the value as a TNum. Names that share a value give one entry.
        /// </summary>
        public static IList<KeyValuePair<string, TNum>> ToNumList<TEnum, TNum>() where TEnum : struct, Enum
        {
            return typeof(TEnum).GetFields(BindingFlags.Public | BindingFlags.Static)
                .GroupBy(f => f.GetValue(null))
                .OrderBy(g => g.Key)
                .Select(g => new KeyValuePair<string, TNum>(g.First().Name, (TNum)Convert.ChangeType(g.Key, typeof(TNum))))
                .ToList();
        }
    }
}
