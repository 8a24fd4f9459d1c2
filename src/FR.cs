/*
 * Holds a fixed French lookup table keyed by lowercase English UI strings, returning the
 * translation for a known key and the unchanged input otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class FR : MonoBehaviour {
	private static  Dictionary<string,string >map=new Dictionary<string, string>();
	static FR()
	{					
		map.Add("credits","crédits");
		map.Add("music on","volume on");
		map.Add("music off","volume off");
		map.Add("achievements","réalisations");
		map.Add("log in","se connecter");
		map.Add("log out","se déconnecter");
		map.Add("resume","reprendre");
		map.Add("exit","quitter"); 
		map.Add("created by","CRÉÉ PAR"); 
		map.Add("special thanks","REMERCIEMENTS"); 	
		map.Add("congrats!","Félicitations"); 	
		map.Add("you have cleared all the levels!","Tu as fini tous les niveaux !"); 
		map.Add("translators","TRADUCTEURS");

	}
	/// <summary>
	/// Keys match exactly, so callers lowercase first: "Credits" would not find "credits". Null
	/// input makes ContainsKey throw.
	/// </summary>
	public static string localize(string text)
	{
		if(map.ContainsKey(text))
		{
			return map[text];
		}
		return text;
	}	
}
