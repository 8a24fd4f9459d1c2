/*
 * Holds a fixed Japanese lookup table keyed by lowercase English UI strings, returning the stored
 * translation for an exact key match and the input itself for any other text.
 */
using UnityEngine;
using System.Collections.Generic;

public class JA : MonoBehaviour {
    private static Dictionary<string, string> map = new Dictionary<string, string>();
    static JA() {
        map.Add("credits", "制作者");
        map.Add("music on", "音楽をつける");
        map.Add("music off", "音楽を消す");
        map.Add("achievements", "アーカイブ");
        map.Add("log in", "ログイン");
        map.Add("log out", "ログアウト");
        map.Add("resume", "休止");
        map.Add("exit", "終了");
        map.Add("created by", "制作");
        map.Add("special thanks", "スペシャルサンクス");
        map.Add("congrats!", "おめでとうございます！");
        map.Add("you have cleared all the levels!", "すべてのステージをクリアーしました。");
        map.Add("translators", "翻訳者");
    }

    /// <summary>
    /// For example, "exit" returns its mapped string, while "Exit" or "play" come back unchanged.
    /// </summary>
    public static string localize(string text) {
        if (map.ContainsKey(text)) {
            return map[text];
        }
        return text;
    }
}
