/*
 * Builds an XML document from object fields by reflection and saves it, optionally merged with an
 * existing file. With a languages enum the writer is in language mode. Translatable string and
 * primitive fields then become an element with one child per language, marked by a has-lang
 * attribute, and only the current language is filled in. Without the enum, serializable fields are
 * written as plain text. Save first merges with the file on disk, then adds empty children for
 * every language name, then aligns format placeholders with the current language before writing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace DORDAVIO.Serialization.XML {
	public class DORDAVIOXmlWriter {
		public XmlDocument doc { get; private set; }
		XmlNode root { get { return doc.DocumentElement; } }



		/// <summary>
		/// All language names; set only by the enum constructor, and used by createMissingLangs.
		/// </summary>
		string[] lang_names;
		/// <summary>
		/// Empty means plain mode; otherwise it is the element name for the current language.
		/// </summary>
		string lang_to_write = "";
		public DORDAVIOXmlWriter(Type languages_enum, object current_lang)
		{
			if(!languages_enum.IsEnum) {
				throw new Exception("Argument \"languages_enum\" in not enum!");
			}
			// current_lang must be a value of that enum type; a boxed int with the same value
			// fails this check.
			if(current_lang.GetType() !=  languages_enum) {
				throw new Exception("Language for serialization not found in languages enum!");
			}
			doc = new XmlDocument();
			lang_to_write = Enum.GetName(languages_enum, current_lang);
			lang_names = Enum.GetNames(languages_enum);
			doc.AppendChild(doc.CreateElement(Consts.ROOT_NAME));
		}
		public DORDAVIOXmlWriter()
		{
			doc=new XmlDocument();
			doc.AppendChild(doc.CreateElement(Consts.ROOT_NAME));
		}
		/// <summary>
		/// If the file is missing, nothing happens. Otherwise the file is loaded and merged with
		/// this document by DORDAVIOXmlMerger. Each conflict is resolved with true when
		/// override_conflicts is set, the result is applied, and the loaded file replaces doc.
		/// </summary>
		public void Merge(string file_name, bool override_conflicts = false)
		{
			XmlDocument xml = new XmlDocument();
			if(!File.Exists(file_name)) {
				return;
			}
			xml.Load(file_name);
			var status = DORDAVIOXmlMerger.Merge(xml, this.doc);
			if(override_conflicts) {
				foreach(var m in status.enumerateConflicts()) {
					m.Resolve(true);
				}
			}
			status.Apply(true, true);
			this.doc = xml;
		}
		public void Save(string file_name, bool merge = true, bool override_merge_conflicts = false)
		{
			if(merge) {
				Merge(file_name, override_merge_conflicts);
			}
			// Empty language children are created before placeholder alignment so that they also
			// receive the placeholders.
			createMissingLangs(root);
			checkForFormatExceptions(root);
			var dec = doc.CreateXmlDeclaration("1.0", "utf-8", null);
			dec.Encoding = Encoding.UTF8.WebName;
			// The declaration is inserted only when missing, so saving twice does not duplicate
			// it.
			if(!(doc.FirstChild is XmlDeclaration)) {
				doc.InsertBefore(dec, root);
			}
			doc.Save(file_name);
		}
		/// <summary>
		/// Objects with nothing to write produce null and add nothing to the root.
		/// </summary>
		public void Write(object obj, string obj_name, bool deep_search = false)
		{
			XmlNode node = write_obj(obj, obj_name, deep_search);

			if(node != null)
				root.AppendChild(node);
		}
		/// <summary>
		/// Placeholders are a brace, one digit and a brace, so {10} is not matched. For a primary
		/// "Hello {0}" and another language "Hi {1}", {1} is removed and {0} appended, giving "Hi
		/// {0}". Recursion stops at has-lang nodes.
		/// </summary>
		void checkForFormatExceptions(XmlNode node)
		{
			if(node.HasLang()) {
				var primary = node.ChildNodes.Find(x => x.Name == lang_to_write);
				var primary_ins = Regex.Matches(primary.InnerText, "({\\d})");
				foreach(XmlNode inner in node.ChildNodes) {
					if(inner != primary) {
						foreach(Match ins in Regex.Matches(inner.InnerText, "({\\d})")) {
							if(!primary.InnerText.Contains(ins.Value)) {
								inner.InnerText = inner.InnerText.Replace(ins.Value, "");
							}
						}
						foreach(Match ins in primary_ins) {
							if(!inner.InnerText.Contains(ins.Value)) {
								inner.InnerText += ins.Value;
							}
						}
					}
				}
				return;
			}
			if(node.HasChildNodes) {
				foreach(XmlNode n in node.ChildNodes) {
					checkForFormatExceptions(n);
				}
			}
		}
		/// <summary>
		/// Adds an empty element for each language name a has-lang node lacks, without descending
		/// into its language children.
		/// </summary>
		void createMissingLangs(XmlNode node)
		{
			if(node.HasLang()) {
				foreach(var name in lang_names) {
					if(node.ChildNodes.Find(n => n.Name == name) == null) {
						XmlElement elem = doc.CreateElement(name);
						XmlText val = doc.CreateTextNode("");
						node.AppendChild(elem);
						elem.AppendChild(val);
					}
				}
				return;
			}
			if(node.HasChildNodes) {
				foreach(XmlNode n in node.ChildNodes) {
					createMissingLangs(n);
				}
			}
		}
		XmlNode write_array(object obj, string obj_name, bool deep_search)
		{
			XmlElement node = doc.CreateElement(XmlConvert.EncodeName(obj_name));
			Array arr = obj as Array;
			Type elem_type = obj.GetType().GetElementType();

			PropertyInfo[] props = elem_type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			PropertyInfo id_prop = null;
			if(props.Length > 0) {
				id_prop = props.FirstOrDefault(p => p.Name == Consts.ID_ATTR || p.Name == Consts.FULL_ID_ATTR);
			}
			// Each element becomes a child named after the element type; null elements and
			// elements with nothing to write are left out.
			for(int i=0; i < arr.Length; i++) {
				object o = arr.GetValue(i);
				XmlNode serialized = write_obj(o, elem_type.Name, deep_search);
				if(serialized != null) {
					node.AppendChild(serialized);
					// Elements get an id attribute from their id property, which the reader uses
					// to match them.
					if(id_prop != null) {
						var id_att = doc.CreateAttribute(Consts.ID_ATTR);
						id_att.Value = Convert.ToString(id_prop.GetValue(o,null));
						serialized.Attributes.Append(id_att);
					}
				}

			}
			// An array with no written elements is dropped entirely; otherwise it gets the array
			// marker the reader checks for.
			if(node.ChildNodes.Count == 0)
				return null;
			var att = doc.CreateAttribute(Consts.ARRAY_ATTR);
			node.Attributes.Append(att);
			if(id_prop != null) {
				var att1 = doc.CreateAttribute(Consts.ELEMENTS_HAS_IDS);
				node.Attributes.Append(att1);
			}
			return node;
		}
		/// <summary>
		/// Returns null for null input, and for any object whose node ends up with no child
		/// elements, even if an id attribute was added.
		/// </summary>
		XmlNode write_obj(object obj, string obj_name, bool deep_search)
		{
			if(obj == null) {
				return null;
			}
			if(obj is Type) {
				return write_type(obj as Type, obj_name, deep_search);
			}
			Type type = obj.GetType();
			if(type.IsArray) {
				return write_array(obj, obj_name, deep_search);
			}
			XmlNode node = doc.CreateElement(XmlConvert.EncodeName(obj_name));
			PropertyInfo[] props = type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			PropertyInfo id_prop = null;
			if(props.Length > 0) {
				id_prop = props.FirstOrDefault(p => p.Name == Consts.ID_ATTR || p.Name == Consts.FULL_ID_ATTR);
			}
			// The id property may be non-public, since the search includes non-public properties.
			if(id_prop != null) {
				var id_att = doc.CreateAttribute(Consts.ID_ATTR);
				id_att.Value = Convert.ToString(id_prop.GetValue(obj, null));
				node.Attributes.Append(id_att);
			}
			FieldInfo[] fields_in_this_type = type.GetAllFields();
			foreach(FieldInfo fi in fields_in_this_type) {
				System.Type fi_type = fi.FieldType;
				if(DORDAVIO.Serialization.Extensions.IsSerialized(fi, true)) {
					// In language mode only translatable fields are written, as field, language,
					// text. In plain mode only serializable ones are written, as field, text. A
					// field marked only serializable is therefore skipped in language mode.
					if(fi_type.IsPrimitive || fi_type == typeof(System.String)) {
						if(lang_to_write != "" && fi.IsDORDAVIOXmlTranslatable()) {
							var node_name = doc.CreateElement(XmlConvert.EncodeName(fi.Name));//создадим основной узел для перевода
							node.AppendChild(node_name);
							var node_lang_name = doc.CreateElement(lang_to_write);//создадим дочерний узел для нынешнего языка
							var node_val = doc.CreateTextNode(Convert.ToString(fi.GetValue(obj)));
							node_name.AppendChild(node_lang_name);
							node_lang_name.AppendChild(node_val);
							node_name.SetHasLang(true);
						} else
							if(lang_to_write == "" && fi.IsDORDAVIOXmlSerializable()) {
							var node_name = doc.CreateElement(XmlConvert.EncodeName(fi.Name));
							node.AppendChild(node_name);

							var node_val = doc.CreateTextNode(Convert.ToString(fi.GetValue(obj)));
							node_name.AppendChild(node_val);
						}
					} else if(deep_search || fi.IsDORDAVIOXmlTranslatable() || fi.IsDORDAVIOXmlSerializable()) {
						XmlNode serialized_node = write_obj(fi.GetValue(obj), fi.Name, deep_search);
						if(serialized_node != null) {
							node.AppendChild(serialized_node);
						}
					}

				}
			}
			if(node.ChildNodes.Count == 0) {
				return null;
			}
			return node;
		}
		/// <summary>
		/// Writes the public static fields of a type, only in language mode. Every primitive or
		/// string field that passes IsSerialized is treated as translatable.
		/// </summary>
		XmlNode write_type(Type type, string obj_name, bool deep_search)
		{
			XmlNode class_header = doc.CreateElement(XmlConvert.EncodeName(obj_name));
			FieldInfo[] fields_in_this_type = type.GetFields(BindingFlags.Static | BindingFlags.Public);
			foreach(FieldInfo fi in fields_in_this_type) {
				System.Type fi_type = fi.FieldType;
				if(DORDAVIO.Serialization.Extensions.IsSerialized(fi, true)) {
					if(fi_type.IsPrimitive || fi_type == typeof(System.String)) {

						if(lang_to_write != "") {
							var node_name = doc.CreateElement(XmlConvert.EncodeName(fi.Name));//создадим основной узел для перевода
							class_header.AppendChild(node_name);
							var node_lang_name = doc.CreateElement(lang_to_write);//создадим дочерний узел для нынешнего языка
							var node_val = doc.CreateTextNode(Convert.ToString(fi.GetValue(null)));
							node_name.AppendChild(node_lang_name);
							node_lang_name.AppendChild(node_val);
							node_name.SetHasLang(true);
						}
					}
				}
			}
			if(class_header.ChildNodes.Count == 0) {
				return null;
			}
			return class_header;
		}
	}
	/// <summary>
	/// Markers are attributes whose presence alone means true; their value is always empty.
	/// </summary>
	public static class Extensions {
		static bool hasCustomXMLAttribute(XmlNode node, string attr_name)
		{
			return node.Attributes?.GetNamedItem(attr_name)!=null;
		}
		static void setCustomXMLAttribute(XmlNode node, bool value, string attr_name)
		{
			// Nodes without an attribute collection, such as text nodes, are ignored.
			if(node.Attributes == null) {
				return;
			}
			if(value) {
				if(hasCustomXMLAttribute(node, attr_name)) {
					return;
				}
				XmlAttribute attr = node.OwnerDocument.CreateAttribute(attr_name);
				attr.Value = "";
				node.Attributes.Append(attr);
			} else {
				XmlAttribute attr = (XmlAttribute)node.Attributes.GetNamedItem(attr_name);
				if(attr != null) {
					node.Attributes.Remove(attr);
				}
			}
		}
		public static bool IsChanged(this XmlNode node)
		{
			return hasCustomXMLAttribute(node, Consts.CHANGED_ELEMENT);
		}
		public static void SetChanged(this XmlNode node, bool value)
		{
			setCustomXMLAttribute(node, value, Consts.CHANGED_ELEMENT);
		}
		public static void RemoveAllChangedAttributes(this XmlNode node)
		{
			setCustomXMLAttribute(node, false, Consts.CHANGED_ELEMENT);
			foreach(XmlNode n in node.ChildNodes) {
				n.RemoveAllChangedAttributes();
			}
		}
		/// <summary>
		/// Marks each has-lang node in the subtree as changed, without going below has-lang nodes.
		/// </summary>
		public static void SetNew(this XmlNode node)
		{
			if(node.HasLang()) {
				node.SetChanged(true);
				return;
			}
			foreach(XmlNode n in node.ChildNodes) {
				n.SetNew();
			}
		}
		public static bool HasLang(this XmlNode node)
		{
			return hasCustomXMLAttribute(node, Consts.HAS_LANG);
		}
		public static void SetHasLang(this XmlNode node, bool value)
		{
			setCustomXMLAttribute(node, value, Consts.HAS_LANG);
		}
		/// <summary>
		/// Returns the first match in document order, or null.
		/// </summary>
		public static XmlNode Find(this XmlNodeList list, Predicate<XmlNode> match)
		{
			foreach(XmlNode node in list) {
				if(match(node)) {
					return node;
				}
			}
			return null;
		}
		public static List<XmlNode> FindAll(this XmlNodeList list, Predicate<XmlNode> match)
		{
			List<XmlNode> nodes = new List<XmlNode>();
			foreach(XmlNode node in list) {
				if(match(node)) {
					nodes.Add(node);
				}
			}
			return nodes;
		}
		public static XmlNode RemoveAllExcept(this XmlNode node, Predicate<XmlNode> match)
		{
			return removeAllExceptRecursive(node, match);
		}
		static void replaceXmlNodeChilds(XmlNode node, IEnumerable<XmlNode> childs)
		{
			while(node.ChildNodes.Count > 0) {
				node.RemoveChild(node.FirstChild);
			}
			foreach(XmlNode n in childs) {
				node.AppendChild(n);
			}
		}
		/// <summary>
		/// Keeps matching nodes whole, plus the ancestors leading to them. A node with no match
		/// below has its children cleared and yields null. ToList runs before the live ChildNodes
		/// collection is replaced.
		/// </summary>
		static XmlNode removeAllExceptRecursive(XmlNode node, Predicate<XmlNode> match)
		{
			if(match(node))
				return node;
			var nodes = node.ChildNodes.Cast<XmlNode>().Select(c_node => removeAllExceptRecursive(c_node, match)).Where(n => n != null).ToList();
			replaceXmlNodeChilds(node, nodes);
			if(nodes.Count == 0) {
				return null;
			}
			return node;
		}
		public static void RemoveAll(this XmlNode node, Predicate<XmlNode> match)
		{
			List<XmlNode> r_list = new List<XmlNode>();
			// Matches are collected and removed after the loop, because removing them during
			// enumeration would change the live ChildNodes collection.
			foreach(XmlNode n in node.ChildNodes) {
				if(match(n)) {
					r_list.Add(n);
				} else {
					n.RemoveAll(match);
				}
			}
			foreach(XmlNode n in r_list) {
				node.RemoveChild(n);
			}
		}
		/// <summary>
		/// In each has-lang node, copies the text of one language child into another, creating the
		/// target when absent. Nodes lacking the source language are left unchanged.
		/// </summary>
		public static void cloneLanguageInto(this XmlNode node, string lang_from_to_clone, string lang_where_to_clone)
		{
			if(node.HasLang()) {
				var cloning = node.ChildNodes.Find(x => x.Name == lang_from_to_clone);
				if(cloning == null) {
					return;
				}
				var cloning_to = node.ChildNodes.Find(x => x.Name == lang_where_to_clone);
				if(cloning_to == null) {
					cloning_to = node.OwnerDocument.CreateElement(XmlConvert.EncodeName(lang_where_to_clone));
					node.AppendChild(cloning_to);
				}
				cloning_to.InnerText = cloning.InnerText;
				return;
			}
			foreach(XmlNode n in node.ChildNodes) {
				n.cloneLanguageInto(lang_from_to_clone, lang_where_to_clone);
			}
		}
	}
}
