/*
 * The device's language and country, from the process's culture; English when the culture names
 * no language.
 */
using System.Globalization;

public class PlatformStatus {
    public static string CurrentLanguage() {
        string language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        return language == "iv" ? "en" : language;
    }

    public static string CountryCode() {
        string name = CultureInfo.CurrentCulture.Name;
        return name.Contains("-") ? name.Substring(name.LastIndexOf('-') + 1) : "";
    }
}
