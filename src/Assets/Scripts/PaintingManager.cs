/*
 * Builds a rectangular painting by cutting one area into two until areasNumber areas exist. It
 * then colors a set number of areas and places line sprites along every cut and the border.
 * GeneratePainting runs four steps in a fixed order: ClearAll allocates arrays and the root area,
 * SplitAreas fills areas and lines, AssignColors needs the finished areas, and CreateLines draws
 * the recorded cuts. The static size is shared by all instances.
 */
using UnityEngine;

public class PaintingManager : MonoBehaviour {
	protected Vector2 loc = Vector2.zero;
	public static Vector2 size = Vector2.one*10;
	protected int areasNumber = 10;
	protected float areasRatio;
	/// <summary>
	/// In each pair, x is an area count and y is a percentage used when x is 0. Only the first six
	/// entries are read.
	/// </summary>
	protected Vector2[] colors = new Vector2[7];
	public GameObject areaPres;
	public GameObject linePres;
	public bool randomizeCoord = true;
	public bool randomizeCut = true;
	public Vector2 linesStretch = new Vector2(.6f, 1.05f);
	public float maxStretch = 1.5f;
	public GameObject anglePres;
	public bool drawLines = false;
	public bool drawArea = false;

	/// <summary>
	/// lines[n] holds the cut that created areas[n] as (x, y, width, height), with one extent zero.
	/// Index 0 is unused.
	/// </summary>
	private GameObject[] areas;
	private Vector4[] lines;
	private Vector4[] contour = new Vector4[4];
	public float[] colorSurface = new float[6];
	private int areasSize;
	private int currArea;
	private GameObject tempArea;
	private Vector2 randomCoord;
	private bool foundCoord;
	private int check;
	private int cutDirection; //0=h 1=v
	private int cutDepth;
	private Vector2 newSize;
	private Vector2 newLoc;
	private int tempCut;
	private Vector2 tempSize;
	private Area temp;
	private Color colorTemp;
	private Sprite[] spriteLines;
	private GameObject instaLine;
	private Sprite currLine;

	void Start () {
		size = Vector2.one*10;
	}

	void Update () {
	}

	void FixedUpdate() {
	}

	public void GeneratePainting(Vector2 L, Vector2 S, int aN, float aR, Vector2[] C) {
		loc = L;
		size = S;
		areasNumber = aN;
		areasRatio = aR;
		// C is kept by reference, so counts that AssignColors derives are written into the
		// caller's array.
		colors = C;

		ClearAll();
		SplitAreas();
		AssignColors();
		CreateLines();
	}

	private void ClearAll() {
		GameObject[] Oldareas = GameObject.FindGameObjectsWithTag("Area");
		foreach (GameObject a in Oldareas) {
			// Colored areas from an earlier painting are retagged and disabled, so later "Area"
			// searches skip them while they stay visible.
			if(a.GetComponent<Area>().areaColor != Col.W) { //se l'area è colorata
				a.tag = "OldArea";
				a.GetComponent<Area>().enabled = false;
				a.GetComponent<Collider2D>().enabled = false;
			}
			else { //se non è colorata
				Destroy (a); //distruggila
			}
		}
		// For example, 10x10 with areasRatio 4 gives 25 areas.
		if(areasNumber==0) {  areasNumber = (int)(size.x*size.y/areasRatio); }
		areas = new GameObject[areasNumber];
		lines = new Vector4[areasNumber];
		for (int n = 0; n < areas.Length; n++) {
			areas[n]=null;
			lines[n]=Vector4.zero;
		}
		areas[0] = Instantiate(areaPres) as GameObject;
		areas[0].GetComponent<Area>().setLocation(loc);
		areas[0].GetComponent<Area>().setSize(size);
		areas[0].GetComponent<Area>().SetArea();
		areasSize = 1;
	}

