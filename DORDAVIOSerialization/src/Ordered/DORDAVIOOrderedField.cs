using System;

namespace DORDAVIO.Serialization.Ordered
{
    /// <summary>
    /// Атрибут, устанавливаемый класса, если необходим поочередный обход полей класса
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class DORDAVIOOrderedField : Attribute
    {
        /// <summary>
        /// Позиция поля в очереди сериализации. Если -1, то в произвольном порядке.
        /// Должен быть >= 0 и &lt; {кол-во одновременных атрибутов}
        /// </summary>
        public int SerializationNumber { get; set; } = -1;
    }
}
