/*
 * Maps types to the Int16 tags of the binary stream. simple_types gives each primitive, string and
 * decimal its own tag, and class_id falls back to structural tags for enums, arrays, generic types
 * and every other type.
 */
using System;
using System.Collections.Generic;

namespace DORDAVIO.Serialization
{
    public static class ReflectionSerializer
    {
        /// <summary>
        /// Int16 tags of the binary stream; the values are the format, so never reorder them.
        /// </summary>
        public enum CLASSES : short
        {
            /// <summary>
            /// Only NULL is numbered, and the rest count up from it, so each tag's value is its
            /// place in the list: STRING is 17 and DECIMAL 21, and an entry inserted here shifts
            /// every later value.
            /// </summary>
            NULL = 0,
            CUSTOM_CLASS_STARTER,
            CUSTOM_CLASS_ENDER,
            GENERIC_CLASS_STARTER,
            GENERIC_DEFINITION_ENDER,
            ARRAY,
            ENUM,
            CONVERTED,
            SHORT,
            USHORT,
            INT,
            UINT,
            LONG,
            ULONG,
            FLOAT,
            BOOL,
            DOUBLE,
            STRING,
            BYTE,
            SBYTE,
            CHAR,
            DECIMAL,
        }

        /// <summary>
        /// Extensions.ToType searches this map by value, so each tag may appear once; a structural
        /// tag such as ENUM is not here, and ToType returns null for it.
        /// </summary>
        internal static readonly Dictionary<Type, CLASSES> simple_types = new Dictionary<Type, CLASSES> {
            { typeof(short), CLASSES.SHORT }, { typeof(ushort), CLASSES.USHORT },
            { typeof(int), CLASSES.INT }, { typeof(uint), CLASSES.UINT },
            { typeof(long), CLASSES.LONG }, { typeof(ulong), CLASSES.ULONG },
            { typeof(float), CLASSES.FLOAT }, { typeof(bool), CLASSES.BOOL },
            { typeof(double), CLASSES.DOUBLE }, { typeof(string), CLASSES.STRING },
            { typeof(byte), CLASSES.BYTE }, { typeof(sbyte), CLASSES.SBYTE },
            { typeof(char), CLASSES.CHAR }, { typeof(decimal), CLASSES.DECIMAL },
        };

        /// <summary>
        /// The checks run in order, so a type listed in simple_types never reaches the structural
        /// tags.
        /// </summary>
        public static CLASSES class_id(Type type)
        {
            CLASSES id;
            if (type == null) return CLASSES.NULL;
            // string is a class but is matched here first, so it gets STRING rather than
            // CUSTOM_CLASS_STARTER.
            if (simple_types.TryGetValue(type, out id)) return id;
            if (type.IsEnum) return CLASSES.ENUM;
            if (type.IsArray) return CLASSES.ARRAY;
            // Any constructed generic type, List<int> or Nullable<int> alike, gets this tag; a
            // non-generic struct falls through to CUSTOM_CLASS_STARTER.
            if (type.IsGenericType) return CLASSES.GENERIC_CLASS_STARTER;
            return CLASSES.CUSTOM_CLASS_STARTER;
        }
    }
}
