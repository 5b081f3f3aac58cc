/*
 * Turns the owner's playing audio into visemes. Each Update asks FacialManager for the viseme of
 * the clip at a slightly advanced playback time for this model, then hands it to the entity's
 * FacialSystem. OnSoundSynced preloads phoneme data for a new clip, or clears the viseme when the
 * sound is removed.
 */
using UnityEngine;

public class PhonemeSyncModule : LipSyncModule {

	private LipSyncer owner;
	
	private string meshName;
	
	private float[] samples;

    public Viseme lastViseme;
    
    public PhonemeSyncModule(LipSyncer owner) {
    	this.owner = owner;
    	// The owner must carry an Entity with a model object; the model's name is the key for
    	// viseme lookups.
    	meshName = owner.gameObject.GetComponent<Entity>().modelObject.name;
	}
    
    public void Update() {
		if(owner.sourceSound == null || owner.sourceSound.clip == null || meshName == null) {
            return;
		}

        Viseme v = TranslateToContext();

        FacialSystem system = owner.gameObject.GetComponent<FacialSystem>();

        if(system != null) {
            system.PlayViseme(v);
        }
    }

    private Viseme TranslateToContext() {
        
        // The lookup runs ahead of the audio by an offset that grows with frame rate. At deltaTime
        // 0.02 it is 50 × 0.001736, about 0.087 s.
        float frameTime = 1.0f / Time.deltaTime * 0.001736f;

        float time = owner.sourceSound.time + frameTime;

        return Singleton<FacialManager>.Instance.GetViseme(owner.sourceSound.clip.name, time, meshName);
    }
	
	/// <summary>
	/// Returns false only for the listed uppercase codes, so any other string counts as a
	/// consonant, including lowercase, empty or null.
	/// </summary>
	private bool IsConsonant(string phoneme) {
		switch(phoneme) {
        case "AA":
        case "AO":
        case "OW":
        case "AW":
        case "IH":
        case "AE":
        case "AH":
        case "EY":
        case "AY":
        case "UW":
        case "UH":
        case "OY":
				return false;
			
			default:
				return true;
		}
	}
    
    private bool MarkedConsonant(string phoneme) {
        
    	switch(phoneme) {
			case "m":
			case "b":
			case "p":
			case "f":
			case "v":
			case "w":
				return true;

			default:
				return false;
        }
	}

    /// <summary>
    /// Phoneme data is preloaded only when a model name and a clip are both present.
    /// </summary>
    public void OnSoundSynced() {
        if(meshName != null && owner.sourceSound != null && owner.sourceSound.clip != null) {
            Singleton<FacialManager>.Instance.PreloadPhonemeData(owner.sourceSound.clip.name);
        }

        if(owner.sourceSound == null) {
            FacialSystem system = owner.gameObject.GetComponent<FacialSystem>();

            if(system != null) {
                system.PlayViseme(null);
            }
        }
    }

    private string GetMeshName(GameObject obj) {
        SkinnedMeshRenderer skinned = obj.GetComponent<SkinnedMeshRenderer>();
        if(skinned != null) {
            return skinned.sharedMesh.name;
        } else {
            for(int i = 0; i < obj.transform.GetChildCount (); i++) {
                string childMeshName = GetMeshName(obj.transform.GetChild(i).gameObject);
                if(childMeshName != null) {
                    return childMeshName;
                }
            }
        }

        return null;
    }
}
