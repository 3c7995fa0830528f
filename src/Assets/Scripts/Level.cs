/*
 * Holds one level's settings: a name, aN, aR and a seven-entry C array.
 */
using UnityEngine;

public class Level {
	public string levelName;
	public int aN;
	public float aR;
	public Vector2[] C;

	public bool Ra;
	public bool Rc;

	public Level(string _levelName, int _aN, float _aR, float _y0, float _r0, float _b0, float _g0, float _p0, float _o0, float _y, float _r, float _b, float _g, float _p, float _o){
		levelName = _levelName;
		aN = _aN;
		aR = _aR;
		// Each entry pairs a value from the first colour group with its counterpart from the
		// second, in order y, r, b, g, p, o; the seventh is zero.
		Vector2[] c = new Vector2[7];
		c[0] = new Vector2(_y0, _y);
		c[1] = new Vector2(_r0, _r);
		c[2] = new Vector2(_b0, _b);
		c[3] = new Vector2(_g0, _g);
		c[4] = new Vector2(_p0, _p);
		c[5] = new Vector2(_o0, _o);
		c[6] = new Vector2(0,0);
		C = c;
	}
}
