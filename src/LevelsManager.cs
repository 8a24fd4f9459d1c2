/*
 * Keeps a fixed table of sections and their numbered levels and moves the player through it,
 * handing each scene change to SceneDirector. buildLevelsList must run before any lookup, because
 * loadLevel, loadNextLevel and restoreGameState all index _levels by section name. Progress lives
 * in PlayerPrefs: one integer per section ID holding the highest level number reached, or 100 once
 * the section is finished, plus an "unlockedSection" key holding the highest unlocked section
 * index. currentSection and currentLevel are shared state that SceneDirector also writes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelsManager : MonoBehaviour
{
    private static LevelsManager _instance = null;
    public int unlockedSection;
    /// <summary>
    /// Created lazily on first access and kept across scene loads, reading the unlocked section
    /// from PlayerPrefs once, at creation.
    /// </summary>
    public static LevelsManager instance {
        get {
            if (_instance == null) {
                GameObject go = new GameObject();
                go.name = "LevelsManager";
                
                _instance = go.AddComponent<LevelsManager>();
                _instance.initializeManager();
                
                DontDestroyOnLoad(go);
            }
            
            return _instance;
        }
        private set{}
    }
    
    public Dictionary<string, List<string>> _levels = new Dictionary<string, List<string>>();
    private List<string> _sections = new List<string>();

    public string currentLevel = string.Empty;
    public string currentSection = string.Empty;
    
    public void initializeManager () {
        unlockedSection = getUnlockedSection();
    }
    
    /// <summary>
    /// Calling this twice throws, since Dictionary.Add rejects a section key that already exists.
    /// </summary>
    public void buildLevelsList () {
        createSectionWithLevels("Section_0", 7);
        createSectionWithLevels("Section_1", 7);
        createSectionWithLevels("Section_2", 7);
        createSectionWithLevels("Section_3", 9);
        createSectionWithLevels("Section_4", 8);
        createSectionWithLevels("Section_5", 9);
        createSectionWithLevels("Section_6", 10);
        createSectionWithLevels("Section_7", 9);
    }

    private void createSectionWithLevels (string section, int levels) {
        _levels.Add(section, createDefaultLevelsNameList(levels));
        _sections.Add(section);
    }

    /// <summary>
    /// Level names are the strings "1" to totalLevels, so 7 gives "1" through "7".
    /// </summary>
    private List<string> createDefaultLevelsNameList (int totalLevels) {
        List<string> _defaultLevels = new List<string>();
        
        for (int i = 1; i <= totalLevels; i++) {
            _defaultLevels.Add(i.ToString());
        }

        return _defaultLevels;
    }

    public void loadLevel (string sectionName, string levelName) {
        Debug.Log ("Loading:\t\t\t\t\t\t\t\t" + sectionName + "-" + levelName);
        // An unknown section name throws KeyNotFoundException here; only an unknown level in a
        // known section reaches the error log.
        if (_levels[sectionName].Contains(levelName))
        {
            currentSection = sectionName;
            currentLevel = levelName;
            SceneDirector.instance.showLevel(sectionName, levelName);
        } else {
            Debug.LogError ("Scene " + sectionName + "-" + levelName + " doesn't exist");   
        }
    }
    
    /// <summary>
    /// Stored progress is the number of the level just finished. In Section_0, which has 7 levels,
    /// finishing "3" gives index 2 and next index 3, stores 3 if higher, then loads "4". Finishing
    /// "7" gives next index 7, which equals the count, so the section is saved as 100 and the next
    /// section begins.
    /// </summary>
    public void loadNextLevel () {

        int _currentLevelIndex = _levels[currentSection].IndexOf(currentLevel);
        // The marker set by loadNextSection maps to -1, so the next level index is 0 and the new
        // section opens at its first level.
        if (currentLevel == "_SECTION_END_") {
            _currentLevelIndex = -1;
        }
        int totalLevelsInSection = _levels[currentSection].Count;
        int nextLevelIndex = _currentLevelIndex + 1;
        
        // Accedo ai salvataggi del progresso per la sezione
        int savedProgress = getSectionProgress(currentSection);
        if (savedProgress < nextLevelIndex) {
            storeSectionProgress(currentSection, nextLevelIndex);
        }
        
        if (nextLevelIndex == totalLevelsInSection) {
            storeSectionProgress(currentSection, 100);
            loadNextSection();
        } else {
            string nextLevelName = _levels[currentSection][nextLevelIndex];
            loadLevel(currentSection, nextLevelName);
        }
    }

    /// <summary>
    /// Reaching the end of the last section ends the game. Otherwise it unlocks the next section
    /// and opens the section selector on that section instead of loading a level.
    /// </summary>
    public void loadNextSection() {
        int _currentSectionIndex = _sections.IndexOf(currentSection);
        int nextSectionIndex = _currentSectionIndex + 1;

        if (nextSectionIndex == _sections.Count) {
            // Ultima Sezione, fine gioco
            gameCompleted();
        } else {
            // Sezione successiva
            storeUnlockedSection(nextSectionIndex);
            string nextSection = _sections[nextSectionIndex];

            Debug.Log ("Go to Section:\t\t\t\t\t\t\t\t" + nextSection);
            currentSection = nextSection;
            currentLevel = "_SECTION_END_";
            SceneDirector.instance.forceSection = nextSectionIndex;
            
            SceneDirector.instance.showSectionSelector();
        }
    }

    public void gameCompleted () {
        Debug.Log ("Loading:\t\t\t\t\t\t\t\t Game Completed!");
        SceneDirector.instance.showFinal();
    }

    public void storeSectionProgress (string sectionID, int level) {
        PlayerPrefs.SetInt (sectionID, level);
    }
    
    /// <summary>
    /// Convert.ToInt32 throws on a non-numeric level. A finished section stores 100, so no level in
    /// it counts as a new record.
    /// </summary>
    public bool IsNewRecord (string section, string level) {
        int currentRecord = getSectionProgress (section);
        if (System.Convert.ToInt32(level) > currentRecord) {
            return true;
        }
        return false;
    }
    
    /**
	 * Metodo utilizzato per salvare lo stato precedente del gioco.
	 * Il gioco dopo uno stop forzato riparte dal livello raggiunto nella sessione precedente
	 * 
	 */
    public void restoreGameState (string section, string level) {
        
        // "Section_3" with "4" unlocks sections 0 to 3, marks 0 to 2 as 100, and raises Section_3
        // to 4 if it is lower. With "9", since Section_3 has 9 levels, Section_3 becomes 100 and
        // section 4 is unlocked. A failed conversion or an unbuilt section list is caught, but
        // only after earlier keys are saved.
        try {
            
            int level_n = System.Convert.ToInt32(level);
            
            string[] splittedString = section.Split(new char[] { '_' });
            // A section name that does not split into exactly two parts saves nothing.
            if (splittedString.Length == 2) { 
                int section_n = System.Convert.ToInt32(splittedString[1]);
                for (int i=0; i <= section_n; i++) {
                    storeUnlockedSection (i);
                    if (i < section_n) {
                        storeSectionProgress ("Section_"+i, 100);
                    } else {
                        //	Controlla se il salvataggio "migliore" è superiore a quello attualmente disputato
                        int savedProgress = getSectionProgress ("Section_"+i);
                        if (savedProgress < level_n) {
                            //	Salva nuovo lvello
                            storeSectionProgress ("Section_"+i, level_n); 
                        }

                        //	Controlla se il livello è l'ultimo della sezione
                        int totalLevelsInSection = _levels[section].Count;
                        if (totalLevelsInSection <= level_n) {
                            //	È l'ultimo livello, la sezione è completata
                            storeSectionProgress ("Section_"+i, 100);
                            
                            //	Controlla che non sia l'ultima sezione disponibile ed in quel caso "sblocca" quella nuova
                            if (i + 1 < _sections.Count) {
                                storeUnlockedSection (i+1);
                            }
                        }
                    }
                }
            }
        } catch (Exception) {
            Debug.Log ("(LINIA) Restore level state: convert exception");
        }
    }

    private int  getUnlockedSection () {
        int _unlockedSection =  PlayerPrefs.GetInt("unlockedSection");
        Debug.Log ("Unlocked section:\t\t\t\t\t\t\t\t " + _unlockedSection);
        return _unlockedSection;
    }

    /// <summary>
    /// The unlocked section only ever rises, so a lower number is ignored both in memory and in
    /// PlayerPrefs.
    /// </summary>
    public void storeUnlockedSection(int sectionNumber) {
        if (sectionNumber > unlockedSection) {
            unlockedSection = sectionNumber;
            PlayerPrefs.SetInt ("unlockedSection", sectionNumber);
        }
    }

    public int getSectionProgress(string sectionID) {
        return PlayerPrefs.GetInt(sectionID, 0);
    }

    /// <summary>
    /// An index outside the section list throws ArgumentOutOfRangeException.
    /// </summary>
    public string getSectionIDForSectionAtIndex(int index) {
        return _sections[index];
    }

    public int getSectionsCount() {
        return _sections.Count;
    }
}
