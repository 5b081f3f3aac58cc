using UnityEngine;
#if UNITY_WEBPLAYER
using uScript;
#else
	using uScript.Conditions;
	using uScript;
	using uScript.Events;
	using uScript.Actions;
#endif

public class GameParams : MonoBehaviour
{

    public const float k_RAYCASTMAXDIST = 50.0f;
	public GameObject Plugins;
	public bool isMenuScene = false;
	
    public MaterialType materialType = MaterialType.Unknown;
    public GameObject iconPrefab;

    public static int bodyCollisionLayer;
    public static int headCollisionLayer;
    public static int coverHardCollisionLayer;
    public static int coverSoftCollisionLayer;
    public static int playerCoverHardCollisionLayer;
    public static int playerCoverSoftCollisionLayer;
    public static int triggerLayer;
    public static int groundLayer;
    public static int EntityLayer;
    public static int PlayerLayer;
    public static int ScenaryLayer;
	public static int HelpersLayer;
	public static int wallLayer;
    public static int waterLayer;
    public static int combatMask;
    public static int enemyMask;
    public static int hudLayer;
    public static int globalMask;
    public Camera camera2D;
	public UIAtlas gizmosAtlas;
	public UIAtlas gizmosSDAtlas;
	public float groupActivationDistance;
	public float activationDistance;
	public GameObject activePlayer;
	
    [HideInInspector]
    public AudioListener currentAudioListener;
    [HideInInspector]
    public Conversation currentConversation;
    [HideInInspector]
	public GameObject currentConfirmationPanel;
	[HideInInspector]
	public GameObject currentWallHug;
	public GameObject FadeInitial;
	
	
	
	[HideInInspector]
	public GameObject NotificationsMessagePanel;
	[HideInInspector]
	public GameObject NotificationsMessage2Panel;
	[HideInInspector]
	public GameObject NotificationsQuestPanel;
	[HideInInspector]
	public GameObject NotificationsTitlePanel;
	[HideInInspector]
	public GameObject NotificationsDeadPanel;
	[HideInInspector]
	public GameObject CombatCoverButton;
	[HideInInspector]
	public GameObject CombatBulletCounterButton;
	[HideInInspector]
	public GameObject CombatChooseWeapon;
	[HideInInspector]
	public GameObject CombatChooseMainWeapon;
	[HideInInspector]
	public GameObject AddAmmoInGameplay;
	[HideInInspector]
	public GameObject PointOfInterestButton;
	[HideInInspector]
    public GameObject arrowWallHud;
	[HideInInspector]
	public GameObject CinematicModePanel;
	[HideInInspector]
	public GameObject NonCinematicDialogPanel;
	[HideInInspector]
	public GameObject CinematicDialogPanel;
	public GameObject fadeToBlack;
 	public GameObject cameraFade;
	[HideInInspector]
	public bool fadeEndScene = false;
	[HideInInspector]
	public bool setMiniGame = false;
	[HideInInspector]
	public bool setMiniGameCamera = false;

    [HideInInspector]
    public GameObject SnipperGamePanel;
    
    
	public GameObject MovementCameraDummy;
	public bool inverseDirection = false;
	public bool isIpad = false;
	public GameObject AnimationSetUpGO;
	public CameraTrigger[] cameraTriggers;
	public Entity[] entityList;
    public Camera[] allCameras;
	public NonCinematicDialogContainer nonCinematicDialogContainer;
	public Material skyboxMaterial;
	
	public FogSettings fogSettingsObject;
	
	public bool pauseEndCombat;
	public bool pauseEndCutscenes;
	public bool pauseEndConversations;
	public bool pauseStartConversations;
	public bool runAt15Frames;
	public bool makeAllCutscenesSkipable;
	public bool forceLowHardware;

	[HideInInspector]
	public bool isGamePaused = false;
	[HideInInspector]
	public GameObject UIRootMenu;
	[HideInInspector]
	public GameObject PauseMenuGO;
	[HideInInspector]
	public PauseMenu pauseMenu;
	[HideInInspector]
	public bool isInCinematicMode = false;
	[HideInInspector]
	public bool isPlayerHaunted;
	[HideInInspector]
	public GameObject JaffaHelper;
	[HideInInspector]
	public InteractiveEntity iEntityHelper;
	public int targetFrameRate = 60;

	public AnimationsSetHolder playerAnimations;
	public AnimationsSetHolder playerAnimationsLevelSpecific;
	public bool showPauseButtonInCinematic = true;
	
