/*
 * Checks localized text lookup: with Spanish as the host language, each listed key resolves to a
 * translation and an unknown key comes back unchanged; with French, texts come out in English,
 * checked through a popup label and by direct lookup.
 */
using UnityEngine;
using Xunit;

/// <summary>J5: the texts (Resources Localization/texts) in the player's language.</summary>
public class TextsTests : GameTest
{
	static readonly string[] Keys =
	{
		"back_home", "conection_store_failed", "image_saved", "image_saved_failed", "purcharse_done", "purcharse_failed",
		"restore_purchase", "store", "clothes_maked", "congratulations", "internet_disable", "text_a_babe", "text_twins_babe"
	};

	[Fact]
	public void EveryTextTheCodeAsksForComesInTheSystemLanguage()
	{
		Host.Language = SystemLanguage.Spanish;
		LocalizationManager texts = LocalizationManager.getInstance();
		// A key equal to its own result means no text was found, as the unknown-key check below
		// relies on.
		foreach (string key in Keys) Assert.NotEqual(key, texts.GetText(key));
		Assert.Equal("¿Volver a la pantalla de inicio?", texts.GetText("back_home"));
		Assert.Equal("Lo sentimos, no se pudo guardar la foto.", texts.GetText("image_saved_failed"));
		Assert.Equal("no_such_text", texts.GetText("no_such_text"));
	}

	[Fact]
	public void AnotherLanguageGetsEnglishWithItsQuotedComma()
	{
		Host.Language = SystemLanguage.French;
		// Builds the popUpInfo/popUp/text hierarchy whose label is later found by path.
		Host.Prefabs["popUpInfo"] = () =>
		{
			GameObject info = Make("popUpInfo", null, typeof(popUpInfo));
			Make("text", Make("popUp", info), typeof(UILabel));
			return info;
		};
		Host.Build(() => Make("UI Root", null, typeof(UIRoot), typeof(UIManager)));
		GameObject.Find("UI Root").SendMessage("saveImageToPhotoAlbumFailedEvent", "denied");
		// The expected English text holds a comma, which must come through whole.
		Assert.Equal("Sorry, the picture could not be saved.", GameObject.Find("UI Root/popUpInfo/popUp/text").GetComponent<UILabel>().text);
		Assert.Equal("Store", LocalizationManager.getInstance().GetText("store"));
	}
}
