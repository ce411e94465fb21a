/*
 * Defines the serializable classes for the home collection JSON. The top-level list holds a
 * default config id, image folders, an images version and config items. Each item has normal and
 * soft-launch sets of buttons, in-game promo buttons and special pop-ups. The ScriptableObject
 * keeps a local JSON TextAsset and the parsed list. It fills the list from JSON with LitJson,
 * looks up items by id with a fallback to the default, and writes the list back out as JSON.
 */
using System.Text;
using UnityEngine;
using LitJson;

[System.Serializable]
public class HomeCollectionConfigList
{
	public string defaultConfigId;
	
	public string imagePath1;
    public string imagePath2;
    public string imagePath3;
    public string imagePath4;
    public string imagePath5;
	public string imagePathPromotions;
	public string imagePathIngamePromoButton;
	public string imagePathIngamePromoPopUp;
	public string imagePathSpecialPromoPopUp;
	public string imagesVersion;
	public string[] promoImageLanguages;
	
	/// <summary>
	/// GetHomeCollectionConfig searches these entries by id.
	/// </summary>
	public HomeCollectionConfigItem[] configList;
}

[System.Serializable]
public class HomeCollectionConfigItem
{
	public string id;
	public string template;
	public int numberOfButtons;
	public HCConfigButton[] buttons;
	public string softLaunchLanguage;
	public string[] softLaunchTimezones;
	public string softLaunchTemplate;
	public int softLaunchNumberOfButtons;
	public HCConfigButton[] softLaunchButtons;
	public bool ingamePromoActive;
	public string ingamePromoPosition;
	public IngamePromoButton[] ingamePromoButtons;
	public IngamePromoButton[] softLaunchIngamePromoButtons;
	public bool specialPromoPopUpActive;
	public SpecialPromoPopUp[] specialPromoPopUps;
	public SpecialPromoPopUp[] softLaunchSpecialPromoPopUps;
}

[System.Serializable]
public class HCConfigButton
{
	public string image;
	public string url;
	public string scheme;
	public string promotionImage;
	public bool installed;
}

[System.Serializable]
public class IngamePromoButton
{
	public string image;
	public string popUpImage;
	public string url;
	public string scheme;
	public bool special;
	public IngamePromoButtonPosition position;
}

[System.Serializable]
public class SpecialPromoPopUp
{
	public string image;
	public string url;
	public string scheme;
	public bool special;
}

public class HomeCollectionConfigAsset : ScriptableObject
{
	public TextAsset			localConfig;
	public HomeCollectionConfigList configList;
	
	/// <summary>
	/// An empty id returns the default. An unknown id returns the default, or null when
	/// useDefaultIfDoesNotExist is false, as it is for the default id itself, so a missing default
	/// gives null. A missing list returns null.
	/// </summary>
	public HomeCollectionConfigItem GetHomeCollectionConfig(string id, bool useDefaultIfDoesNotExist=true)
	{
		if (string.IsNullOrEmpty(id))
		{
			return useDefaultIfDoesNotExist ? GetDefaultHomeCollectionConfig() : null;
		}
		
		HomeCollectionConfigItem homecollBuilder = null;
		
		if (this.configList != null && this.configList.configList != null)
		{
			for (int i=0; i<this.configList.configList.Length; ++i)
			{
				// Ordinal, case-sensitive comparison, and the first match wins when ids repeat.
				if (id == this.configList.configList[i].id)
				{
					homecollBuilder = this.configList.configList[i];
					Debug.Log(string.Format("[HomeCollectionConfigAsset] Using config {0}", id));
					break;
				}
			}
			
			if (homecollBuilder == null)
			{
				Debug.LogWarning(string.Format("[HomeCollectionConfigAsset] HomeCollectionConfig {0} does not exist", id));
				
				// The fallback calls the default lookup with the flag false, so at most one extra
				// lookup runs and it cannot recurse again.
				if (useDefaultIfDoesNotExist == true)
				{
					homecollBuilder = GetDefaultHomeCollectionConfig();
				}
			}
		}
		
		return homecollBuilder;
	}

	public HomeCollectionConfigItem GetDefaultHomeCollectionConfig()
	{
		// Reads defaultConfigId directly, so configList must already be set when this is called.
		return GetHomeCollectionConfig(this.configList.defaultConfigId, false);
	}
	
	public void ImportFromLocalConfig()
	{
		if (this.localConfig == null)
		{
			// A missing asset leaves the current configList untouched.
			Debug.LogWarning("[HomeCollectionConfig] localConfig == NULL");
			return;
		}
		
		string text = this.localConfig.text;
		// The success flag is discarded here, and a parse failure only logs a warning.
		ImportFromJsonString(text);
	}
	
	public bool ImportFromJsonString(string json)
	{	
		HomeCollectionConfigList cl;
		// Only JsonException is caught; malformed text returns false and keeps the previous list.
		try {
			cl = JsonMapper.ToObject<HomeCollectionConfigList>(json);
		} catch(JsonException e) {
			Debug.LogWarning(string.Format("[HomeCollectionConfig] {0}", e.Message));
			return false;
		}
		
		// Replaces the whole list rather than merging items into it.
		this.configList = cl;
		
		return true;
	}
	
	public void SaveAsJson(string path)
	{
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		// Writes indented, multi-line JSON instead of one compact line.
		writer.PrettyPrint = true;
		
		JsonMapper.ToJson(this.configList, writer);
		string json = sb.ToString();
		
		IOUtils.WriteFile(path, json);
	}
}
