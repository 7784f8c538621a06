/*
 * Converts between the language enum and CultureInfo through one shared dictionary, and falls back
 * to English (en-US) when nothing matches.
 */
using System.Globalization;

namespace Jalnovik.AppComponent.DynamicDataGrid.Models;

public static class SupportedLanguageHelper
{
  public static readonly Dictionary<SupportedLanguage, CultureInfo> LanguageMap =
    new()
    {
      [SupportedLanguage.Arabic] = new CultureInfo("ar"),
      [SupportedLanguage.ChineseSimplified] = new CultureInfo("zh-Hans"),
      [SupportedLanguage.English] = new CultureInfo("en-US"),
      [SupportedLanguage.French] = new CultureInfo("fr"),
      [SupportedLanguage.Russian] = new CultureInfo("ru"),
      [SupportedLanguage.Spanish] = new CultureInfo("es")
    };

  public static SupportedLanguage ToSupportedLanguage(CultureInfo culture)
  {
    // Returns the first entry whose full culture name or two-letter language code matches; for
    // example fr-CA matches fr by the code fr and gives French.
    foreach (var kv in LanguageMap)
    {
      if (string.Equals(kv.Value.Name, culture.Name, StringComparison.OrdinalIgnoreCase)
          || string.Equals(kv.Value.TwoLetterISOLanguageName,
            culture.TwoLetterISOLanguageName,
            StringComparison.OrdinalIgnoreCase))
      {
        return kv.Key;
      }
    }

    return SupportedLanguage.English; // default fallback
  }

  public static CultureInfo ToCultureInfo(
      SupportedLanguage language)
  {
    // Every enum member has an entry, so the fallback is reached only for a value outside the
    // declared members, such as a cast integer.
    return LanguageMap.TryGetValue(language, out var culture)
      ? culture
      : new CultureInfo("en-US");
  }
}
