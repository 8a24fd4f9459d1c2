/*
 * Holds a fixed Russian lookup table keyed by lowercase English UI strings and returns the stored
 * translation for an exact match, otherwise the input itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class RU : MonoBehaviour {
    private static Dictionary<string, string> map = new Dictionary<string, string>();
    /// <summary>
    /// Each key is added once; a second Add of the same key would throw and leave the class
    /// uninitialized.
    /// </summary>
    static RU() {
        map.Add("credits", "состав исполнителей");
        map.Add("music on", "включить звук");
        map.Add("music off", "выключить звук");
        map.Add("achievements", "достижения");
        map.Add("log in", "войти");
        map.Add("log out", "выйти");
        map.Add("resume", "возобновить");
        map.Add("exit", "выход");
        map.Add("created by", "РАЗРАБОТАНО");
        map.Add("special thanks", "ОТДЕЛЬНАЯ БЛАГОДАРНОСТЬ");
        map.Add("congrats!", "Поздравляем!");
        map.Add("you have cleared all the levels!", "Вы прошли все уровни!");
        map.Add("translators", "ПЕРЕВОД");
    }

    public static string localize(string text) {
        if (map.ContainsKey(text)) {
            return map[text];
        }
        return text;
    }
}
