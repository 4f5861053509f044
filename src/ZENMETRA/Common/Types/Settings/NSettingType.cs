using System;
using System.Runtime.Serialization;

namespace ZENMETRA.Common.Types.Settings
{
    /// <summary>
    /// Serializable and data contract both, so the member order matters to stored and sent values.
    /// </summary>
    [Serializable]
    [DataContract( Name = "NSettingType", Namespace = "http://www.vendor.example/ZENMETRA/" )]
    public enum NSettingType
    {
        /// <summary>
        /// The default value
        /// </summary>
        [EnumMember]
        Default,

        [EnumMember]
        Connection,

        /// <summary>
        /// Connection string shown to the user, as opposed to ConnectionString.
        /// </summary>
        [EnumMember]
        DisplayConnectionString,

        [EnumMember]
        ConnectionString,
        
        [EnumMember]
        File,

        /// <summary>
        /// Means this is a directory local path
        /// </summary>
        [EnumMember]
        Folder,

        /// <summary>
        /// Means that this is a settings with database type of Sql,Oracle
        /// </summary>
        [EnumMember]
        DbType,

        /// <summary>
        /// Marks a value to be masked when shown.
        /// </summary>
        [EnumMember]
        Password,

        [EnumMember]
        RestConnection,

        [EnumMember]
        Mail
    }
}
