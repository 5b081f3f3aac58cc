/*
 * Drives an entity's facial animation on its model's Animation component. Start puts viseme clips
 * on an additive lip-sync layer, mood clips on an additive mood layer and the blink clip on a
 * blink layer, then builds one StateBlender for visemes and one for moods. While the model's
 * animation is playing, each frame steps both blenders and triggers a blink every four to six
 * seconds; otherwise their states are disabled. PlayViseme and the Mood property request
 * cross-fades. StateBlender fades the requested clip's weight up while fading the previous one
 * out, and moves the current clip's normalized time toward a target position.
 */
using UnityEngine;

[RequireComponent(typeof(Entity))]
public class FacialSystem : MonoBehaviour {

    /// <summary>
    /// Legacy Animation gives higher layers precedence, so lip-sync (50) sits above blink (49),
    /// which sits above mood (48).
    /// </summary>
    private static int LIPSYNCLAYER = 50;
    private static int BLINKLAYER = 49;
    private static int MOODLAYER = 48;
    public static int FACIALBASELAYER = 40;

    /// <summary>
    /// SetupBlinkLayer replaces this with whatever blink clip name the manager returns for this
    /// mesh.
    /// </summary>
    private string blinkStateName = "Parpadeo";

    private StateBlender moodBlender;
    /// <summary>
    /// Used as the target weight of mood cross-fades; the property and TestMood keep it within 0 to
    /// 1.
    /// </summary>
    private float moodAmount = 1;
    private string mood = string.Empty;

    /// <summary>
    /// Seconds until the next blink. It starts at 0, so the first Blink call plays the clip at
    /// once.
    /// </summary>
    private float blinkTime;
    private static string mouthName = "Bip001 Xtra01";
    public bool blinkActive = true;

    private GameObject mouth;
    private StateBlender visemeBlender;
    private Viseme oldViseme;
    /// <summary>
    /// The model object's name, set in Start and used as the key for every FacialManager lookup.
    /// </summary>
    private string meshName = string.Empty;

    public float MoodAmount {
        get {
            return moodAmount;
        }
        set {
            moodAmount = Mathf.Clamp01(value);
        }
    }

    public string Mood {
        get {
            return mood;
        }
        set {
            // The clip is looked up even for null or empty names; a result with no matching state
            // is turned into null inside CrossFade, which fades the mood out.
            string moodClip = Singleton<FacialManager>.Instance.GetMoodClip(meshName, value);

            if(value != mood) {
                if(value == null || value == string.Empty) {
                    // With no clip, the blender only fades its current mood state down to zero.
                    moodBlender.CrossFade(null, 1, 1);
                } else {
                    moodBlender.CrossFade(moodClip, 1, moodAmount);                   
                }
            }

            // Stored even when unchanged, so setting the same mood again starts no new fade.
            mood = value;
        }
    }

    public string MeshName {
        get {
            return meshName;
        }
    }

    private void Start() {

        Entity ent = gameObject.GetComponent<Entity>();

        // Without an entity or model the blenders stay null, and Update returns early every frame.
        if(ent == null || ent.modelObject == null) {
            return;
        }
        
        meshName = ent.modelObject.name;

        // meshName must be assigned first, because the layer setup uses it to preload data and
        // fetch clip names.
        SetupLipSyncLayer();

        GetMouthBone(ent.modelObject, ref mouth);

        visemeBlender = new StateBlender(ent.modelObject);
        // Mood fades move 3 weight units per second, slower than the default of 8 used for
        // visemes.
        moodBlender = new StateBlender(ent.modelObject, 3.0f);

        SetupBlinkLayer();
    }