    private void Awake()
    {
		isPlayerHaunted = false;
        bodyCollisionLayer = LayerMask.NameToLayer("BodyCollision");
        headCollisionLayer = LayerMask.NameToLayer("HeadCollision");
        coverHardCollisionLayer = LayerMask.NameToLayer("CoverHardCollision");
        coverSoftCollisionLayer = LayerMask.NameToLayer("CoverSoftCollision");
        playerCoverHardCollisionLayer = LayerMask.NameToLayer("PlayerCoverHardCollision");
        playerCoverSoftCollisionLayer = LayerMask.NameToLayer("PlayerCoverSoftCollision");
        triggerLayer = LayerMask.NameToLayer("Trigger");
        groundLayer = LayerMask.NameToLayer("Ground");
        EntityLayer = LayerMask.NameToLayer("Entity");
        PlayerLayer = LayerMask.NameToLayer("Player");
		HelpersLayer = LayerMask.NameToLayer("Helpers");
		wallLayer = LayerMask.NameToLayer("Wall");
        waterLayer = LayerMask.NameToLayer("Water");
        ScenaryLayer = LayerMask.NameToLayer("Scenary");
        hudLayer = LayerMask.NameToLayer("HUD");

        globalMask =  (1 << groundLayer) |
								(1 << wallLayer) |
				                (1 << coverHardCollisionLayer) |
                                (1 << coverSoftCollisionLayer) |
                                (1 << playerCoverSoftCollisionLayer) | 
                                (1 << playerCoverHardCollisionLayer);
		globalMask &= ~(1 << triggerLayer);

        combatMask = (1 << bodyCollisionLayer) |
                     (1 << headCollisionLayer) |
                     (1 << coverHardCollisionLayer) |
                     (1 << coverSoftCollisionLayer);
	
		enemyMask = (1 << bodyCollisionLayer) |
                    (1 << headCollisionLayer);
		
		if(skyboxMaterial!=null)
		{
			RenderSettings.skybox = skyboxMaterial;
		}
		
		Application.targetFrameRate =60;
		MovementCameraDummy = GameObject.Find("MovementCameraDummy");
		
		CameraPursuit[] cameraPursuitList = FindObjectsOfType(typeof(CameraPursuit)) as CameraPursuit[];
		foreach(CameraPursuit c in cameraPursuitList)
		{
			c.ShowGUI = false;
		}
		
		MoveCameraThroughPursuitAction[] moveCameraThroughPursuitActionList = FindObjectsOfType(typeof(MoveCameraThroughPursuitAction)) as MoveCameraThroughPursuitAction[];
		foreach(MoveCameraThroughPursuitAction m in moveCameraThroughPursuitActionList)
		{
			m.ShowGUI = false;
		}
		
		AnimationSetUpGO = new GameObject("AnimationSetup");
		AnimationSetUpGO.AddComponent("Animation");
		if(playerAnimations!=null)
		{
			for(int i=0; i<playerAnimations.content.Count;i++)
			{
				if(i == 0)
				 	AnimationSetUpGO.GetComponent<Animation>().animation.clip = playerAnimations.content[i];
				if(playerAnimations.content[i]!=null)
					AnimationSetUpGO.GetComponent<Animation>().AddClip(playerAnimations.content[i], playerAnimations.content[i].name);
			}
		}
		if(playerAnimationsLevelSpecific!=null)
			for(int i=0; i<playerAnimationsLevelSpecific.content.Count;i++)
			{
				if(playerAnimationsLevelSpecific.content[i]!=null)
					AnimationSetUpGO.GetComponent<Animation>().AddClip(playerAnimationsLevelSpecific.content[i], playerAnimationsLevelSpecific.content[i].name);
			}
		isIpad = true;
    }

	public void Start()
	{
		CreateInterfaceElements();
		
		targetFrameRate = Application.targetFrameRate;
		
	}
	
