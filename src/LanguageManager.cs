/*
 * Sets the localization language from the device language at startup, unless a saved Language
 * preference exists.
 */
using UnityEngine;

public class LanguageManager : MonoBehaviour {	
	void Awake() 
	{	
		// Running in Awake sets the language before Start runs on objects in the same scene.
		SystemLanguageCheck();		
	}	
	
	// ***********************************
	// Function 		: LanguageSetting
	// Description[kr] 	: 주어진 언어에 맞추어 언어를 선택한다.
	// ***********************************
	public void LanguageSetting(SystemLanguage language )
	{
		// Each listed language is stored as its enum name; for example, SystemLanguage.Korean
		// stores "Korean". Any unlisted language, such as German, falls back to English.
		switch(language)
		{
		case SystemLanguage.English:		Localization.language = SystemLanguage.English.ToString();		break;	
		case SystemLanguage.Japanese:		Localization.language = SystemLanguage.Japanese.ToString();		break;
		case SystemLanguage.Turkish:  		Localization.language = SystemLanguage.Turkish.ToString();		break;
		case SystemLanguage.Vietnamese: 	Localization.language = SystemLanguage.Vietnamese.ToString();	break;
		case SystemLanguage.Korean:		    Localization.language = SystemLanguage.Korean.ToString();		break;
		case SystemLanguage.Portuguese:		Localization.language = SystemLanguage.Portuguese.ToString();	break;
		case SystemLanguage.ChineseTraditional:		Localization.language = SystemLanguage.ChineseTraditional.ToString();	break;
        case SystemLanguage.Arabic:         Localization.language = SystemLanguage.Arabic.ToString();       break;
        case SystemLanguage.Russian:        Localization.language = SystemLanguage.Russian.ToString();      break;
		case SystemLanguage.ChineseSimplified:		Localization.language = SystemLanguage.ChineseSimplified.ToString();	break;
		default:							Localization.language = SystemLanguage.English.ToString();		break;
		}
	}
	
	// ***********************************
	// Function 		: SystemLanguageCheck
	// Description[kr] 	: 단말의 기본 언어를 확인하여 언어를 선택한다.
	// ***********************************
	void SystemLanguageCheck()
	{
        // Only the key's presence is checked; its stored value is not read here, so this method
        // leaves Localization.language untouched when the key exists.
        if (!PlayerPrefs.HasKey("Language"))
        {
            LanguageSetting(Application.systemLanguage);
        }
	}	
}
