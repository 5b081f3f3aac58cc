using UnityEngine;

public class PhonemeAnalyzer : MonoBehaviour {
	
	private string phonemeFolder = string.Empty;

	// Use this for initialization
	void Start () {
	
	}

	public void RunAnalysis(string folder) {
		phonemeFolder = folder;
	}
	
	// Update is called once per frame
	void Update () {
		// Completed turns true on the first frame after RunAnalysis gets a non-empty folder.
		if(phonemeFolder != string.Empty) {
		    Completed = true;
		}
	}
	
	public bool Completed;
}
