/*
 * Serializes an object graph by reflection into a tagged stream, where each entry starts with an
 * Int16 code from ReflectionSerializer.CLASSES, then any type details, then the field name, then
 * its payload. write is the entry point and hands the root to write_obj. write_obj handles null,
 * arrays, simple values and composite objects, recursing into fields so that nested objects sit
 * inline between their type entry and a closing ender code. write_type and
 * write_generic_type_params describe types recursively, and write_value emits the raw value of
 * simple types. Once the deep_copy flag is set for an object, it is passed down to everything
 * beneath it and widens which fields get written.
 */
using System;
using System.Reflection;

namespace DORDAVIO.Serialization.Universal
{
    public class DORDAVIOUniversalWriter : DORDAVIOWriter
    {
        public DORDAVIOUniversalWriter() { }
        public DORDAVIOUniversalWriter(byte[] bytes) : base(bytes) { }
        public DORDAVIOUniversalWriter(System.IO.MemoryStream stream) : base(stream) { }
        
        /// <summary>
        /// A null entry carries only the NULL code, and callers write the field name right after
        /// it.
        /// </summary>
        protected void write_null()
        {
            writer.Write(Convert.ToInt16(ReflectionSerializer.CLASSES.NULL));
        }

        /// <summary>
        /// Closes the field list of a custom or generic class, and is written only when write_type
        /// returned true for that object.
        /// </summary>
        protected void write_type_ender()
        {
            writer.Write(Convert.ToInt16(ReflectionSerializer.CLASSES.CUSTOM_CLASS_ENDER));
        }

        /// <summary>
        /// Emits the open generic definition's name, then each type argument as a full nested type
        /// entry, which may itself be generic or an array, then GENERIC_DEFINITION_ENDER; a type
        /// with two arguments yields two nested entries before the ender.
        /// </summary>
        protected void write_generic_type_params(Type type)
        {
            Type generic_type = type.GetGenericTypeDefinition();
            writer.Write(generic_type.GetSerializeName());
            foreach (var arg in type.GetGenericArguments())
                write_type(arg);
            writer.Write(Convert.ToInt16(ReflectionSerializer.CLASSES.GENERIC_DEFINITION_ENDER));
        }

        // returns isCustomClass
        protected bool write_type(Type type)
        {
            // The code comes first. Custom classes and enums then add their serialize name, arrays
            // add their element type recursively, and generics add their parameters. Only custom
            // and generic classes return true, which tells write_obj to close the object with a
            // type ender.
            var my_type = ReflectionSerializer.class_id(type);
            writer.Write(Convert.ToInt16(my_type));
            switch (my_type)
            {
                case ReflectionSerializer.CLASSES.CUSTOM_CLASS_STARTER:
                    writer.Write(type.GetSerializeName());
                    return true;
                case ReflectionSerializer.CLASSES.GENERIC_CLASS_STARTER:
                    write_generic_type_params(type);
                    return true;
                case ReflectionSerializer.CLASSES.ARRAY:
                    write_type(type.GetElementType());
                    break;
                case ReflectionSerializer.CLASSES.ENUM:
                    writer.Write(type.GetSerializeName());
                    break;
            }
            return false;
        }
    
        /// <summary>
        /// Marks that the next entry holds a substitute object, and records the name of the field's
        /// real type that it stands in for.
        /// </summary>
        protected void write_type_was_converted(Type from_type)
        {
            writer.Write(Convert.ToInt16(ReflectionSerializer.CLASSES.CONVERTED));
            writer.Write(from_type.GetSerializeName());
        }

        protected void write_value(object obj)
        {
            // Writes only the payload, with no type code or name. An enum is stored as its Int32
            // value through Convert.ToInt32, which throws OverflowException when the underlying
            // value is outside the int range.
            Type type = obj.GetType();
            var my_type = ReflectionSerializer.class_id(type);
            switch (my_type)
            {
                case ReflectionSerializer.CLASSES.SHORT:
                    writer.Write((short)obj);
                    break;
                case ReflectionSerializer.CLASSES.USHORT:
                    writer.Write((ushort)obj);
                    break;
                case ReflectionSerializer.CLASSES.INT:
                    writer.Write((int)obj);
                    break;
                case ReflectionSerializer.CLASSES.UINT:
                    writer.Write((uint)obj);
                    break;
                case ReflectionSerializer.CLASSES.LONG:
                    writer.Write((long)obj);
                    break;
                case ReflectionSerializer.CLASSES.ULONG:
                    writer.Write((ulong)obj);
                    break;
                case ReflectionSerializer.CLASSES.FLOAT:
                    writer.Write((float)obj);
                    break;
                case ReflectionSerializer.CLASSES.BOOL:
                    writer.Write((bool)obj);
                    break;
                case ReflectionSerializer.CLASSES.DOUBLE:
                    writer.Write((double)obj);
                    break;
                case ReflectionSerializer.CLASSES.STRING:
                    writer.Write((string)obj);
                    break;
                case ReflectionSerializer.CLASSES.BYTE:
                    writer.Write((byte)obj);
                    break;
                case ReflectionSerializer.CLASSES.SBYTE:
                    writer.Write((sbyte)obj);
                    break;
                case ReflectionSerializer.CLASSES.CHAR:
                    writer.Write((char)obj);
                    break;
                case ReflectionSerializer.CLASSES.DECIMAL:
                    writer.Write((decimal)obj);
                    break;
                case ReflectionSerializer.CLASSES.ENUM:
                    writer.Write(Convert.ToInt32(obj));
                    break;
            }
        }