	private void SplitAreas() {
		for (int n = 1; n < areasNumber; n++) {
			do{
				if(randomizeCoord){
					// A random point picks the area that contains it, so larger areas are more
					// likely to be split. Areas with surface 1 or less are rejected and the choice
					// is repeated.
					randomCoord = new Vector2(loc.x+Random.Range(0,size.x),loc.y+Random.Range(0,size.y));
					foundCoord = false;
					do{
						currArea=Random.Range(0,areasSize);
						newLoc = areas[currArea].GetComponent<Area>().getLocation();
						newSize = areas[currArea].GetComponent<Area>().getSize();
						if(newLoc.x<=randomCoord.x && randomCoord.x<newLoc.x+newSize.x  && newLoc.y<=randomCoord.y && randomCoord.y<newLoc.y+newSize.y)
						{foundCoord=true;}
					}while(!foundCoord);
	
				}
				else{
					currArea = Random.Range(0,areasSize);
				}
			check = areas[currArea].GetComponent<Area>().getSurface();
			}while(check<=1);
			tempSize = areas[currArea].GetComponent<Area>().getSize();
			if(randomizeCut) {
				// Every inner position is equally likely. For a 4x3 area, endValue is 5. tempCut
				// 1–3 gives a vertical cut of depth 3 down to 1. tempCut 4–5 becomes 1–2, giving a
				// horizontal cut of depth 2 down to 1.
				int endValue = (int)(tempSize.x+tempSize.y-2); //2 lati non contano per il cut
				tempCut = Random.Range(1,endValue+1); //+1 perchè la generazione è esclusa alla destra
				if( tempCut < tempSize.x ){
					cutDirection = 1;
					cutDepth = (int)tempSize.x-tempCut;
				}else{		
					cutDirection = 0;
					tempCut -= (int)(tempSize.x-1); //-1 perchè il primo lato (piatto) non conta
					cutDepth = (int)tempSize.y-tempCut;
				}
			}else {
				do {
					cutDirection=Random.Range(0,2);
					if(cutDirection==0){ check = (int)tempSize.y;}
					else{ check = (int)tempSize.x;}
				}while(check<=1);
				cutDepth = Random.Range(1,check);
			}
			newSize = areas[currArea].GetComponent<Area>().getSize();
			newLoc = areas[currArea].GetComponent<Area>().getLocation();
			// The old area keeps the low part and the new one takes the last cutDepth units. A 4x3
			// area at (0,0), cut horizontally with depth 1, becomes 4x2, and the new area is 4x1
			// at (0,2).
			if(cutDirection==0) {
				newSize.y-=cutDepth;
				newLoc.y+=newSize.y;
			}
			else {
				newSize.x-=cutDepth;
				newLoc.x+=newSize.x;
			}
			areas[currArea].GetComponent<Area>().setSize(newSize);
			areas[currArea].GetComponent<Area>().SetArea();
			tempArea = Instantiate(areaPres) as GameObject;
			if(cutDirection==0) {
				newSize.y=cutDepth;
			}
			else {
				newSize.x=cutDepth;
			}
			tempArea.GetComponent<Area>().setLocation(newLoc);
			tempArea.GetComponent<Area>().setSize(newSize);
			tempArea.GetComponent<Area>().SetArea();
			areas[n] = tempArea;
			areasSize++;
			// Zeroing the cut axis turns the new area's corner and size into the shared edge, here
			// (0,2,4,0).
			if(cutDirection==0) {
				newSize.y = 0;
			}else {
				newSize.x = 0;
			}
			lines[n] = new Vector4(newLoc.x, newLoc.y, newSize.x, newSize.y);
		}
	}

	private void AssignColors(){
		int areasToColor = 0;
		for (int n=0;n < 6; n++){
			if(colors[n].x==0){
				// For example, 25 areas at 20 percent gives 5 areas.
				colors[n].x = Mathf.RoundToInt(areasNumber*colors[n].y/100);
			}
			areasToColor += (int)colors[n].x;
			colorSurface[n]=0;
		}
		// If the requested total exceeds the area count, no area is colored.
		if (areasToColor > areasNumber) {Debug.Log ("too many colored areas"); return;}
		for (int colorWhich=0;colorWhich < 6; colorWhich++){
			for (int areasColored=0;areasColored < colors[colorWhich].x; areasColored++){
				// Samples until it finds a Col.W area, so enough uncolored areas must remain.
				do{
						currArea = Random.Range(0,areasSize);
				} while (areas[currArea].GetComponent<Area>().areaColor != Col.W);
				Area temp = areas[currArea].GetComponent<Area>();
				temp.setColor (colorWhich+1);
				colorSurface[colorWhich]+=temp.getSurface();
				DrawAngleSprite(temp, temp.areaColor);
			}
		}
	}

	private void CreateLines() {
		// These are the border edges in the same form as lines: bottom, right, left, top.
		Vector4 cornerLoc = new Vector4(loc.x, loc.y, 0, 0);
		contour[0] = new Vector4(0,0,size.x,0) + cornerLoc;
		contour[1] = new Vector4(size.x,0,0,size.y) + cornerLoc;
		contour[2] = new Vector4(0,0,0,size.y) + cornerLoc;
		contour[3] = new Vector4(0,size.y,size.x,0) + cornerLoc;

		// Reloaded here because DrawAngleSprite, called during AssignColors, puts the "Strokes"
		// sprites into the same field.
		spriteLines = Resources.LoadAll<Sprite>("Lines");

		for (int n=1;n < areasNumber; n++) {
			DrawLineSprite(lines[n]);
		}
		for (int i=0;i < 4; i++) {
			DrawLineSprite(contour[i]);
		}
	}