	public void CreateInterfaceElements()
	{
		if(Global.Instance.gameParams.isMenuScene == false)
		{
			fadeToBlack = Global.Instance.gameManager.HUDManager.CreatePanel("FadeToBlack");
			(fadeToBlack.GetComponent<FadeToBlack>()).enabled = false;
			
			CombatCoverButton = Global.Instance.gameManager.HUDManager.CreateNewPanel("Combat/CombatCoverButton");
			CombatCoverButton.gameObject.SetActive(false);
	
			CombatBulletCounterButton = Global.Instance.gameManager.HUDManager.CreateNewPanel("Combat/CombatBulletCounter");
			CombatBulletCounterButton.GetComponent<CombatBulletCounter>().CreateBullets();
			CombatBulletCounterButton.gameObject.SetActive(false);
			
			CombatChooseWeapon = Global.Instance.gameManager.HUDManager.CreateNewPanel("Combat/CombatChooseWeapon");
			CombatChooseWeapon.gameObject.SetActive(false);
			
			CombatChooseMainWeapon = Global.Instance.gameManager.HUDManager.CreateNewPanel("Combat/CombatChooseMainWeapon");
			CombatChooseMainWeapon.gameObject.SetActive(false);
			
			AddAmmoInGameplay = Global.Instance.gameManager.HUDManager.CreateNewPanel("Combat/AddAmmoInGameplay");
			AddAmmoInGameplay.gameObject.SetActive(false);
			
			NotificationsMessagePanel = Global.Instance.gameManager.HUDManager.CreateNewPanel("Notifications/NotificationMessage");
			NotificationsMessagePanel.gameObject.SetActive(false);
			
			NotificationsMessage2Panel = Global.Instance.gameManager.HUDManager.CreateNewPanel("Notifications/NotificationMessage2");
			NotificationsMessage2Panel.gameObject.SetActive(false);
			
			NotificationsQuestPanel = Global.Instance.gameManager.HUDManager.CreateNewPanel("Notifications/NotificationQuest");	
			NotificationsQuestPanel.gameObject.SetActive(false);
			
			NotificationsTitlePanel = Global.Instance.gameManager.HUDManager.CreateNewPanel("Notifications/NotificationTitle");
			NotificationsTitlePanel.gameObject.SetActive(false);
			
			
			NotificationsDeadPanel = Global.Instance.gameManager.HUDManager.CreatePanel("Notifications/NotificationDead");	
			NotificationsDeadPanel.gameObject.SetActive(false);
			
				
			PointOfInterestButton = Global.Instance.gameManager.HUDManager.CreateNewPanel("PointOfInterestButton");
			PointOfInterestButton.gameObject.SetActive(false);
			
			CinematicModePanel = Global.Instance.gameManager.HUDManager.CreateNewPanel("CinematicMode");
			CinematicModePanel.gameObject.SetActive(false);
			
			NonCinematicDialogPanel = Global.Instance.gameManager.HUDManager.CreateNewPanel("NonCinematicDialog");
			NonCinematicDialogPanel.gameObject.SetActive(false);
			
			CinematicDialogPanel = Global.Instance.gameManager.HUDManager.CreateNewPanel("CinematicDialog");
			CinematicDialogPanel.gameObject.SetActive(false);
			
			
			arrowWallHud = Global.Instance.gameManager.HUDManager.CreatePanel("ArrowWallHud");
			arrowWallHud.gameObject.SetActive(false);
			
			
			SnipperGamePanel = Global.Instance.gameManager.HUDManager.CreatePanel("Minigames/SnipperMinigame");
			SnipperGamePanel.gameObject.SetActive(false);
			
			cameraTriggers = FindObjectsOfType(typeof(CameraTrigger)) as CameraTrigger[];
			entityList = FindSceneObjectsOfType(typeof(Entity)) as Entity[];
            allCameras = FindObjectsOfType(typeof(Camera)) as Camera[];
			
    		UIRootMenu = Instantiate (Resources.Load("HUD/Menus/UIRootMenuPause"))as GameObject;
			

			
		}
		
	}
	
	public GameObject Player
	{
		get
		{
			return activePlayer;
		}
	}
	
	public void Update()
	{   
		if(Global.Instance.gameParams.isMenuScene == false)
		{
			DisableInverseDirection();
			DisableHelperDirection();
		}
	}
	
	
	private void DisableInverseDirection()
	{
		if(Global.Instance.gameManager != null && 
			!Global.Instance.gameManager.IsInCinematic &&
			Global.Instance.combatManager.isInCombat == false &&
			Global.Instance.gameManager.CameraManager.LastTrigger!=null)
		{
	        PlayerController playerController = activePlayer.GetComponent<PlayerController>();
	       
	        if(playerController.hasRolled == true)
	        {
				 if(Mathf.Approximately(playerController.controllerDirection.z, 0f))
				 {
	                playerController.hasRolled = false;
	                inverseDirection = false;
				 }
	        }
		}
	}
	
	private void DisableHelperDirection()
	{
		if(Global.Instance.gameManager != null && 
			!Global.Instance.gameManager.IsInCinematic &&
			Global.Instance.combatManager.isInCombat == false &&
			Global.Instance.gameManager.CameraManager.LastTrigger!=null)
		{
	        PlayerController playerController = activePlayer.GetComponent<PlayerController>();
			if(Global.Instance.gameManager.CameraManager.HelpingDirectionActive == true)
			{
				if(Mathf.Abs(playerController.controllerDirection.z) < playerController.joystickDeathZone)
					Global.Instance.gameManager.CameraManager.HelpingDirectionActive = false;
			}
		}
	}
	
	public void ResetFadeTexture()
	{
		this.cameraFade.guiTexture.color=new Color(0.5f,0.5f,0.5f,0f);
	}

}
