/*
 * Marks a class or property with the resource key of its settings category. Only one is allowed
 * per target, subclasses inherit it, and the key is serialized as a data member.
 */
using System;
using System.Runtime.Serialization;

namespace ZENMETRA.Common.Types.Settings
{
    [Serializable]
    [DataContract(Name = "NSettingsCategoryResourceAttribute", Namespace = Namespaces.ZENMETRA)]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class NSettingsCategoryResourceAttribute : Attribute
    {
        [DataMember]
        public string ResourceKey { get; set; }

        public NSettingsCategoryResourceAttribute() : this(string.Empty) { }

        public NSettingsCategoryResourceAttribute(string reesourceKey)
        {
            this.ResourceKey = reesourceKey;
        }
    }

}
