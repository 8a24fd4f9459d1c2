/*
 * Holds a fixed German lookup table keyed by lowercase English UI strings and returns the match
 * for a given key, or the key itself when there is none.
 */
using UnityEngine;
using System.Collections.Generic;

public class DE : MonoBehaviour {
    private static Dictionary<string, string> map = new Dictionary<string, string>();
    /// <summary>
    /// Dictionary.Add throws on a repeated key, so each English key may appear only once or the
    /// type fails to initialize.
    /// </summary>
    static DE() {
        map.Add("credits", "Danksagung");
        map.Add("music on", "Musik an");
        map.Add("music off", "Musik zu");
        map.Add("achievements", "Erfolge");
        map.Add("log in", "Einloggen");
        map.Add("log out", "Ausloggen");
        map.Add("resume", "übernehmen");
        map.Add("exit", "Ausfahrt");
        map.Add("created by", "ERSTELLT VON");
        map.Add("special thanks", "BESONDEREN DANK");
        map.Add("congrats!", "Glückwünsche!");
        map.Add("you have cleared all the levels!", "Du hast alle Niveaus fertiggestellt!");
        map.Add("translators", "ÜBERSETZERN");
    }

    public static string localize(string text) {
        if (map.ContainsKey(text)) {
            return map[text];
        }
        return text;
    }
}
