/*
 * String constants for XML serialization, covering attribute keys, flag text, the root element
 * name and change markers.
 */
namespace DORDAVIO.Serialization.XML
{
    public static class Consts
    {
        #region constants

        /// <summary>
        /// A qualified key that pairs the IHasID interface name with its id member, while ID_ATTR
        /// is the short form.
        /// </summary>
        public const string FULL_ID_ATTR = "IHasID.id";
        public const string TRUE = "true";
        public const string ARRAY_ATTR = "is_array";
        public const string ID_ATTR = "id";
        public const string ELEMENTS_HAS_IDS = "elements_has_id";
        public const string HAS_LANG = "has_lang";

        public const string ROOT_NAME = "ROOT";
        public const string NEW_ELEMENT = "new";
        public const string CHANGED_ELEMENT = "changed";
        public const string NO_TRANSLATION_MESSAGE = "";
        #endregion
    }
}
