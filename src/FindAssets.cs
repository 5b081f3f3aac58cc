using System;
using System.IO;
using UnityEngine;

public class FindAssets
{
	public FindAssets()
	{
	}
	
	public static string[] GetAllAssets(string path)
	{
			// Application.dataPath has no trailing slash, so path should start with "/", for
			// example "/Prefabs".
			string[] jijiji = Directory.GetFiles(Application.dataPath + path, "*.*", SearchOption.AllDirectories);
		// Files ending in .meta or .unity are dropped; the match is case-sensitive.
		string[] hahaha = Array.FindAll(jijiji, delegate (string name) {
			return !name.EndsWith(".meta");
		});
		string[] hohoho = Array.FindAll(hahaha, delegate (string name) {
			return !name.EndsWith(".unity");
		});
		for (int i = 0; i < hohoho.Length; i++) {
			// dataPath ends in /Assets, so cutting from just after that slash leaves "Assets/...";
			// backslashes then become "/".
			hohoho[i] = hohoho[i].Substring(hohoho[i].IndexOf("/Assets") + 1);
			hohoho[i] = hohoho[i].Replace("\\", "/");
		}
		hohoho = GetAssetsNames(hohoho);
		foreach(string lalala in hohoho)
		{
			Debug.Log(lalala);
		}
			return hohoho;
	}
	
	/// <summary>
	/// This overwrites the given array in place and returns it; "Assets/Art/x.png" becomes "x.png".
	/// Files with the same name in different folders stay as repeated entries.
	/// </summary>
	public static string[] GetAssetsNames (string[] myAssets)
	{
		for (int i = 0; i < myAssets.Length; i++) {
			string[] words = myAssets[i].Split ('/');
			myAssets[i] = words[words.Length-1];
		}
		return myAssets;
	}
	
	public static string[] GetCleanAssetNames(string header, string path){
		string[] jijiji = Directory.GetFiles(Application.dataPath + path, "*.*", SearchOption.AllDirectories);
		string[] hahaha = Array.FindAll(jijiji, delegate (string name) {
			return !name.EndsWith(".meta");
		});
		string[] hohoho = Array.FindAll(hahaha, delegate (string name) {
			return !name.EndsWith(".unity");
		});
		for (int i = 0; i < hohoho.Length; i++) {
			hohoho[i] = hohoho[i].Substring(hohoho[i].IndexOf("/Assets") + 1);
			hohoho[i] = hohoho[i].Replace("\\", "/");
		}
		hohoho = GetAssetsNames(hohoho);
		// header is matched case-sensitively against the bare file name.
		return Array.FindAll(hohoho, delegate (string name) {
			return name.StartsWith(header);
		});
	}
	
	public static string[] GetFullPathAssetNames(string header, string path){
		string[] jijiji = Directory.GetFiles(Application.dataPath + path, "*.*", SearchOption.AllDirectories);
		string[] hahaha = Array.FindAll(jijiji, delegate (string name) {
			return !name.EndsWith(".meta");
		});
		string[] hohoho = Array.FindAll(hahaha, delegate (string name) {
			return !name.EndsWith(".unity");
		});
		// Here header is tested against the full disk path from Directory.GetFiles, so it must
		// include the dataPath prefix.
		return Array.FindAll(hohoho, delegate (string name) {
			return name.StartsWith(header);
		});
	}
	
}
