/*
 * Localized texts. I18N holds the texts of the loaded language, which the server sends, and gives
 * the key itself for a text it lacks. I18NModule._ looks a text up and puts its arguments in place
 * of %0, %1 and so on.
 */
using Boo.Lang;

public class I18N {
    public static Hash texts = new Hash();

    public static string Text(string key) { return texts[key] as string ?? key; }
}

public static class I18NModule {
    public static string _(string s) { return I18N.Text(s); }

    public static string _(string s, object[] args) {
        string text = I18N.Text(s);
        // From the last argument down, so that %1 does not take the start of %10.
        for (int i = args.Length - 1; i >= 0; i--) text = text.Replace("%" + i, "" + args[i]);
        return text;
    }
}
