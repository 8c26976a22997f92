/*
 * Field marker that makes the XML writer store the field per language.
 */
using System;

namespace DORDAVIO.Serialization.XML {
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
	public sealed class DORDAVIOXmlTranslatable : Attribute {
		public DORDAVIOXmlTranslatable() { }
	}
}
