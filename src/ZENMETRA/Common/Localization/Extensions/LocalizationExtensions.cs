/*
 * Maps LanguageTypeEnum values to and from CultureInfo through attributes on the enum members. It
 * also swaps Turkish letters for ASCII or Latin-1 lookalikes, and reads day and month names from a
 * culture. The attribute that drives the culture mapping depends on
 * NLanguageResourcePoolManager.CheckForInitialization(false). Both directions switch attributes
 * together, so a round trip uses the same values. A language or culture with no mapping resolves
 * to Turkish.
 */
using ZENMETRA.Common.Localization.Attributes;
using ZENMETRA.Common.Utils.Extensions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace ZENMETRA.Common.Localization.Extensions
{
    public static class LocalizationExtensions
    {
        public static CultureInfo ToCultureInfo(this LanguageTypeEnum langType)
        {
            // Before the pool manager reports initialization, the extension attribute names the
            // culture. A member without it, or with an empty value, yields the "tr" culture.
            if (!ResourcePool.NLanguageResourcePoolManager.CheckForInitialization(false))
            {
                NLanguageExtensionAttribute attr = langType.GetCustomAttribute<NLanguageExtensionAttribute>(true);
                if (attr.NotAssigned() || string.IsNullOrEmpty(attr.Extension))
                {
                    return new CultureInfo("tr");
                }

                return new CultureInfo(attr.Extension);
            }

            // Once initialized, the culture-name attribute is used instead, with the same "tr"
            // fallback.
            NLanguageCultureNameAttribute cattr = langType.GetCustomAttribute<NLanguageCultureNameAttribute>(true);
            if (cattr.NotAssigned() || string.IsNullOrEmpty(cattr.Extension))
            {
                return new CultureInfo("tr");
            }

            return new CultureInfo(cattr.Extension);
        }

        public static LanguageTypeEnum CultureInfoToLanguageTypeEnum(this CultureInfo culture)
        {
            // Chooses the same attribute type that ToCultureInfo would use in the current
            // initialization state.
            if (ResourcePool.NLanguageResourcePoolManager.CheckForInitialization(false))
            {
                return Inner_CultureInfoToLanguageTypeEnum<NLanguageCultureNameAttribute>(culture);
            }
            return Inner_CultureInfoToLanguageTypeEnum<NLanguageExtensionAttribute>(culture);
        }

        private static LanguageTypeEnum Inner_CultureInfoToLanguageTypeEnum<T>(CultureInfo culture) where T : NLanguageTypeAttribute
        {
            // Turkish is checked first, so "tr" or "tr-TR" returns Turkish without scanning the
            // enum.
            if (culture.Name.StartsWith("tr"))
            {
                return LanguageTypeEnum.Turkish;
            }

            // Members are tried in the order Enum.GetValues returns them, and the first whose
            // attribute value is a prefix of the culture name wins. For example, "en-GB" matches a
            // member whose value is "en". If nothing matches, the result falls through to Turkish.
            foreach (Enum lgEnum in Enum.GetValues(typeof(LanguageTypeEnum)).ToList<Enum>())
            {
                T attr = lgEnum.GetCustomAttribute<T>(true);
                if (!attr.NotAssigned() && !attr.Extension.NotAssigned() && culture.Name.StartsWith(attr.Extension))
                {
                    return (LanguageTypeEnum)lgEnum;
                }
            }
            return LanguageTypeEnum.Turkish;
        }

        /// <summary>
        /// Ingilizce olmayan tum karakterleri ingilizceye cevirir. Ondalık sayi formatindan etkilenmemek icin , (virgül) norktası korunuyor.
        /// </summary>
        public static string ConvertToEnglish(this string s)
        {
            // Null is returned unchanged. Each replacement swaps one character for one, so length
            // and all other characters, commas included, are kept; for example, "Çığ" becomes
            // "Cig".
            if (s.NotAssigned())
            {
                return s;
            }

            return s.Replace('Ğ', 'G').Replace('Ü', 'U').Replace('Ş', 'S').Replace('İ', 'I').Replace('Ö',
                        'O').Replace('Ç', 'C').Replace('ğ', 'g').Replace('ü', 'u').Replace('ş', 's').Replace(
                            'ö', 'o').Replace('ç', 'c').Replace('ı', 'i');
        }

        public static string ConvertFromTurkish(string trEncodedStr)
        {
            if (trEncodedStr.NotAssigned())
            {
                return trEncodedStr;
            }

            // Swaps six Turkish letters (Ğ, Ş, İ and their lower-case forms) for Latin-1
            // lookalikes. ConvertToTurkish applies the opposite six swaps, so a string with none
            // of those Latin-1 letters survives a round trip.
            return trEncodedStr.Replace('Ğ', 'Ð').Replace('Ü', 'Ü').Replace('Ş', 'Þ').Replace('İ', 'Ý').Replace('Ö',
                        'Ö').Replace('Ç', 'Ç').Replace('I', 'I').Replace('ğ', 'ð').Replace('ü', 'ü').Replace('ş', 'þ').Replace(
                            'i', 'i').Replace('ö', 'ö').Replace('ç', 'ç').Replace('ı', 'ý');
        }

        public static char ConvertFromTurkish(char c)
        {
            return ConvertFromTurkish(c.ToString())[0];
        }

        public static string ConvertToTurkish(string latin1EncodedStr)
        {
            if (latin1EncodedStr.NotAssigned())
            {
                return latin1EncodedStr;
            }

            // Any Ð, Þ, Ý, ð, þ or ý already in the input is turned into a Turkish letter, even if
            // it was meant as Latin-1.
            return latin1EncodedStr.Replace('Ð', 'Ğ').Replace('Ü', 'Ü').Replace('Þ', 'Ş').Replace('Ý', 'İ').Replace('Ö',
                        'Ö').Replace('Ç', 'Ç').Replace('I', 'I').Replace('ð', 'ğ').Replace('ü', 'ü').Replace('þ', 'ş').Replace(
                            'i', 'i').Replace('ö', 'ö').Replace('ç', 'ç').Replace('ý', 'ı');
        }

        public static char ConvertToTurkish(char c)
        {
            return ConvertToTurkish(c.ToString())[0];
        }

        /// <summary>
        /// Replaces turkish specific alphabetical letters with english equivalents.
        /// </summary>
        /// <param name="turkish">Turkish string to convert.</param>
        /// <returns>English string without Turkish-specific letters.</returns>
        public static string ReplaceTurkishCharactersWithEnglish(string turkish)
        {
            // Uses the same letter mapping as ConvertToEnglish but has no null check, so the
            // argument must not be null.
            return turkish.Replace("İ", "I").Replace("Ö", "O").Replace("Ü", "U").Replace("Ç", "C").Replace("Ş", "S").Replace("Ğ", "G").Replace("ı", "i").Replace("ö", "o").Replace("ü", "u").Replace("ç", "c").Replace("ş", "s").Replace("ğ", "g");
        }

        public static string GetLocalizedDayOfWeek(DayOfWeek dow)
        {
            // DayNames starts at Sunday, matching the numeric DayOfWeek values, so Sunday (0)
            // gives the first name.
            return GetLocalizedDayOfWeeks()[(int)dow];
        }

        public static List<string> GetLocalizedDayOfWeeks()
        {
            // Names follow CurrentCulture, not the CurrentUICulture that DefaultLanguageContext
            // sets.
            return GetLocalizedDayOfWeeks(Thread.CurrentThread.CurrentCulture);
        }

        public static List<string> GetLocalizedDayOfWeeks(CultureInfo culture)
        {
            return culture.DateTimeFormat.DayNames.ToList<string>();
        }

        public static string GetLocalizedMonthName(int monthIndex)
        {
            // The index is zero-based, so 0 gives January.
            return GetLocalizedMonthNames()[monthIndex];
        }

        public static List<string> GetLocalizedMonthNames()
        {
            return GetLocalizedMonthNames(Thread.CurrentThread.CurrentCulture);
        }

        public static List<string> GetLocalizedMonthNames(CultureInfo culture)
        {
            return culture.DateTimeFormat.MonthNames.ToList<string>();
        }
    }
}
