/*
 * Marks a property, at most once, with the resource key of its settings description. Derived
 * members inherit it, and the key is serialized as a data member. The parameterless form sets the
 * key to the empty string.
 */
using System;
using System.Runtime.Serialization;

namespace ZENMETRA.Common.Types.Settings
{
    [Serializable]
    [DataContract(Name = "NSettingsDescriptionResourceAttribute", Namespace = Namespaces.ZENMETRA)]
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class NSettingsDescriptionResourceAttribute : Attribute
    {
        [DataMember]
        public string ResourceKey { get; set; }

        public NSettingsDescriptionResourceAttribute() : this(string.Empty) { }
        
        public NSettingsDescriptionResourceAttribute(string resourceKey)
        {
            this.ResourceKey = resourceKey;
        }
    }

}
