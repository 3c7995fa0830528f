using UnityEngine;

public class Area : MonoBehaviour
{
	Vector2 location = Vector2.zero;
	Vector2 size = Vector2.one;
	
	Vector2 pos;
	
	int surface;
	
	public int[] matrixSize = new int[2];//x and y
	public int pointsPerUnit = 3;
	public Col areaColor;
	public Col[,] matrix;//matrice di stati in possesso
	public int matrixSurface;//equivale alle dimensioni di matrix
	Vector2 pointCoord;//punto in esame a livello di matrice
	int scoreEmpty;
	int scoreWrong;
	public int scoreColor;
	public int assignedRight;//per lo scoring delle palle, aree che cambiando colore guadagnano la tonalità giusta
	public int assignedWrong;
	public bool areaDone;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void FixedUpdate()
	{
		if((float)scoreColor/matrixSurface > GameObject.Find("Manager").GetComponent<ScoreManager>().percentToFull && !areaDone) {
			setVisible ();
			areaDone = true;
			ScoreManager.tap++;
			GameObject.Find ("Manager").GetComponent<GameManager>().IncreaseTimer(getSurface());
		}
		else {
			
		}
	}

	public void setLocation(Vector2 loc) {
		location = loc;
	}
	
	public void setSize(Vector2 siz) {
		size = siz;
	}
	
	public void setColor(int c) {
		areaColor = ColorSelection.Int2Col(c);
		Color finalColor = ColorSelection.Col2ColorOriginal(areaColor);//alfa corrected
		finalColor.a = 0.5f;
		gameObject.GetComponent<SpriteRenderer>().color = finalColor;
	}
	
	public Vector2 getLocation() {
		return location;
	}
	
	public Vector2 getSize() {
		return size;
	}
	
	public int getSurface() {
		surface = Mathf.RoundToInt(size.x)*Mathf.RoundToInt(size.y);//since it's an area surface will become an integer
		return surface;
	}
	public void setVisible () {
		renderer.enabled = true;
	}
	
	public void setInisible () {
		renderer.enabled = false;
	}
	
	public void SetArea()
	{
		transform.localScale = new Vector3(size.x,size.y,1.0f);
		pos = location + 0.5f * size;
		transform.position = Math.V2to3(pos);

		initializeMatrix();
	}
	
	public void initializeMatrix() {
		//istanzia le variabili interne seguendo il paper in termini di griglia
		matrixSize[0] = Mathf.RoundToInt(size.x)*pointsPerUnit;
		matrixSize[1] = Mathf.RoundToInt(size.y)*pointsPerUnit;
		matrixSurface = matrixSize[0]*matrixSize[1];
		//initailize the matrix of emptiness
		matrix = new Col[matrixSize[0],matrixSize[1]];
		for(int i=0;i<matrixSize[0];i++) {
			for(int j=0;j<matrixSize[1];j++) {
				matrix[i,j] = Col.W;
			}
		}
	}
	
	public void  assignColorMatrix(Col splatColor, Collider2D splatCollider) {
		assignedRight = 0;
		assignedWrong = 0;
		for(int i=0;i<matrixSize[0];i++) {
			for(int j=0;j<matrixSize[1];j++) {
				//defines where are the points you want to test via is overlapping or not and colorize in case
				//the points are always on the middle of a square of grid
				//laws: matrix center in the position - matrixSize/2 + 1/2 for each value
				pointCoord = location + new Vector2(i+0.5f,j+0.5f)/pointsPerUnit;
				if(splatCollider.OverlapPoint (pointCoord) 
				   || splatCollider.OverlapPoint (pointCoord+Vector2.right*0.3f/pointsPerUnit) 
					|| splatCollider.OverlapPoint (pointCoord-Vector2.right*0.3f/pointsPerUnit)
					|| splatCollider.OverlapPoint (pointCoord+Vector2.up*0.3f/pointsPerUnit) 
					|| splatCollider.OverlapPoint (pointCoord-Vector2.up*0.3f/pointsPerUnit)
				) {//if something is on it
					Col prevState = matrix[i,j];
					matrix[i,j] = splatColor;//change the color with the bullet one
					if(splatColor == areaColor) {//assignation to the score manager for splat
						if(prevState!=areaColor) assignedRight++;
						//else nothing changed
					}
					else {
						if(prevState==areaColor) {
						}
						assignedWrong++;
					}
				}
			}
		}
		checkScore();
	}
	
	public void checkScore() {
		scoreEmpty = 0;
		scoreColor = 0;
		scoreWrong = 0;
		for(int i=0;i<matrixSize[0];i++) {
			for(int j=0;j<matrixSize[1];j++) {
				if(matrix[i,j] == Col.W) {
					scoreEmpty++;
				}
				else if(matrix[i,j] == areaColor) {
					scoreColor++;
				}
				else {
					scoreWrong++;	
				}
			}
		}
	}
}
