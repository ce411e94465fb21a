using UnityEngine;
using System.Collections;
using System.IO;
using System.Text;

/// <summary>
/// Texts come from one CSV resource whose header row names a column per language in upper case,
/// e.g. "ENGLISH"; the first column holds the key.
/// </summary>
public class LocalizationManager : ScriptableObject 
{
	public delegate void LanguageChangedHandler();
	public event LanguageChangedHandler onLanguageChanged;
	
	//Equivalencias en System.Enum SystemLanguage
	//Chino = 6, English = 10, French = 14, German = 15, Italian = 21, Japanese = 22, Spanish  = 34
	public SystemLanguage defaultLanguage = SystemLanguage.English;
	public string PathOnResources = "Localization/";
	public string TextFileName = "texts";
	public string TextFileSplitter = ",";
	
	/// <summary>
	/// Static state is shared by every instance, so loading a language through any instance
	/// replaces the texts for all.
	/// </summary>
	private static int currentLanguageIndex;
	private static Hashtable textTable;
	private static LocalizationManager m_instance;
	private static string currentLanguage = null;
	
	public static LocalizationManager getInstance()
	{
		if(m_instance == null)
		{
			m_instance = LocalizationManager.CreateInstance<LocalizationManager>();
			// Goes through the string overload, so a system language outside the mapped set falls
			// back to English; one without a column in the texts falls back to defaultLanguage.
			if (!m_instance.LoadLanguage( Application.systemLanguage.ToString().ToLower() ))
				m_instance.LoadLanguage( m_instance.defaultLanguage );
		}
		return m_instance;
	}
	
	public bool LoadLanguage(SystemLanguage language)
	{
		bool retBool = false;
		
		string newLanguage = System.Enum.GetName(typeof(SystemLanguage), language);
		
		// Reloads only when the language changes or the table is empty; otherwise returns false
		// even though texts are already loaded.
		if(currentLanguage != newLanguage || !hasLanguageLoaded())
		{
			currentLanguage = newLanguage;
			string m_strLangLoad = PathOnResources+TextFileName;
			TextAsset localizationTextAsset = (TextAsset)Resources.Load(m_strLangLoad, typeof(TextAsset));
			if (localizationTextAsset == null) {
				Debug.LogError("LocalizationManager.LoadLanguage("+currentLanguage+"): "+m_strLangLoad+" file not found");
				return retBool;
			}
			
			// Cleared before parsing, so a header without the requested language leaves the table
			// empty and returns false.
			if (textTable == null) textTable = new Hashtable();
			textTable.Clear();
			var reader = new StringReader(localizationTextAsset.text);
			var line = string.Empty;
			bool languageFound = false;
			
			// Leemos la cabecera y buscamos el los nombres de las columnas
			if ((line = reader.ReadLine()) != null) {
				string[] headerSplitted = line.Split(TextFileSplitter.ToCharArray());
				// The found column index stays in the static field and is used for every data row
				// below.
				for (currentLanguageIndex = 0; currentLanguageIndex < headerSplitted.Length; currentLanguageIndex++) {
					if (headerSplitted[currentLanguageIndex] == currentLanguage.ToUpper()) {
						languageFound = true;
						break;
					}
				}
			}
			
			if (languageFound) {
				// Guardamos en la tabla los textos del lenguaje seleccionado
				while((line=reader.ReadLine()) != null)
				{
					// Commas inside quotes are masked with '@' before splitting and restored
					// after, so a literal '@' in a text also becomes a comma.
					line = replaceCommasWhenQuotes(line);
					string[] vc = line.Split(TextFileSplitter.ToCharArray());
					for(int i=0;i<vc.Length;i++) {
						vc[i] = cleanSafeChars(vc[i]);
						vc[i] = cleanQuotes(vc[i]);
					}
					
					string keyString = vc[0];
					if (!string.IsNullOrEmpty(keyString)) {
						// The first occurrence of a key wins; later duplicates are logged and
						// dropped.
						if (textTable.ContainsKey(keyString))
						{
							Debug.LogError("LocalizationManager.LoadLanguage("+newLanguage+"): Duplicated key '"+keyString+"' on language: "+currentLanguage.ToUpper());
						} else {
							// Rows shorter than the language column are logged and skipped instead
							// of throwing.
							if (vc.Length > currentLanguageIndex) {
								string textString = vc[currentLanguageIndex];
								textTable.Add(keyString,textString);
							} else {
								Debug.LogError(vc[0]+" key in "+localizationTextAsset.name+" has empty value in the selected language"+currentLanguage);
							}
						}
					}
				}
				
				retBool = true;
				
				// Listeners are notified only after a successful load with the language column
				// present.
				if (onLanguageChanged != null) 
					onLanguageChanged();
			}
			reader.Close();
			localizationTextAsset = null; // permitimos su liberacion
			return( retBool );
		}
		return retBool;
	}
	
	public bool LoadLanguage(string _language)
	{
		return LoadLanguage( ToSystemLanguage(_language) );
	}
	
	/// <summary>
	/// Accepts two-letter codes or lowercase English names; any other value maps to English.
	/// </summary>
	public SystemLanguage ToSystemLanguage(string _language)
	{
		SystemLanguage language;
		switch (_language.ToLower()) {
		case "es": case "spanish":
			language = SystemLanguage.Spanish;
			break;
		case "en": case "english":
			language = SystemLanguage.English;
			break;
		case "fr": case "french":
			language = SystemLanguage.French;
			break;
		case "de": case "german":
			language = SystemLanguage.German;
			break;
		case "ch": case "chinese":
			language = SystemLanguage.Chinese;
			break;
		case "jp": case "japanese":
			language = SystemLanguage.Japanese;
			break;
		case "it": case "italian":
			language = SystemLanguage.Italian;
			break;
		default:
			language = SystemLanguage.English;
			break;
		}
		return language;
	}
	
