using UnityEngine;

public class LevelCreator : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void FixedUpdate () {
	}

	// Functions that compute the content in terms of areas and animals per area

	public float[] ChoseColorParameters(int n){
		// k is the number of active colours. Below painting 10 it is floor(0.5n+2): 2 at n=1, 6 at
		// n=9. After that it is random from 2 to 6.
		int k;
		if (n < 10){
			k = Mathf.FloorToInt(0.5f*n+2);
		}
		else{
			k = Random.Range(2, 7);
		}
		float[] c = {1, 1, 1, 1, 1, 1};
		// limit = 6
		int limit = 6;
		// Early paintings can draw only from the first 3, 4 or 5 colours.
		if (n < 3) {
			c[3] = 0;
			c[4] = 0;
			c[5] = 0;
			limit = 3;
		}
		else if (n < 5){
			c[4] = 0;
			c[5] = 0;
			limit = 4;
		}
		else if (n < 7){
			c[5] = 0;
			limit = 5;
		}
		// Removes limit−k colours that are still active. If k ≥ limit, nothing is removed.
		for (int i = limit - k; i>0; i--){
			// index is the color that we're going to eliminate;
			int index;
			do {
				index = Random.Range(0, 6);
			} while (c[index] != 1);
				// we cancel that index
			c[index] = 0;
		}
		// Ora ogni colore vale 1 se "attivo", 0 altrimenti.
		// Calcoliamo la somma dei colori.
		float sum = 0;
		for (int i = 0; i < 6; i++){
			if (c[i] == 1){
				c[i] = Random.value;
				sum += c[i];
			}
		}
		// assign the normalized starting values
		float adjust = 1-5f/(n+5);
		for (int i = 0; i < 6; i++){
			c[i] *= (100/sum)*adjust;
		}

		Debug.Log("Y: "+c[0]+"\nR: "+c[1]+"\nB: "+c[2]+"\nG: "+c[3]+"\nP: "+c[4]+"\nO: "+c[5]);
		return c;
	}

	void ChooseSpawnParameters(int n){
		float maxTimeToDie = 24f/(n+3);
	}

}
