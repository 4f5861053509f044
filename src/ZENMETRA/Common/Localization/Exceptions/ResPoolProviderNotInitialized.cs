/*
 * Thrown when the resource pool is used before a provider is set; its message is the translated
 * ResourcePoolProviderNotInitialized text, formatted with the provider interface name.
 */
using System;
using ZENMETRA.Common.Localization.ResourcePool;
using ZENMETRA.Common.Localization.Exceptions;
using ZENMETRA.Common.Localization.Resource;

namespace ZENMETRA.Common.Localization.Exceptions
{
    public class ResPoolProviderNotInitialized : Exception
    {
        public ResPoolProviderNotInitialized() : base(string.Format(NLanguageResource.Translate(ResourceEnum.ResourcePoolProviderNotInitialized), typeof(INLanguageResourcePoolProvider).Name))
        {
            
        }
    }
}
