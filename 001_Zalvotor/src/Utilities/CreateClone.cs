using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;

using System.Reflection;

using System.Runtime.Serialization.Formatters.Binary;

namespace Zalvotor.Utilities
{
    public static class CreateClone
    {
        /// <summary>
        /// Uses BinaryFormatter, so every type in the object graph must be marked serializable.
        /// </summary>
        [Obsolete]
        public static T DeepClone<T>(T obj)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                var binaryFormatter = new BinaryFormatter();

                binaryFormatter.Serialize(memoryStream, obj);

                // The stream must be rewound after writing, or Deserialize would start reading at
                // the end.
                memoryStream.Position = 0;

                return (T)binaryFormatter.Deserialize(memoryStream);
            }
        }

        /// <summary>
        /// Deep clone
        /// </summary>
        public static T DeepCopy<T>(T obj)
        {
            // Null input throws here, so Process only receives null for nested values.
            if (obj != null)
                return (T)Process(obj, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
            else
                throw new ArgumentNullException("Object cannot be null");
        }

        /// <summary>
        /// Rebuilds the object graph recursively and copies fields directly rather than through
        /// properties or serialization. An object met again, as through a back-reference, gets the
        /// copy already made of it, so cycles end and shared references stay shared.
        /// </summary>
        static object Process(object obj, Dictionary<object, object> copies)
        {
            if (obj == null)
                return null;
            if (copies.TryGetValue(obj, out object copy))
                return copy;
            Type type = obj.GetType();

            // Primitives and enums are boxed copies and strings are immutable, so returning the
            // same instance is enough. Other structs are copied field by field below, as they may
            // hold references.
            if (type.IsPrimitive || type.IsEnum || type == typeof(string))
            {
                return obj;

            }
            else if (type.IsArray)
            {
                Type elementType = type.GetElementType();
                var array = obj as Array;
                if (elementType != null)
                {
                    if (array != null)
                    {
                        // The new array has the same element type and length. Each element is
                        // copied recursively, so an int[3] becomes a new int[3].
                        Array copied = Array.CreateInstance(elementType, array.Length);
                        copies[obj] = copied;
                        for (int i = 0; i < array.Length; i++)
                        {
                            copied.SetValue(Process(array.GetValue(i), copies), i);
                        }
                        return copied;
                    }
                }
            }
            else if (type.IsClass || type.IsValueType)
            {
                // Needs a public parameterless constructor, or CreateInstance throws.
                object toret = Activator.CreateInstance(obj.GetType());
                copies[obj] = toret;

                // Includes private fields so internal state is copied, not just the public
                // surface; each base class is walked too, as its private fields are not inherited.
                for (Type declaring = type; declaring != null; declaring = declaring.BaseType)
                foreach (FieldInfo field in declaring.GetFields(BindingFlags.Public | BindingFlags.NonPublic |
                                                    BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    object fieldValue = field.GetValue(obj);

                    // A null field is skipped, so the new instance keeps whatever its constructor
                    // assigned.
                    if (fieldValue == null)
                        continue;

                    field.SetValue(toret, Process(fieldValue, copies));
                }

                return toret;
            }
            else
                throw new ArgumentException("Unknown type");
            return null;
        }
    }
}