	public string NormalizeLanguage(string _language)
	{
		return ToSystemLanguage(_language).ToString();
	}
	
	//Return true if the hashtable contains any text
	public bool hasLanguageLoaded()
	{
		if(textTable != null && textTable.Count > 0) {
			return true;
		}else{
			return false;
		}
	}
	
	public string getLanguageLoaded()
	{
		return currentLanguage;
	}
	
	/// <summary>
	/// A missing key or an empty translation returns the key itself; with no texts loaded the
	/// result is empty.
	/// </summary>
	public string GetText(string key)
	{
		if (hasLanguageLoaded())
		{
			if (textTable.ContainsKey(key))
			{
				string msg=(string)textTable[key];
				if(msg==string.Empty) return key;
				else return (string)textTable[key];
			}
			else
			{
				return key;
			}
		}
		
		return string.Empty;
	}

	public string GetText(string key, string tagToReplace, string newText)
	{
		string text = GetText(key);
		
		if (!string.IsNullOrEmpty(text)) {
			text = replaceTextTag(text, tagToReplace, newText);
		}
		
		return text;
	}
	
	/// <summary>
	/// Both arrays are read by the same index, so newTexts needs at least as many entries as
	/// tagsToReplace.
	/// </summary>
	public string GetText(string key, string[] tagsToReplace, string[] newTexts)
	{
		string text = GetText(key);

		if (!string.IsNullOrEmpty(text)) {
			for (int i=0; i<tagsToReplace.Length; i++) {
				text = replaceTextTag(text, tagsToReplace[i], newTexts[i]);
			}
		}

		return text;
	}
	
	/// <summary>
	/// Lines are separated by '|' in stored texts, e.g. "a|b|c" counts 3.
	/// </summary>
	public int GetTextLines(string key)
	{
		if (textTable != null)
		{
			if (textTable.ContainsKey(key))
			{
				string textString=(string)textTable[key];
				string[] vLines=textString.Split('|');
				return vLines.Length;
			}
			else
			{
				return 0;
			}
		}
		return 0;
	}
	
	private string replaceTextTag(string _text, string _tag, string _newText)
	{
		string newString = _text;
		if (newString.Contains(_tag)) {
			newString=newString.Replace(_tag, _newText);
		} else {
			Debug.LogError("LocalizationManager.replaceTextTag("+_text+", "+_tag+", "+_newText+"): Text not contain tag '"+_tag+"'");
		}
		return newString;
	}
	
	/// <summary>
	/// Solo se procesa el string si contiene alguna  ' al principio o final
	/// 
	/// El procesado de comas (para textos largos) es tal que:
    /// 1) Si hay comillas actua, sino no.
    /// 2) Busca solo en parejas, es decir, del la primera comilla a la segunda.
    /// 3) Busca comas ',' intermedios. Si hay los cambia por '@'.
    ///    A la hora de leer el texto, cambiamos @ por coma.
    ///    De esta forma podemos tener comas en el texto.
    ///
    /// De esta forma podemos escribir algo asi:
    /// 
    /// 0-key,"Es complicado por usted."
    /// 1-key2,"Esto es una coma (,), punto y coma (;), dos puntos (:), y una interrogación final (?)
    /// 
    /// La línea 0 lee como "Es complicado por usted." como esperabamos.
    /// En la línea 1 lee "Esto es una coma (,), punto y coma (;), dos puntos (:), y una interrogación final (?)"
    /// </summary>
    /// <param name="_str">_str.</param>
    private string replaceCommasWhenQuotes(string _str)
    {
    	//No existe las "no continuamos"
    	if ( !_str.Contains("\"") ) return _str;
    	
    	bool inMed = false; 
    	// Quotes toggle inside/outside state, so only separators between a pair are masked, e.g.
    	// k,"a,b" becomes k,"a@b".
    	for (int i = 0; i < _str.Length; i++ ) {
    		if ( _str[i].Equals('"') && !inMed ) {
    			inMed = true;
    		}
    		else if ( _str[i].Equals('"') && inMed) {
    			inMed = false;
    		}
    		else if ( _str[i].Equals( TextFileSplitter[0] ) && inMed) {
    			_str = ReplaceAt(_str, i, '@');
    		}
    	}
    	return _str;
    }
    
    /// <summary>
    /// Limpiamos los caracteres seguros '@' cambiamos por TextFileSplitter[0];
    /// </summary>
	/// <returns>The safe chars.</returns>
	/// <param name="_str">_str.</param>
	private string cleanSafeChars(string _str)
	{
		return _str.Replace('@', TextFileSplitter[0]);
	}
	
	/// <summary>
	/// Quitamos las comillas del final y del principio
	/// </summary>
	/// <returns>The quotes.</returns>
	/// <param name="_str">_str.</param>
	private string cleanQuotes(string _str)
	{
		// Removes every double quote in the field, not only the leading and trailing ones.
		return _str.Replace("\"", string.Empty);
	}
	public string ReplaceAt(string input, int index, char newChar)
    {
	    StringBuilder builder = new StringBuilder(input);
	    builder[index] = newChar;
	    return builder.ToString();
	}
	
}
