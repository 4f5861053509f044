/*
 * One serialized setting property; NSettingsMetadata keys these by SerializeName, which falls back
 * to the property's Name.
 */
using System;
using System.Reflection;

namespace ZENMETRA.Common.Types.Settings
{
    public sealed class NSettingPropertyMetadata
    {
        public string Name { get; set; }

        public Type Type { get; set; }

        public string SerializeName { get; set; }

        public PropertyInfo PropertyInfo { get; set; }
    }
}
