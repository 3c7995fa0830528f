/*
 * Colors a SpriteRenderer with one of the Col palette entries and converts between Col, its
 * integer code from 0 to 7, and "splat_" name strings. FixedUpdate rebuilds the color every
 * physics step from choose, shade and transparency, so edits to those fields show without any
 * other call. Other scripts use the static helpers to pick colors.
 */
using UnityEngine;

public class ColorSelection : MonoBehaviour {
	public Col choose = Col.W;
	public bool shade = false;
	[Range(0,1)]
	public float transparency = 1f;
	private Color temp;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
}
	void FixedUpdate() {	
		if(shade==false) { 
			GetComponent<SpriteRenderer>().color = Col2ColorOriginal(choose);
		}
		else {
			GetComponent<SpriteRenderer>().color = Col2ColorShade(choose);
		}
		// The palette color is written first and then read back, so only its alpha is replaced by
		// transparency.
		temp = GetComponent<SpriteRenderer>().color;
		temp.a = transparency;
		GetComponent<SpriteRenderer>().color = temp;
	}

	/// <summary>
	/// This is the inverse of Col2Int for 1 to 7. Zero, negative values and anything above 7 fall
	/// to Col.W.
	/// </summary>
	public static Col Int2Col(int c) {
		switch (c) {
			case 1:
				return(Col.Y);
			case 2:
				return(Col.R);
			case 3:
				return(Col.B);
			case 4:
				return(Col.G);
			case 5:
				return(Col.P);
			case 6:
				return(Col.O);
			case 7:
				return(Col.K);
			default:
				return(Col.W);
		}
	}
	public static int Col2Int(Col c) {
		switch (c) {
		case Col.Y:
			return(1);
		case Col.R:
			return(2);
		case Col.B:
			return(3);
		case Col.G:
			return(4);
		case Col.P:
			return(5);
		case Col.O:
			return(6);
		case Col.K:
			return(7);
		default:
			return(0);
		}
	}
	/// <summary>
	/// Only an exact name matches. Any other string, including null, gives Col.W.
	/// </summary>
	public static Col String2Col(string c) {
		switch (c) {
			case "splat_Y":
				return(Col.Y);
			case "splat_R":
				return(Col.R);
			case "splat_B":
				return(Col.B);
			case "splat_G":
				return(Col.G);
			case "splat_P":
				return(Col.P);
			case "splat_O":
				return(Col.O);
			case "splat_K":
				return(Col.K);
			default:
				return(Col.W);
		}
	}
	/// <summary>
	/// Channels are 0–255 values divided by 255, so 230f/255 is about 0.902.
	/// </summary>
	public static Color Col2ColorOriginal(Col c) {
		switch (c) {
		case Col.Y:
			return(new Color(1f,230f/255,0f));
		case Col.R:
			return(new Color(1,0,0));
		case Col.B:
			return(new Color(0,123f/255,200f/255));
		case Col.G:
			return(new Color(0,172f/255,0));
		case Col.P:
			return(new Color(133f/255,30f/255,133f/255));
		case Col.O:
			return(new Color(1f, 125f/255, 0f));
		case Col.K:
			return(new Color(0,0,0));
		default:
			return(new Color(1,1,1));
		}
	}

	/// <summary>
	/// Uses the same Col keys as Col2ColorOriginal with a second set of RGB values, and a grey
	/// default instead of white.
	/// </summary>
	public static Color Col2ColorShade(Col c) {
		switch (c) {
		case Col.Y:
			return(new Color(1f,200f/255,0f));
		case Col.R:
			return(new Color(225f/255,0,35f/255));
		case Col.B:
			return(new Color(0,100f/255,166f/255));
		case Col.G:
			return(new Color(0,150f/255,50f/255));
		case Col.P:
			return(new Color(166f/255,30f/255,166f/255));
		case Col.O:
			return(new Color(1f, 110f/255, 0f));
		case Col.K:
			return(new Color(36f/255,36f/255,36f/255));
		default:
			return(new Color(230f/255,230f/255,230f/255));
		}
	}
}
