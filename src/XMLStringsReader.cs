/*
 * Static string table read from XML text assets under Resources. LoadLocalization first resolves a
 * language code through SetLanguage, which uses IsExists to check for a "values-<code>" file and
 * otherwise falls back to "default". It then reads every string element into two parallel lists,
 * one of names and one of values. GetString looks up a name in those lists and loads the current
 * language first if no table exists yet. All state is static, so each load replaces the table for
 * every caller.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Xml;
using System.IO;

/**
 *	Script Description:	Read strings.xml file located in Resources folder.
*/
public class XMLStringsReader {
  
	/// <summary>
	/// When true, the load path and language choices are logged. The warning about a missing custom
	/// language is logged regardless.
	/// </summary>
	private static 	bool   	DEBUG 				= false;
	private static  string	BASE_FILE 			= "strings";
	private static 	string 	BASE_PATH 			= "Localization/";
	/// <summary>
	/// After SetLanguage this holds a system code, a custom code or "default". Before any load it
	/// is "auto".
	/// </summary>
	private static	string 	LANGUAGE_CODE 		= "auto";
	private static 	string   langFolderName   	= string.Empty;
	/// <summary>
	/// Computed once, when the class is initialized, from Application.systemLanguage.
	/// </summary>
	private static 	string   systemLangCode  	= ConvertSystemLangToCode(Application.systemLanguage);
	
	private static XmlTextReader xmlReader;
	/// <summary>
	/// Parallel lists: the name at index i pairs with the value at index i of dataArrayList.
	/// </summary>
	private static ArrayList nameArrayList;
	private static ArrayList dataArrayList;

	/**
	  * If you want use custom language, you must set pLangCode this method.
	  * @param pLangCode for example. "auto" or "system" -->Automatically find system language, "en" -->English, "es"--> Spanish.
		  For more code, please refer below link.
		  https://developer.apple.com/library/ios/documentation/MacOSX/Conceptual/BPInternational/LanguageandLocaleIDs/LanguageandLocaleIDs.html 
	  */
	public static void LoadLocalization (string pLangCode) 
	{
		// Example: "auto" on an English system that has a values-en file resolves to "en", giving
		// the path Localization/values-en/strings. "default" uses Localization/values/strings.
		SetLanguage(pLangCode);
		if(LANGUAGE_CODE.Equals("default")) 
		{
			langFolderName = string.Empty;
		}
		else 
		{
			// A non-default code becomes a folder suffix, so "en" gives "-en" and the folder
			// values-en.
			langFolderName = "-" + LANGUAGE_CODE;
		}

		if(DEBUG) {
			Debug.Log("Loading data from: " + BASE_PATH + "values" + langFolderName + "/" + BASE_FILE);
		}

	  	TextAsset resource = Resources.Load(BASE_PATH  + "values" + langFolderName + "/" + BASE_FILE)as TextAsset;
		
		//XmlReader Created from resource
		StringReader sr = new StringReader(resource.text);
		xmlReader = new XmlTextReader(sr);
		// A null XmlResolver stops the reader from resolving external resources such as DTDs.
		xmlReader.XmlResolver = null;

		//nameArrayList to collect all string names
		nameArrayList = new ArrayList();
		//dataArrayList to collect all string value
		dataArrayList = new ArrayList();

		// XMLReader started to read		
		if(xmlReader!=null)
		{
			xmlReader.MoveToFirstAttribute();
			while(xmlReader.Read()) 
			{
				// Only elements named string are collected, keyed by their name attribute.
				// Duplicate names are all kept, but GetString returns the first one.
				if(xmlReader.Name =="string")
				{
					nameArrayList.Add(xmlReader.GetAttribute("name"));
					string value = xmlReader.ReadString();
					// The order matters. Real line breaks in the XML become spaces first, and only
					// then do literal backslash-n sequences become newlines, so wrapped source
					// text joins into one line while an escaped \n splits it.
					value = value.Replace("\n", " ");
					value = value.Replace("\\n", "\n");
					dataArrayList.Add(value);
				}
			}
		} 
		else 
		{
			Debug.LogError("Reading error");
		}
	}

	/// <summary>
	/// Reloads only when the requested code differs from the resolved LANGUAGE_CODE. Once a
	/// language has loaded, "auto", "system" or a missing code never matches it, so each of these
	/// calls reloads.
	/// </summary>
	public static string GetString(string pLangCode, string pName)
	{
		if(pLangCode.Equals(LANGUAGE_CODE))
		{
			return GetString(pName);
		}

		LoadLocalization(pLangCode);
		return GetString(pName);
	}   

