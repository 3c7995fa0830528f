/*
 * Tops up the creature population once a second. It sums the unfinished coloured area per colour
 * and marks existing creatures useful only while their colour still has area. It then spawns the
 * shortfall below a cap that grows with GameManager.paintingNumber. New colours are drawn in
 * proportion to remaining area, creatures appear in a ring around the play area centre, and each
 * is sent a speed multiplier.
 */
using UnityEngine;
using System.Collections;

public class SpawnManager : MonoBehaviour
{
    private int spawnID;
    /// <summary>
    /// Share of open area per colour; indices 0 to 5 stand for Y, R, B, G, P and O.
    /// </summary>
    private float[] colorsPercentage = new float[6];
    public GameObject[] creaturesPrefab = new GameObject[8];

    public int maxCreatures = 15;

    // Use this for initialization
    void Start ()
    {
        updatePercentChange();
        StartCoroutine("SpawnOne");
	}

    private void Update()
    {

    }

    private void FixedUpdate()
    {

    }

    //{ Y, R, B, G, P, O, K}

    void updatePercentChange()
    {
        // Reseteamos el valor de los porcentages
        for (int i = 0; i < 6; i++)
            colorsPercentage[i] = 0;
        float totalArea = 0;
        // Buscamos todas las areas de color
        GameObject[] areas = GameObject.FindGameObjectsWithTag("Area");
        foreach (var a in areas)
        {
			var area = a.GetComponent<Area>();
			// White and finished areas add nothing.
			if (area.areaColor != Col.W && !area.areaDone)
			{
				float areaM = area.matrixSurface;
				switch (area.areaColor)
				{
				    case Col.Y:
						colorsPercentage[0] += areaM;
					break;
					case Col.R:
						colorsPercentage[1] += areaM;
					break;
					case Col.B:
						colorsPercentage[2] += areaM;
					break;
					case Col.G:
						colorsPercentage[3] += areaM;
					break;
					case Col.P:
						colorsPercentage[4] += areaM;
					break;
					case Col.O:
						colorsPercentage[5] += areaM;
					break;
				}
				// Only counted areas enter the total, so when any exist the six shares sum to 1;
				// with none, all shares stay 0.
				totalArea += areaM;
			}
        }
        // Hacemos la proporción de cada color
        if (totalArea > 0)
        for (int i = 0; i < 6; i++)
            colorsPercentage[i] /= totalArea;

        GameObject[] creatures = GameObject.FindGameObjectsWithTag("Creature");
        foreach (var c in creatures) //Ajustamos la utilidad de las criaturas ya instanciadas
        {
			//cuidado con el orden de la lista
            int i = (ColorSelection.Col2Int(c.GetComponent<Creature>().ResourceColor) - 1);
            // Creatures whose colour maps outside 0 to 5 keep their current flag.
            if (0 <= i && i < 6)
            {
                if (colorsPercentage[i] == 0)
                {
                    c.GetComponent<Creature>().useful = false;
                }
                else
                {
                    c.GetComponent<Creature>().useful = true;
                }
            }
        }
    }

    int ChooseColorToInstantiate()
    {
        float value;
        do
        {
            // Random.value can return exactly 1, which would fall past every interval.
            value = Random.value;
        } while (value == 1);

        float sum = 0;
        // Walks the cumulative shares: with 0.5, 0.25 and 0.25, a value of 0.6 lands in [0.5,
        // 0.75) and picks 1. Zero shares never match, and when all are zero the result is 0.
        for (int i = 0; i < 6; i++)
        {
            if (sum <= value && value < sum + colorsPercentage[i])
                return i;
            sum += colorsPercentage[i];
        }
        return 0;
    }

    IEnumerator SpawnOne()
    {
        do
        {
            // The wait comes first, so the first spawn follows Start by a second; gameover is
            // checked only after each pass.
            yield return new WaitForSeconds(1);

            updatePercentChange();

            int creaturesCount = GameObject.FindGameObjectsWithTag("Creature").Length;

            // The public field is overwritten on every pass.
            maxCreatures = MaxCreatures(GameManager.paintingNumber);

            if (creaturesCount < maxCreatures)
            {
                for (int i = 0; i < maxCreatures - creaturesCount; i++ )
                {
                    spawnID = ChooseColorToInstantiate();

                    Vector3 spawnPos = Math.V2to3(GameManager.playArea.center + Math.RandomDonut(8f, 12f));

                    // Colour index i uses prefab slot i + 1.
                    GameObject newCreature = Instantiate(creaturesPrefab[spawnID + 1], spawnPos, Quaternion.identity) as GameObject;

                    float m = SpeedMultiplier(GameManager.paintingNumber);
                    Debug.Log(m);
                    // Reaches methods named MulitplySpeed on the new object, such as inkB's, which
                    // scales its walking speed.
                    newCreature.SendMessage("MulitplySpeed", m);
                }
            }
        } while (!GameManager.gameover);
    }

    public float SpawnTime(int n)
    {
        // n = 1 gives 6 seconds, and n = 5 gives 3.
        float t = 24f / (n + 3);
        return t;
    }
    
    float SpeedMultiplier(int n)
    {
        // n = 1 gives 1 and n = 7 gives 2, capped at 3 from n = 13.
        float factor = Mathf.Min(1 + 1f/6 * (n - 1), 3);
        return factor;
    }

    int MaxCreatures(int n)
    {
        // n = 1 gives 8, capped at 18 from n = 6.
        int m = Mathf.Min(6 + 2 * n, 18);
        return m;
    }
}
