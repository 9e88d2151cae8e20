/*
 * Switches the application's language: a Linguagem value's enum description is read as an IETF
 * tag, and the resulting culture is applied to the generated resource class and to the current
 * thread's formatting and UI culture.
 */
using Launcher.Share;
using Launcher.Share.Extensions;
using log4net;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Threading;

namespace Launcher.Helper
{
    public static class LocaleHelper
    {
        public static void SetLocaleCulture(Linguagem lang, ILog log)
        {
            try
            {
                var cultureCode = lang.GetEnumDescription();
                var culture = CultureInfo.GetCultureInfoByIetfLanguageTag(cultureCode);
                if (culture != null)
                {
                    log.Debug($"Obtendo cultura {JsonConvert.SerializeObject(culture)}");
                    Core.Resources.Language.Culture = culture;

                    Thread.CurrentThread.CurrentCulture = culture;
                    Thread.CurrentThread.CurrentUICulture = culture;
                }
            }
            catch (Exception ex)
            {
                // A tag the framework doesn't recognise throws; it is logged here and the culture
                // already in effect stays.
                log.Error(ex);
            }
        }
    }
}
