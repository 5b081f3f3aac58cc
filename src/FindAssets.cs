/*
 * Lists the files under a folder below Application.dataPath and drops .meta and .unity files.
 * GetAllAssets and GetCleanAssetNames cut each path so it starts at "Assets/", turn backslashes
 * into slashes, and reduce it to the bare file name through GetAssetsNames. GetCleanAssetNames
 * also keeps only the names that start with a prefix. GetFullPathAssetNames skips the trimming, so
 * its prefix is matched against whole absolute paths.
 */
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
		string[] files = Directory.GetFiles(Application.dataPath + path, "*.*", SearchOption.AllDirectories);
		string[] withoutMeta = Array.FindAll(files, delegate (string name) {
			return !name.EndsWith(".meta");
		});
		string[] assets = Array.FindAll(withoutMeta, delegate (string name) {
			return !name.EndsWith(".unity");
		});
		for (int i = 0; i < assets.Length; i++) {
			// The +1 drops the leading slash, so ".../proj/Assets/Art/a.png" becomes
			// "Assets/Art/a.png". If there is no match, IndexOf gives -1, and -1+1=0 keeps the
			// whole string.
			assets[i] = assets[i].Substring(assets[i].IndexOf("/Assets") + 1);
			assets[i] = assets[i].Replace("\\", "/");
		}
		assets = GetAssetsNames(assets);
		foreach(string asset in assets)
		{
			Debug.Log(asset);
		}
		return assets;
	}
	
	public static string[] GetAssetsNames (string[] myAssets)
	{
		// This overwrites the passed array in place and returns that same array. For example,
		// "Assets/Art/a.png" becomes "a.png".
		for (int i = 0; i < myAssets.Length; i++) {
			string[] words = myAssets[i].Split ('/');
			myAssets[i] = words[words.Length-1];
		}
		return myAssets;
	}
	
	public static string[] GetCleanAssetNames(string header, string path){
		string[] files = Directory.GetFiles(Application.dataPath + path, "*.*", SearchOption.AllDirectories);
		string[] withoutMeta = Array.FindAll(files, delegate (string name) {
			return !name.EndsWith(".meta");
		});
		string[] assets = Array.FindAll(withoutMeta, delegate (string name) {
			return !name.EndsWith(".unity");
		});
		for (int i = 0; i < assets.Length; i++) {
			assets[i] = assets[i].Substring(assets[i].IndexOf("/Assets") + 1);
			assets[i] = assets[i].Replace("\\", "/");
		}
		assets = GetAssetsNames(assets);
		// The prefix is checked against bare file names, after folders have been stripped.
		return Array.FindAll(assets, delegate (string name) {
			return name.StartsWith(header);
		});
	}
	
	public static string[] GetFullPathAssetNames(string header, string path){
		string[] files = Directory.GetFiles(Application.dataPath + path, "*.*", SearchOption.AllDirectories);
		string[] withoutMeta = Array.FindAll(files, delegate (string name) {
			return !name.EndsWith(".meta");
		});
		string[] assets = Array.FindAll(withoutMeta, delegate (string name) {
			return !name.EndsWith(".unity");
		});
		// Here the header must match the start of the full path returned by Directory.GetFiles.
		return Array.FindAll(assets, delegate (string name) {
			return name.StartsWith(header);
		});
	}
	
}
