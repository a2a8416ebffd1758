/*
 * Looks up every key under the ru, en and po codes. Each text must differ from its key, and the ru
 * text must differ from the en text. An unknown key comes back unchanged.
 */
using Xunit;

public class LocalizationTests
{
	static readonly string[] Keys =
	{
		"play", "lang", "moregames", "exit", "loading", "start", "close", "target", "targettext0", "targettext1", "targettext2",
		"targettext3", "targettext4", "triggerstart", "targetskull", "hor1", "hor2", "hor1_posle", "hor2_posle", "hor3_posle",
		"hor4_posle", "trezv", "targetalkash", "endText", "endText2", "mainmenu", "replay", "quit", "replay?", "mainmenu?",
		"quit?", "yes", "no", "sens", "volume", "closeeyes", "trigchapeldo4", "trigchapelposle4"
	};

	[Fact]
	public void EveryKeyHasItsOwnTextInEachLanguage()
	{
		foreach (var key in Keys)
		{
			Localization.setLanguageCode("ru");
			var ru = Localization.getLocalizedString(key);
			Localization.setLanguageCode("en");
			var en = Localization.getLocalizedString(key);
			Localization.setLanguageCode("po");
			var po = Localization.getLocalizedString(key);
			// No language may return the bare key.
			Assert.DoesNotContain(key, new[] { ru, en, po });
			Assert.NotEqual(ru, en);
		}
		Assert.Equal("no such key", Localization.getLocalizedString("no such key"));
	}
}