        protected void write_array(object obj, Type type, bool deep_copy, string field_name)
        {
            // An array entry is laid out as the ARRAY type entry, then the length, then the field
            // name, so the name comes after the length here, unlike other entries where it
            // directly follows the type.
            write_type(type);
            Array arr = obj as Array;
            writer.Write(arr.Length);
            writer.Write(field_name);
            // A byte[] is written as one raw block with no per-element entries; for example, three
            // bytes follow the length 3 directly. Other arrays write each element as a full entry
            // with an empty name, so every element carries its own type code and may be null.
            if (type == typeof(byte[]))
            {
                writer.Write((byte[])obj);
            }
            else
                for (int i = 0; i < arr.Length; ++i)
                    write_obj(arr.GetValue(i), deep_copy, "");
        }
        
        protected void write_obj(object obj, bool deep_copy, string field_name)
        {
            // A null still gets its field name written, so the field keeps its place in the
            // stream.
            if (obj == null)
            {
                write_null();
                writer.Write(field_name);
                return;
            }
            Type type = obj.GetType();
            
            // Once deep copying is on, it stays on for this object's whole subtree, because
            // children receive it through child_deep_copying.
            deep_copy |= type.IsDeepCopied();

            if (type.IsArray)
            {
                write_array(obj, type, deep_copy, field_name);
                return;
            }

            // Records whether an ender is owed, since the field loop below may write many nested
            // entries before it.
            bool is_writed_custom_class = write_type(type);
            writer.Write(field_name);

            // PRIMITIVE АЛЬТЕРНАТИВА
            if (type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type.IsEnum)
            {
                // Simple values end here, and no ender follows them.
                write_value(obj);
                return;
            }

            var fields = type.GetAllFields();
            bool have_to_serialize_all_fields = type.HaveToSerializeAllFields();

            foreach (var field in fields)
                if (field.IsSerialized(false))
                {
                    bool child_deep_copying = deep_copy || field.IsDeepCopied();

                    // A field that passes IsSerialized(false) is still skipped unless deep copying
                    // applies to it, it carries a serialization attribute, or its type asks for
                    // all fields to be serialized.
                    if (!(child_deep_copying || field.HasSerializationAttribute() || have_to_serialize_all_fields)) 
                        continue;

                    // The value written may differ from the field's stored value, and
                    // GetRealObjectType supplies the type it is compared against.
                    var serialize_object = field.GetSerializeObject(obj);
                    var field_type = field.GetRealObjectType(obj);
                    if (serialize_object != null)
                    {
                        var serialize_object_type = serialize_object.GetType();
                        // For example, a field replaced by a string gets CONVERTED and the
                        // original type name written before the string entry.
                        if (field_type != serialize_object_type)
                            write_type_was_converted(field_type);
                        // Primitives, strings and enums are written inline with the same layout as
                        // write_obj's simple path. Decimal is not matched here and goes through
                        // write_obj instead.
                        if (serialize_object_type.IsPrimitive || serialize_object_type == typeof(string) || serialize_object_type.IsEnum)
                        {
                            write_type(serialize_object_type);
                            writer.Write(field.GetSerializeName());
                            write_value(serialize_object);
                            continue;
                        }

                        if (serialize_object_type.IsArray)
                        {
                            write_array(serialize_object, serialize_object_type, child_deep_copying, field.GetSerializeName());
                            continue;
                        }
                    }

                    // Null serialize objects and composite values both end up here, and a null
                    // becomes a NULL code followed by the field name.
                    write_obj(serialize_object, child_deep_copying, field.GetSerializeName());
                }
            // Written after all fields, so that this object's nested entries sit between its type
            // entry and the ender.
            if (is_writed_custom_class)
                write_type_ender();

        }

        public void write(object obj, bool deep_copy = false)
        {
            // The root entry gets an empty field name, and passing deep_copy as true widens field
            // selection for the whole graph.
            write_obj(obj, deep_copy, "");
        }



    }
}
