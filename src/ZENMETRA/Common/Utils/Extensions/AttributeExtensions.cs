/*
 * Reads metadata attributes from an assembly: two custom security attributes that hold Guid
 * values, plus the standard description, title and product attributes. Each getter reads only the
 * first matching attribute. When the assembly lacks the attribute, FirstOrDefault yields null and
 * the Assigned() check returns null instead of reading a member. GetSecurityInfo gathers four of
 * these values into one SecurityInfoAttributeDTO.
 */
using System;
using System.Reflection;
using System.Linq;
using ZENMETRA.Common.Attributes;

namespace ZENMETRA.Common.Utils.Extensions
{
    /// <summary>
    /// Class for protected ZENMETRA Attribute extraction
    /// </summary>
    public static class AttributeExtensions
    {
        public static Guid? GetSecurityId(this Assembly assembly)
        {
            // The nullable Guid return lets callers tell a missing attribute apart from a present
            // one, whatever value it carries.
            var attr = assembly.GetCustomAttributes<ZENMETRASecurityIdAttribute>().FirstOrDefault();
            if (!attr.Assigned())
                return null;
            return attr.SecurityId;
        }

        public static Guid? GetSecuritySecret(this Assembly assembly)
        {
            var attr = assembly.GetCustomAttributes<ZENMETRASecuritySecretAttribute>().FirstOrDefault();
            if (!attr.Assigned())
                return null;
            return attr.SecuritySecret;
        }

        public static string GetAppDescription(this Assembly assembly)
        {
            var attr = assembly.GetCustomAttributes<AssemblyDescriptionAttribute>().FirstOrDefault();
            if (!attr.Assigned())
                return null;
            return attr.Description;
        }

        public static string GetAppTitle(this Assembly assembly)
        {
            var attr = assembly.GetCustomAttributes<AssemblyTitleAttribute>().FirstOrDefault();
            if (!attr.Assigned())
                return null;
            return attr.Title;
        }

        public static string GetAppProduct(this Assembly assembly)
        {
            var attr = assembly.GetCustomAttributes<AssemblyProductAttribute>().FirstOrDefault();
            if (!attr.Assigned())
                return null;
            return attr.Product;
        }



        /// <summary>
        /// The DTO receives the Id, Secret, Description and Product, each null when its attribute
        /// is absent. The title from GetAppTitle is not copied into it.
        /// </summary>
        public static SecurityInfoAttributeDTO GetSecurityInfo(this Assembly assembly)
        {
            return new SecurityInfoAttributeDTO
            {
                SecurityId = assembly.GetSecurityId(),
                SecuritySecret = assembly.GetSecuritySecret(),
                Description = assembly.GetAppDescription(),
                Product = assembly.GetAppProduct()                
            };
        }
    }
}
