using System.Collections.Generic;

/// <summary>
/// The word table: a word id in each language the game offers. A language without the word falls back
/// to English, an unknown id to the id itself.
/// </summary>
public class WordResources
{
	static string[] languages = new string[] {
		"English", "French", "German", "Russian", "Portuguese", "Spanish", "Italian", "Turkish", "Korean", "Dutch", "Danish"
	};

	static Dictionary<string, string[]> words = new Dictionary<string, string[]>
	{
		{ "40012", new string[] { "Language", "Langue", "Sprache", "Язык", "Idioma", "Idioma", "Lingua", "Dil", "언어", "Taal", "Sprog" } },
		{ "40032", new string[] { "Choose a language", "Choisissez une langue", "Sprache wählen", "Выберите язык", "Escolha um idioma",
			"Elija un idioma", "Scegli una lingua", "Bir dil seçin", "언어를 선택하세요", "Kies een taal", "Vælg et sprog" } },
	};

	public static string GetWord(string key, string language)
	{
		string[] word;
		if (!words.TryGetValue(key, out word))
		{
			return key;
		}
		int index = System.Array.IndexOf(languages, language);
		return word[index < 0 ? 0 : index];
	}
}
