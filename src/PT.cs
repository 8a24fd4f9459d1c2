/*
 * Holds a lookup table keyed by lowercase English UI strings whose values are English wording,
 * some in capitals; localize returns the match or the input unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class PT : MonoBehaviour {
	private static  Dictionary<string,string >map=new Dictionary<string, string>();
	static PT()
	{					
		map.Add("credits","credits");
		map.Add("music on","music on");
		map.Add("music off","music off");
		map.Add("achievements","achievements");
		map.Add("log in","log in");
		map.Add("log out","log out");
		map.Add("resume","resume");
		map.Add("exit","exit"); 
		map.Add("created by","CREATED BY"); 
		map.Add("special thanks","SPECIAL THANKS"); 	
		map.Add("congrats!","Congrats!"); 	
		map.Add("you have cleared all the levels!","You have cleared all the levels!"); 
		map.Add("translators","TRANSLATORS");

	}
	/// <summary>
	/// Matching is exact and case-sensitive; null input makes ContainsKey throw.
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
