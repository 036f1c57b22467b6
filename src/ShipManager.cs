/*
 * Spawns enemy ships from pre-built colour pools on a timer, taking their colours from a level
 * pattern that grows and rebalances level by level. Awake first measures the play area, then
 * builds the five pools and five empty pattern groups. GenerateLevel, called directly or through
 * StartFromLevel, fills the groups and flattens them into levelPatternInts. Each cooldown, Update
 * has CreateNewShip pop one random entry from that list, where values 1 to 5 select the blue,
 * green, brown, purple and yellow pools. Targets come from matrix, a list of free grid cells that
 * RegisterPosition takes from and UnregisterPosition gives back, while ReaddShipIntoPool returns
 * ships to their pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShipManager : MonoBehaviour {
	// levels variables
	public List<string> levelPattern;
		
	/// <summary>
	/// Five groups, where group k only ever receives the colour value k+1 (group 0 blue, group 1
	/// green, and so on); Balance shifts entries between neighbouring groups as levels rise.
	/// </summary>
	public List<List<int>> levelPatternTest;
	/// <summary>
	/// Levels that introduce a new colour group, filled in Awake as 2, 6, 10 and 14.
	/// </summary>
	public List<int> levelChangers;
	
	public GameObject ship;
	/// <summary>
	/// Quadrant numbers 1 to 4 not yet used in the current round; CreateNewShip removes one per
	/// spawn and refills the list when it is empty.
	/// </summary>
	private List<int> cadrane; 
	
	/// <summary>
	/// Set by the first ShipManager whose Awake runs; later instances leave it unchanged.
	/// </summary>
	public static ShipManager instance;
	
	/// <summary>
	/// Seconds between spawns, set by GenerateLevel at levels 1, 5 and 10; currentCd counts down
	/// toward the next spawn in Update.
	/// </summary>
	public float instantiateCd;
	public float currentCd;
	/// <summary>
	/// Inset, in grid units, applied to both ends of the quadrant ranges in CreateNewShip.
	/// </summary>
	public int offset;
	
	private bool[,] map;
	
	private List<bool> mapLines;
	private List<bool> mapColumns;
	
	/// <summary>
	/// Free target cells, each stored as line * 17 + column over 7 lines of 17 columns;
	/// GetRandomPosition picks from it, RegisterPosition removes by list index and
	/// UnregisterPosition appends.
	/// </summary>
	public List<int> matrix;
	
	/// <summary>
	/// Whole units spanned by the play area, counting both edges; they bound the debug grid and the
	/// quadrant ranges.
	/// </summary>
	private int lines;
	private int columns;
	
	// ship pools
	private List<GameObject> BlueShipsPool;
	private List<GameObject> BrownShipsPool;
	private List<GameObject> GreenShipsPool;
	private List<GameObject> PurpleShipsPool;
	private List<GameObject> YellowShipsPool;
	
	public int testCurrentLevel;
	/// <summary>
	/// Index into levelPatternInts of the entry consumed by the latest spawn.
	/// </summary>
	private int popPosition;
	
	/// <summary>
	/// Flat bag of colour values waiting to spawn; Update spawns only while it is non-empty, and
	/// each spawn removes one random entry.
	/// </summary>
	public List<int> levelPatternInts;
	
	
	private void Awake()
	{
		
		// SetCoords must run first because columns below is computed from the bounds it writes.
		SetCoords();
		if (instance == null)
		{
			instance = this;
		}
		
		
		
		cadrane = new List<int>(new int[]{1, 2, 3, 4});
		
		levelPattern = new List<string>();
		
		// For bounds from -6 to 6 this gives 6 + 6 + 1 = 13.
		lines = (int)(Consts.maxY + Mathf.Abs(Consts.minY)) + 1;
		columns = (int)(Consts.maxX + Mathf.Abs(Consts.minX)) + 1;
		
		matrix = new List<int>();
		
		// 119 = 7 * 17, so every cell of the grid starts out free.
		for (int i = 0; i < 119; i++)
		{
			matrix.Add(i);
		}
	
		BlueShipsPool = new List<GameObject>();
		BrownShipsPool = new List<GameObject>();
		GreenShipsPool = new List<GameObject>();
		PurpleShipsPool = new List<GameObject>();
		YellowShipsPool = new List<GameObject>();
		
		// Requires the ship prefab to be assigned and GameType.instance to be set already, since
		// CreateShipPool reads the game type.
		CreateShipPool();
		
		// GetIntervalNumber and the debug keys read this; StartFromLevel overwrites it as it
		// replays levels.
		testCurrentLevel = 1;
		
		List<int> listOf1 = new List<int>();
		List<int> listOf2 = new List<int>();
		List<int> listOf3 = new List<int>();
		List<int> listOf4 = new List<int>();
		List<int> listOf5 = new List<int>();
		levelPatternTest = new List<List<int>>();
		
		levelPatternInts = new List<int>();
		
		// The order fixes which group holds which colour, and Balance treats index 4 as the last
		// group.
		levelPatternTest.Add(listOf1);
		levelPatternTest.Add(listOf2);
		levelPatternTest.Add(listOf3);
		levelPatternTest.Add(listOf4);
		levelPatternTest.Add(listOf5);
		
		levelChangers = new List<int>();
		
		// Yields 2, 6, 10 and 14; each one starts a four-level band in GetIntervalNumber.
		for (int i = 0; i <= 3; i++)
		{
			levelChangers.Add(2 + i * 4);
		}
		
	}
	
	void SetCoords()
	{
		// Bounds are symmetric about zero: minX is the first world corner's x plus 2, truncated,
		// and maxX its negative. For a corner at -19.5, minX = (int)-17.5 = -17 and maxX = 17.
		Consts.maxX = -(int)(NGUITools.GetWorldCorners(Camera.main)[0].x + 2);
		Consts.minX = (int)(NGUITools.GetWorldCorners(Camera.main)[0].x + 2);
	}
	
	void CreateShipPool()
	{
		// Pooled ships are parked at x -100, inactive, until CreateNewShip moves and activates
		// them.
		Vector3 hidePos = new Vector3(-100, 0, 0);
		
		GameObject shipsPool = new GameObject("Ships Pool");
		GameObject bluePool = new GameObject("Blue Ships Pool");
		GameObject brownPool = new GameObject("Brown Ships Pool");
		GameObject greenPool = new GameObject("Green Ships Pool");
		GameObject purplePool = new GameObject("Purple Ships Pool");
		GameObject yellowPool = new GameObject("Yellow Ships Pool");
		// Every colour pool sits under one parent object, so the whole set appears as one
		// hierarchy.
		yellowPool.transform.parent = shipsPool.transform;
		
		purplePool.transform.parent = shipsPool.transform;
		
		greenPool.transform.parent = shipsPool.transform;
		
		brownPool.transform.parent = shipsPool.transform;
		
		bluePool.transform.parent = shipsPool.transform;
		
		GameObject newBlueShip;
		
		GameObject newGreenShip;
		
		GameObject newBrownShip;
		
		GameObject newPurpleShip;
		
		GameObject newYellowShip;
		
		
		// Each colour pool gets 27 ships, as many as a hard pattern holds of one colour, or 108 in
		// survival mode. CreateNewShip takes element 0 without checking the count, so a pattern
		// must never ask for more ships of one colour than its pool holds.
		int ships = Consts.maxShipsPoolNumber;
		
		// Survival mode gets four times as many ships of each colour.
		if (GameType.instance.gameType == GameType.GamePlayType.survival)
		{
			ships *= 4;
		}
		
		
		// Each pass creates one ship of every colour, so all five pools end with the same count.
		for (int i = 0; i < ships; i++)
		{
			newBlueShip = (GameObject)Instantiate(ship, hidePos, Quaternion.identity);
			// The colour behaviour goes on the prefab's first child, which is where CreateNewShip
			// later looks up ShipStats and the colour component.
			newBlueShip.transform.GetChild(0).gameObject.AddComponent<BlueShip>();
			BlueShipsPool.Add(newBlueShip);
			newBlueShip.transform.parent = bluePool.transform;
			newBlueShip.SetActive(false);
			
			
			
			
			newBrownShip = (GameObject)Instantiate(ship, hidePos, Quaternion.identity);
			newBrownShip.transform.GetChild(0).gameObject.AddComponent<BrownShip>();
			BrownShipsPool.Add(newBrownShip);
			newBrownShip.transform.parent = brownPool.transform;
			newBrownShip.SetActive(false);
			
			
			newGreenShip = (GameObject)Instantiate(ship, hidePos, Quaternion.identity);
			newGreenShip.transform.GetChild(0).gameObject.AddComponent<GreenShip>();
			GreenShipsPool.Add(newGreenShip);
			newGreenShip.transform.parent = greenPool.transform;
			newGreenShip.SetActive(false);
			
			
			newPurpleShip = (GameObject)Instantiate(ship, hidePos, Quaternion.identity);
			newPurpleShip.transform.GetChild(0).gameObject.AddComponent<PurpleShip>();
			PurpleShipsPool.Add(newPurpleShip);
			newPurpleShip.transform.parent = purplePool.transform;
			newPurpleShip.SetActive(false);
			
			
			newYellowShip = (GameObject)Instantiate(ship, hidePos, Quaternion.identity);
			newYellowShip.transform.GetChild(0).gameObject.AddComponent<YellowShip>();
			YellowShipsPool.Add(newYellowShip);
			newYellowShip.transform.parent = yellowPool.transform;
			newYellowShip.SetActive(false);
		}
	}
	
	/// <summary>
	/// Appends the ship to the back of its colour pool so CreateNewShip can hand it out again. It
	/// neither deactivates nor moves it, and a type outside the five cases is ignored.
	/// </summary>
	public void ReaddShipIntoPool(ShipStats.ShipType shipType, GameObject ship)
	{
		switch(shipType)
		{
		case ShipStats.ShipType.blue:
			BlueShipsPool.Add(ship);
			break;
		case ShipStats.ShipType.green:
			GreenShipsPool.Add(ship);
			break;
		case ShipStats.ShipType.brown:
			BrownShipsPool.Add(ship);
			break;
		case ShipStats.ShipType.purple:
			PurpleShipsPool.Add(ship);
			break;
		case ShipStats.ShipType.yellow:
			YellowShipsPool.Add(ship);
			break;
		}
	}
	
	void Update()
	{
		
		
		// Horizontal debug lines every 2 units at y = 9 - i, from 7 downward, spanning the bounds
		// inset by 2; Debug.DrawLine draws only in the editor.
		for (int i = 2; i < (lines - 1); i+=2)
		{
			Vector3 a = new Vector3();
			Vector3 b = new Vector3();
			a.x = Consts.minX + 2;
			b.x = Consts.maxX - 2;
			
			a.y = 9 - i * 1;
			b.y = a.y;
			
			a.z = b.z = -10;
			Debug.DrawLine(a, b);
		}
		
		
		
		// Vertical debug lines every 2 units from maxX - 2 leftward, spanning y from -7 to 7.
		for (int i = 2; i < (columns - 1); i+=2)
		{
			Vector3 a = new Vector3();
			Vector3 b = new Vector3();
			a.y = -7;
			b.y = 7;
			
			a.x = Consts.maxX - i * 1;
			b.x = a.x;
			a.z = b.z = -10;
			Debug.DrawLine(a, b);
		}
		
		// The timer keeps falling while the bag is empty, so the first ship of a newly generated
		// pattern spawns on the next frame rather than after a full cooldown.
		currentCd -= Time.deltaTime;
		
		if (currentCd < 0 && levelPatternInts.Count > 0)
		{
			CreateNewShip();
			currentCd = instantiateCd;
		}
		
		// Debug keys: J raises the test level, K rebuilds the pattern up to it, and L empties the
		// wave the same way ResetShips does.
		if (Input.GetKeyDown(KeyCode.J))
		{
			testCurrentLevel++;
		}
		
		if (Input.GetKeyDown(KeyCode.K))
		{
			StartFromLevel(testCurrentLevel);
		}
		
		if (Input.GetKeyDown(KeyCode.L))
		{
			LevelManager.instance.registeredObjects.Clear();
			levelPatternInts.Clear();
			LevelManager.instance.UnregisterObject(null);
		}
		
	}
	
	/// <summary>
	/// Stops further spawns by emptying the bag and drops everything LevelManager tracks, then
	/// calls UnregisterObject with null once that list is already empty.
	/// </summary>
	public void ResetShips()
	{
		LevelManager.instance.registeredObjects.Clear();
		levelPatternInts.Clear();
		LevelManager.instance.UnregisterObject(null);
	}
	
	/// <summary>
	/// Returns the difficulty's ship count as an array with every element set to index, so index is
	/// also the colour value. For example, medium with index 3 gives mediumNumberOfShips brown
	/// entries; an unmatched difficulty returns null.
	/// </summary>
	int[] GetNewPattern(int index)
	{
		switch (GameType.instance.gameDificulty)
		{
		case GameType.Dificulty.easy:
			{
				int[] list = new int[Consts.easyNumberOfShips];
				for (int i = 0; i < Consts.easyNumberOfShips; i++)
				{
					list[i] = index;
				}
				return list;
			}
		case GameType.Dificulty.medium:
			{
				int[] list = new int[Consts.mediumNumberOfShips];
				for (int i = 0; i < Consts.mediumNumberOfShips; i++)
				{
					list[i] = index;
				}
				return list;
			}
		case GameType.Dificulty.hard:
			{
				int[] list = new int[Consts.hardNumberOfShips];
				for (int i = 0; i < Consts.hardNumberOfShips; i++)
				{
					list[i] = index;
				}
				return list;
			}
		default:
			return null;
		}
	}
	
	/// <summary>
	/// Maps testCurrentLevel to a group number: 1 gives 1, 2-5 give 2, 6-9 give 3, 10-13 give 4 and
	/// 14-17 give 5. Anything else, including 18 and above or values below 1, falls through to 5.
	/// </summary>
	public int GetIntervalNumber()
	{
		if (testCurrentLevel == 1)
		{
			return 1;
		}
		
		for (int i = 0; i < levelChangers.Count; i++)
		{
			if (testCurrentLevel >= levelChangers[i] && testCurrentLevel < levelChangers[i] + 4)
			{
				return i + 2;
			}
		}
		
		return 5;
	}
	
	/// <summary>
	/// Reads testCurrentLevel, not the level passed to GenerateLevel, so callers must keep the two
	/// in step as StartFromLevel does. The current group's colour comes from its first entry, so
	/// that group must already be non-empty.
	/// </summary>
	public void Balance()
	{
		int number = GetIntervalNumber();
		int num = levelPatternTest[number - 1][0];
		bool full = false;
		int counter = 0;
		
		switch (GameType.instance.gameDificulty)
		{
		case GameType.Dificulty.easy:
			counter = Consts.easyNumberOfShips;
			break;
		
			case GameType.Dificulty.medium:
			counter = Consts.mediumNumberOfShips;
			break;
			
			case GameType.Dificulty.hard:
			counter = Consts.hardNumberOfShips;
			break;
		}
		
		
		// check if it's a full level
		if (levelPatternTest[4].Count == 3 * counter)
		{
			for (int i = levelPatternTest.Count - 1; i >= 0; i--)
			{
				if (levelPatternTest[i].Count == 3 * counter)
				{
					continue;
				}
				else
				{
					num = levelPatternTest[i][0];
					int difference = counter * 3 - counter;
					difference /= 3;
					for (int k = 0; k < difference; k ++)
					{
						levelPatternTest[i].Add(num);
					}
					full = true;
					break;
				}
			}
			// When every group is full, levels raise damage instead, one step at a time with the
			// three values kept level. From 1,1,1, yellow rises to 2, then brown and purple to 2,
			// then blue and green to 2, then yellow to 3.
			if (!full)
			{
				if (Consts.blueAndGreenDamage < Consts.brownAndPurpleDamage)
				{
					Consts.blueAndGreenDamage ++;
				}
				else if (Consts.brownAndPurpleDamage < Consts.yellowDamage)
				{
					Consts.brownAndPurpleDamage ++;
				}
				else
				{
					Consts.yellowDamage ++;
				}
			}
		}
		else
		{
			// Otherwise each level moves weight to the newest group. On easy at level 3, number is
			// 2, so two blue entries leave group 0 and two green entries join group 1.
			int numberToAdd = 0;
			switch (GameType.instance.gameDificulty)
			{
			case GameType.Dificulty.easy:
				numberToAdd = 2;
				break;
				
			case GameType.Dificulty.medium:
				numberToAdd = 4;
				break;
				
			case GameType.Dificulty.hard:
				numberToAdd = 6;
				break;
			}
			for (int i = 0; i < numberToAdd; i++)
			{
				// delete one from the previous one
				levelPatternTest[number - 2].RemoveAt(0);
				// add one to the current
				levelPatternTest[number - 1].Add(num);
			}
		}
	}
	
	public void StartFromLevel(int level)
	{
		// Replays levels from 1 in order because each level's groups build on the previous ones.
		// The bag and LevelManager's list are cleared each step, so only the final level's pattern
		// is left to spawn. The groups are not cleared here, so a second call builds on top of the
		// first.
		for (int i = 1; i <= level; i++)
		{
			LevelManager.instance.registeredObjects.Clear();
			levelPatternInts.Clear();
			testCurrentLevel = i;
			GenerateLevel(i);
		}
	}
	
	public void GenerateLevel(int level)
	{
		if (level == 1)
		{
			// Cooldown changes only at levels 1, 5 and 10. Played in order, levels 1-4 spawn every
			// 1 s, 5-9 every 1.5 s and 10 onward every 2 s.
			currentCd = instantiateCd = 1;
		}
		
		if (level == 5)
		{
			currentCd = instantiateCd = 1.5f;
		}
		if (level == 10)
		{
			currentCd = instantiateCd = 2;
		}

		// first level is different
		if (level == 1)
		{
			// Level 1 puts three copies of the pattern into group 0, giving 3 * counter blue
			// entries.
			int[] list = GetNewPattern(level);
			for (int j = 0; j < 3; j++)
			{
				for (int i = 0; i < list.Length; i ++)
				{
					levelPatternTest[0].Add(list[i]);
				}
			}
			
			PopulatePattern();
			
		}
		else if (levelChangers.Contains(level))
		{
			// Maps the changer levels 2, 6, 10 and 14 to colours 2, 3, 4 and 5, and adds counter
			// entries of that colour to group index - 1.
			int index = level/4 + 2;
			int[] list = GetNewPattern(index);
			for (int i = 0; i < list.Length; i ++)
			{
				levelPatternTest[index - 1].Add(list[i]);
			}
			
			PopulatePattern();
			
		}
		else
		{
			Balance();
			PopulatePattern();
			
			
		}
		
	}
	
	/// <summary>
	/// Appends every group to the bag in order rather than replacing it, so the bag should be
	/// emptied first; the order does not matter because CreateNewShip pops entries at random.
	/// </summary>
	void PopulatePattern()
	{
		for (int i = 0; i < levelPatternTest.Count; i++)
		{
			for (int j = 0; j < levelPatternTest[i].Count; j++)
			{
				levelPatternInts.Add(levelPatternTest[i][j]);
			}
		}
	}
	
	/// <summary>
	/// Logs every group entry on its own line, first group first.
	/// </summary>
	void AfisareTest()
	{
		for (int i = 0; i < levelPatternTest.Count; i++)
		{
			for (int j = 0; j < levelPatternTest[i].Count; j++)
			{
				Debug.Log(levelPatternTest[i][j]);
			}
		}
	}
	
	/// <summary>
	/// Appends a fixed sequence of colour names to levelPattern; each call adds the whole sequence
	/// again.
	/// </summary>
	public void GenerateTestLevel(int level)
	{
		Debug.Log("test");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Green");
		levelPattern.Add("Yellow");
		levelPattern.Add("Brown");
		levelPattern.Add("Purple");
		
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Green");
		levelPattern.Add("Brown");
		levelPattern.Add("Green");
		levelPattern.Add("Brown");
		levelPattern.Add("Green");
		levelPattern.Add("Brown");
		levelPattern.Add("Purple");
		levelPattern.Add("Purple");
		levelPattern.Add("Purple");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Green");
		levelPattern.Add("Yellow");
		levelPattern.Add("Brown");
		levelPattern.Add("Purple");
		
		
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Green");
		levelPattern.Add("Purple");
		levelPattern.Add("Brown");
		levelPattern.Add("Yellow");
		
		levelPattern.Add("Blue");
		levelPattern.Add("Green");
		levelPattern.Add("Purple");
		levelPattern.Add("Brown");
		levelPattern.Add("Yellow");
		levelPattern.Add("Blue");
		levelPattern.Add("Green");
		levelPattern.Add("Purple");
		levelPattern.Add("Brown");
		levelPattern.Add("Yellow");
		levelPattern.Add("Blue");
		levelPattern.Add("Green");
		levelPattern.Add("Purple");
		levelPattern.Add("Brown");
		levelPattern.Add("Yellow");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Green");
		levelPattern.Add("Yellow");
		levelPattern.Add("Brown");
		levelPattern.Add("Purple");
		
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Green");
		levelPattern.Add("Brown");
		levelPattern.Add("Green");
		levelPattern.Add("Brown");
		levelPattern.Add("Green");
		levelPattern.Add("Brown");
		levelPattern.Add("Purple");
		levelPattern.Add("Purple");
		levelPattern.Add("Purple");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Green");
		levelPattern.Add("Yellow");
		levelPattern.Add("Brown");
		levelPattern.Add("Purple");
		
		
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Green");
		levelPattern.Add("Purple");
		levelPattern.Add("Brown");
		levelPattern.Add("Yellow");
		
		levelPattern.Add("Blue");
		levelPattern.Add("Green");
		levelPattern.Add("Purple");
		levelPattern.Add("Brown");
		levelPattern.Add("Yellow");
		levelPattern.Add("Blue");
		levelPattern.Add("Green");
		levelPattern.Add("Purple");
		levelPattern.Add("Brown");
		levelPattern.Add("Yellow");
		levelPattern.Add("Blue");
		levelPattern.Add("Green");
		levelPattern.Add("Purple");
		levelPattern.Add("Brown");
		levelPattern.Add("Yellow");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Green");
		levelPattern.Add("Yellow");
		levelPattern.Add("Brown");
		levelPattern.Add("Purple");
		
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Green");
		levelPattern.Add("Brown");
		levelPattern.Add("Green");
		levelPattern.Add("Brown");
		levelPattern.Add("Green");
		levelPattern.Add("Brown");
		levelPattern.Add("Purple");
		levelPattern.Add("Purple");
		levelPattern.Add("Purple");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Green");
		levelPattern.Add("Yellow");
		levelPattern.Add("Brown");
		levelPattern.Add("Purple");
		
		
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Blue");
		levelPattern.Add("Green");
		levelPattern.Add("Purple");
		levelPattern.Add("Brown");
		levelPattern.Add("Yellow");
		
		levelPattern.Add("Blue");
		levelPattern.Add("Green");
		levelPattern.Add("Purple");
		levelPattern.Add("Brown");
		levelPattern.Add("Yellow");
		levelPattern.Add("Blue");
		levelPattern.Add("Green");
		levelPattern.Add("Purple");
		levelPattern.Add("Brown");
		levelPattern.Add("Yellow");
		levelPattern.Add("Blue");
		levelPattern.Add("Green");
		levelPattern.Add("Purple");
		levelPattern.Add("Brown");
		levelPattern.Add("Yellow");
	}
	
	void CreateNewShip()
	{
		Vector3 spawnPos = new Vector3(0, 0, -10);
		float x = 0;
		float y = 0;
		
		float z = 0;
		
		// The integer Random.Range excludes 5, so one of four entry points is chosen: above the
		// centre, right of maxX + 5, below, or left of minX - 5.
		int num = Random.Range(1, 5);
		switch(num)
		{
			case 1:
			spawnPos.x = (Consts.maxX + Consts.minX)/2; spawnPos.y = 14; 
			break;
			
			case 2:
			spawnPos.x = Consts.maxX + 5; spawnPos.y = 0;
			break;
			
			case 3:
			spawnPos.x = (Consts.maxX + Consts.minX)/2; spawnPos.y = -14;
			break;
			
			case 4:
			spawnPos.x = Consts.minX - 5; spawnPos.y = 0;
			
			break;
		}
		

		// Picks one of the quadrants still left in this round.
		int posRand = Random.Range(0, cadrane.Count);
		
		switch(cadrane[posRand])
		{
		
		case 1:
			x = Random.Range(1 + offset, lines / 2);
			y = Random.Range(columns / 2, columns - offset);
			break;
			
		case 2:
			x = Random.Range(lines / 2, lines - offset);
			y = Random.Range(columns / 2, columns - offset);
			break;
			
		case 3:
			x = Random.Range(lines / 2, lines - offset);
			y = Random.Range(1 + offset, columns / 2);
			break;
			
		case 4:
			x = Random.Range(1 + offset, lines / 2);
			y = Random.Range(1 + offset, columns / 2);
			break;
		}
		
		// z carries the chosen cell's list index in matrix, which RegisterPosition needs in order
		// to reserve it.
		Vector3 temp = GetRandomPosition();
		
		x = temp.x;
		y = temp.y;
		
		z = temp.z;
		
		// Removing the used quadrant keeps each round of four spawns on four different quadrant
		// numbers.
		cadrane.Remove(cadrane[posRand]);
		
		if (cadrane.Count == 0)
		{
			cadrane = new List<int>(new int[]{1, 2, 3, 4});
		}
		
		// Needs a non-empty bag, which Update checks, and the pool for the drawn colour must still
		// hold a ship at index 0.
		popPosition = Random.Range(0, levelPatternInts.Count);
		
		// 1 blue, 2 green, 3 brown, 4 purple, 5 yellow; any other value spawns nothing but is
		// still removed from the bag below.
		switch(levelPatternInts[popPosition])
		{
		case 1:
			// Order per colour: activate, reset shared stats, place at the entry point, set colour
			// stats, give the target, start moving, reserve the cell, register with LevelManager,
			// then remove the ship from its pool.
			BlueShipsPool[0].SetActive(true);
			BlueShipsPool[0].transform.GetChild(0).gameObject.GetComponent<ShipStats>().Reset();
			BlueShipsPool[0].transform.position = spawnPos;
			BlueShipsPool[0].transform.GetChild(0).gameObject.GetComponent<BlueShip>().SetStats();
			BlueShipsPool[0].transform.GetChild(0).gameObject.GetComponent<BlueShip>().SetPosition(x, y);
			BlueShipsPool[0].transform.GetChild(0).gameObject.GetComponent<BlueShip>().StartPositioning();
			
			// Must run before anything else picks from matrix, since z is an index into the list
			// as it stood at GetRandomPosition.
			RegisterPosition((int)z);

			LevelManager.instance.RegisterObject(BlueShipsPool[0]);
			BlueShipsPool.RemoveAt(0);
			break;
		case 2:
			GreenShipsPool[0].SetActive(true);
			GreenShipsPool[0].transform.GetChild(0).gameObject.GetComponent<ShipStats>().Reset();
			GreenShipsPool[0].transform.position = spawnPos;
			GreenShipsPool[0].transform.GetChild(0).gameObject.GetComponent<GreenShip>().SetStats();
			GreenShipsPool[0].transform.GetChild(0).gameObject.GetComponent<GreenShip>().SetPosition(x, y);
			GreenShipsPool[0].transform.GetChild(0).gameObject.GetComponent<GreenShip>().StartPositioning();
			
			RegisterPosition((int)z);
			
			LevelManager.instance.RegisterObject(GreenShipsPool[0]);
			GreenShipsPool.RemoveAt(0);
			break;
		case 3:
			BrownShipsPool[0].SetActive(true);
			BrownShipsPool[0].transform.GetChild(0).gameObject.GetComponent<ShipStats>().Reset();
			BrownShipsPool[0].transform.position = spawnPos;
			// Brown ships also reset their own colour component before their stats are set.
			BrownShipsPool[0].transform.GetChild(0).gameObject.GetComponent<BrownShip>().Reset();
			BrownShipsPool[0].transform.GetChild(0).gameObject.GetComponent<BrownShip>().SetStats();
			BrownShipsPool[0].transform.GetChild(0).gameObject.GetComponent<BrownShip>().SetPosition(x, y);
			BrownShipsPool[0].transform.GetChild(0).gameObject.GetComponent<BrownShip>().StartPositioning();
			
			RegisterPosition((int)z);
			
			LevelManager.instance.RegisterObject(BrownShipsPool[0]);
			BrownShipsPool.RemoveAt(0);
			break;
		case 4:
			PurpleShipsPool[0].SetActive(true);
			PurpleShipsPool[0].transform.GetChild(0).gameObject.GetComponent<ShipStats>().Reset();
			PurpleShipsPool[0].transform.position = spawnPos;
			PurpleShipsPool[0].transform.GetChild(0).gameObject.GetComponent<PurpleShip>().SetStats();
			PurpleShipsPool[0].transform.GetChild(0).gameObject.GetComponent<PurpleShip>().SetPosition(x, y);
			PurpleShipsPool[0].transform.GetChild(0).gameObject.GetComponent<PurpleShip>().StartPositioning();
			
			RegisterPosition((int)z);
			
			LevelManager.instance.RegisterObject(PurpleShipsPool[0]);
			PurpleShipsPool.RemoveAt(0);
			break;
		case 5:
			YellowShipsPool[0].SetActive(true);
			YellowShipsPool[0].transform.GetChild(0).gameObject.GetComponent<ShipStats>().Reset();
			YellowShipsPool[0].transform.position = spawnPos;
			YellowShipsPool[0].transform.GetChild(0).gameObject.GetComponent<YellowShip>().SetStats();
			YellowShipsPool[0].transform.GetChild(0).gameObject.GetComponent<YellowShip>().SetPosition(x, y);
			YellowShipsPool[0].transform.GetChild(0).gameObject.GetComponent<YellowShip>().StartPositioning();
			
			RegisterPosition((int)z);
			
			LevelManager.instance.RegisterObject(YellowShipsPool[0]);
			YellowShipsPool.RemoveAt(0);
			break;
		}
		
		// remove it from pattern
		levelPatternInts.RemoveAt(popPosition);
			
	}
	
	public Vector3 GetRandomPosition()
	{
		Vector3 pos = new Vector3();
		
		// With no free cell, it returns an unreserved random point with z 0; RegisterPosition(0)
		// then does nothing on the empty list. Integer Random.Range excludes its maximum, so y is
		// -6 to 5.
		if (matrix.Count == 0)
		{
			if (Consts.maxX % 2 == 0)
			{
				pos.x = Random.Range(Consts.minX + 3, Consts.maxX - 3);
			}
			else
			{
				pos.x = Random.Range(Consts.minX + 2, Consts.maxX - 2);
			}
				pos.y = Random.Range(-6, 6);
				pos.z = 0;
				return pos;
		}
		int cellIndex = Random.Range(0, matrix.Count);
		
		pos.z = cellIndex;
		
		int yCoords = matrix[cellIndex] / 17;
		
		int xCoords = 0;
		
		
		// Both branches give the same column, since a value below 17 is its own remainder.
		if (yCoords == 0)
		{
			xCoords = matrix[cellIndex];
		}
		else
		{
			xCoords = matrix[cellIndex] % 17;
		}
		
		int column = xCoords;
		int line = yCoords;
		
		// adjsut pos correctly
		
		xCoords = -16 + 2 * column;
		yCoords = -6 + 2 * line;
		
		pos.x = xCoords;
		pos.y = yCoords;
		
		return pos;
	}
	
	public void RegisterPosition(int index)
	{
		// The bounds check turns an out-of-range index into a no-op, which covers the empty-matrix
		// fallback.
		if (index >= 0 && index < matrix.Count)
		{
			matrix.RemoveAt(index);
		}
	}
	
	public void UnregisterPosition(int x, int y)
	{
		int column = 0;
		int line = 0;
		int val = 0;
		
		column = (x + 16) / 2;
		line = (6 + y) / 2;
		
		val = line * 17 + column;
		
		matrix.Add(val);
	}
}
