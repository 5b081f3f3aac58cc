/*
 * A ScriptableObject asset of tuning numbers for one kind of enemy. It holds timing ranges for
 * showing and hiding, accuracy values, damage and damage-reduction values per hit type, weapon
 * percentages, bullet-count ranges, decision percentages, and a reference to an EnemyType prefab.
 * It has no logic beyond an empty constructor, so the values only matter to code that reads the
 * asset.
 */
using UnityEngine;

public class EnemyAISetupHolder : ScriptableObject
{
	/// <summary>
	/// This is the only field with a non-zero default (1). Every other value starts at zero until
	/// it is set on the asset.
	/// </summary>
	public float NothingWeaponPercent = 1f;
	public float ShowingTimeMin;
	public float ShowingTimeMax;
	public float HidingTimeMin;
	public float HidingTimeMax;
	public float Accuracy;
	public float TimeAccuracyEqualZero;
	public float AccuracyFillInTotalSecondsPlayerUncovered;
	public float Life;
	/// <summary>
	/// Each Min and Max is a separate field, and nothing here keeps a Min at or below its Max.
	/// </summary>
	public float DamageBodyMin;
	public float DamageHeadMin;
	public float DamageBodyMax;
	public float DamageHeadMax;
	public float DamageGrenadeMin;
	public float DamageGrenadeMax;
	public float DamageTarVesselMin;
	public float DamageTarVesselMax;
	public float DamageReductionBody;
	public float DamageReductionHead;
	public float DamageReductionGrenade;
	public float DamageReductionTarVessel;
	public float P90WeaponPercent;
	public float MP5WeaponPercent;
	public float GrenadeFragWeaponPercent;
	public float GrenadeFlashWeaponPercent;
	/// <summary>
	/// Bullet counts are whole-number ranges, unlike the float damage ranges above.
	/// </summary>
	public int P90AmountOfBulletsMin;
	public int P90AmountOfBulletsMax;
	public int MP5AmountOfBulletsMin;
	public int MP5AmountOfBulletsMax;
	public int GrenadeFragAmountOfBulletsMin;
	public int GrenadeFragAmountOfBulletsMax;
	public int GrenadeFlashAmountOfBulletsMin;
	public int GrenadeFlashAmountOfBulletsMax;
	public float IncreasedDamageFactor;
	public float BulletSpeed;
	public int MinimunShowingShootCount;
	public int MaximunShowingShootCount;
	public float TimeBetweenShoots;
	public float DelayWhenShootCorrectly;
	public float ShowingMakeNewShootPercent;
	public float ShowingToHideDecisionPercent;
	public float ShowingMoveToNewCoverPlacePercent;
	public float HidingMoveToNewHidePlacePercent;
	public float HidingMoveToNewCoverPlacePercent;
	public float HidingToShowDecisionPercent;
	public float HidingPercent;
	public float ShowingPercent;
	public EnemyType EnemyPrefab;
	
	public EnemyAISetupHolder()
	{
	}
}
