using UnityEngine;

/// <summary>
/// The origin is the center of the screen, so center means no horizontal shift.
/// </summary>
public enum horizontal {left, center, right}; //Definizione del tipo horizontal
public enum vertical {upper, center, lower}; //Definizione del tipo vertical

public class UIposition : MonoBehaviour {
 
 public horizontal horizontalAlign; //Allineamento orizzontale sullo schermo
 public vertical verticalAlign; //Allineamento verticale sullo schermo
 public horizontal horizontalCenter; //Allineamento orizzontale del centro dell'oggetto
 public vertical verticalCenter; //Allineamento verticale del centro dell'oggetto
 public bool parentToCamera=true; //Se parentToCamera=true allora movimento a seconda della camera se =false nessun movimento
 private Vector2 screenSizeInUnit; //Misure dello schermo in Unit.
 private Vector3 textPosition=Vector3.zero; //Posizione calcolata dello schermo dove render il testo
 private GameObject cameraObj; //Oggetto Camera
 private Vector3 size; //Dimensione dell'oggetto

 public Vector3 unitOffset; //Offset in unit, non passato la dimensione tiene conto della scala
 public Vector3 pixelOffset; //Offset in pixel, non passato la dimensione tiene conto della scala
 public Vector3 percentageOffset; //Offset in percentuale
 
 
 //COSTRUTTORE DI UN OGGETTO CHE PERMETTE DI METTERE UN TESTO IN UNA POSIZIONE DELLO SCHERMO, CALCOLATO RISPETTO ALL'ORIGINE
 void Start() {
  
  // The size is read once from the renderer bounds, so later scale changes do not move the object.
  size = renderer.bounds.size; //Salvataggio della dimensione dell'oggetto
  
  // This needs an object named "Camera" with a CameraManager component.
  float unitInVertical = GameObject.Find("Camera").GetComponent<CameraManager>().unitInVertical; //Valore in unità dei pixel
  // Pixels per unit. For example, 1080 px over 10 units gives 108, so the screen is 1920/108 ≈
  // 17.8 units wide.
  float percUnit = Screen.height/unitInVertical; //Percentuale del valore dei pixel
  
  //Calcolatore delle dimensioni dello schermo
  screenSizeInUnit.x = Screen.width/percUnit; //Salvataggio dimensione in x
  screenSizeInUnit.y = Screen.height/percUnit; //Salvataggio dimensione in y  
  
  cameraObj = GameObject.Find("Camera"); //Salvataggio dell'oggetto camera
  
  //ALLINEAMENTO DEL TESTO ALL'INTERNO DELLO SCHERMO VERICALMENTE E ORIZZONTALMENTE
  switch (horizontalAlign.ToString()) {
   // Half the screen width moves the point from the center to the edge.
   case "left": textPosition.x-=screenSizeInUnit.x/2; break; //Allineamento di X a sinistra
   case "right": textPosition.x+=screenSizeInUnit.x/2; break; //Allinemento di X a destra
   default : textPosition.x=textPosition.x; break; //Nessuno spostamento
  }
  switch (verticalAlign.ToString()) {
   case "lower": textPosition.y-=screenSizeInUnit.y/2; break; //Allineamento di Y al fondo
   case "upper": textPosition.y+=screenSizeInUnit.y/2; break; //Allineamento di Y in cima
   default: textPosition.y=textPosition.y; break; //Nessuno spostamento
  }
  
  
  
  //CENTRARE L'OGGETTO RISPETTO AL PUNTO INDIVIDUATO DALL'ALLINEAMENTO
  switch (horizontalCenter.ToString()) {
   // Shifting by half the object's size puts its edge, not its center, on the aligned point.
   case "left": textPosition.x+=size.x/2; break; //Sposto a destra
   case "right": textPosition.x-=size.x/2; break; //Sposto a sinistra
   default: textPosition.x=textPosition.x; break; //Nessuno spostamento
  }
  switch (verticalCenter.ToString()) {
   case "lower": textPosition.y+=size.y/2; break; //Sposto in su
   case "upper": textPosition.y-=size.y/2; break; //Sposto in giù
   default: textPosition.y=textPosition.y; break; //Nessuno spostamento
  }
  
  //OFFSET DELLA POSIZIONE
  textPosition+=unitOffset; //Offset in unit
  // Pixels become units by dividing by pixels per unit. For example, 54 px at 108 gives 0.5 units.
  textPosition+=pixelOffset/percUnit; //Offset in pixel
  // This is a fraction of the screen, not a percent: 0.5 moves half the screen.
  textPosition+=new Vector3(percentageOffset.x*screenSizeInUnit.x, percentageOffset.y*screenSizeInUnit.y, 0); //Offset in percentuale

  // This cancels the camera's z, so the final world z is 0. Any z from the offsets is discarded.
  textPosition.z=-cameraObj.transform.position.z;
  transform.position=cameraObj.transform.position+textPosition; //Spostamento delle posizioni in base alla point
 }
 void Update() {
  // Reapplied every frame so the object follows the camera. When false, it stays where Start put
  // it.
  if (parentToCamera==true) transform.position=cameraObj.transform.position+textPosition;
 }
 void FixedUpdate() {}
}
