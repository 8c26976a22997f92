using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DORDAVIO.Serialization.Ordered;
using DORDAVIO.Serialization.XML;

namespace DORDAVIO.Serialization
{
    /// <summary>
    /// Reflection rules shared by the binary and XML serializers.
    /// </summary>
    public static class Extensions
    {
        const BindingFlags DECLARED_FIELDS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static Type ToType(this ReflectionSerializer.CLASSES class_id)
        {
            return ReflectionSerializer.simple_types.FirstOrDefault(p => p.Value == class_id).Key;
        }

        /// <summary>
        /// Finds a type by the name GetSerializeName gave it, in every loaded assembly; null if none has it.
        /// </summary>
        public static Type ExtractType(this string serialize_name)
        {
            Type type = Type.GetType(serialize_name);
            if (type != null) return type;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies()) {
                type = assembly.GetType(serialize_name);
                if (type != null) return type;
            }
            return null;
        }

        public static string GetSerializeName(this Type type)
        {
            return type.FullName;
        }

        public static string GetSerializeName(this FieldInfo field)
        {
            return field.Name;
        }

        /// <summary>
        /// No attribute of this library asks for a deep copy: it comes from write(obj, true) alone.
        /// </summary>
        public static bool IsDeepCopied(this Type type)
        {
            return false;
        }

        public static bool IsDeepCopied(this FieldInfo field)
        {
            return false;
        }

        /// <summary>
        /// Instance fields of the type and its bases, base fields first; an ordered class lists its
        /// DORDAVIOOrderedField fields by SerializationNumber before the others.
        /// </summary>
        public static FieldInfo[] GetAllFields(this Type type)
        {
            var fields = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                fields.InsertRange(0, t.GetFields(DECLARED_FIELDS));
            if (!type.IsDefined(typeof(DORDAVIOOrderedClass), true))
                return fields.ToArray();
            return fields.OrderBy(f => {
                var ordered = f.GetCustomAttribute<DORDAVIOOrderedField>(true);
                return ordered == null || ordered.SerializationNumber < 0 ? int.MaxValue : ordered.SerializationNumber;
            }).ToArray();
        }

        public static bool HaveToSerializeAllFields(this Type type)
        {
            return type.IsSerializable || type.IsDefined(typeof(DORDAVIOOrderedClass), true);
        }

        /// <summary>
        /// False for constants, [NonSerialized] fields and, unless allowed, static fields.
        /// </summary>
        public static bool IsSerialized(this FieldInfo field, bool static_allowed)
        {
            return !field.IsLiteral && !field.IsNotSerialized && (static_allowed || !field.IsStatic);
        }

        public static bool HasSerializationAttribute(this FieldInfo field)
        {
            return field.IsDefined(typeof(DORDAVIOOrderedField), true) || field.IsDORDAVIOXmlSerializable()
                || field.GetCustomAttributes(true).Any(a => a.GetType().Name == "SerializeField");
        }

        public static object GetSerializeObject(this FieldInfo field, object obj)
        {
            return field.GetValue(obj);
        }

        /// <summary>
        /// The field's declared type: when the value written is of another type, the reader is told.
        /// </summary>
        public static Type GetRealObjectType(this FieldInfo field, object obj)
        {
            return field.FieldType;
        }

        public static FieldInfo GetFieldForDeserialization(this Type type, string field_name)
        {
            return type.GetAllFields().FirstOrDefault(f => f.GetSerializeName() == field_name);
        }

        public static object GetDeserializeObject(FieldInfo field, object value)
        {
            return GetDeserializeObject(field.FieldType, value);
        }

        /// <summary>
        /// Turns a value read back into the type it was declared as, where it is not one already.
        /// </summary>
        public static object GetDeserializeObject(Type type, object value)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (type.IsEnum) return Enum.ToObject(type, value);
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return Convert.ChangeType(value, type);
            return value;
        }

        public static bool IsDORDAVIOXmlTranslatable(this FieldInfo field)
        {
            return field.IsDefined(typeof(DORDAVIOXmlTranslatable), true);
        }

        public static bool IsDORDAVIOXmlSerializable(this FieldInfo field)
        {
            return field.IsDefined(typeof(DORDAVIOXmlSerializable), true);
        }
    }
}
