/*
 * Holds a fixed table of English interface strings with Spanish replacements, filled once, and
 * looks up a replacement for the text it is given.
 */
using UnityEngine;
using System.Collections.Generic;

public class ES : MonoBehaviour {
    private static Dictionary<string, string> map;
    /// <summary>
    /// Runs once before the class is first used, so localize always reads a filled map.
    /// </summary>
    static ES() {
        map = new Dictionary<string, string>();
        map["credits"] = "créditos";
        map["music on"] = "música on";
        map["music off"] = "música off";
        map["achievements"] = "logros";
        map["log in"] = "entrar";
        map["log out"] = "desconnectar";
        map["resume"] = "recuperar juego";
        map["exit"] = "salir";
        map["created by"] = "HECHO POR";
        map["special thanks"] = "AGRADECIMIENTOS";
        map["congrats!"] = "¡Felicitaciones!";
        map["you have cleared all the levels!"] = "Que haya pasado todos los niveles!";
        map["translators"] = "TRADUCTORES";
    }
    /// <summary>
    /// Keys must match exactly and case matters: "Credits" misses and is returned unchanged.
    /// </summary>
    public static string localize(string text) {
        if (map.ContainsKey(text)) {
            return map[text];
        } else {
            return text;
        }
    }
}