    private void SetupLipSyncLayer() {

        Entity ent = gameObject.GetComponent<Entity>();

        Singleton<FacialManager>.Instance.PreloadFacialData(meshName);
        Singleton<FacialManager>.Instance.PreloadVisemeData(meshName);

        string[] visemeClips = Singleton<FacialManager>.Instance.GetVisemeClips(meshName);

        // Only names that have a state on the model are configured. Each is left disabled at time
        // 0 until a blender fades it in, and CrossFade resets its weight to 0 first.
        foreach(string visemeClip in visemeClips) {

            if(ent.modelObject.animation[visemeClip] != null) {
                ent.modelObject.animation[visemeClip].layer = LIPSYNCLAYER;
                ent.modelObject.animation[visemeClip].blendMode = AnimationBlendMode.Additive;
                ent.modelObject.animation[visemeClip].wrapMode = WrapMode.ClampForever;
                ent.modelObject.animation[visemeClip].weight = 100;
                ent.modelObject.animation[visemeClip].normalizedTime = 0;
                ent.modelObject.animation[visemeClip].enabled = false;
            }
        }

        string[] moodClips = Singleton<FacialManager>.Instance.GetMoodClips(meshName);

        foreach(string moodClip in moodClips) {
            // Mood clips get the same additive, clamped, disabled setup on the lower mood layer.
            if(ent.modelObject.animation[moodClip] != null) {
                ent.modelObject.animation[moodClip].layer = MOODLAYER;
                ent.modelObject.animation[moodClip].blendMode = AnimationBlendMode.Additive;
                ent.modelObject.animation[moodClip].wrapMode = WrapMode.ClampForever;
                ent.modelObject.animation[moodClip].weight = 1;
                ent.modelObject.animation[moodClip].normalizedTime = 0;
                ent.modelObject.animation[moodClip].enabled = false;
            }
        }
    }

    private void SetupBlinkLayer() {

        Entity ent = gameObject.GetComponent<Entity>();

        string blinkClip = Singleton<FacialManager>.Instance.GetBlinkClip(meshName);
        blinkStateName = blinkClip;

        // A null clip name, or one with no state, leaves the blink layer unconfigured.
        // WrapMode.Once makes each Play call run the blink a single time.
        if(blinkClip != null && ent.modelObject.animation[blinkClip] != null) {
            ent.modelObject.animation[blinkClip].blendMode = AnimationBlendMode.Additive;
            ent.modelObject.animation[blinkClip].layer = BLINKLAYER;
            ent.modelObject.animation[blinkClip].wrapMode = WrapMode.Once;
            ent.modelObject.animation[blinkClip].enabled = true;
        }
    }

    private void Update() {

        if(moodBlender == null || visemeBlender == null) {
            return;
        }

        Entity ent = gameObject.GetComponent<Entity>();

        // The blenders advance only while the model is playing some animation. Otherwise their
        // states are disabled and their weights stay where they were.
        if(ent.modelObject != null && ent.modelObject.animation.isPlaying) {
            moodBlender.Enable(true);
            visemeBlender.Enable(true);

            moodBlender.Update();
            visemeBlender.Update();

            Blink();
        } else {
            moodBlender.Enable(false);
            visemeBlender.Enable(false);
        }
    }

    private void Blink() {

        Entity ent = gameObject.GetComponent<Entity>();

        if(blinkActive && ent.modelObject.animation[blinkStateName] != null) {

            // When the countdown reaches zero the blink restarts and the next one is scheduled.
            // For example, it sets 5.2 s and this frame's deltaTime is subtracted at once.
            if(blinkTime <= 0.0f) {
                ent.modelObject.animation.Play(blinkStateName);
                blinkTime = Random.Range(4.0f, 6.0f);
            }

            blinkTime -= Time.deltaTime;
        }
    }

    public void PlayViseme(Viseme v) {
        // A repeat of the last requested viseme is ignored, so a fade in progress is not
        // restarted.
        if(oldViseme == v) {
            return;
        }

        if(v == null) {
            visemeBlender.CrossFade(null, 1, 1);
        } else {
            // Visemes fade in toward normalized time 0.6 at their own weight; null fades the
            // current one out.
            visemeBlender.CrossFade(v.clip, 0.6f, v.weight);
        }

        oldViseme = v;
    }

