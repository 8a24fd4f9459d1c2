/*
 * Chooses UI text and sprites for the device language: the language is read once when the
 * component is created, text goes to the matching per-language table, and sprites load from a
 * per-language Resources folder with a caller-supplied fallback.
 */
using UnityEngine;
public class LocalizationManager : MonoBehaviour {
    string systemLocale;
    private LocalizationManager() {
        // Stores the SystemLanguage enum name in lowercase, so Italian becomes "italian" and the
        // StartsWith checks below compare against lowercase names.
        systemLocale=Application.systemLanguage.ToString().ToLowerInvariant();
        Debug.Log("System locale: "+systemLocale);
    } 

    //singleton stuff
    private static LocalizationManager _instance = null;
    public static LocalizationManager instance {
        get {
            // Created lazily on a persistent GameObject; AddComponent runs the constructor, so the
            // locale stays fixed for the life of the instance.
            if (_instance == null) {
                GameObject go = new GameObject();
                go.name = "LocalizationManager";
                _instance = go.AddComponent<LocalizationManager>();
                DontDestroyOnLoad(go);
            }
            return _instance;
        }
        private set {

        }
    }

    public string localizeText(string originalText) {
        if (string.IsNullOrEmpty(originalText)) {
            return string.Empty;
        }
        // Lookup uses the lowercased text, so a recognized language with no entry returns the
        // lowercase form ("Play" under Italian yields "play"), while an unrecognized language such
        // as Korean returns originalText with its case intact.
        string lowerCaseText = originalText.ToLowerInvariant();
        if(systemLocale.StartsWith("english") ) {
            return EN.localize(lowerCaseText);
        } else if (systemLocale.StartsWith("italian")) {
            return IT.localize(lowerCaseText);
        } else if (systemLocale.StartsWith("german")) {
            return DE.localize(lowerCaseText);
        } else if (systemLocale.StartsWith("spanish")) {
            return ES.localize(lowerCaseText);
        } else if (systemLocale.StartsWith("french")) {
            return FR.localize(lowerCaseText);
        } else if (systemLocale.StartsWith("russian")) {
            return RU.localize(lowerCaseText);
        } else if (systemLocale.StartsWith("japanese")) {
            return JA.localize(lowerCaseText);
        } 
        return originalText;
    }

    public Sprite localizeSprite(string name, Sprite defaultSprite) {
        // Unlisted languages use the en folder; keep this chain in step with localizeText. For
        // Italian and name "title" the path is "localization/it/title", and a failed load returns
        // defaultSprite.
        string pathPrefix = "en";
        if (systemLocale.StartsWith("english")) {
            pathPrefix = "en";
        } else if (systemLocale.StartsWith("italian")) {
            pathPrefix = "it";
        } else if (systemLocale.StartsWith("german")) {
            pathPrefix = "de";
        } else if (systemLocale.StartsWith("spanish")) {
            pathPrefix = "es";
        } else if (systemLocale.StartsWith("french")) {
            pathPrefix = "fr";
        } else if (systemLocale.StartsWith("russian")) {
            pathPrefix = "ru";
        } else if (systemLocale.StartsWith("japanese")) {
            pathPrefix = "ja";
        } 
        Sprite returnSprite = Resources.Load<Sprite>("localization/" + pathPrefix + "/" + name);
        if (returnSprite != null) {
            return returnSprite;
        }
        return defaultSprite;
    }
}
