using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZENMETRA.Common.Types.Trace
{
    [DataContract( Name = "NTraceExtraData", Namespace = Namespaces.ZENMETRA)]
    public class NTraceExtraData
    {
        /// <summary>
        /// The data contract attributes on these constants do not put them into serialized output;
        /// only the key names matter.
        /// </summary>
        [DataContract(Name = "ExtraDataKeywords", Namespace = Namespaces.ZENMETRA)]
        public static class ExtraDataKeywords
        {
            [DataMember]
            public const string TenantId = "TenantId";
            [DataMember]
            public const string AppId = "AppId";
            [DataMember]
            public const string TenantAppId = "TenantAppId";
            [DataMember]
            public const string UserId = "UserId";
            [DataMember]
            public const string CorrelationId = "CorrelationId";
        }
        
        public NTraceExtraData()
        {
            ExtraData = new Dictionary<string, object>();
        }

        /// <summary>
        /// An existing key keeps its first value; later adds are ignored silently.
        /// </summary>
        public NTraceExtraData Add(string key, object value)
        {
            if (ContainsKey(key)) return this;
            
            ExtraData.Add(key, value);

            return this;
        }

        /// <summary>
        /// Clears the logging context
        /// </summary>
        public void Clear()
        {
            ExtraData.Clear();
        }

        /// <summary>
        /// Removes a key from the logging context
        /// </summary>
        /// <param name="key">The key to remove</param>
        /// <returns>True if the key is absent or has been removed</returns>
        public bool Remove(string key)
        {
            // Returns true when the key was absent too, so callers cannot tell removal apart from
            // a missing key.
            return !ContainsKey(key) || ExtraData.Remove(key);
        }

        /// <summary>
        /// Returns true of the key exists in the context otherwise false.
        /// </summary>
        /// <param name="key">The key to look up</param>
        /// <returns>If the key is in the context</returns>
        public bool ContainsKey(string key)
        {
            return ExtraData.ContainsKey(key);
        }

        /// <summary>
        /// Returns true of the value exists in the context otherwise false.
        /// </summary>
        /// <param name="value">The value to look up</param>
        /// <returns>If the value is in the context</returns>
        public bool ContainsValue(string value)
        {
            return ExtraData.ContainsValue(value);
        }

        /// <summary>
        /// Values must be serializable by the contract serializer, or serializing the record fails.
        /// </summary>
        [DataMember]
        public Dictionary<string, object> ExtraData { get; set; }
    }
}
