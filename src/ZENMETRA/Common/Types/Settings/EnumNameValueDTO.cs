/*
 * Serializable name and value pair, both held as strings, exposed to binary and data-contract
 * serialization under the product namespace.
 */
using System;
using System.Runtime.Serialization;

namespace ZENMETRA.Common.Types.Settings
{
    [Serializable]
    [DataContract(Name = "EnumNameValueDTO", Namespace = Namespaces.ZENMETRA)]
    public class EnumNameValueDTO
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
