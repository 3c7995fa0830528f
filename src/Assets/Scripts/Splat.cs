/*
 * Sets a paint splat's look and scores it. SetSprite picks tint, rotation, scale and draw order.
 * When asked to check, a white splat erases the error markers it covers, a black one adds three
 * errors, and other colours are checked against the areas they touch. That check records the splat
 * in each touched area and sums the areas' right and wrong values. It then gets a final score from
 * the Manager's ScoreManager and spawns a score box.
 */
using UnityEngine;

public class Splat : MonoBehaviour {

	public Sprite[] spritesSheet;
	public int spriteShape;

	private Col spriteColor;

	private int splatRightScore;
	private int splatWrongScore;

	public GameObject scoreBoxPrefab;
	public float minScale = 1;
	public float maxScale = 1.3f;

	/// <summary>
	/// Shared by every splat and only increased, so each new splat draws above earlier ones.
	/// </summary>
	public static int spriteNumberLayer = 0;
	// Use this for initialization
    void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	void FixedUpdate()
	{
	}

	public void SetSprite(Col ResourceColor, bool checkArea)
    {
        spriteColor = ResourceColor;
        // Even odds of the original colour or its shade.
        switch (Random.value < 0.5f)
        {
            case true: GetComponent<SpriteRenderer>().color = ColorSelection.Col2ColorOriginal(ResourceColor); break;
            case false: GetComponent<SpriteRenderer>().color = ColorSelection.Col2ColorShade(ResourceColor); break;
        }

		float sizeBlack = 1;
		// White and black splats are twice the size.
		if (spriteColor == Col.W || spriteColor == Col.K)
		{
			sizeBlack = 2;
		}

        transform.localRotation = Quaternion.Euler(0, 0, Random.value * 360);
        transform.localScale = Vector3.one * Random.Range(minScale,maxScale)*sizeBlack ;

        renderer.sortingOrder = spriteNumberLayer;
		spriteNumberLayer++;

        if (checkArea)
        {
			if (spriteColor == Col.W)
			{
				CollidingErrorsCheck();
			}
			else if(spriteColor == Col.K)
			{
				GameObject.Find("Manager").GetComponent<ScoreManager>().IncreaseErrors(3);
			}
			else
			{
				CollidingAreasCheck();
			}
		}

    }

	public void CollidingAreasCheck()
	{
		//Resetamos las variables globales
		splatRightScore = 0;
		splatWrongScore = 0;

		//Guardamos las areas
		GameObject[] areas = GameObject.FindGameObjectsWithTag("Area");

		//Recorremos cada area para ver si la mancha pertenece a alguna
		foreach (GameObject a in areas)
		{
			if (gameObject.GetComponent<Collider2D>() == null || a.GetComponent<Collider2D>() == null)
				Debug.Log("splat couldn't find collider 2d!!!!");
			// A mismatch error needs both the bounds overlap and the splat's centre inside the
			// area's collider, while recording into the area needs only the bounds overlap.
			if (this.collider2D.bounds.Intersects(a.collider2D.bounds))
			{
				if (a.collider2D.OverlapPoint(Math.V3to2(this.transform.position)))
				{
					if(a.GetComponent<Area>().areaColor != spriteColor)
					{
						GameObject.Find("Manager").GetComponent<ScoreManager>().IncreaseErrors(1);
						GameObject.Find("Manager").GetComponent<ScoreManager>().DisplayError(this.transform.position);
					}
				}
				//Guardamos el area de la mancha
				a.GetComponent<Area>().assignColorMatrix(spriteColor, this.collider2D);
				//Metemos el puntaje correspondiente al area como puntaje de la mancha
				splatRightScore += a.GetComponent<Area>().assignedRight;
				splatWrongScore += a.GetComponent<Area>().assignedWrong;
			}
		}
		int finalSplatScore = GameObject.Find("Manager").GetComponent<ScoreManager>().InformeScore(splatRightScore, splatWrongScore);
		GameObject score = Instantiate(scoreBoxPrefab, transform.position, Quaternion.identity) as GameObject;
		score.GetComponent<ScoreBox>().Setup(finalSplatScore, spriteColor, transform.position + Vector3.up * 1);
	}

	private void CollidingErrorsCheck()
	{
		GameObject[] errors = GameObject.FindGameObjectsWithTag("Error");
		foreach (GameObject e in errors)
		{
            // Uses the splat's axis-aligned bounds box; each marker removed takes one error off.
            if (this.collider2D.bounds.Contains(e.transform.position))
            {
                Destroy(e);
                GameObject.Find("Manager").GetComponent<ScoreManager>().IncreaseErrors(-1);
            }
		}
	}
}