    /// <summary>
    /// Depth-first search by exact name that returns at the first match in pre-order. If nothing
    /// matches, mouth is left unchanged and the result is false.
    /// </summary>
    public static bool GetMouthBone(GameObject o, ref GameObject mouth) {
        if(o.name == mouthName) {
            mouth = o;
            return true;
        } else {

            for(int i = 0; i < o.transform.childCount; i++) {
                if(GetMouthBone(o.transform.GetChild(i).gameObject, ref mouth)) {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Depth-first search for the first SkinnedMeshRenderer; returns its shared mesh name, or null
    /// if there is none.
    /// </summary>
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

    #region Unity Editor filler stuff

    /// <summary>
    /// Returns 0 before Start has built the mood blender.
    /// </summary>
    public float GetMoodMaxPosition() {
        if(moodBlender != null) {
            return moodBlender.TargetPosition;
        }

        return 0;
    }

    /// <summary>
    /// Clamps to 0 to 1 and ignores unchanged values. With a mood set, ForceCrossFade restarts its
    /// clip at full mood weight at once instead of fading.
    /// </summary>
    public void TestPosition(float position) {
        if(moodBlender.TargetPosition == Mathf.Clamp01(position)) {
            return;
        }

        moodBlender.TargetPosition = Mathf.Clamp01(position);

        if(mood == string.Empty) {
            return;
        }

        string moodClip = Singleton<FacialManager>.Instance.GetMoodClip(meshName, mood);

        moodBlender.ForceCrossFade(moodClip, moodBlender.TargetPosition, moodAmount);
    }

    /// <summary>
    /// Same pattern as TestPosition, but it changes the mood weight and keeps the current target
    /// position.
    /// </summary>
    public void TestMood(float amount) {
        if(moodAmount == Mathf.Clamp01(amount)) {
            return;
        }

        moodAmount = Mathf.Clamp01(amount);

        if(mood == string.Empty) {
            return;
        }

        string moodClip = Singleton<FacialManager>.Instance.GetMoodClip(meshName, mood);

        moodBlender.ForceCrossFade(moodClip, moodBlender.TargetPosition, moodAmount);
    }

    #endregion
}

/// <summary>
/// Cross-fades Animation states on one object. stateA is the current state, stateB the incoming
/// one, and zeroblending marks stateA fading out to nothing. CrossFade and ForceCrossFade set the
/// targets, and Update must be called each frame to move weights and normalized time.
/// </summary>
public class StateBlender {

    /// <summary>
    /// Rate per second for both weight and normalized-time changes; at 8, a full fade from 0 to 1
    /// takes 1/8 s.
    /// </summary>
    private float blendSpeed = 8.0f;

    private GameObject parent;
    private AnimationState stateA, stateB;

    private float targetWeight = 1;
    private float targetPosition = 1;

    /// <summary>
    /// Name of the last requested clip. It stays set after a fade completes, so requesting the same
    /// clip again only updates the targets.
    /// </summary>
    private string targetClip = null;

    private bool zeroblending = false;

    public float BlendSpeed {
        get {
            return blendSpeed;
        }
        set {
            blendSpeed = value;
        }
    }

    public float TargetWeight {
        get {
            return targetWeight;
        }
        set {
            targetWeight = value;
        }
    }

    public float TargetPosition {
        get {
            return targetPosition;
        }
        set {
            targetPosition = value;
        }
    }

    #region Constructors

    public StateBlender(GameObject parent) {
        this.parent = parent;
    }

    public StateBlender(GameObject parent, float blendSpeed) {
        this.parent = parent;
        this.blendSpeed = blendSpeed;
    }

    public StateBlender(GameObject parent, GameObject rootBone) {
        this.parent = parent;
    }

    public StateBlender(GameObject parent, GameObject rootBone, float blendSpeed) {
        this.parent = parent;
        this.blendSpeed = blendSpeed;
    }

    #endregion

    public void Enable(bool enable) {
        if(stateA != null) {
            stateA.enabled = enable;
        }

        if(stateB != null) {
            stateB.enabled = enable;
        }
    }

    public void Update() {
        if(stateB != null) {
            // B rises to targetWeight while A falls to 0. B replaces A once A reaches 0, or, with
            // no A or when B is A's own state, once B reaches its target.
            stateB.weight = Mathf.Min(stateB.weight + blendSpeed * Time.deltaTime, targetWeight);

            if(stateA != null && stateA != stateB && stateA.weight > 0) {
                stateA.weight = Mathf.Max(stateA.weight - blendSpeed * Time.deltaTime, 0);

                if(stateA.weight == 0) {
                    FadeChange();
                }
            } else if(stateB.weight == targetWeight) {
                FadeChange();
            }
        } else if(zeroblending) {

            // Fading out to nothing: stateA loses weight until it reaches 0, then it is disabled
            // and dropped, which ends the fade.
            if(stateA != null) {
                stateA.weight = Mathf.Max(stateA.weight - blendSpeed * Time.deltaTime, 0);

                if(stateA.weight == 0) {
                    stateA.enabled = false;
                    stateA = null;
                    zeroblending = false;
                }
            } else {
                zeroblending = false;
            }
        } else if(stateA != null && stateA.weight < targetWeight) {
            stateA.weight = Mathf.Min(stateA.weight + blendSpeed * Time.deltaTime, targetWeight);
        }

        // Normalized time steps toward the target and snaps to it on overshoot. For example, at
        // speed 8 with deltaTime 0.02 the step is 0.16, so 0.96 would pass 1 and becomes exactly
        // 1.
        if(stateA != null && stateA.normalizedTime != targetPosition) {

            bool before = (stateA.normalizedTime < targetPosition);

            float delta = blendSpeed * Time.deltaTime;
            delta *= before ? 1 : -1;

            stateA.normalizedTime += delta;

            bool after = (stateA.normalizedTime < targetPosition);

            if(before != after) {
                stateA.normalizedTime = targetPosition;
            }
        }
    }

    /// <summary>
    /// Promotes the incoming state to current and disables the previous one. Update calls it when a
    /// fade completes, and the cross-fades call it to cut one short.
    /// </summary>
    private void FadeChange() {
        if(stateA != null) {
            stateA.enabled = false;
        }

        stateA = stateB;

        if(stateA != null) {
            stateA.enabled = true;
        }

        stateB = null;
    }

    public void CrossFade(string clip, float targetPosition, float targetWeight) {
        this.targetPosition = targetPosition;
        this.targetWeight = targetWeight;

        // A clip name with no state on the parent is handled as a request to fade out.
        if(clip != null && parent.animation[clip] == null) {
            clip = null;
        }

        if(stateB != null) {
            // An unfinished fade is cut short. The incoming state becomes current at whatever
            // weight it has reached, and then fades out against the new clip.
            if(clip == null || clip != targetClip) {
                FadeChange();
            }
        }

        if(clip != null) {
            // A new clip starts at weight 0 and normalized time 0.2; Update then raises it while
            // lowering stateA.
            if(clip != targetClip) {
                zeroblending = false;

                targetClip = clip;

                stateB = parent.animation[clip];
                stateB.weight = 0;
                stateB.normalizedTime = 0.2f;
                stateB.enabled = true;
            }
        } else {
            // Fading out while a fade-out is already running changes nothing.
            if(zeroblending == false) {
                BlendZero();
            }
        }
    }

    /// <summary>
    /// Unlike CrossFade, this always restarts the clip, at full target weight and normalized time
    /// 0.3. Restarting the current clip makes stateB the same state as stateA, and Update then
    /// promotes it at once.
    /// </summary>
    public void ForceCrossFade(string clip, float targetPosition, float targetWeight) {
        this.targetPosition = targetPosition;
        this.targetWeight = targetWeight;

        if(clip != null && parent.animation[clip] == null) {
            clip = null;
        }

        if(stateB != null) {
            if(clip == null || clip != targetClip) {
                FadeChange();
            }
        }

        if(clip != null) {
            zeroblending = false;

            targetClip = clip;

            stateB = parent.animation[clip];
            stateB.weight = targetWeight;
            stateB.normalizedTime = 0.3f;
            stateB.enabled = true;
        } else {
            if(zeroblending == false) {
                BlendZero();
            }
        }
    }

    /// <summary>
    /// Drops any incoming state, so on later frames Update fades stateA down to zero.
    /// </summary>
    void BlendZero() {
        targetClip = null;
        stateB = null;
        zeroblending = true;
    }
}
