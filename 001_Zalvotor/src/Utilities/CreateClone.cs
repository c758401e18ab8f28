using System;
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
                return (T)Process(obj);
            else
                throw new ArgumentNullException("Object cannot be null");
        }

        /// <summary>
        /// Rebuilds the object graph recursively and copies fields directly rather than through
        /// properties or serialization.
        /// </summary>
        static object Process(object obj)
        {
            if (obj == null)
                return null;
            Type type = obj.GetType();

            // Value types are boxed copies and strings are immutable, so returning the same
            // instance is enough.
            if (type.IsValueType || type == typeof(string))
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
                        for (int i = 0; i < array.Length; i++)
                        {
                            copied.SetValue(Process(array.GetValue(i)), i);
                        }
                        return Convert.ChangeType(copied, obj.GetType());
                    }
                }
            }
            else if (type.IsClass)
            {
                // Needs a public parameterless constructor, or CreateInstance throws.
                object toret = Activator.CreateInstance(obj.GetType());

                // Includes private fields so internal state is copied, not just the public
                // surface.
                FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.NonPublic |
                                                    BindingFlags.Instance);
                foreach (FieldInfo field in fields)
                {
                    object fieldValue = field.GetValue(obj);

                    // A null field is skipped, so the new instance keeps whatever its constructor
                    // assigned.
                    if (fieldValue == null)
                        continue;

                    field.SetValue(toret, Process(fieldValue));
                }

                return toret;
            }
            else
                throw new ArgumentException("Unknown type");
            return null;
        }
    }
}
