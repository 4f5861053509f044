/*
 * Pairs a setting value with its NSettingAttribute and its property's declared type.
 */
using System;

namespace ZENMETRA.Common.Types.Settings
{
    public sealed class NSettingJsonMetadata
    {
        public object Value { get; set; }
        public NSettingAttribute SettingAttribute { get; set; }
        public Type PropertyType { get; set; }
    }
}
