/*
 * Connects an AudioSource to lip sync. Start creates the phoneme module and, if a source is
 * assigned, sets its rolloff, syncs it and plays it. Each LateUpdate while the source plays, the
 * module chooses and plays a viseme.
 */
using UnityEngine;

[RequireComponent(typeof(FacialSystem))]
public class LipSyncer : MonoBehaviour {
    public AudioSource sourceSound;
    public AudioRolloffMode rollofMode = AudioRolloffMode.Linear;
    private PhonemeSyncModule module;

    private void Start() {
        module = new PhonemeSyncModule(this);
        
        if(sourceSound != null) {
            sourceSound.rolloffMode = rollofMode;
            SyncSound(sourceSound);
            sourceSound.Play();
        }
    }

    public void SyncSound(AudioSource audio) {

        sourceSound = audio;
        
        module.OnSoundSynced();
        
        if(audio == null) {
            module.lastViseme = null;
        }
    }
    
    void LateUpdate() {
        if(sourceSound != null && sourceSound.isPlaying == true) {
            module.Update();
        }
    }
}
