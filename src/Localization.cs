/*
 * Looks up text from a tab-separated embedded resource, loaded on the first lookup. Each line
 * holds a key, then one column per language in the order of languages.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

public static class Localization
{
	private static readonly string[] languages = { "ru", "en", "po" };

	private static Dictionary<string, string[]> strings;

	/// <summary>
	/// Index 1 selects the second code, "en", until setLanguageCode is called.
	/// </summary>
	private static int languageIndex = 1;

	public static void setLanguageCode(string code)
	{
		// A code not in the list gives -1, and from then on every lookup returns its key.
		languageIndex = System.Array.IndexOf(languages, code);
	}

	public static string getLocalizedString(string key)
	{
		if (strings == null)
		{
			Load();
		}
		string[] values;
		// The key itself comes back when no translation exists. For example, a line with only a
		// key and one column has length 2, so English (index 1) checks 2 >= 2 and returns the key.
		if (key == null || languageIndex < 0 || !strings.TryGetValue(key, out values) || languageIndex + 1 >= values.Length)
		{
			return key;
		}
		return values[languageIndex + 1];
	}

	private static void Load()
	{
		strings = new Dictionary<string, string[]>();
		Stream stream = typeof(Localization).Assembly.GetManifestResourceStream("Localization.txt");
		if (stream == null)
		{
			return;
		}
		using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
		{
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				// A literal backslash-n in the file becomes a real newline.
				string[] values = line.TrimEnd('\r').Replace("\\n", "\n").Split('\t');
				if (values.Length > 1 && values[0].Length > 0)
				{
					strings[values[0]] = values;
				}
			}
		}
	}
}
