using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds a city on a grid whose cells are coded 0 (block), 1 (vertical street), 2 (horizontal
/// street) or 3 (intersection), then spawns one prefab per cell as a child of this object.
/// </summary>
public class RandomCityGenerator : MonoBehaviour 
{
	#region Private_Variables
	/// <summary>
	/// Set in Start, and again in GenerateRandomCity if that runs first, since the public methods
	/// can be called before Start.
	/// </summary>
	Transform cityTransform;
	/// <summary>
	/// Cell codes for the layout grid. A cell left at the default 0 becomes a city block.
	/// </summary>
	int cityStreetsVert = 1;
	int cityStreetsHorz = 2;
	int cityIntersection = 3;

	#endregion


	#region Public_Variables
	//-----Variables-----
	public int Rows = 13; // Used to set city size  (Keep odd numbers for symmetry)
	/// <summary>
	/// Start overwrites Rows and Collums through UpdateGridSize, so these defaults only hold until
	/// then.
	/// </summary>
	public int Collums = 13;

	public CityEnvironmentTypes CurrentEnvironment = CityEnvironmentTypes.Ground; // Used to choose the type of environmnet for the city
	public CityColorTypes CurrentCityColor = CityColorTypes.Normal; // Used to choose the color scheme for the city (Default is bland or no color)
	/// <summary>
	/// Picks which SquareDimensions vector UpdateGridSize copies into Rows and Collums.
	/// </summary>
	public LayoutGridSizeTypes CurrentLayoutGridSize = LayoutGridSizeTypes.Huge_16x16;

	//Variables for setting row and columns for new grid sizes
	public Vector2 SmallSquareDimensions = new Vector2 (4,4);
	public Vector2 MediumSquareDimensions = new Vector2 (8,8);
	public Vector2 LargeSquareDimensions = new Vector2 (12,12);
	public Vector2 HugeSquareDimensions = new Vector2 (16,16);

	/// <summary>
	/// The active scale, replaced by UpdateCityScale. Its x also sets the spacing between cells on
	/// both the x and z axes.
	/// </summary>
	public Vector3 CityScale = new Vector3 (1, 1, 1);
	public Vector3 SmallScale = new Vector3 (1, 1, 1);
	public Vector3 MediumScale = new Vector3 (1.5f, 1.5f, 1.5f);
	public Vector3 LargeScale = new Vector3 (2, 2, 2);
	/// <summary>
	/// One text line per outer grid index, one digit per cell, rebuilt on every generation.
	/// </summary>
	public string CityLayoutString = "";
	//Prefabs
	public GameObject[] CityBlocksPrefabs;
	public GameObject[] CityStreetsPrefabs;
	public GameObject[] CityIntersectionsPrefabs;

	public GameObject[] BlueCityBlocksPrefabs;
	public GameObject[] BlueCityStreetsPrefabs;
	public GameObject[] BlueCityIntersectionsPrefabs;

	public GameObject[] RedCityBlocksPrefabs;
	public GameObject[] RedCityStreetsPrefabs;
	public GameObject[] RedCityIntersectionsPrefabs;

	public GameObject[] DarkCityBlocksPrefabs;
	public GameObject[] DarkCityStreetsPrefabs;
	public GameObject[] DarkCityIntersectionsPrefabs;

	public GameObject[] YellowCityBlocksPrefabs;
	public GameObject[] YellowCityStreetsPrefabs;
	public GameObject[] YellowCityIntersectionsPrefabs;

	public GameObject[] WhiteCityBlocksPrefabs;
	public GameObject[] WhiteCityStreetsPrefabs;
	public GameObject[] WhiteCityIntersectionsPrefabs;

	public GameObject[] GrayCityBlocksPrefabs;
	public GameObject[] GrayCityStreetsPrefabs;
	public GameObject[] GrayCityIntersectionsPrefabs;

	//Additional Prefabs for outer space environment
	public GameObject[] SpaceBlocksPrefabs;
	public GameObject[] SpaceStreetsPrefabs;
	public GameObject[] SpaceIntersectionsPrefabs;

	public GameObject[] BlueSpaceBlocksPrefabs;
	public GameObject[] BlueSpaceStreetsPrefabs;
	public GameObject[] BlueSpaceIntersectionsPrefabs;

	public GameObject[] RedSpaceBlocksPrefabs;
	public GameObject[] RedSpaceStreetsPrefabs;
	public GameObject[] RedSpaceIntersectionsPrefabs;

	public GameObject[] DarkSpaceBlocksPrefabs;
	public GameObject[] DarkSpaceStreetsPrefabs;
	public GameObject[] DarkSpaceIntersectionsPrefabs;

	public GameObject[] YellowSpaceBlocksPrefabs;
	public GameObject[] YellowSpaceStreetsPrefabs;
	public GameObject[] YellowSpaceIntersectionsPrefabs;

	public GameObject[] WhiteSpaceBlocksPrefabs;
	public GameObject[] WhiteSpaceStreetsPrefabs;
	public GameObject[] WhiteSpaceIntersectionsPrefabs;

	public GameObject[] GraySpaceBlocksPrefabs;
	public GameObject[] GraySpaceStreetsPrefabs;
	public GameObject[] GraySpaceIntersectionsPrefabs;

	//Misc
	List<int[]> CityLayoutGrid;

	public SizeTypes CurrentSize = SizeTypes.Small;

	/// <summary>
	/// Every spawned object is added here so RemoveOldCity can destroy it before the next city is
	/// built.
	/// </summary>
	public List<GameObject> CityGOs;

	/// <summary>
	/// These counters are used only in object names and are reset at the start of each generation.
	/// </summary>
	int numberOfIntersectionsGenerated =0;
	int numberOfHorzStreetsGenerated = 0;
	int numberOfVertStreetsGenerated = 0;
	int numberOfCityBlocksGenerated = 0;

    #endregion


    #region Public_Functions
    //----All change color scheme Public_Functions-----

    //All of the color changes broken into new functions to allow them to be attached to UI click events
    public void SetupCityOptions(CityColorTypes cityColor, CityEnvironmentTypes cityEnviron, LayoutGridSizeTypes cityLayoutSize,bool useCustomSettings, int rowsIn, int collumsIn)
    {
        //Setup Values
        CurrentCityColor = cityColor;
        // This only stores settings; nothing is rebuilt until GenerateRandomCity is called.
        CurrentEnvironment = cityEnviron;
        CurrentLayoutGridSize = cityLayoutSize;

        //Calculate the grid size
        UpdateGridSize();

        //If we want to use custom settings, we plug in the values
        if(useCustomSettings)
        {
            // Applied after UpdateGridSize, which would otherwise overwrite these custom values
            // with the preset dimensions.
            Rows = rowsIn;
            Collums = collumsIn;
        }
    }

    //Checks type before moving onto next in cycle
    public void ChangeEnvironment()
	{
		if (CurrentEnvironment == CityEnvironmentTypes.Ground)
			CurrentEnvironment = CityEnvironmentTypes.OuterSpace;
		else if (CurrentEnvironment == CityEnvironmentTypes.OuterSpace)
			CurrentEnvironment = CityEnvironmentTypes.Ground;
		
		GenerateRandomCity ();
	}

    //Checks type before moving onto next in cycle
    public void CycleCityColor()
	{
		if (CurrentCityColor == CityColorTypes.Normal)
			CurrentCityColor = CityColorTypes.Blue;
		else if (CurrentCityColor == CityColorTypes.Blue)
			CurrentCityColor = CityColorTypes.Red;
		else if (CurrentCityColor == CityColorTypes.Red)
			CurrentCityColor = CityColorTypes.Dark;
		else if (CurrentCityColor == CityColorTypes.Dark)
			CurrentCityColor = CityColorTypes.Yellow;
		else if (CurrentCityColor == CityColorTypes.Yellow)
			CurrentCityColor = CityColorTypes.White;
		else if (CurrentCityColor == CityColorTypes.White)
			CurrentCityColor = CityColorTypes.Gray;
		else if (CurrentCityColor == CityColorTypes.Gray)
			CurrentCityColor = CityColorTypes.Normal;


		GenerateRandomCity ();
	}

    //Checks type before moving onto next in cycle
    public void CycleSquareDimensions()
	{
		// Cycles Small, Medium, Large, Huge and then wraps back to Small.
		if (CurrentLayoutGridSize == LayoutGridSizeTypes.Small_4x4) {
			CurrentLayoutGridSize = LayoutGridSizeTypes.Medium_8x8;
		}
		else if(CurrentLayoutGridSize == LayoutGridSizeTypes.Medium_8x8)
		{
			CurrentLayoutGridSize = LayoutGridSizeTypes.Large_12x12;
		}
		else if(CurrentLayoutGridSize == LayoutGridSizeTypes.Large_12x12)
		{
			CurrentLayoutGridSize = LayoutGridSizeTypes.Huge_16x16;
		}
		else if(CurrentLayoutGridSize == LayoutGridSizeTypes.Huge_16x16)
		{
			CurrentLayoutGridSize = LayoutGridSizeTypes.Small_4x4;
		}

		// Must run before generation, which reads Rows and Collums.
		UpdateGridSize ();
		GenerateRandomCity ();
	}

    //After cycling this will set the grid size
    void UpdateGridSize()
	{
		// Vector2 components are floats, so the cast truncates them, e.g. 12.9 becomes 12. The x
		// value goes to Rows and y to Collums.
		if(CurrentLayoutGridSize == LayoutGridSizeTypes.Small_4x4)
		{
			Rows = (int)SmallSquareDimensions.x;
			Collums = (int)SmallSquareDimensions.y;
		}
		else if(CurrentLayoutGridSize == LayoutGridSizeTypes.Medium_8x8)
		{
			Rows = (int)MediumSquareDimensions.x;
			Collums = (int)MediumSquareDimensions.y;
		}
		else if(CurrentLayoutGridSize == LayoutGridSizeTypes.Large_12x12)
		{
			Rows = (int)LargeSquareDimensions.x;
			Collums = (int)LargeSquareDimensions.y;
		}
		else if(CurrentLayoutGridSize == LayoutGridSizeTypes.Huge_16x16)
		{
			Rows = (int)HugeSquareDimensions.x;
			Collums = (int)HugeSquareDimensions.y;
		}
			
	}

    //Checks type before moving onto next in cycle
    public void ChangeSize()
	{
		if (CurrentSize == SizeTypes.Small)
			CurrentSize = SizeTypes.Medium;
		else if (CurrentSize == SizeTypes.Medium)
			CurrentSize = SizeTypes.Large;
		else if (CurrentSize == SizeTypes.Large)
			CurrentSize = SizeTypes.Small;

		//Change cities scale
		UpdateCityScale();
	
		//Regenerate city now that changes are made
		GenerateRandomCity ();
	}

    //Setup new city scale
    void UpdateCityScale()
	{
		// Vector3 is a struct, so this copies the preset. Later changes to CityScale leave the
		// preset fields untouched.
		switch(CurrentSize)
		{
		case SizeTypes.Small:
			{
				CityScale = SmallScale;
				break;
			}
		case SizeTypes.Medium:
			{
				CityScale = MediumScale;
				break;
			}
		case SizeTypes.Large:
			{
				CityScale = LargeScale;
				break;
			}
		}
	}
    #endregion


    #region Private_Functions
    //-----Built in Functions-----
    // Use this for initialization
    void Start () {

		cityTransform = this.gameObject.transform;

		// The scale and grid size must be set before the first generation reads them.
		// UpdateGridSize replaces any inspector Rows and Collums.
		UpdateCityScale ();
		UpdateGridSize ();
		GenerateRandomCity ();

	}

    //Removes old objects in city (Destorys and clears list)
    void RemoveOldCity()
	{
		// Destroy is deferred until the end of the frame, but the list is cleared now so newly
		// spawned objects are never in it.
		if (CityGOs != null) 
		{
            //Delete all the objects and clear the list
			for (int j =0; j<CityGOs.Count; j++) {
				Destroy (CityGOs [j]);
			}
			CityGOs.Clear ();

		}
		//Recreate list if we don't have it for the first time
		else
            CityGOs = new List<GameObject>();
    }

    //This is the main function that generates a new city
	public void GenerateRandomCity()
	{
        //If we dont have a city transform, set it now
		if (cityTransform == null)
			cityTransform = this.gameObject.transform;

        //Removes any and all old objects in the city
        RemoveOldCity();

        //Setup variables for new city generation
        #region Variable_Setup
        CityLayoutString = "";
        // Restarting the counters makes object names number from 1 in each new city.
        numberOfCityBlocksGenerated = 0; 
        numberOfHorzStreetsGenerated = 0; 
        numberOfIntersectionsGenerated = 0; 
        numberOfVertStreetsGenerated = 0;

        //Calculate the new layout for the city
        CityLayoutGrid = new List<int[]>();

		//Create the layout grid -- The city is constructed in a grid layout where the contents of each space can be manipulated to customize city layout
		for (int i =0; i<Rows; i++) 
		{
			// The outer list has one entry per Rows, and each array holds Collums cells that start
			// at 0 (block).
			CityLayoutGrid.Add (new int[Collums]);
		}
        #endregion

        //Modify the new grid based on a few rules -- To allow cars to drive around the city easier we add streets and intersections to the city
        #region Grid_Modifications
        //Loops through our grid and apply our rule modifications
        for (int i =0; i<CityLayoutGrid.Count; i++)
		{
			// For a 4x4 grid the layout string reads "3113", "2002", "2002", "3113": intersections
			// where both indices are multiples of 3, and streets between them.
			for (int j =0; j<CityLayoutGrid[i].Length; j++)
			{
				#region Rule_One
				//RULE 1: We add an intersection to the grid every 3 spaces
				// These are the parts of the map that have no roads or buildings
				if ((i%(3) == 0 && i <= 15)&&(j%(3) == 0 && j <= 15))
				{
					// An intersection appears only where both indices are in 0, 3, 6, 9, 12 or 15.
					// Past index 15 no intersections are placed.
					CityLayoutGrid[i][j] = cityIntersection;
				}
				#endregion
				#region Rule_Two
				//RULE 2: We add a city street every 3 spaces
				// These are the streets that run along the space from intersection to intersection
				else if (!(i%(3) == 0 && i <= 15)&&(j%(3) == 0 && j <= 15))
				{
					// Rules 2 and 3 are mutually exclusive, so rule 3 never overwrites rule 2 even
					// though it is not an else branch.
					CityLayoutGrid[i][j] = cityStreetsHorz;
				}
				#endregion
				#region Rule_Three
				//RULE 3: We add a city vert street to column that have x amount of spaces until the next column
				//These are the streets that run vert along the space from intersection to intersection to provide cars more options
				if (!(j%(3) == 0 && j <= 15)&&(i%(3) == 0 && i <= 15))
				{
					// Here the outer index is on a grid line and the inner one is not, e.g. i = 0,
					// j = 1.
					CityLayoutGrid[i][j] = cityStreetsVert;
				}
				#endregion



				//We add the modification to the string for keepsake and reference of the layout of the city
				CityLayoutString += CityLayoutGrid[i][j];

			}
			// Ends the text line for this outer index.
			CityLayoutString += "\n";
		}
        #endregion


        //The following loops go through spawns and adds the correct objects based on our settings
        #region Object_Spawning
        //Loop through all the contents of the grid layout
        for (int i =0; i<CityLayoutGrid.Count; i++)
		{
			// The cell code chooses the spawn helper and the colour chooses the prefab array. i is
			// passed as the row and j as the column.
			for (int j =0; j<CityLayoutGrid[i].Length; j++)
			{
                //Check which environment. Outer space or ground
                #region Grounded_Environment
                if (CurrentEnvironment == CityEnvironmentTypes.Ground)
				{

					//Check which block type should be generated in these spaces on the grid
					if(CityLayoutGrid[i][j] == cityIntersection)
					{
						//Check which type color of prefab to instantiate
						if(CurrentCityColor == CityColorTypes.Normal)
							GenerateCityIntersection(CityIntersectionsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Blue)
							GenerateCityIntersection(BlueCityIntersectionsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Red)
							GenerateCityIntersection(RedCityIntersectionsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Dark)
							GenerateCityIntersection(DarkCityIntersectionsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Yellow)
							GenerateCityIntersection(YellowCityIntersectionsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.White)
							GenerateCityIntersection(WhiteCityIntersectionsPrefabs,i,j);	
						else if(CurrentCityColor == CityColorTypes.Gray)
							GenerateCityIntersection(GrayCityIntersectionsPrefabs,i,j);	
					}
					else if(CityLayoutGrid[i][j] == cityStreetsHorz)
					{
						//Check which type color of prefab to instantiate
						if(CurrentCityColor == CityColorTypes.Normal)
							GenerateCityStreetHorz(CityStreetsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Blue)
							GenerateCityStreetHorz(BlueCityStreetsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Red)
							GenerateCityStreetHorz(RedCityStreetsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Dark)
							GenerateCityStreetHorz(DarkCityStreetsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Yellow)
							GenerateCityStreetHorz(YellowCityStreetsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.White)
							GenerateCityStreetHorz(WhiteCityStreetsPrefabs,i,j);	
						else if(CurrentCityColor == CityColorTypes.Gray)
							GenerateCityStreetHorz(GrayCityStreetsPrefabs,i,j);	
					}
					else if(CityLayoutGrid[i][j] == cityStreetsVert)
					{
						//Check which type color of prefab to instantiate
						if(CurrentCityColor == CityColorTypes.Normal)
							GenerateCityStreetVert(CityStreetsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Blue)
							GenerateCityStreetVert(BlueCityStreetsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Red)
							GenerateCityStreetVert(RedCityStreetsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Dark)
							GenerateCityStreetVert(DarkCityStreetsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Yellow)
							GenerateCityStreetVert(YellowCityStreetsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.White)
							GenerateCityStreetVert(WhiteCityStreetsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Gray)
							GenerateCityStreetVert(GrayCityStreetsPrefabs,i,j);	
					}
					else if(CityLayoutGrid[i][j] == 0)
					{
						//Check which type color of prefab to instantiate
						if(CurrentCityColor == CityColorTypes.Normal)
							GenerateRandomCityBlock(CityBlocksPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Blue)
							GenerateRandomCityBlock(BlueCityBlocksPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Red)
							GenerateRandomCityBlock(RedCityBlocksPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Dark)
							GenerateRandomCityBlock(DarkCityBlocksPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Yellow)
							GenerateRandomCityBlock(YellowCityBlocksPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.White)
							GenerateRandomCityBlock(WhiteCityBlocksPrefabs,i,j);	
						else if(CurrentCityColor == CityColorTypes.Gray)
							GenerateRandomCityBlock(GrayCityBlocksPrefabs,i,j);	
					}


				}
                #endregion
                #region GroundlessEnvironment
                else if (CurrentEnvironment == CityEnvironmentTypes.OuterSpace)
				{
					//Check which block type should be generated in these spaces on the grid
					if(CityLayoutGrid[i][j] == cityIntersection)
					{
						//Check which type color of prefab to Ascend
						if(CurrentCityColor == CityColorTypes.Normal)
							GenerateCityIntersection(SpaceIntersectionsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Blue)
							GenerateCityIntersection(BlueSpaceIntersectionsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Red)
							GenerateCityIntersection(RedSpaceIntersectionsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Dark)
							GenerateCityIntersection(DarkSpaceIntersectionsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Yellow)
							GenerateCityIntersection(YellowSpaceIntersectionsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.White)
							GenerateCityIntersection(WhiteSpaceIntersectionsPrefabs,i,j);	
						else if(CurrentCityColor == CityColorTypes.Gray)
							GenerateCityIntersection(GraySpaceIntersectionsPrefabs,i,j);	
					}
					else if(CityLayoutGrid[i][j] == cityStreetsHorz)
					{
						//Check which type color of prefab to Ascend
						if(CurrentCityColor == CityColorTypes.Normal)
							GenerateCityStreetHorz(SpaceStreetsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Blue)
							GenerateCityStreetHorz(BlueSpaceStreetsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Red)
							GenerateCityStreetHorz(RedSpaceStreetsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Dark)
							GenerateCityStreetHorz(DarkSpaceStreetsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Yellow)
							GenerateCityStreetHorz(YellowSpaceStreetsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.White)
							GenerateCityStreetHorz(WhiteSpaceStreetsPrefabs,i,j);	
						else if(CurrentCityColor == CityColorTypes.Gray)
							GenerateCityStreetHorz(GraySpaceStreetsPrefabs,i,j);	
					}
					else if(CityLayoutGrid[i][j] == cityStreetsVert)
					{
						//Check which type color of prefab to Ascend
						if(CurrentCityColor == CityColorTypes.Normal)
							GenerateCityStreetVert(SpaceStreetsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Blue)
							GenerateCityStreetVert(BlueSpaceStreetsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Red)
							GenerateCityStreetVert(RedSpaceStreetsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Dark)
							GenerateCityStreetVert(DarkSpaceStreetsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Yellow)
							GenerateCityStreetVert(YellowSpaceStreetsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.White)
							GenerateCityStreetVert(WhiteSpaceStreetsPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Gray)
							GenerateCityStreetVert(GraySpaceStreetsPrefabs,i,j);	
					}
					else if(CityLayoutGrid[i][j] == 0)
					{
						//Check which type color of prefab to Ascend
						if(CurrentCityColor == CityColorTypes.Normal)
							GenerateRandomCityBlock(SpaceBlocksPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Blue)
							GenerateRandomCityBlock(BlueSpaceBlocksPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Red)
							GenerateRandomCityBlock(RedSpaceBlocksPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Dark)
							GenerateRandomCityBlock(DarkSpaceBlocksPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.Yellow)
							GenerateRandomCityBlock(YellowSpaceBlocksPrefabs,i,j);
						else if(CurrentCityColor == CityColorTypes.White)
							GenerateRandomCityBlock(WhiteSpaceBlocksPrefabs,i,j);	
						else if(CurrentCityColor == CityColorTypes.Gray)
							GenerateRandomCityBlock(GraySpaceBlocksPrefabs,i,j);	
					}
			}
                #endregion
                
            }

		}
        #endregion

    }

	/// <summary>
	/// Precondition: goPrefabList must not be empty, because no valid index exists otherwise.
	/// </summary>
	private void GenerateCityIntersection(GameObject[] goPrefabList, int rowNum, int collumNum)
	{
        //Get correct position for item
		rowNum -= (Rows/2);
		// Integer division centres the grid on the city transform. With 13 rows, 13/2 = 6, so
		// indices 0..12 become -6..6. With 16, they become -8..7.
		collumNum -= (Collums/2);

		// Incremented before naming, so the first intersection is numbered 1.
		numberOfIntersectionsGenerated++;

		// Offsets are subtracted from the city position, and y is always 0 rather than the city's
		// height.
		Vector3 p = new Vector3 (cityTransform.position.x - (rowNum * CityScale.x), 0, cityTransform.position.z - (collumNum*CityScale.x));

		//Generate random prefab from list
		int num = Random.Range (0, goPrefabList.Length - 1);
		// The int overload of Random.Range excludes its max, so num is 0 to Length-2. The
		// second-to-last index then gives half its share to the last one. With Length 4, the
		// chances are 1/3, 1/3, 1/6 and 1/6.
		if (num == goPrefabList.Length - 2 && Random.Range (0, 100) < 50)
			num++;

		if (num >= goPrefabList.Length)
			num--;
		
		//Make it a child of the buildings transform
		GameObject go = Instantiate (goPrefabList [num], p, Quaternion.identity);
		// Setting parent keeps the world position set by Instantiate.
		go.transform.parent = cityTransform;

		//Name it according to type and placement
		go.name = ("CityIntersection_" + numberOfIntersectionsGenerated.ToString() + "_" + rowNum.ToString() + "R " + collumNum.ToString()+ "C ");

		// Set after parenting, so this scale is relative to the city transform and combines with
		// its scale.
		go.transform.localScale = CityScale;

		// Without this, RemoveOldCity would leave the object in the scene.
		CityGOs.Add(go);
	}

	private void GenerateCityStreetHorz(GameObject[] goPrefabList, int rowNum, int collumNum)
	{
		//Adjust collum and rows to put them in correct positions
		rowNum -= (Rows/2);
		collumNum -= (Collums/2);
		
		numberOfHorzStreetsGenerated++;

		// Horizontal streets are turned 90 degrees about y. Vertical streets keep the prefab's own
		// orientation.
		Quaternion rot = Quaternion.Euler(new Vector3(0f, 90f, 0f));

		Vector3 p = new Vector3 (cityTransform.position.x - (rowNum * CityScale.x), 0, cityTransform.position.z - (collumNum*CityScale.x));

		//Generate random prefab from list
		int num = Random.Range (0, goPrefabList.Length - 1);
		if (num == goPrefabList.Length - 2 && Random.Range (0, 100) < 50)
			num++;

		if (num >= goPrefabList.Length)
			num--;

		//Make it a child of the buildings transform
		GameObject go = Instantiate (goPrefabList[num], p, rot);
		go.transform.parent = cityTransform;

		//Name it according to type and placement
		go.name = ("CityStreetHorz_" + numberOfHorzStreetsGenerated.ToString() + "_" + rowNum.ToString() + "R " + collumNum.ToString()+ "C ");

		go.transform.localScale = CityScale;

		CityGOs.Add(go);
	}

	private void GenerateCityStreetVert(GameObject[] goPrefabList, int rowNum, int collumNum)
	{
		//Adjust collum and rows to put them in correct positions
		rowNum -= (Rows/2);
		collumNum -= (Collums/2);
		
		numberOfVertStreetsGenerated++;
		
		Quaternion rot = Quaternion.identity;

		Vector3 p = new Vector3 (cityTransform.position.x - (rowNum * CityScale.x), 0, cityTransform.position.z - (collumNum*CityScale.x));

		//Generate random prefab from list
		int num = Random.Range (0, goPrefabList.Length - 1);
		if (num == goPrefabList.Length - 2 && Random.Range (0, 100) < 50)
			num++;

		if (num >= goPrefabList.Length)
			num--;

		//Make it a child of the buildings transform
		GameObject go = Instantiate (goPrefabList[num], p, rot);
		go.transform.parent = cityTransform;

		//Name it according to type and placement
		go.name = ("CityStreetVert_" + numberOfVertStreetsGenerated.ToString()+ "_" + rowNum.ToString() + "R " + collumNum.ToString()+ "C ");


		go.transform.localScale = CityScale;

		CityGOs.Add(go);
	}

	private void GenerateRandomCityBlock(GameObject[] goPrefabList, int rowNum, int collumNum)
	{
		//Adjust collum and rows to put them in correct positions
		rowNum -= (Rows/2);
		collumNum -= (Collums/2);

		numberOfCityBlocksGenerated++;

		// The int overload returns 1, 2 or 3 (max exclusive), which becomes a yaw of -90, 0 or 90.
		int randomRotationInt = Random.Range (1, 4);
		float randomRotation = 0f;
		// In outer space only, blocks have a 25% chance of a 180 degree roll about z, which turns
		// them upside down.
		float randomRotationSpace = 0f;

		if (randomRotationInt == 1)
			randomRotation = -90;
		else if (randomRotationInt == 2)
			randomRotation = 0;
		else if (randomRotationInt == 3)
			randomRotation = 90;
		else if (randomRotationInt == 4)
			randomRotation = 180;

		//RANDOMLY FLIP TOPOSPITE DIRECTIONS FOR VARIETY
		if(CurrentEnvironment == CityEnvironmentTypes.OuterSpace)
		if (Random.Range (0, 100) < 25)
			randomRotationSpace = 180;

		//Choose Random Rotation
		Quaternion rot = Quaternion.Euler(new Vector3(0f, randomRotation, randomRotationSpace));

		//Adjust Prefab pos
		Vector3 p = new Vector3 (cityTransform.position.x - (rowNum * CityScale.x), 0, cityTransform.position.z - (collumNum*CityScale.x));

		//Generate random prefab from list
		int num = Random.Range (0, goPrefabList.Length - 1);
		if (num == goPrefabList.Length - 2 && Random.Range (0, 100) < 50)
			num++;

		if (num >= goPrefabList.Length)
			num--;

		//Make it a child of the buildings transform
		GameObject go = Instantiate (goPrefabList[num], p, rot);
		go.transform.parent = cityTransform;

		//Name it according to type and placement
		go.name = ("CityBlock" + num.ToString() + "_" + numberOfCityBlocksGenerated.ToString() + "_" + rowNum.ToString() + "R " + collumNum.ToString()+ "C ");
		

		go.transform.localScale = CityScale;

		CityGOs.Add(go);

	}

    #endregion

    

    #region Unused_Functions
    //----All change size Public_Functions  -----
    public void ChangeCityWidth()
	{
		// Steps by 3 up to 21 and then wraps to 3, e.g. 16 goes to 19 and then to 3. Indices past
		// 15 get no intersections.
		if (Rows < 19) 
			Rows += 3;
		else
			Rows = 3;

		GenerateRandomCity ();
	}

	public void ChangeCityHeight()
	{
		// Same cycle as ChangeCityWidth, applied to Collums.
		if (Collums < 19) 
			Collums += 3;
		else
			Collums = 3;

		GenerateRandomCity ();
	}
    #endregion
    
}
