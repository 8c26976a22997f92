using System;

namespace DORDAVIO.Serialization.Ordered
{
    /// <summary>
    /// Marks a class or struct whose fields are walked in the order given by DORDAVIOOrderedField.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false, Inherited = true)]
    public class DORDAVIOOrderedClass : Attribute { }
}
