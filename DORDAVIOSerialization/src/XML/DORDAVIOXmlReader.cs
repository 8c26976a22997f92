/*
 * Fills existing objects from an XML document, matching child elements to fields by decoded
 * element name. Read finds the first element with the given tag and passes it to readObj. readObj
 * sets primitive and string fields from text, picks one language child for translated fields, and
 * recurses into nested objects and arrays already present in the target. No new instances are
 * created, so null fields and null array slots stay as they are.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Xml;


namespace DORDAVIO.Serialization.XML {
	public class DORDAVIOXmlReader
	{

		public string lang_to_read { get; set; }
		public XmlDocument doc { get; private set; }

		public DORDAVIOXmlReader(string file_path, string lang_to_read = "")
		{
			doc = new XmlDocument();
			doc.Load(file_path);
			this.lang_to_read = lang_to_read;
		}
		public DORDAVIOXmlReader(byte[] bytes, string lang_to_read = "")
		{
			doc = new XmlDocument();
			// Bytes are decoded as UTF-8, and a leading byte-order-mark character is stripped
			// before parsing.
			string xml = System.Text.Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
			doc.LoadXml(xml);
			this.lang_to_read = lang_to_read;
		}
		void readObj(XmlNode node, object obj)
		{
			if(obj == null) {
				return;
			}
			// Passing a Type reads its static fields; FieldInfo.SetValue ignores the target for
			// static fields.
			Type type = obj is Type ? (Type)obj : obj.GetType();

			// Array nodes are applied only to array targets.
			if(node.Attributes.GetNamedItem(Consts.ARRAY_ATTR)!=null) {
				if(type.IsArray)
					readArray(node, obj);
				return;
			}

			foreach(XmlNode n in node.ChildNodes) {
				FieldInfo fi = type.GetField(XmlConvert.DecodeName(n.Name), BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
				if(fi != null) {
					if(n.HasLang()) {
						if(n.HasChildNodes) {
							XmlNode elem = n.ChildNodes.Find(x => x.Name == lang_to_read);
							if(elem != null) {
								fi.SetValue(obj, elem.InnerText);
							} else {
								// A missing language yields this placeholder text instead of
								// keeping the old value.
								fi.SetValue(obj, "lang"+lang_to_read+" not found!");//if lang not exists
							}
						} else {
							fi.SetValue(obj, n.InnerText);
						}
						continue;
					}
					if(fi.FieldType.IsPrimitive || fi.FieldType == typeof(System.String)) {
						fi.SetValue(obj, Convert.ChangeType(n.InnerText, fi.FieldType));
					} else {
						// Nested values are filled in place. A struct comes back as a boxed copy,
						// so it must be written back.
						object value = fi.GetValue(obj);
						readObj(n, value);
						if(fi.FieldType.IsValueType) {
							fi.SetValue(obj, value);
						}
					}
				}
			}

		}

		public void Read(object obj, string name)
		{
			if(obj == null) {
				return;
			}
			XmlNodeList nodes = doc.GetElementsByTagName(name);
			// GetElementsByTagName searches the whole document; only the first match is used.
			for(int i=0;i<nodes.Count;i++) {//читаем только один объект, даже если их несколько
				if(i>0) {
					break;
				}
				XmlNode node = nodes[i];
				readObj(node, obj);
			}
		}
		/// <summary>
		/// Returns the text of the first has-lang element named name that has a child for lang, or
		/// an empty string.
		/// </summary>
		public string ReadLangString(string name, string lang)
		{
			XmlNodeList nodes = doc.GetElementsByTagName(name);
			for(int i=0;i<nodes.Count;i++) {
				XmlNode node = nodes[i];
				if(node.HasLang()) {
					XmlNode elem = node.ChildNodes.Find(x => x.Name == lang);
					if(elem != null) {
						return elem.InnerText;
					}
				}
			}
			return "";
		}
		void readArray(XmlNode node, object obj)
		{
			Type elem_type = obj.GetType().GetElementType();
			Array array = obj as Array;

			PropertyInfo[] props = elem_type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			PropertyInfo id_prop = null;
			if(props.Length > 0) {
				id_prop = props.FirstOrDefault(p => p.Name == Consts.ID_ATTR || p.Name == Consts.FULL_ID_ATTR);
			}

			// Without an id property, children pair with slots by position, up to the shorter of
			// the two counts.
			if(id_prop == null) {
				for(int i = 0;i < node.ChildNodes.Count && i < array.Length;i++) {
					readObj(node.ChildNodes[i], array.GetValue(i));
				}
				return;
			}

			// With ids, each non-null item is matched to the child whose id attribute equals its
			// id property converted to a string.
			var childs = node.ChildNodes.FindAll(n => n.Attributes != null && n.Attributes.GetNamedItem(Consts.ID_ATTR) != null);
			foreach(object array_object in array) {
				if(array_object == null) {
					continue;
				}
				string id = Convert.ToString( id_prop.GetValue(array_object,null));
				XmlNode child_fit = childs.Find(n => n.Attributes.GetNamedItem(Consts.ID_ATTR).Value == id);
				if(child_fit != null) {
					readObj(child_fit, array_object);
				}
			}
		}
	}
}