	private void DrawLineSprite(Vector4 ltd) {
		float lenght = Mathf.Max(ltd.z, ltd.w);
		int temp = 0;
		float spriteRatio;
		// Random sprites are tried, up to 1.5 times the sprite count, looking for a needed stretch
		// within 1/maxStretch to maxStretch. For example, length 3 with a 200-pixel-tall sprite
		// gives a ratio of 1.5, which is accepted at maxStretch 1.5.
		do {
			currLine = spriteLines[Random.Range(0,spriteLines.Length)];
			spriteRatio = lenght/(currLine.rect.size.y/100);
			temp++;
			if(1/maxStretch <= spriteRatio && spriteRatio <= maxStretch) {break;}
		}while(temp<spriteLines.Length*1.5f);
		// If no sprite fits, one of the last five is stretched by whatever ratio it needs.
		if(spriteRatio < 1/maxStretch || maxStretch < spriteRatio) {
			currLine = spriteLines[Random.Range(spriteLines.Length-5,spriteLines.Length)]; //get the megaline
			spriteRatio = lenght/(currLine.rect.size.y/100);
		}
		Vector3 pos = new Vector3(ltd.x+ltd.z/2, ltd.y+ltd.w/2, 0);
		// The sprite sits at the segment's midpoint. It is turned 90 degrees for horizontal
		// segments because its length runs along its height.
		Quaternion rot = ltd.z>ltd.w ? Quaternion.Euler(Vector3.forward*90) : Quaternion.identity;
		instaLine = Instantiate(linePres, pos, rot) as GameObject;
		instaLine.GetComponent<SpriteRenderer>().sprite = currLine;
		Vector3 ss = Vector3.one;
		Vector2 flip;
		flip.x = (Random.Range(0,2)==0)?1:-1;
		flip.y = (Random.Range(0,2)==0)?1:-1;
		ss.x = flip.x*linesStretch.x;
		// The ratio in the y scale makes the sprite span the segment, and the random flips vary
		// its look.
		ss.y = flip.y*linesStretch.y*spriteRatio;
		instaLine.transform.localScale=ss;
	}

	private void DrawAngleSprite(Area area, Col c){
		// Col.W and Col.K areas get no corner strokes.
		if(area.areaColor != Col.W && area.areaColor != Col.K) {
			Vector2 loca = area.getLocation();
			// This local size hides the static painting size inside the method.
			Vector2 size = area.getSize();
			spriteLines = Resources.LoadAll<Sprite>("Strokes");
			var delta = 0;
			// One stroke marks the top-left corner, and a second, turned 180 degrees, marks the
			// bottom-right. With delta at 0, the diagonal offsets move nothing.
			Vector3 pos = new Vector3(loca.x, loca.y+size.y, 0);
			pos += new Vector3(1,-1,0)*delta;
			GameObject instaAngle1 = Instantiate(anglePres, pos, Quaternion.identity) as GameObject;
			instaAngle1.GetComponent<SpriteRenderer>().sprite = spriteLines[Random.Range(0,8)];
			instaAngle1.GetComponent<SpriteRenderer>().color = ColorSelection.Col2ColorOriginal(c);
			pos = new Vector3(loca.x+size.x, loca.y, 0);
			pos += new Vector3(-1,1,0)*delta;
			GameObject instaAngle2 = Instantiate(anglePres, pos, Quaternion.Euler(0,0,180)) as GameObject;
			instaAngle2.GetComponent<SpriteRenderer>().sprite = spriteLines[Random.Range(0,8)];
			instaAngle2.GetComponent<SpriteRenderer>().color = ColorSelection.Col2ColorOriginal(c);
		}
	}

	void OnDrawGizmos() {
		if(drawArea) {
			for (int n = 0; n < areasSize; n++) { //colora le aree all'interno per verifica
				temp = areas[n].GetComponent<Area>();
				Color orange = (Color.red + Color.yellow)/2f;
				switch (temp.areaColor)   //aggiorna il colore
				{
					case Col.W:
						colorTemp = Color.white; break;
					case Col.Y:
						colorTemp = Color.yellow; break;
					case Col.R:
						colorTemp = Color.red; break; 
					case Col.B:
						colorTemp = Color.blue; break;
					case Col.G:
						colorTemp = Color.green; break;
					case Col.P:
						colorTemp = Color.magenta; break;
					case Col.O:
						colorTemp = orange; break;
					case Col.K:
						colorTemp = Color.black; break;
				}
				if(colorTemp==Color.white)
				{colorTemp = Color.clear;}
				else
				{colorTemp.a = 0.2f;}
				Gizmos.color = colorTemp;
				Vector2 ltemp = temp.getLocation();
				Vector2 stemp = temp.getSize();
				ltemp += stemp/2;
				Gizmos.DrawCube(new Vector3(ltemp.x,ltemp.y,0),new Vector3(stemp.x,stemp.y,0));
			}
		}
		if(drawLines){
			Gizmos.color = Color.black;
			for (int n=1;n < areasNumber; n++) { //fai le linee
				Gizmos.DrawLine(new Vector3(lines[n].x,lines[n].y,0),new Vector3( lines[n].x+lines[n].z, lines[n].y+lines[n].w, 0));
			}
			for (int i=0;i < 4; i++) { //fai il contorno
				Gizmos.DrawLine(new Vector3(contour[i].x,contour[i].y,0),new Vector3( contour[i].x+contour[i].z, contour[i].y+contour[i].w, 0));
			}
		}
	}
}
