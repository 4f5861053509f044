/*
 * Exposes ResourceEnum translation as an extension, passing the flag and arguments unchanged to
 * NLanguageResourcePoolManager.TranslateLazy.
 */
using System;
using ZENMETRA.Common.Localization.ResourcePool;

namespace ZENMETRA.Common.Localization.Resource
{
    public static class Translator
    {
        public static Lazy<string> Translate(this ResourceEnum lang, bool showErrCodeIfExists = true, params object[] args)
        {
            return NLanguageResourcePoolManager.TranslateLazy(lang, showErrCodeIfExists, args);
        }
    }
}
