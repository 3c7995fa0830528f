/*
 * Sets the renderer's sorting order at start, and its sorting layer unless the name is empty.
 */
using UnityEngine;

public class TextOrder : MonoBehaviour {
 void Start() {
   if (sortingLayerName!=string.Empty) 
     this.renderer.sortingLayerName=sortingLayerName;
   this.renderer.sortingOrder=sortingOrder;
 }
 void Update() {}
 void FixedUpdate() {}
 public string sortingLayerName;
 public int sortingOrder;
}
