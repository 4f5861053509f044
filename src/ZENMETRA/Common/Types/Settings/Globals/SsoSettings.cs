/*
 * Holds two connection settings, a service address and a login address, which DataContract
 * serialization can read and write; each NSetting attribute marks its property as editable and
 * supplies its category, label and serialized name.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
namespace ZENMETRA.Common.Types.Settings.Globals
{
    [DataContract(Name = "SsoSettings", Namespace = "http://www.vendor.example/ZENMETRA/")]
    public class SsoSettings
    {
        [DataMember]
        [NSetting(NSettingType.Connection, Category = "Genel", Description = "Servis Adresi", SerializeName = "ServiceAddr", DisplayName = "Servis Adresi", Readonly = false)]
        public string ServiceAddr { get; set; }
        [DataMember]
        [NSetting(NSettingType.Connection, Category = "Genel", Description = "Oturum Açma Adresi", SerializeName = "LoginAddress", DisplayName = "Oturum Açma Adresi", Readonly = false)]
        public string LoginAddress { get; set; }
    }
}
