using ZENMETRA.Common.Localization.Extensions;
using System.Threading;

namespace ZENMETRA.Common.Localization
{
    /// <summary>
    /// Context for setting and getting the current language
    /// </summary>
    public class DefaultLanguageContext : ILanguageContext
    {
        /// <summary>
        /// set current language
        /// </summary>
        /// <param name="language">language</param>
        public virtual void SetCurrentLanguage(LanguageTypeEnum language)
        {
            // Only the UI culture is set; number and date formatting follow CurrentCulture, which
            // this leaves unchanged.
            Thread.CurrentThread.CurrentUICulture = language.ToCultureInfo();
        }

        /// <summary>
        /// gets current language
        /// </summary>
        /// <returns></returns>
        public virtual LanguageTypeEnum GetCurrentLanguage()
        {
            // Any culture that maps to no language comes back as Turkish, so the round trip is
            // lossy for unknown cultures.
            return Thread.CurrentThread.CurrentUICulture.CultureInfoToLanguageTypeEnum();
        }
    }
}
