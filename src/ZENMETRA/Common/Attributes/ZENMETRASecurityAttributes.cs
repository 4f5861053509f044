using System;

namespace ZENMETRA.Common.Attributes
{
    /// <summary>
    /// Assembly attribute carrying the application's security id, given as Guid text.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    public sealed class ZENMETRASecurityIdAttribute : Attribute
    {
        public Guid SecurityId { get; private set; }

        public ZENMETRASecurityIdAttribute(string securityId)
        {
            this.SecurityId = new Guid(securityId);
        }
    }

    /// <summary>
    /// Assembly attribute carrying the application's security secret, given as Guid text.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    public sealed class ZENMETRASecuritySecretAttribute : Attribute
    {
        public Guid SecuritySecret { get; private set; }

        public ZENMETRASecuritySecretAttribute(string securitySecret)
        {
            this.SecuritySecret = new Guid(securitySecret);
        }
    }

    public class SecurityInfoAttributeDTO
    {
        public Guid? SecurityId { get; set; }
        public Guid? SecuritySecret { get; set; }
        public string Description { get; set; }
        public string Product { get; set; }
    }
}
