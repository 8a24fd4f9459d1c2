/*
 * Reports a section's achievement at 100 once its last level is passed, mapping section names to
 * achievement ids; a lazily created singleton kept across scene loads holds the map.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameCentersManager : MonoBehaviour {

    private static GameCentersManager _instance = null;

    /// <summary>
    /// Only Section_0 to Section_7 are mapped; any other section reaching its last level throws
    /// KeyNotFoundException at the lookup below.
    /// </summary>
    private Dictionary<string, string> sectionAchievements = new Dictionary<string, string> {
        { "Section_0", FlatWorldConstantsScript.achievement_alpha_completed },
        { "Section_1", FlatWorldConstantsScript.achievement_bravo_completed },
        { "Section_2", FlatWorldConstantsScript.achievement_charlie_completed },
        { "Section_3", FlatWorldConstantsScript.achievement_delta_completed },
        { "Section_4", FlatWorldConstantsScript.achievement_echo_completed },
        { "Section_5", FlatWorldConstantsScript.achievement_foxtrot_completed },
        { "Section_6", FlatWorldConstantsScript.achievement_golf_completed },
        { "Section_7", FlatWorldConstantsScript.achievement_hotel_completed }
    };

    //singleton stuff
    public static GameCentersManager instance {
        get {
            // Created on first access on a new object kept by DontDestroyOnLoad, so later scenes
            // reuse the same instance.
            if (_instance == null) {
                GameObject go = new GameObject();
                go.name = "GameCentersManager";
                _instance = go.AddComponent<GameCentersManager>();
                DontDestroyOnLoad(go);
            }
            return _instance;
        }
        private set {

        }
    }

    // The last level of a section completes the section's achievement
    public void LevelPassed(string section, string level) {
        // The level counts as last when it equals the final entry of its section's list in
        // LevelsManager._levels, compared as strings; e.g. a list ending in "10" matches only
        // level "10".
        List<string> levels = LevelsManager.instance._levels[section];
        if (levels[levels.Count - 1] == level) {
            // Progress 100 marks the achievement complete; the callback only logs whether the
            // report succeeded.
            Social.ReportProgress(sectionAchievements[section], 100, (bool success) => {
                Debug.Log("Achievement " + section + " completed reported: " + success);
            });
        }
    }
}
