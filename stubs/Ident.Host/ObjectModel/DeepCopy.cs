// Stand-in for the host's entity copying: a copy of a whole entity graph, field by field, that keeps
// shared references shared and leaves event subscribers behind.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Ident.ObjectModel
{
    internal static class DeepCopy
    {
        private static readonly MethodInfo MemberwiseCloneMethod = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        public static T Of<T>(T source)
        {
            return (T)Copy(source, new Dictionary<object, object>(new ReferenceComparer()));
        }

        private static object Copy(object source, IDictionary<object, object> copies)
        {
            if (source is Delegate) return null;
            if (source == null || source is string || source is Type) return source;

            var type = source.GetType();
            if (type.IsPrimitive || type.IsEnum) return source;
            if (!type.IsValueType && copies.TryGetValue(source, out var existing)) return existing;

            if (source is Array array)
            {
                var arrayCopy = (Array)array.Clone();
                copies[source] = arrayCopy;
                for (var i = 0; i < array.Length; i++)
                {
                    arrayCopy.SetValue(Copy(array.GetValue(i), copies), i);
                }

                return arrayCopy;
            }

            var copy = MemberwiseCloneMethod.Invoke(source, null);
            if (!type.IsValueType) copies[source] = copy;
            for (var declaring = type; declaring != null; declaring = declaring.BaseType)
            {
                foreach (var field in declaring.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.FieldType.IsPrimitive || field.FieldType.IsEnum) continue;
                    field.SetValue(copy, Copy(field.GetValue(copy), copies));
                }
            }

            return copy;
        }

        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            bool IEqualityComparer<object>.Equals(object x, object y) => ReferenceEquals(x, y);

            public int GetHashCode(object obj) => RuntimeHelpers.GetHashCode(obj);
        }
    }
}
