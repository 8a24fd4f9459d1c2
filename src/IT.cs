/*
 * Holds a fixed Italian lookup table keyed by lowercase English UI strings; localize returns the
 * translation on an exact key match and the input text unchanged otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class IT : MonoBehaviour {
	private static  Dictionary<string,string >map=new Dictionary<string, string>();
	/// <summary>
	/// Runs once before first use of the class; a repeated key in Add would throw and leave the
	/// type unusable.
	/// </summary>
	static IT()
	{					
		map.Add("credits","crediti");
		map.Add("music on","musica on");
		map.Add("music off","musica off");
		map.Add("achievements","obiettivi");
		map.Add("log in","accedi");
		map.Add("log out","disconnettiti");
		map.Add("resume","riprendi");
		map.Add("exit","esci"); 
		map.Add("created by","CREATO DA"); 
		map.Add("special thanks","RINGRAZIAMENTI SPECIALI"); 	
		map.Add("congrats!","Congratulazioni!"); 	
		map.Add("you have cleared all the levels!","Hai completato tutti i livelli!"); 
		map.Add("translators","TRADUTTORI");

	}
	public static string localize(string text)
	{
		if(map.ContainsKey(text))
		{
			return map[text];
		}
		return text;
	}	
}
