/*
 * Empty MonoBehaviour skeleton with no-op Start, Update and FixedUpdate callbacks.
 */
using UnityEngine;

public class _template : MonoBehaviour {
	void Start() {}
	void Update() {}
	void FixedUpdate() {}
}
