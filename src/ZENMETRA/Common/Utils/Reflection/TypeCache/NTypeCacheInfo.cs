/*
 * Key for a type cache, built from a base type name and optional generic argument names. The
 * constructor stores the names, joins the arguments with commas and resolves the resulting Type at
 * once. A key therefore cannot be created when a generic argument fails to resolve. Hash code and
 * equality use only the names with spaces removed, so keys that name the same type with different
 * spacing match.
 */
using ZENMETRA.Common.Localization.Resource;
using ZENMETRA.Common.Utils.Extensions;
using System;
using System.Collections.Generic;

namespace ZENMETRA.Common.Utils.Reflection.TypeCache
{
    /// <summary>
    /// Type cache key
    /// </summary>
    public sealed class NTypeCacheInfo : IEquatable<NTypeCacheInfo>
    {
        public string[] InnerTypes { get; private set; }
        public string BaseType { get; private set; }

        public string MergedInnerTypes { get; private set; }

        /// <summary>
        /// InnerType with potential generics
        /// </summary>
        public Type ResultingType { get; private set; }

        /// <summary>
        /// Check if it's generic
        /// </summary>
        /// <returns></returns>
        private bool IsGeneric()
        {
            return !InnerTypes.IsNullOrEmpty();
        }

        /// <summary>
        /// Construct full type
        /// </summary>
        /// <returns></returns>
        private Type BuildType()
        {

            // Type.GetType returns null for an unknown name, so a non-generic key whose BaseType
            // cannot be resolved ends up with a null ResultingType.
            var outerType = Type.GetType(BaseType);
            if(IsGeneric())
            {
                List<Type> paramTypes = new List<Type>();
                foreach (var typeStr in InnerTypes)
                {
                    // Every argument must resolve; otherwise the exception message is a translated
                    // TypeInfoNotFound text naming the failing string.
                    var typeResolved = Type.GetType(typeStr);
                    if (typeResolved.NotAssigned())
                        throw new Exception(Translator.Translate(ResourceEnum.TypeInfoNotFound, true, typeStr).Value);

                    paramTypes.Add(typeResolved);
                }

                // BaseType must name an open generic with as many parameters as InnerTypes. For
                // example, "System.Collections.Generic.List`1" with {"System.Int32"} gives
                // List<int>.
                return outerType.MakeGenericType(paramTypes.ToArray());
            }
            
            return outerType;
        }

        /// <summary>
        /// Union of BaseType and merged InnerTypes without spaces
        /// </summary>
        /// <returns></returns>
        private string GetFullType()
        {
            // For example, BaseType "List`1" with inner types {"System.Int32"} gives
            // "List`1,System.Int32", and a non-generic "System.String" gives "System.String,".
            return BaseType.Replace(" ", "") + "," + MergedInnerTypes.Replace(" ", "");
        }

        public NTypeCacheInfo(string outerType, string[] innerTypes)
        {
            this.BaseType = outerType;
            this.InnerTypes = innerTypes;
            this.MergedInnerTypes = MergeInnerTypes(innerTypes);
            this.ResultingType = BuildType();
        }

        public static string MergeInnerTypes(string[] innerTypes)
        {
            // A null array gives an empty string, and an empty array also yields an empty string
            // through Join, so both hash the same way.
            if (!innerTypes.Assigned())
                return "";

            return string.Join(",", innerTypes);
        }

        public override int GetHashCode()
        {
            return GetFullType().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // The comparison is an ordinal string comparison, so names that differ only in letter
            // case make distinct keys.
            return GetFullType().Equals(((NTypeCacheInfo)obj).GetFullType());
        }

        bool IEquatable<NTypeCacheInfo>.Equals(NTypeCacheInfo other)
        {
            return GetFullType().Equals(other.GetFullType());
        }
    }

}
