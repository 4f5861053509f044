/*
 * Holds one process-wide ILanguageContext. SetLanguageContext replaces it for every thread.
 * GetLanguageContext returns it, or a shared DefaultLanguageContext while none is set or after
 * null is passed.
 */
using ZENMETRA.Common.Localization.Attributes;
using ZENMETRA.Common.Utils.Extensions;
using System.Collections.Concurrent;
using System.Resources;

namespace ZENMETRA.Common.Localization
{
    public sealed class NLanguageResourceManager
    {
        private static ILanguageContext _defaultLanguagecontext = new DefaultLanguageContext();
        private static ILanguageContext _currentLanguageContext = null;

        public static void SetLanguageContext(ILanguageContext context)
        {
            _currentLanguageContext = context;
        }

        public static ILanguageContext GetLanguageContext()
        {
            if (_currentLanguageContext != null)
            {
                return _currentLanguageContext;
            }
            return _defaultLanguagecontext;
        }
    }
}
