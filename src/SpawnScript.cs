/*
 * Builds an endless track of straight ground segments with obstacle patterns ahead of two player
 * transforms, and removes them once they fall far behind. Start fills hard-coded pattern tables,
 * then calls initObjectPooling and initGame. initGame resets the shared cursors, picks a
 * background, shuffles the tables, lays the first segment and starts SpawnLine, which reschedules
 * itself every 0.4 seconds through Invoke. Each tick can add one segment through createLine and
 * one pattern through addObtacle. addObtacle picks its table by walking a comma-separated order
 * string, and the fields startPos, endPos, xAxis, lastObtX, currentBlock and currentBlockLevel
 * carry the placement state from tick to tick. firstPosXOfLatestLevel records where each pattern
 * starts, so getLevelThatHeroDie can map a death position back to a pattern start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System.Linq;
using Object = UnityEngine.Object;

public class SpawnScript : MonoBehaviour
{
	/// <summary>
	/// One entry per map type: initGame activates only the entry at index typeMap and hides the
	/// rest, and the array length bounds randomTypeMap.
	/// </summary>
	public GameObject[] bgColors;
	/// <summary>
	/// Only element 0 is read, for the two order strings on its ObtaclesLevelStrScript.
	/// </summary>
	public GameObject[] bgObtacles;

	// Mixed
	private Level[] mixed;

	/// <summary>
	/// The order string split on commas; each entry names a table ("0" to "6", "2a" or "mixed") and
	/// currentBlockLevel indexes into it.
	/// </summary>
	private string[] orderBlockArr;
	/// <summary>
	/// Index of the next pattern within the table of the current order entry; it returns to 0
	/// whenever that table is used up.
	/// </summary>
	private int currentBlock; // ở block 
	/// <summary>
	/// Advances by one only after every pattern of the current table has been placed; the "mixed"
	/// branch never touches it.
	/// </summary>
	private int currentBlockLevel; // level thứ mấy

	/// <summary>
	/// Distances for spawning are measured from the larger x of player and player2.
	/// </summary>
	public Transform player;
	public Transform player2;
	/// <summary>
	/// Right end of the newest ground segment; the next segment starts here.
	/// </summary>
	private Vector3 endPos;

	/// <summary>
	/// Indexed by typeMap, so it needs at least as many entries as bgColors.
	/// </summary>
	[SerializeField]
	private Material[] lineMaterial;

	// Make the line completely straight
	public float yLine;

	/// <summary>
	/// Index of the active background; it also picks the line material, and addSnow acts only when
	/// it is 2.
	/// </summary>
	private int typeMap;

	public GameObject snow;

	/// <summary>
	/// One obstacle inside a pattern. name selects the prefab through getObtacleByName. x is an
	/// offset from the pattern start, and y is a height.
	/// </summary>
	struct Obtacle
	{
		public string name;
		public float x;
		public float y;

		public Obtacle(string n, float x1, float y1)
		{
			name = n;
			x = x1;
			y = y1;
		}
	}

	/// <summary>
	/// A pattern of obstacles whose x offsets are relative to the xAxis chosen at placement; the
	/// spawning path reads only obtacles, not name.
	/// </summary>
	struct Level
	{
		public string name;
		public List<Obtacle> obtacles;
	}

	/// <summary>
	/// A named table of patterns; the List inside is a reference, so copying the struct does not
	/// copy the patterns.
	/// </summary>
	struct LevelBlock
	{
		public string name;
		public List<Level> levels;
	}

	private List<Level> objBeginner;
	/// <summary>
	/// initGame points obj0, obj, obj2a, obj2, obj3, obj4 and obj5 at the very lists of level1,
	/// level2, level2a, level3, level4, level5 and level6, not at copies, so each in-place shuffle
	/// also reorders the LevelBlock's list. Order entries map as "0" to obj0, "1" to obj, "2" to
	/// obj2, "2a" to obj2a, "3" to obj3, "4" to obj4 and "5" to obj5.
	/// </summary>
	private List<Level> obj0;
	private List<Level> obj;
	private List<Level> obj2;
	private List<Level> obj2a;
	private List<Level> obj3;
	private List<Level> obj4;
	private List<Level> obj5;
	private List<Level> obj6;
	/// <summary>
	/// Raw order string; which of the two strings is used depends on the previous score.
	/// </summary>
	private string orderBlock;

	/// <summary>
	/// The shuffled Level3, Level2a, Level4, Level5 and Level6 tables joined into one list, rebuilt
	/// on every initGame; a "mixed" entry draws from it at random, with repeats allowed.
	/// </summary>
	private List<Level> mixedLevelBlock;

	private LevelBlock level1, level2, level2a, level3, level4, level5, level6;

	/// <summary>
	/// x of the obstacle added most recently, which is the last in listObs and not necessarily the
	/// farthest one; it gates spawning and spaces the next pattern.
	/// </summary>
	private float lastObtX;
	/// <summary>
	/// Start x of the pattern being placed; every obstacle offset is added to it.
	/// </summary>
	private float xAxis;


	// danh sách lịch sử spawn liên tục.
	public List<float> firstPosXOfLatestLevel = new List<float>();

	// Object Cache
	public GameObject samplePrefab;

	public List<GameObject> energiesList = new List<GameObject>();

	/// <summary>
	/// Left end of the newest ground segment.
	/// </summary>
	private Vector3 startPos = new Vector3(0, 0, 0);
	/// <summary>
	/// How far each segment advances; the first segment runs from x 0 to x 60, and later ones step
	/// by 60 in x.
	/// </summary>
	private Vector3 eachLine = new Vector3(60, 0, 0);
	/// <summary>
	/// Incremented before each createLine, so 2 marks the first segment; obstacles are placed only
	/// once it exceeds 2, that is, after a second segment exists.
	/// </summary>
	private int vertexCount = 1;

	/// <summary>
	/// Each collider is parented to its line, so destroying a line also destroys its collider.
	/// </summary>
	private List<GameObject> listCol = new List<GameObject>();
	/// <summary>
	/// Pooled obstacle instances in spawn order; the removal code treats index 0 as the leftmost.
	/// </summary>
	private List<GameObject> listObs = new List<GameObject>();
	/// <summary>
	/// Objects here are destroyed rather than recycled when removed.
	/// </summary>
	private List<GameObject> listObsNotRecycle = new List<GameObject>();
	private List<GameObject> listPolygon = new List<GameObject>();
	/// <summary>
	/// Line objects in creation order, so index 0 is the oldest and leftmost.
	/// </summary>
	private List<GameObject> listLine = new List<GameObject>();
	private List<GameObject> bgListAdded = new List<GameObject>();
	private List<GameObject> listBgObj = new List<GameObject>();
	private List<GameObject> listBgCloudObj = new List<GameObject>();
	public List<GameObject> snowList = new List<GameObject>();

	/// <summary>
	/// x of the next snow object; a value of 30 or 20 makes addSnow spawn a burst of seven.
	/// </summary>
	public int posXSnow = 30;

	#region Obstacles

	public GameObject otc1;

	public GameObject otc2;

	public GameObject otc3;

	public GameObject otc4;

	public GameObject otc5;

	public GameObject otc6;

	public GameObject otc7;

	public GameObject otc8;

	public GameObject otc9;

	public GameObject otc10;

	public GameObject otc11;

	public GameObject otc12;

	public GameObject otc13;

	public GameObject otc14;

	public GameObject otc15;

	public GameObject otc16;

	public GameObject otc17;

	public GameObject otc18;

	public GameObject otc19;

	public GameObject otc20;

	public GameObject otc21;

	public GameObject otc22;

	public GameObject otc23;

	public GameObject otc24;

	public GameObject otc25;

	public GameObject otc26;

	public GameObject otc27;

	public GameObject otc28;
	#endregion


 

	/// <summary>
	/// Static, so it outlives this instance and scene reloads, and the next game avoids the map
	/// used before.
	/// </summary>
	static int lastTypeMap = 0;

	/// <summary>
	/// Draws an index in [0, bgColors.Length) and draws again by recursion while it equals
	/// lastTypeMap, then stores and returns it. Example: with length 3 and lastTypeMap 1, a draw of
	/// 1 recurses, and a draw of 2 sets lastTypeMap to 2 and returns 2. It also sets typeMap as a
	/// side effect.
	/// </summary>
	private int randomTypeMap()
	{
		
		typeMap = Random.Range(0, bgColors.Length);

		if (typeMap == lastTypeMap)
		{
			typeMap = randomTypeMap();
		}
		else
		{
			lastTypeMap = typeMap;
		}
		return lastTypeMap;
	}

	/// <summary>
	/// Fills the pattern tables before initObjectPooling and initGame, because initGame reads and
	/// shuffles these lists.
	/// </summary>
	void Start()
	{
		// Beginner holds a single pattern, so an order entry "0" places exactly one pattern and
		// then moves on.
		level1.name = "Beginner";
		level1.levels = new List<Level>();

		#region Level1
		Level obj01;
		obj01 = new Level();
		obj01.name = "Level1_1";
		obj01.obtacles = new List<Obtacle>();
		obj01.obtacles.Add(new Obtacle("27", 0, 0));
		obj01.obtacles.Add(new Obtacle("26", 7, 0));
		obj01.obtacles.Add(new Obtacle("27", 14, 0));
		obj01.obtacles.Add(new Obtacle("28", 21, 0));
		level1.levels.Add(obj01);


		#endregion


		#region Level2  
		level2.name = "Level2";
		level2.levels = new List<Level>();
		Level obj1;
		obj1 = new Level();
		obj1.name = "Level2_1";
		obj1.obtacles = new List<Obtacle>();
		obj1.obtacles.Add(new Obtacle("15", 0, 0));
		obj1.obtacles.Add(new Obtacle("3", 3.36f, 0));
		obj1.obtacles.Add(new Obtacle("15", 6.86f, 0));
		obj1.obtacles.Add(new Obtacle("3", 10.22f, 0));
		obj1.obtacles.Add(new Obtacle("15", 13.52f, 0));
		obj1.obtacles.Add(new Obtacle("3", 16.88f, 0));
		obj1.obtacles.Add(new Obtacle("15", 20.3f, 0));
		obj1.obtacles.Add(new Obtacle("3", 23.7f, 0));
		obj1.obtacles.Add(new Obtacle("15", 27.3f, 0));
		obj1.obtacles.Add(new Obtacle("3", 30.7f, 0));
		level2.levels.Add(obj1);


		Level obj2;
		obj2 = new Level();
		obj2.name = "level2_2";
		obj2.obtacles = new List<Obtacle>();
		obj2.obtacles.Add(new Obtacle("6", 0, 0));
		level2.levels.Add(obj2);


		Level obj3;
		obj3 = new Level();
		obj3.name = "Level2_3";
		obj3.obtacles = new List<Obtacle>();
		obj3.obtacles.Add(new Obtacle("28", 0, 0));
		// Two entries with the same offset sit at the same x, so their prefabs overlap.
		obj3.obtacles.Add(new Obtacle("27", 0, 0));
		obj3.obtacles.Add(new Obtacle("28", 6.42f, 0));
		obj3.obtacles.Add(new Obtacle("27", 6.42f, 0));
		obj3.obtacles.Add(new Obtacle("28", 19.9f, 0));
		obj3.obtacles.Add(new Obtacle("27", 19.9f, 0));
		obj3.obtacles.Add(new Obtacle("28", 13.4f, 0));
		obj3.obtacles.Add(new Obtacle("27", 13.4f, 0));
		obj3.obtacles.Add(new Obtacle("28", 26f, 0));
		obj3.obtacles.Add(new Obtacle("16", 26f, 0));
		level2.levels.Add(obj3);


		Level obj4;
		obj4 = new Level();
		obj4.name = "Level2_4";
		obj4.obtacles = new List<Obtacle>();
		obj4.obtacles.Add(new Obtacle("7", 0, 0));
		obj4.obtacles.Add(new Obtacle("8", 22.28f, 0.35f));
		level2.levels.Add(obj4);

		Level obj7;
		obj7 = new Level();
		obj7.name = "level3_1";
		obj7.obtacles = new List<Obtacle>();
		obj7.obtacles.Add(new Obtacle("3", 0, 0));
		obj7.obtacles.Add(new Obtacle("1", 6.42f, 0));
		obj7.obtacles.Add(new Obtacle("1", 12.5f, 0));
		obj7.obtacles.Add(new Obtacle("1", 19, 0));
		obj7.obtacles.Add(new Obtacle("1", 25.5f, 0));
		obj7.obtacles.Add(new Obtacle("1", 32, 0));
		obj7.obtacles.Add(new Obtacle("1", 38.5f, 0));
		level2.levels.Add(obj7);
		#endregion


		#region Level2_a
		level2a.name = "Level2a";
		level2a.levels = new List<Level>();
		Level obj8;
		obj8 = new Level();
		obj8.name = "Level2_1";
		obj8.obtacles = new List<Obtacle>();
		obj8.obtacles.Add(new Obtacle("23", 0, 0));
		obj8.obtacles.Add(new Obtacle("23", 6, 0));
		obj8.obtacles.Add(new Obtacle("23", 12, 0));
		obj8.obtacles.Add(new Obtacle("23", 18, 0));
		obj8.obtacles.Add(new Obtacle("23", 24, 0));
		obj8.obtacles.Add(new Obtacle("23", 30, 0));
		obj8.obtacles.Add(new Obtacle("23", 36, 0));
		obj8.obtacles.Add(new Obtacle("23", 42, 0));
		obj8.obtacles.Add(new Obtacle("12", 0, 0));
		obj8.obtacles.Add(new Obtacle("12", 11, 0));
		obj8.obtacles.Add(new Obtacle("12", 22, 0));
		obj8.obtacles.Add(new Obtacle("12", 33, 0));
		level2a.levels.Add(obj8);

		Level obj9;
		obj9 = new Level();
		obj9.name = "Level2_2";
		obj9.obtacles = new List<Obtacle>();

		obj9.obtacles.Add(new Obtacle("23", 0, 0));
		obj9.obtacles.Add(new Obtacle("23", 6, 0));
		obj9.obtacles.Add(new Obtacle("12", 0, 0));
		obj9.obtacles.Add(new Obtacle("11", 16, 0));
		obj9.obtacles.Add(new Obtacle("16", 14, 0));
		obj9.obtacles.Add(new Obtacle("16", 20, 0));
		level2a.levels.Add(obj9);
		Level obj10;
		obj10 = new Level();
		obj10.name = "Level2_3";
		obj10.obtacles = new List<Obtacle>();

		obj10.obtacles.Add(new Obtacle("11", 0, 0));
		obj10.obtacles.Add(new Obtacle("13", 7, 0));
		obj10.obtacles.Add(new Obtacle("13", 14, 0));
		obj10.obtacles.Add(new Obtacle("13", 21, 0));
		obj10.obtacles.Add(new Obtacle("13", 28, 0));
		obj10.obtacles.Add(new Obtacle("13", 35, 0));

		level2a.levels.Add(obj10);

		Level obj11;
		obj11 = new Level();
		obj11.name = "level2a_4";
		obj11.obtacles = new List<Obtacle>();

		obj11.obtacles.Add(new Obtacle("11", 0, 0));
		obj11.obtacles.Add(new Obtacle("12", 8, 0));
		obj11.obtacles.Add(new Obtacle("11", 16, 0));
		obj11.obtacles.Add(new Obtacle("12", 24, 0));
		obj11.obtacles.Add(new Obtacle("11", 32, 0));
		obj11.obtacles.Add(new Obtacle("15", 40, 0));
		obj11.obtacles.Add(new Obtacle("12", 40, 0));
		obj11.obtacles.Add(new Obtacle("11", 48, 0));
		obj11.obtacles.Add(new Obtacle("12", 56, 0));
		obj11.obtacles.Add(new Obtacle("11", 64, 0));
		obj11.obtacles.Add(new Obtacle("12", 72, 0));
		obj11.obtacles.Add(new Obtacle("15", 72, 0));
		obj11.obtacles.Add(new Obtacle("15", 78, 0));
		level2a.levels.Add(obj11);

		#endregion


		#region Level3
		level3.name = "Level3";
		level3.levels = new List<Level>();
		Level obj5;
		obj5 = new Level();
		obj5.name = "level3_2";
		obj5.obtacles = new List<Obtacle>();
		obj5.obtacles.Add(new Obtacle("24", 0, 0));
		obj5.obtacles.Add(new Obtacle("24", 13.3f, 0));
		obj5.obtacles.Add(new Obtacle("24", 27.16f, 0));
		level3.levels.Add(obj5);


		Level obj6;
		obj6 = new Level();
		obj6.name = "level3_3";
		obj6.obtacles = new List<Obtacle>();
		obj6.obtacles.Add(new Obtacle("6", 0, 0));
		obj6.obtacles.Add(new Obtacle("6", 6, 0));
		obj6.obtacles.Add(new Obtacle("6", 12, 0));
		level3.levels.Add(obj6);



		Level obj16;
		obj16 = new Level();
		obj16.name = "level3_4";
		obj16.obtacles = new List<Obtacle>();
		obj16.obtacles.Add(new Obtacle("5", 0, 0));
		level3.levels.Add(obj16);
		#endregion


		#region Level4
		level4.name = "Level4";
		level4.levels = new List<Level>();
		Level obj13;
		obj13 = new Level();
		obj13.name = "level4_1";
		obj13.obtacles = new List<Obtacle>();
		// Entries need not be in x order, but order still matters: addObtacle spaces the next
		// pattern from the last entry added. Here that is 25.83, so the next pattern starts at
		// xAxis + 45.83, only 8.3 beyond the 37.53 obstacle.
		obj13.obtacles.Add(new Obtacle("6", 17.13f, 0));
		obj13.obtacles.Add(new Obtacle("5", 6.95f, 0));
		obj13.obtacles.Add(new Obtacle("6", 37.53f, 0));
		obj13.obtacles.Add(new Obtacle("5", 25.83f, 0));
		level4.levels.Add(obj13);

		Level obj15;
		obj15 = new Level();
		obj15.name = "level4_2";
		obj15.obtacles = new List<Obtacle>();
		obj15.obtacles.Add(new Obtacle("5", 0, 0));
		obj15.obtacles.Add(new Obtacle("5", 6, 0));
		obj15.obtacles.Add(new Obtacle("6", 12, 0));
		obj15.obtacles.Add(new Obtacle("5", 18, 0));

		// A nonzero y lifts the obstacle off the ground line by that amount.
		obj15.obtacles.Add(new Obtacle("2", 27.31f, 5f));
		obj15.obtacles.Add(new Obtacle("4", 34.57f, 0));
		level4.levels.Add(obj15);

		Level obj17;
		obj17 = new Level();
		obj17.name = "level4_3";
		obj17.obtacles = new List<Obtacle>();
		obj17.obtacles.Add(new Obtacle("20", 0, 0));
		obj17.obtacles.Add(new Obtacle("20", 0, 5.62f));
		// A negative offset places the obstacle before xAxis. As the last entry it also sets the
		// next gap: the next pattern starts at xAxis - 5.75 + 20 = xAxis + 14.25.
		obj17.obtacles.Add(new Obtacle("20", -5.75f, 0));
		level4.levels.Add(obj17);

		Level obj18;
		obj18 = new Level();
		obj18.name = "Level4_4";
		obj18.obtacles = new List<Obtacle>();
		obj18.obtacles.Add(new Obtacle("7", 0, 0));
		obj18.obtacles.Add(new Obtacle("8", 11.28f, 0.35f));
		obj18.obtacles.Add(new Obtacle("7", 22.02f, 0));
		obj18.obtacles.Add(new Obtacle("4", 33.37f, 0));
		obj18.obtacles.Add(new Obtacle("4", 43.58f, 0));
		level4.levels.Add(obj18);
		#endregion



		#region Level5
		level5.name = "Level5";
		level5.levels = new List<Level>();
		Level obj19;
		obj19 = new Level();
		obj19.name = "level5_1";
		obj19.obtacles = new List<Obtacle>();
		obj19.obtacles.Add(new Obtacle("5", 0, 0));
		obj19.obtacles.Add(new Obtacle("5", 6.6f, 0));
		obj19.obtacles.Add(new Obtacle("5", 19.79f, 0));
		obj19.obtacles.Add(new Obtacle("5", 13.19f, 0));
		obj19.obtacles.Add(new Obtacle("5", 26.32f, 0f));
		obj19.obtacles.Add(new Obtacle("7", 32.77f, 0));
		obj19.obtacles.Add(new Obtacle("8", 39.09f, 0.69f));
		level5.levels.Add(obj19);

		Level obj20;
		obj20 = new Level();
		obj20.name = "level5_2";
		obj20.obtacles = new List<Obtacle>();
		obj20.obtacles.Add(new Obtacle("5", 0, 0));
		obj20.obtacles.Add(new Obtacle("5", 6.6f, 0));
		obj20.obtacles.Add(new Obtacle("8", 19.79f, 0.69f));
		obj20.obtacles.Add(new Obtacle("5", 13.19f, 0));
		obj20.obtacles.Add(new Obtacle("5", 26.52f, 0));
		obj20.obtacles.Add(new Obtacle("7", 32.77f, 0));
		obj20.obtacles.Add(new Obtacle("8", 39.09f, 0.69f));
		level5.levels.Add(obj20);

		Level obj21;
		obj21 = new Level();
		obj21.name = "level5_3";
		obj21.obtacles = new List<Obtacle>();
		obj21.obtacles.Add(new Obtacle("20", 0, 0));
		obj21.obtacles.Add(new Obtacle("20", 0, 6.1f));
		obj21.obtacles.Add(new Obtacle("20", 0, -6.1f));
		obj21.obtacles.Add(new Obtacle("20", 10.51f, 0));
		obj21.obtacles.Add(new Obtacle("20", 20.95f, 3.37f));
		obj21.obtacles.Add(new Obtacle("20", 20.95f, -3.37f));
		obj21.obtacles.Add(new Obtacle("4", 34, 0));
		level5.levels.Add(obj21);

		Level obj22;
		obj22 = new Level();
		obj22.name = "level5_4";
		obj22.obtacles = new List<Obtacle>();
		obj22.obtacles.Add(new Obtacle("20", 0, 0));
		obj22.obtacles.Add(new Obtacle("20", 21.02f, 0));
		obj22.obtacles.Add(new Obtacle("20", 21.02f, 6.1f));
		obj22.obtacles.Add(new Obtacle("20", 21.02f, -6.1f));
		obj22.obtacles.Add(new Obtacle("20", 10.04f, 3.37f));
		obj22.obtacles.Add(new Obtacle("20", 10.04f, -3.37f));
		obj22.obtacles.Add(new Obtacle("4", 35, 0));
		level5.levels.Add(obj22);
		#endregion


		#region Level6
		level6.name = "Level6";
		level6.levels = new List<Level>();
		Level obj23;
		obj23 = new Level();
		obj23.name = "level6_1";
		obj23.obtacles = new List<Obtacle>();
		obj23.obtacles.Add(new Obtacle("20", 0, 0));
		obj23.obtacles.Add(new Obtacle("20", 0, 6.1f));
		obj23.obtacles.Add(new Obtacle("20", 0, -6.1f));
		obj23.obtacles.Add(new Obtacle("20", 11.38f, 0f));
		obj23.obtacles.Add(new Obtacle("20", 11.38f, 6.1f));
		obj23.obtacles.Add(new Obtacle("20", 11.38f, -6.1f));
		obj23.obtacles.Add(new Obtacle("20", 22.83f, -6.1f));
		obj23.obtacles.Add(new Obtacle("20", 22.83f, 6.1f));
		obj23.obtacles.Add(new Obtacle("20", 22.83f, 0));
		obj23.obtacles.Add(new Obtacle("4", 36, 0));
		level6.levels.Add(obj23);

		Level obj24;
		obj24 = new Level();
		obj24.name = "level6_1";
		obj24.obtacles = new List<Obtacle>();
		obj24.obtacles.Add(new Obtacle("5", 0, 0));
		obj24.obtacles.Add(new Obtacle("6", 6, 0));
		obj24.obtacles.Add(new Obtacle("7", 12, 0));
		obj24.obtacles.Add(new Obtacle("8", 18, 0));
		obj24.obtacles.Add(new Obtacle("8", 24, 0));
		obj24.obtacles.Add(new Obtacle("7", 30, 0));
		obj24.obtacles.Add(new Obtacle("6", 36, 0));
		obj24.obtacles.Add(new Obtacle("5", 42, 0));
		obj24.obtacles.Add(new Obtacle("5", 48, 0));
		obj24.obtacles.Add(new Obtacle("6", 54, 0));
		obj24.obtacles.Add(new Obtacle("7", 60, 0));
		obj24.obtacles.Add(new Obtacle("8", 66, 0));

		level6.levels.Add(obj24);

		Level obj25;
		obj25 = new Level();
		obj25.name = "level6_1";
		obj25.obtacles = new List<Obtacle>();
		obj25.obtacles.Add(new Obtacle("8", 0, 0));
		obj25.obtacles.Add(new Obtacle("7", 6, 0));
		obj25.obtacles.Add(new Obtacle("6", 12, 0));
		obj25.obtacles.Add(new Obtacle("5", 18, 0));
		obj25.obtacles.Add(new Obtacle("5", 24, 0));
		obj25.obtacles.Add(new Obtacle("6", 30, 0));
		obj25.obtacles.Add(new Obtacle("7", 36, 0));
		obj25.obtacles.Add(new Obtacle("8", 42, 0));
		obj25.obtacles.Add(new Obtacle("8", 48, 0));
		obj25.obtacles.Add(new Obtacle("7", 54, 0));
		obj25.obtacles.Add(new Obtacle("6", 60, 0));
		obj25.obtacles.Add(new Obtacle("5", 66, 0));


		level6.levels.Add(obj25);
		#endregion

		initObjectPooling();
		initGame();
	}

	/// <summary>
	/// Creates a pool for each assigned prefab and skips unassigned ones; this runs before initGame
	/// so the pools exist before the first pattern is placed.
	/// </summary>
	void initObjectPooling()
	{
		if (otc1 != null)
		{
			otc1.CreatePool();
		}
		if (otc2 != null)
		{
			otc2.CreatePool();
		}
		if (otc3 != null)
		{
			otc3.CreatePool();
		}
		if (otc4 != null)
		{
			otc4.CreatePool();
		}
		if (otc5 != null)
		{
			otc5.CreatePool();
		}
		if (otc6 != null)
		{
			otc6.CreatePool();
		}
		if (otc7 != null)
		{
			otc7.CreatePool();
		}
		if (otc8 != null)
		{
			otc8.CreatePool();
		}
		if (otc9 != null)
		{
			otc9.CreatePool();
		}
		if (otc10 != null)
		{
			otc10.CreatePool();
		}
		if (otc11 != null)
		{
			otc11.CreatePool();
		}
		if (otc12 != null)
		{
			otc12.CreatePool();
		}
		if (otc13 != null)
		{
			otc13.CreatePool();
		}
		if (otc14 != null)
		{
			otc14.CreatePool();
		}
		if (otc15 != null)
		{
			otc15.CreatePool();
		}
		if (otc16 != null)
		{
			otc16.CreatePool();
		}
		if (otc17 != null)
		{
			otc17.CreatePool();
		}
		if (otc18 != null)
		{
			otc18.CreatePool();
		}
		if (otc19 != null)
		{
			otc19.CreatePool();
		}
		if (otc20 != null)
		{
			otc20.CreatePool();
		}
		if (otc21 != null)
		{
			otc21.CreatePool();
		}
		if (otc22 != null)
		{
			otc22.CreatePool();
		}
		if (otc23 != null)
		{
			otc23.CreatePool();
		}
		if (otc24 != null)
		{
			otc24.CreatePool();
		}
		if (otc25 != null)
		{
			otc25.CreatePool();
		}
		if (otc26 != null)
		{
			otc26.CreatePool();
		}
		if (otc27 != null)
		{
			otc27.CreatePool();
		}
		if (otc28 != null)
		{
			otc28.CreatePool();
		}
	}

	/// <summary>
	/// Public entry that resets the cursors, picks and shows a background, shuffles the tables,
	/// builds the mixed list and lays the first segment.
	/// </summary>
	public void initGame()
	{
		vertexCount = 1;
		startPos = new Vector3(0, 0, 0);
		endPos = startPos;
		lastObtX = 0;
		xAxis = 0;
		currentBlock = 0;
		currentBlockLevel = 0;

		typeMap = randomTypeMap();
		for (int i = 0; i < bgColors.Length; i++)
		{
			if (i == typeMap)
			{
				bgColors[i].SetActive(true);

				// Positions and scales the chosen background at fixed world values each time a
				// game starts.
				bgColors[i].GetComponent<RectTransform>().position = new Vector3(36.42f, 0.16f, 8f);

				bgColors[i].GetComponent<RectTransform>().localScale = new Vector3(0.0297f, 0.0297f, 0.0297f);
				bgColors[i].GetComponent<Canvas>().enabled = false;
			}
			else
			{
				bgColors[i].SetActive(false);
			}
		}

		// Here vertexCount is still 1, so this call adds a segment only if the game has already
		// started, places no obstacles, and schedules the next tick. The tables are assigned
		// below, before any tick can reach addObtacle.
		SpawnLine();
		obj0 = level1.levels;
		obj = level2.levels;
		obj2a = level2a.levels;
		obj2 = level3.levels;
		obj3 = level4.levels;
		obj4 = level5.levels;
		obj5 = level6.levels;

		// orderBlock2 is used only when previousScore is strictly above Utils.PRO_POINT; otherwise
		// orderBlock is used.
		orderBlock = (ScoreScript.getInstance().previousScore > Utils.PRO_POINT)
			? bgObtacles[0].GetComponent<ObtaclesLevelStrScript>().orderBlock2 
			: bgObtacles[0].GetComponent<ObtaclesLevelStrScript>().orderBlock;
		
		// Entries are compared exactly against the case labels in addObtacle, so "0,1,mixed" gives
		// three usable entries, while " 1" with a space matches no case.
		orderBlockArr = orderBlock.Split(',');


		obj0 = shuffleLevels(obj0);
		obj = shuffleLevels(obj);
		obj2 = shuffleLevels(obj2);
		obj2a = shuffleLevels(obj2a);
		obj3 = shuffleLevels(obj3);
		obj4 = shuffleLevels(obj4);
		obj5 = shuffleLevels(obj5);
		mixedLevelBlock = new List<Level>();
		mixedLevelBlock.AddRange(obj2);
		mixedLevelBlock.AddRange(obj2a);
		mixedLevelBlock.AddRange(obj3);
		mixedLevelBlock.AddRange(obj4);
		mixedLevelBlock.AddRange(obj5);

		// Lays the first segment immediately: vertexCount goes to 2 and the segment spans x 0 to
		// 60.
		GenerateLineByNumber(1);
	}

	/// <summary>
	/// In-place Fisher-Yates shuffle: Random.Range(int, int) excludes its maximum, so each swap
	/// partner comes from [i, Count). Example with 3 items: i=0 swaps with index 0 to 2, i=1 with
	/// index 1 or 2, and i=2 with itself. The same list is returned.
	/// </summary>
	List<Level> shuffleLevels(List<Level> arr)
	{
		for (int i = 0; i < arr.Count; i++)
		{
			Level temp = arr[i];
			int randomIndex = Random.Range(i, arr.Count);
			arr[i] = arr[randomIndex];
			arr[randomIndex] = temp;
		}

		return arr;
	}

	/// <summary>
	/// A self-rescheduling tick; on game over it returns before Invoke, which ends the chain.
	/// </summary>
	public void SpawnLine()
	{
		if (ScoreScript.getInstance().isGameOver)
		{
			return;
		}

		if (ScoreScript.getInstance().isGameStarted)
		{
			removeLineIfOutOfCamera();
			// Adds at most one segment per tick. Example: endPos.x 120 with players at 75 and 80
			// gives 120 < 130, so a segment from 120 to 180 is added.
			if (endPos.x < Mathf.Max(player.position.x, player2.position.x) + 50.0f)
			{
				vertexCount++;
				createLine();
			}
		}

		if (vertexCount > 2)
		{
			// At most one pattern per tick, and only while the last obstacle is less than 50 units
			// ahead of the further player.
			if (lastObtX < Mathf.Max(player.position.x, player2.position.x) + 50.0f)
			{
				addObtacle();
			}
		}
		Invoke("SpawnLine", 0.4f);
	}


	/// <summary>
	/// Advances the segment cursors; it must run before the new segment's positions and collider
	/// are read.
	/// </summary>
	void generateNextLine()
	{
		if (ScoreScript.getInstance().isGameOver)
		{
			return;
		}
		// First segment: startPos stays at the origin and endPos becomes (60, 0, 0).
		if (vertexCount == 2)
		{
			endPos = eachLine;
		}
		else
		{
			startPos = endPos;
			endPos = endPos + eachLine;
			// Forces y to yLine, and assigning a Vector2 sets z to 0. Example: endPos (60, 0, 0)
			// with yLine -1 gives startPos (60, 0, 0) and endPos (120, -1, 0), so only this second
			// segment can slope; later ones stay flat at yLine.
			endPos = new Vector2(endPos.x, yLine);
		}
	}

	/// <summary>
	/// Maps "1" through "28" to the matching prefab field, and any other name falls back to otc1.
	/// The result can be an unassigned field, since pooling skips null prefabs.
	/// </summary>
	GameObject getObtacleByName(string name)
	{
		switch (name)
		{
			case "1":
				{
					return otc1;
				}
			case "2":
				{
					return otc2;
				}
			case "3":
				{
					return otc3;
				}
			case "4":
				{
					return otc4;
				}
			case "5":
				{
					return otc5;
				}
			case "6":
				{
					return otc6;
				}
			case "7":
				{
					return otc7;
				}
			case "8":
				{
					return otc8;
				}
			case "9":
				{
					return otc9;
				}
			case "10":
				{
					return otc10;
				}
			case "11":
				{
					return otc11;
				}
			case "12":
				{
					return otc12;
				}
			case "13":
				{
					return otc13;
				}
			case "14":
				{
					return otc14;
				}
			case "15":
				{
					return otc15;
				}
			case "16":
				{
					return otc16;
				}
			case "17":
				{
					return otc17;
				}
			case "18":
				{
					return otc18;
				}
			case "19":
				{
					return otc19;
				}
			case "20":
				{
					return otc20;
				}
			case "21":
				{
					return otc21;
				}
			case "22":
				{
					return otc22;
				}
			case "23":
				{
					return otc23;
				}
			case "24":
				{
					return otc24;
				}
			case "25":
				{
					return otc25;
				}
			case "26":
				{
					return otc26;
				}
			case "27":
				{
					return otc27;
				}
			case "28":
				{
					return otc28;
				}
			default:
				{
					return otc1;
				}
		}
	}

	/// <summary>
	/// Finds the first recorded start that is at least x and returns the start before it, or 0 if x
	/// is past every start. Example: with [30, 95, 160] and x 100 it returns 95, and with x 95 it
	/// returns 30. If x is at or before the first start, the scan moves on to i=1 and, for a rising
	/// list, returns the first start.
	/// </summary>
	public float getLevelThatHeroDie(float x)
	{
		for (int i = 0; i < firstPosXOfLatestLevel.Count; i++)
		{
			if (x <= firstPosXOfLatestLevel[i])
			{
				if (i - 1 >= 0)
				{
					return firstPosXOfLatestLevel[i - 1];
				}
			}
		}

		return 0f;
	}

	/// <summary>
	/// Records xAxis as this pattern's start, then spawns each obstacle at (xAxis + x, y, 0) and
	/// appends it to listObs in entry order; level must be a valid index.
	/// </summary>
	private void instantiateGameObjectObs(List<Level> lvlblock, int level)
	{
		List<Obtacle> listObj = lvlblock[level].obtacles;
		firstPosXOfLatestLevel.Add(xAxis);
		for (int m = 0; m < listObj.Count; m++)
		{
			listObs.Add(getObtacleByName(listObj[m].name).Spawn(new Vector3(xAxis + listObj[m].x, listObj[m].y, 0), Quaternion.identity));
		}
	}

	void addObtacle()
	{
		if (ScoreScript.getInstance().isGameOver)
		{
			return;
		}
		// If listObs is empty, lastObtX keeps its previous value.
		if (listObs.Count > 0)
		{
			lastObtX = listObs[listObs.Count - 1].gameObject.transform.position.x;
		}

		string parsedBlock = orderBlockArr[currentBlockLevel];
		// With no live obstacles, the pattern starts at the middle of the current segment.
		// Example: a segment from 60 to 120 gives 90. This also applies after
		// removeObtacleHeroPassed has emptied the list.
		if (listObs.Count == 0)
		{
			xAxis = (startPos.x + endPos.x) / 2;
		}
		else
		{
			// Otherwise the pattern starts 20 units past the obstacle added most recently.
			xAxis = lastObtX + 20;
		}

		switch (parsedBlock)
		{
			case "0":
				{
					// An empty table places nothing. After the last pattern of a table is placed,
					// the table is reshuffled, currentBlock returns to 0 and the order moves to
					// the next entry. Example: a 4-pattern table is placed as indices 0, 1, 2 and
					// 3, then advances.
					if (currentBlock <= obj0.Count - 1)
					{
						instantiateGameObjectObs(obj0, currentBlock);
						if (currentBlock >= obj0.Count - 1)
						{
							obj0 = shuffleLevels(obj0);
							currentBlock = 0;
							currentBlockLevel++;
						}
						else
						{
							currentBlock++;
						}
					}
					break;
				}

			case "1":
				{
					if (currentBlock <= obj.Count - 1)
					{
						instantiateGameObjectObs(obj, currentBlock);
						if (currentBlock >= obj.Count - 1)
						{
							obj = shuffleLevels(obj);
							currentBlock = 0;
							currentBlockLevel++;
						}
						else
						{
							currentBlock++;
						}
					}
					break;
				}
			case "2":
				{
					if (currentBlock <= obj2.Count - 1)
					{
						instantiateGameObjectObs(obj2, currentBlock);
						if (currentBlock >= obj2.Count - 1)
						{
							obj2 = shuffleLevels(obj2);
							currentBlock = 0;
							currentBlockLevel++;
						}
						else
						{
							currentBlock++;
						}
					}
					break;
				}
			case "2a":
				{
					if (currentBlock <= obj2a.Count - 1)
					{
						instantiateGameObjectObs(obj2a, currentBlock);
						if (currentBlock >= obj2a.Count - 1)
						{
							obj2a = shuffleLevels(obj2a);
							currentBlock = 0;
							currentBlockLevel++;
						}
						else
						{
							currentBlock++;
						}
					}
					break;
				}
			case "3":
				{
					if (currentBlock <= obj3.Count - 1)
					{
						instantiateGameObjectObs(obj3, currentBlock);
						if (currentBlock >= obj3.Count - 1)
						{
							obj3 = shuffleLevels(obj3);
							currentBlock = 0;
							currentBlockLevel++;
						}
						else
						{
							currentBlock++;
						}
					}
					break;
				}
			case "4":
				{
					if (currentBlock <= obj4.Count - 1)
					{
						instantiateGameObjectObs(obj4, currentBlock);
						if (currentBlock >= obj4.Count - 1)
						{
							obj4 = shuffleLevels(obj4);
							currentBlock = 0;
							currentBlockLevel++;
						}
						else
						{
							currentBlock++;
						}
					}
					break;
				}
			case "5":
				{
					if (currentBlock <= obj5.Count - 1)
					{
						instantiateGameObjectObs(obj5, currentBlock);
						if (currentBlock >= obj5.Count - 1)
						{
							obj5 = shuffleLevels(obj5);
							currentBlock = 0;
							currentBlockLevel++;
						}
						else
						{
							currentBlock++;
						}
					}
					break;
				}
			case "6":
				{
					if (currentBlock <= obj6.Count - 1)
					{
						instantiateGameObjectObs(obj6, currentBlock);
						if (currentBlock >= obj6.Count - 1)
						{
							obj6 = shuffleLevels(obj6);
							currentBlock = 0;
							currentBlockLevel++;
						}
						else
						{
							currentBlock++;
						}
					}
					break;
				}
			// Draws any pattern from the mixed list without touching currentBlock or
			// currentBlockLevel, so once this entry is reached placement stays on it for the rest
			// of the run. An entry that matches no case likewise places nothing and does not
			// advance.
			case "mixed":
				{
					instantiateGameObjectObs(mixedLevelBlock, Random.Range(0, mixedLevelBlock.Count));
					break;
				}
		}
	}


	/// <summary>
	/// Runs only on map 2, rescheduling every 0.35 seconds; on any other map it returns without
	/// rescheduling, which ends the chain. Example burst: from 30 it spawns at 30, 35 and so on up
	/// to 60, leaving posXSnow at 65, and later calls add one object each.
	/// </summary>
	public void addSnow()
	{
		if (typeMap == 2)
		{
			if (posXSnow == 30 || posXSnow == 20)
			{
				snowList.Add(Instantiate(snow, new Vector3(posXSnow, 14, 0), Quaternion.identity));
				posXSnow += 5;
				snowList.Add(Instantiate(snow, new Vector3(posXSnow, 14, 0), Quaternion.identity));
				posXSnow += 5;
				snowList.Add(Instantiate(snow, new Vector3(posXSnow, 14, 0), Quaternion.identity));
				posXSnow += 5;
				snowList.Add(Instantiate(snow, new Vector3(posXSnow, 14, 0), Quaternion.identity));
				posXSnow += 5;
				snowList.Add(Instantiate(snow, new Vector3(posXSnow, 14, 0), Quaternion.identity));
				posXSnow += 5;
				snowList.Add(Instantiate(snow, new Vector3(posXSnow, 14, 0), Quaternion.identity));
				posXSnow += 5;
				snowList.Add(Instantiate(snow, new Vector3(posXSnow, 14, 0), Quaternion.identity));
				posXSnow += 5;
			}
			else
			{
				snowList.Add(Instantiate(snow, new Vector3(posXSnow, 14, 0), Quaternion.identity));
				posXSnow += 5;
			}
		}
		else
		{
			return;
		}
		Invoke("addSnow", 0.35f);
	}

	void addBgObj()
	{

	}

	/// <summary>
	/// Adds num segments at once, outside the tick; initGame uses 1.
	/// </summary>
	void GenerateLineByNumber(int num)
	{
		for (int i = 0; i < num; i++)
		{
			vertexCount++;
			createLine();
		}
	}

	/// <summary>
	/// Walks backwards so RemoveAt does not skip elements, and removes every obstacle at or left of
	/// the given x; the parameter hides the field of the same name.
	/// </summary>
	public void removeObtacleHeroPassed(float xAxis)
	{
		for (int i = listObs.Count - 1; i >= 0; i--)
		{
			if (listObs[i].transform.position.x <= xAxis)
			{
				listObs[i].Recycle();
				listObs.RemoveAt(i);
			}


		}

		for (int i = listObsNotRecycle.Count - 1; i >= 0; i--)
		{
			if (listObsNotRecycle[i].transform.position.x <= xAxis)
			{
				DestroyImmediate(listObsNotRecycle[i]);
				listObsNotRecycle.RemoveAt(i);
			}
		}
	}

	// reset all. 
	public void removeAllObject()
	{
		// remove bg
		for (int i = bgListAdded.Count - 1; i >= 0; i--)
		{
			// Destroying a line also destroys its Collider child.
			DestroyImmediate(bgListAdded[i]);
			bgListAdded.RemoveAt(i);
		}

		for (int i = listLine.Count - 1; i >= 0; i--)
		{
			DestroyImmediate(listLine[i]);

			listLine.RemoveAt(i);
		}

		for (int i = listObsNotRecycle.Count - 1; i >= 0; i--)
		{
			DestroyImmediate(listObsNotRecycle[i]);
			listObsNotRecycle.RemoveAt(i);
		}

		for (int i = listObs.Count - 1; i >= 0; i--)
		{
			// Pooled obstacles go back through Recycle instead of being destroyed.
			listObs[i].Recycle();
			listObs.RemoveAt(i);
		}
	}

	/// <summary>
	/// Each call removes at most one object per list, from the front, once it lies more than 70
	/// units behind this object's x; taking only the front relies on each list being in x order.
	/// </summary>
	void removeLineIfOutOfCamera()
	{
		if (snowList.Count > 0)
		{
			if (snowList[0].transform.position.x < gameObject.transform.position.x - 70.0f)
			{
				Destroy(snowList[0]);
				snowList.RemoveAt(0);
			}
		}

		// A line sits at the origin; its collider child stands at the segment's midpoint.
		if (listLine.Count > 0)
		{
			if (listLine[0].transform.GetChild(0).position.x < gameObject.transform.position.x - 70.0f)
			{
				DestroyImmediate(listLine[0]);
				listLine.RemoveAt(0);
			}
		}

		if (listObsNotRecycle.Count > 0)
		{
			if (listObsNotRecycle[0].transform.position.x < gameObject.transform.position.x - 70.0f)
			{
				DestroyImmediate(listObsNotRecycle[0]);
				listObsNotRecycle.RemoveAt(0);
			}
		}

		if (listObs.Count > 0)
		{
			if (listObs[0].transform.position.x < gameObject.transform.position.x - 70.0f)
			{
				listObs[0].Recycle();
				listObs.RemoveAt(0);
			}
		}
	}

	/// <summary>
	/// Applies the same 70-unit rule, reading the x from PolygonScript.positionX instead of the
	/// transform.
	/// </summary>
	void removePolygonIfOutOfCamera()
	{
		if (listPolygon.Count > 0)
		{
			float position = listPolygon[0].GetComponent<PolygonScript>().positionX;
			if (position < gameObject.transform.position.x - 70.0f)
			{
				Destroy(listPolygon[0]);
				listPolygon.RemoveAt(0);
			}
		}
	}

	/// <summary>
	/// Copies the current cursors into the renderer, so it must follow generateNextLine.
	/// </summary>
	private void setPositionLine(LineRenderer lineParam)
	{
		lineParam.SetPosition(0, new Vector3(startPos.x, startPos.y, 0.1f));
		lineParam.SetPosition(1, new Vector3(endPos.x, endPos.y, 0.1f));
	}

	/// <summary>
	/// generateNextLine runs before setPositionLine and addColliderToLine because both read the
	/// cursors it updates. The material follows typeMap.
	/// </summary>
	private void createLine()
	{
		GameObject go = new GameObject("Line");
		listLine.Add(go);
		LineRenderer line = go.AddComponent<LineRenderer>();
		line.material = lineMaterial[typeMap];
		line.SetVertexCount(2);
		line.SetWidth(0.7f, 0.7f);
		generateNextLine();
		setPositionLine(line);
		addColliderToLine(line);
	}

	/// <summary>
	/// Builds a Ground-layer box as long as the segment and 0.7 thick, matching the line width. It
	/// is centred on the midpoint and rotated by findAngle. Example: (60, 0) to (120, -1) gives a
	/// length of about 60.008, a centre of (90, -0.5) and about -0.95 degrees.
	/// </summary>
	private void addColliderToLine(LineRenderer line)
	{
		GameObject colliderObject = new GameObject("Collider");
		BoxCollider2D col = colliderObject.AddComponent<BoxCollider2D>();
		listCol.Add(colliderObject);

		col.gameObject.layer = LayerMask.NameToLayer("Ground");
		col.transform.parent = line.transform;
		float length = Vector3.Distance(startPos, endPos);
		col.size = new Vector3(length, 0.7f, 0f);
		Vector3 midPoint = (startPos + endPos) / 2;
		col.transform.position = midPoint;
		float angle = findAngle(startPos, endPos);
		col.transform.Rotate(0, 0, angle);
	}

	/// <summary>
	/// Takes the slope magnitude as |dy| / |dx|, keeps it positive when dx and dy have the same
	/// sign and negates it otherwise, then converts atan to degrees, giving a result between -90
	/// and 90. Example: dx -60 and dy 1 give atan(-1/60), about -0.95 degrees.
	/// </summary>
	float findAngle(Vector2 startPos1, Vector2 endPos1)
	{
		float tanConst = Mathf.Abs(startPos1.y - endPos1.y) / Mathf.Abs(startPos1.x - endPos1.x);
		if (startPos1.x - endPos1.x < 0 && startPos1.y - endPos1.y < 0)
		{

		}
		else if (startPos1.x - endPos1.x >= 0 && startPos1.y - endPos1.y >= 0)
		{

		}
		else
		{
			tanConst *= -1;
		}

		float angle = Mathf.Rad2Deg * Mathf.Atan(tanConst);
		return angle;
	}


}