	/**
	  *  Sample Usage: XMLStringsReader.GetString("app_name");
	  *  Collect the string value from arrays with the name.
	  */
	public static string GetString(string pName) 
	{
		// Lazy load: the current LANGUAGE_CODE is loaded, which before any load is "auto" and so
		// resolves from the system language.
		if(dataArrayList == null)
		{
			Debug.LogError("Please call the 'loadLocalizationStrings(string pLangCode)' method for custom language selection. Loading 'auto'.");
			LoadLocalization(LANGUAGE_CODE);
		}

		// Linear scan in load order, returning the first value whose name matches exactly and
		// case-sensitively.
		for(int i=0;i<dataArrayList.Count;i++) 
		{
			if(nameArrayList[i].Equals(pName)) 
			{
				return(string)dataArrayList[i];
			}
		}
		// Without a match, the error names the file that was searched, and null is returned.
		Debug.LogError("There is no string with name: "+pName + ". Check the '" + BASE_PATH  + "values" + langFolderName + "/" + BASE_FILE + "'");
		return null;
	}

	public static string GetLangCode() 
	{
		return LANGUAGE_CODE;
	}

	private static void SetLanguage(string pLangCode) 
	{
		// "system" and "auto" behave the same here: either one uses systemLangCode if its file
		// exists.
		if(pLangCode.Equals("system") || pLangCode.Equals("auto")) 
		{
			if(IsExists(systemLangCode)) 
			{
				if(DEBUG) Debug.Log("System language with code '" + systemLangCode + "' is found. System language will be used. ");
				LANGUAGE_CODE = systemLangCode;
			}
			else 
			{
				if(DEBUG) Debug.LogWarning("System language with code '" + systemLangCode + "' not found. Default language will be used.");
				LANGUAGE_CODE = "default";
			}	
		}
		else 
		{
			if(IsExists(pLangCode)) 
			{
				if(DEBUG) Debug.Log("Custom language with code '" + pLangCode + "' is found. Custom language will be used.");
				LANGUAGE_CODE = pLangCode;
			}
			else 
			{
				// IsExists looks for a values-default file, so an explicit "default" lands here
				// and skips the warning.
				if(!pLangCode.Equals("default")) 
				{
					Debug.LogWarning("Custom language with code '" + pLangCode + "' not found. Default language will be used.");
				}
				LANGUAGE_CODE = "default";
			}
		}
	}

	private static bool IsExists(string code) 
	{
		// Probes for the file itself rather than the folder; code "tr", for example, checks
		// Localization/values-tr/strings.
		TextAsset resource = Resources.Load(BASE_PATH + "values-" + code + "/" + BASE_FILE) as TextAsset;
		if(resource != null) {
			return true;
		}
		return false;
	}

	/**
	  * For more information, you must go below link
	  * http://docs.unity3d.com/ScriptReference/SystemLanguage.html
	  */
	private static string ConvertSystemLangToCode(SystemLanguage lang) 
	{
		// Maps Unity's SystemLanguage to a short code, and any language not listed, including
		// unknown, maps to "default".
		switch(lang)
		{
		case SystemLanguage.Afrikaans: return "af";
		case SystemLanguage.Arabic: return "ar";
		case SystemLanguage.Basque: return "eu";
		case SystemLanguage.Belarusian: return "be";
		case SystemLanguage.Bulgarian: return "bg";
		case SystemLanguage.Catalan: return "ca";
		case SystemLanguage.Chinese: return "zh";
		case SystemLanguage.Czech: return "cs";
		case SystemLanguage.Danish: return "da";
		case SystemLanguage.Dutch: return "nl";
		case SystemLanguage.English: return "en";
		case SystemLanguage.Estonian: return "et";
		case SystemLanguage.Faroese: return "fo";
		case SystemLanguage.Finnish: return "fi";
		case SystemLanguage.French: return "fr";
		case SystemLanguage.German: return "de";
		case SystemLanguage.Greek: return "el";
		case SystemLanguage.Hebrew: return "he";
		case SystemLanguage.Hungarian: return "hu";
		case SystemLanguage.Icelandic: return "is";
		case SystemLanguage.Indonesian: return "id";
		case SystemLanguage.Italian: return "it";
		case SystemLanguage.Japanese: return "ja";
		case SystemLanguage.Korean: return "ko";
		case SystemLanguage.Latvian: return "lv";
		case SystemLanguage.Lithuanian: return "lt";
		case SystemLanguage.Norwegian: return "no";
		case SystemLanguage.Polish: return "pl";
		case SystemLanguage.Portuguese: return "pt";
		case SystemLanguage.Romanian: return "ro";
		case SystemLanguage.Russian: return "ru";
		case SystemLanguage.SerboCroatian: return "sh";
		case SystemLanguage.Slovak: return "sk";
		case SystemLanguage.Slovenian: return "sl";
		case SystemLanguage.Spanish: return "es";
		case SystemLanguage.Swedish: return "sv";
		case SystemLanguage.Thai: return "th";
		case SystemLanguage.Turkish: return "tr";
		case SystemLanguage.Ukrainian: return "uk";
		case SystemLanguage.Vietnamese: return "vi";
		default: return "default";
		}
	}
}
