/*
 * Shared tuning numbers for the game, read as Consts.name with no instance needed. Most are
 * compile-time const values, so changing one needs a rebuild of every user. The few declared
 * static (the horizontal limits and the easy-tier damage values) are ordinary fields that code may
 * also reassign at runtime. Difficulty-scaled values come in triples named after the easy, medium
 * and hard levels of GameType.Dificulty.
 */
using UnityEngine;

public class Consts {
	
	/// <summary>
	/// The horizontal range is symmetric, 38 units wide from -19 to 19; the vertical range below
	/// spans -9 to 9.
	/// </summary>
	public static float minX = -19f;
	public static float maxX = 19f;
	
	/// <summary>
	/// Easy-tier damage for each enemy family. The Medium and Hard versions follow further down and
	/// rise by tier, for example yellow goes from 2 to 4 to 7.
	/// </summary>
	public static int blueAndGreenDamage = 2;
	public static int brownAndPurpleDamage = 2;
	public static int yellowDamage = 2;
	
	public static int brownAndPurpleDamageMedium = 3;
	public static int yellowDamageMedium = 4;
	
	public static int brownAndPurpleDamageHard = 5;
	public static int yellowDamageHard = 7;
	
	//targetHp workOut
	public const float dontHitShip = 0.25f;
	
	public const float offset = 5.0f;
	public const float minY = -9f;
	public const float maxY = 9f;
	
	public const int playerMaxHp = 100;
	public const int maxBonus = 8;
	public const int percentToDropBonus = 50;
	/// <summary>
	/// How long a dropped bonus of each kind lies before it goes back to its ship.
	/// </summary>
	public const float minusHpBonusLifetime = 10.0f;
	/// <summary>
	/// BonusClass copies one of these lifetimes whenever SetMyType or a theme change runs. An edit
	/// therefore affects bonuses set up after it, not ones already counting down.
	/// </summary>
	public const float plusHpBonusLifetime = 10.0f;
	public const float shieldBonusLifetime = 10.0f;
	public const int bonusFactor = 5;

	public const int startingCurrency = 5;
	public const int lifeCost = 1;
	public const int showAds = 2;
	public const int maxLillies = 999;

	public const string daySaved = "LUMI_day";

	public const int adsForDeaths = 2;

	public const int easyCampaignFinished = 5;
	public const int mediumCampaignFinished = 8;
	public const int hardCampaignFinished = 10;

	public const string easyLevelCurrencySource = "LUMI_EL";
	public const string mediumLevelCurrencySource = "LUMI_ML";
	public const string hardLevelCurrencySource = "LUMI_HL";

	

	//initial speed
	public const float initialSpeedEasy = 13;
	/// <summary>
	/// Starting speed grows by tier, 13, 17 and 23; the matching SpeedBonus values are fractions,
	/// 0.15, 0.2 and 0.25.
	/// </summary>
	public const float initialSpeedMedium = 17;
	public const float initialSpeedHard = 23;

	public const float easySpeedBonus = .15f;
	public const float mediumSpeedBonus = .2f;
	public const float hardSpeedBonus = .25f;


	//projectiles speed
	public const float easyRotationSpeedBlueProjectile = 6; 
	public const float easySpeedBlueProjectile = 9;
	public const float mediumSpeedBlueProjectile = 11;
	public const float hardSpeedBlueProjectile = 13;

	public const float easyRotationSpeedPurpleProjectile = 1.5f; 
	public const float easySpeedPurpleProjectile = 9;
	public const float mediumSpeedPurpleProjectile = 11;
	public const float hardSpeedPurpleProjectile = 13;

	public const float easySpeedYellowProjectile = 10;
	public const float mediumSpeedYellowProjectile = 12;
	public const float hardSpeedYellowProjectile = 14;

	public const float level1to5 = 1;
	public const float level5to9 = 1.5f;
	public const float level10to29 = 2;

