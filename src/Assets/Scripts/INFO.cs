/*
 * Logs the results of three small arithmetic searches; only es15 runs, from Start.
 */
using UnityEngine;

public class INFO : MonoBehaviour {

	// Use this for initialization
	void Start () {
		es15();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void es7 () {
		for (int i = 100; i<= 999; i++){
			if (i%15 == 0){
				int n = i;
				// Splits into hundreds, tens and units, e.g. 645 gives 6, 4, 5, which passes both
				// tests.
				int a = (n-n%100)/100;
				n -= a*100;
				int b = (n-n%10)/10;
				n -= b*10;
				int c = n;
				int sum = a+b+c;
				if (sum == 15){
					Debug.Log(i);
				}
			}
		}
	}


	void es10(){
		for (int i = 100; i <= 999; i++){
			int n = i;
			int a = (n-n%100)/100;
			n -= a*100;
			int b = (n-n%10)/10;
			n -= b*10;
			int c = n;
			int suma = a+b+c;

			// Logs i when its digit sum is three times that of i+3.
			n = i + 3;
			int x = (n-n%100)/100;
			n -= x*100;
			int y = (n-n%10)/10;
			n -= y*10;
			int z = n;
			int sumb = x+y+z;
			if (sumb*3 == suma){
				Debug.Log(i);
			}
		}
	}

	void es15 (){
		// x is the smaller root of x² - 15x + 20 = 0, and y below equals 20/x - i.
		float x = (15f-Mathf.Sqrt(145))/2;
		for (int i=0; i<15; i++){
			float y = (20f-i*x)/x;
			float z = i+x+y;
			Debug.Log("x="+i+":      y="+x+"  z="+y);
			Debug.Log("sum="+z);
		}
	}
}
