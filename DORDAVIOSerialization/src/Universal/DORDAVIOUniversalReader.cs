/*
 * Rebuilds objects from a binary stream of tagged records, using reflection to create instances
 * and fill their fields by name. Each record starts with an Int16 class id read by ClassReader.
 * Depending on that id, type names, an array length and a field name follow. read(out cr) then
 * reads the value, recursing for array elements and for every field record of an object until the
 * matching class-ender record. ClassReader is a mutable struct that each call fills from the
 * shared reader, and the caller inspects it afterwards to learn what was just read. Unknown object
 * types, unknown array element types and unknown fields are logged, while their records are still
 * read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace DORDAVIO.Serialization.Universal {
	public class DORDAVIOUniversalReader : DORDAVIOReader {
		public DORDAVIOUniversalReader() : base()
		{
		}
		public DORDAVIOUniversalReader(byte[] bytes) : base(bytes)
		{
		}
		public DORDAVIOUniversalReader(string file_name) : base(file_name)
		{
		}
		public DORDAVIOUniversalReader(MemoryStream stream) : base(stream)
		{
		}
		/// <summary>
		/// Reads records until a class ender at the current level. Nested objects consume their own
		/// enders inside read, so this stops at the end of the object whose starter was already
		/// read.
		/// </summary>
		internal void skip_object()
		{
			ClassReader cr = new ClassReader();
			do {
				read(out cr);
			} while(!cr.is_class_ender);
		}
		/// <summary>
		/// читает объект и возвращает десериализоанный объект
		/// </summary>
		/// <returns></returns>
		internal object read(out ClassReader cr)
		{
			// cr receives the header of this record. For a converted marker the returned value is
			// null, and the caller must read the following record itself.
			ClassReader cr1 = new ClassReader();
			cr1.Read(reader);
			object dobj = null;
			cr = cr1;
			// A null record carries a field name but no value, and an ender carries neither, so
			// both stop here.
			if(cr1.is_class_ender || cr1.is_null) {
				return null;
			}
			if(cr1.is_simple) {
				return cr1.ReadSimpleValue(reader);
			} else if(cr1.is_custom_class_starter || cr1.is_generic_class_starter) {
				//read custom class
				if(cr1.type == null) {
					DORDAVIODebugLogger.Log("Object can't be created, because it's type is not found! Field: " + cr1.field_name);
				} else {
					// A type without a usable parameterless constructor leaves dobj null; its
					// field records are then read and discarded.
					try {
						dobj = Activator.CreateInstance(cr1.type);
					} catch(Exception e) {
						DORDAVIODebugLogger.Log(e.ToString());
					}
				}
			} else if(cr1.is_array) {//read array
				if(cr1.element_type == null) {
					DORDAVIODebugLogger.Log("Array " + cr1.field_name + " set to null, because element type not found!");
					// Each element record is still read, so the stream ends up after the array.
					for(int i = 0;i < cr.arr_length;i++) {//skip it
						read(out cr1);
					}
					return null;
				}
				var arr = Array.CreateInstance(cr1.element_type, cr1.arr_length);
				// Byte arrays are stored as raw bytes without per-element headers; for example,
				// length 4 reads exactly 4 bytes.
				if(cr1.element_type == typeof(byte)) {
					return reader.ReadBytes(cr1.arr_length);
				}
				// Other elements each carry their own header, so an int[3] reads three INT
				// records, each with a field name and an Int32 value.
				for(int i = 0;i < arr.Length;i++) {
					arr.SetValue(read(out cr1), i);
				}
				return arr;
			}
			// Reached only for custom and generic class starters. The type is saved because cr1 is
			// overwritten by each field record below.
			System.Type custom_class_type = cr1.type;

			do {
				var writen_dobj = read(out cr1);
				// A converted marker names the target type and is followed by the real value
				// record. cr1 then describes that value, so its field name is the one used below.
				if(cr1.is_converted) {
					System.Type write_type = cr1.type;
					if(write_type != null) {
						var value = read(out cr1);
						if(cr1.type != null || cr1.is_array) {
							writen_dobj = Extensions.GetDeserializeObject(write_type, value);
						}
					}
				}
				// The ender of this object stops the loop; the stream-length condition also ends
				// it when input runs out.
				if(cr1.is_class_ender) {
					break;
				}
				// With an unknown type, field values are read but dropped.
				if(custom_class_type != null) {
					FieldInfo fi = custom_class_type.GetFieldForDeserialization(cr1.field_name);
					if(fi == null) {
						DORDAVIODebugLogger.Log("Field \"" + cr1.field_name + "\" in type \"" + custom_class_type.Name + "\" to write object not found.Skiped.");
						continue;
					}
					try {
						var dw_obj = Extensions.GetDeserializeObject(fi, writen_dobj);
						// When the deserialized value is not assignable, Convert.ChangeType tries
						// a conversion, for example a boxed Int32 into a long field. Failures are
						// logged per field, and reading continues.
						if((dw_obj != null) && !fi.FieldType.IsAssignableFrom(dw_obj.GetType())) {
							dw_obj = Convert.ChangeType(dw_obj, fi.FieldType);
						}
						fi.SetValue(dobj, dw_obj);
					} catch(Exception g) {
						DORDAVIODebugLogger.Log(g.ToString());
						DORDAVIODebugLogger.Log(" at field " + fi.Name);
					}
				}
			} while(reader.BaseStream.Position < reader.BaseStream.Length);
			return dobj;
		}
		/// <summary>
		/// Returns null at end of stream instead of reading past it.
		/// </summary>
		public override object read()
		{
			if(stream.Position >= stream.Length) {
				return null;
			}
			ClassReader cr = new ClassReader();
			return read(out cr);

		}
		/// <summary>
		/// A null result cast to a non-nullable value type T throws.
		/// </summary>
		public override T read<T>()
		{
			return (T)read();
		}
		/// <summary>
		/// Header of one record. Read must be called first, since the is_ properties and
		/// ReadSimpleValue all depend on class_id.
		/// </summary>
		internal struct ClassReader {
			public string field_name;
			ReflectionSerializer.CLASSES class_id;
			public Type type;
			public Type element_type;
			public int arr_length;
			public bool is_custom_class_starter { get { return class_id == ReflectionSerializer.CLASSES.CUSTOM_CLASS_STARTER; } }
			public bool is_generic_class_starter { get { return class_id == ReflectionSerializer.CLASSES.GENERIC_CLASS_STARTER; } }
			public bool is_class_ender { get { return class_id == ReflectionSerializer.CLASSES.CUSTOM_CLASS_ENDER; } }
			public bool is_array { get { return class_id == ReflectionSerializer.CLASSES.ARRAY; } }
			public bool is_null { get { return class_id == ReflectionSerializer.CLASSES.NULL; } }
			/// <summary>
			/// True for every id except the starters, the ender and ARRAY, so NULL and CONVERTED
			/// also count. read handles NULL before ReadSimpleValue, and ReadSimpleValue returns
			/// null for CONVERTED.
			/// </summary>
			public bool is_simple {
				get {
					return class_id != ReflectionSerializer.CLASSES.CUSTOM_CLASS_ENDER
						&& class_id != ReflectionSerializer.CLASSES.CUSTOM_CLASS_STARTER
						&& class_id != ReflectionSerializer.CLASSES.ARRAY
						&& class_id != ReflectionSerializer.CLASSES.GENERIC_CLASS_STARTER
						;
				}
			}
			public bool is_converted { get { return class_id == ReflectionSerializer.CLASSES.CONVERTED; } }

			/// <summary>
			/// self recursive method. read generic type
			/// </summary>
			/// <param name="reader"></param>
			/// <returns></returns>
			Type ReadGenericType(BinaryReader reader)
			{
				// Reads the generic type name, then argument type records until a
				// GENERIC_DEFINITION_ENDER id. Arguments may themselves be generic, hence the
				// recursion.
				Type generic_type = reader.ReadString().ExtractType();
				List<Type> generic_arguments_types = new List<Type>();
				Type argument_type = null;
				while(true) {
					argument_type = ReadType(reader);
					if(argument_type == null) {
						break;
					}
					generic_arguments_types.Add(argument_type);
				}
				return generic_type.MakeGenericType(generic_arguments_types.ToArray());
			}

			Type ReadType(BinaryReader reader)
			{
				Type type = null;
				// Nested ReadType calls overwrite class_id, which is why the generic and array
				// cases restore it afterwards.
				class_id = (ReflectionSerializer.CLASSES)reader.ReadInt16();
				switch(class_id) {
					case ReflectionSerializer.CLASSES.CUSTOM_CLASS_STARTER:
						type = reader.ReadString().ExtractType();
						break;
					case ReflectionSerializer.CLASSES.GENERIC_CLASS_STARTER:
						type = ReadGenericType(reader);
						class_id = ReflectionSerializer.CLASSES.GENERIC_CLASS_STARTER;
						break;
					case ReflectionSerializer.CLASSES.ARRAY:
						// For arrays the returned type stays null, and the element type comes from
						// the nested record.
						element_type = ReadType(reader);
						class_id = ReflectionSerializer.CLASSES.ARRAY;
						break;
					case ReflectionSerializer.CLASSES.ENUM:
						type = reader.ReadString().ExtractType();
						break;
					case ReflectionSerializer.CLASSES.GENERIC_DEFINITION_ENDER:
						return null;
					case ReflectionSerializer.CLASSES.CONVERTED:
						type = reader.ReadString().ExtractType();
						break;
					default:
						// Other ids are simple types mapped by ToType.
						type = class_id.ToType();
						break;
				}
				return type;
			}
			public void Read(BinaryReader reader)
			{
				// element_type is cleared first so that a non-array record does not keep the
				// previous record's value.
				element_type = null;
				type = ReadType(reader);
				field_name = "";
				arr_length = 0;
				if(is_class_ender || is_converted) {//там нет имени поля
					return;
				}
				// The array length comes before the field name.
				if(is_array) {
					arr_length = reader.ReadInt32();
				}
				field_name = reader.ReadString();
			}
			/// <summary>
			/// Consumes exactly the value that follows the header; enums are stored as Int32. Ids
			/// with no case return null without reading.
			/// </summary>
			public object ReadSimpleValue(BinaryReader reader)
			{
				switch(class_id) {
					case ReflectionSerializer.CLASSES.SHORT:
						return reader.ReadInt16();
					case ReflectionSerializer.CLASSES.USHORT:
						return reader.ReadUInt16();
					case ReflectionSerializer.CLASSES.INT:
						return reader.ReadInt32();
					case ReflectionSerializer.CLASSES.UINT:
						return reader.ReadUInt32();
					case ReflectionSerializer.CLASSES.LONG:
						return reader.ReadInt64();
					case ReflectionSerializer.CLASSES.ULONG:
						return reader.ReadUInt64();
					case ReflectionSerializer.CLASSES.FLOAT:
						return reader.ReadSingle();
					case ReflectionSerializer.CLASSES.BOOL:
						return reader.ReadBoolean();
					case ReflectionSerializer.CLASSES.DOUBLE:
						return reader.ReadDouble();
					case ReflectionSerializer.CLASSES.STRING:
						return reader.ReadString();
					case ReflectionSerializer.CLASSES.BYTE:
						return reader.ReadByte();
					case ReflectionSerializer.CLASSES.SBYTE:
						return reader.ReadSByte();
					case ReflectionSerializer.CLASSES.CHAR:
						return reader.ReadChar();
					case ReflectionSerializer.CLASSES.DECIMAL:
						return reader.ReadDecimal();
					case ReflectionSerializer.CLASSES.ENUM:
						if(type != null) { return Enum.ToObject(type, reader.ReadInt32()); }
						break;
				}
				return null;
			}
		}
	}
}