	//game difficulty
	public const int threeStars = 80;
	/// <summary>
	/// The star cutoffs are in descending order, threeStars at 80 above twoStars at 50, so any
	/// value that reaches 80 also reaches 50.
	/// </summary>
	public const int twoStars = 50;
	public const int easyDificultyCheckPoint = 4;
	public const int mediumDificultyCheckPoint = 3;
	public const int hardDificultyCheckPoint = 2;

	/// <summary>
	/// Ship counts triple from easy to hard (3, 6, 9), and the 27 in maxShipsPoolNumber is three
	/// times the hard count.
	/// </summary>
	public const int easyNumberOfShips = 3; 
	public const int mediumNumberOfShips = 6;
	public const int hardNumberOfShips = 9;
	public const int initialMultiplier = 3;
	public const int levelChanger = 4;
	public const int maxShipsPoolNumber = 27;
	public const int maxShipBonusPool = 3;
	public const int bigDamage = 25;

	//enemy shipDamage
	public const int blueAndGreenDamageMedium = 3; 
	public const int blueAndGreenDamageHard = 5;

	//score
	public const int blueAndGreenScore = 10;
	public const int brownAndPurpleScore = 15;
	public const int yellowScore = 20;

	//BlueShip
	public const int blueShipMaxHp = 2;
	public const float blueShipCoolDown = 3;
	public const float blueShipSpeed = 5;
	public const int blueShipProjectilesPool = 5;
	
	//YellowShip
	public const int yellowShipMaxHp = 2;
	public const float yellowShipCoolDown = 3;
	public const float yellowShipCoolDown2 = 5;
	public const float yellowShipSpeed = 4; 
	public const int yellowShipProjectilesPool = 4;
	public const int yellowShipProjectilesPool2 = 5;
	
	//GreenShip
	public const int greenShipMaxHp = 3;
	public const float greenShipCoolDown = 3;
	public const float greenShipCoolDown2 = 10;
	public const float greenShipSpeed = 4;
	public const int greenShipProjectilesPool = 5;
	public const int greenShipProjectilesPool2 = 2;
	
	//PurpleShip
	public const int purpleShipMaxHp = 2;
	public const float purpleShipCoolDown = 5;
	public const float purpleShipSpeed = 4;
	public const int purpleShipProjectilesPool = 6;
	
	//BrownShip
	public const int brownShipMaxHp = 2;
	public const float brownShipCoolDown = 4;
	public const float brownShipSpeed = 10;
	public const int brownShipProjectilesPool = 10;

	/// <summary>
	/// Every world2 ship entry has 2 hp, a 5 s cooldown and speed 5; ship2 adds a 0.5 s spacing
	/// between projectiles.
	/// </summary>
	public const int world2_ship1_hp = 2;
	public const float world2_ship1_cooldown = 5.0f;
	public const float world2_ship1_speed = 5.0f;

	public const int world2_ship2_hp = 2;
	public const float world2_ship2_cooldown = 5.0f;
	public const float world2_ship2_timeBetweenProjectiles = 0.5f;
	public const float world2_ship2_speed = 5.0f;

	public const int world2_ship3_hp = 2;
	public const float world2_ship3_cooldown = 5.0f;
	public const float world2_ship3_speed = 5.0f;

	public const int world2_ship4_hp = 2;
	public const float world2_ship4_cooldown = 5.0f;
	public const float world2_ship4_speed = 5.0f;

	public const int world2_ship5_hp = 2;
	public const float world2_ship5_cooldown = 5.0f;
	public const float world2_ship5_speed = 5.0f;

	public const int world2_ship6_hp = 2;
	public const float world2_ship6_cooldown = 5.0f;
	public const float world2_ship6_speed = 5.0f;

	public const int world2_ship7_hp = 2;
	public const float world2_ship7_cooldown = 5.0f;
	public const float world2_ship7_speed = 5.0f;
}
