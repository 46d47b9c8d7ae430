/*
 * Shows on-screen arrows that point toward TargetObject relative to this transform's facing. The
 * dot product of forward and the target direction decides whether the target is roughly ahead. If
 * it is ahead, the viewport height picks the up or down arrow. Otherwise the sign of the dot
 * product with right picks the right or left arrow. Arrows are only switched on while the game
 * isn't paused, failed, complete or in the shop, but switching off always happens.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


[Serializable]
public class GPSScript : MonoBehaviour
{
	public Transform TargetObject;
	public GameObject uppointer;
    public GameObject downpointer;
	public GameObject disText;
	public GameObject rightPointer;
	public GameObject leftPointer;

	void Start ()
	{
	}

	void OnEnable()
	{
		uppointer.SetActive(false);
        downpointer.SetActive(false);
	}

	void Update ()
	{
		if (TargetObject) {
			var forward = transform.TransformDirection(Vector3.forward).normalized;

			var right = transform.TransformDirection(Vector3.right).normalized;

			var direction = (TargetObject.position - transform.position).normalized;


			float cosAngle = Vector3.Dot(forward, direction);


			// A cosine of 0.45 or more means the target lies within about 63 degrees of forward.
			// The 1.05 upper bound admits any value, since unit vectors give at most 1.
			if (cosAngle >= 0.45f && cosAngle <= 1.05f) {
                // A viewport y above 1 is above the top edge of the screen. A y below -0.375 shows
                // the down arrow. Anything between hides both arrows.
                if(Camera.main.WorldToViewportPoint(TargetObject.position).y > 1){
                    //UI
                    print("Up");
                    // The guard covers only the next statement, so the opposite arrow is hidden
                    // even while the game is paused.
                    if(!GUIController.isPause && !GUIController.isMissionFailed && !GUIController.isMissionComplete && !GUIController.isShop)
                    uppointer.SetActive(true);
                    downpointer.SetActive(false);
                }
                else if(Camera.main.WorldToViewportPoint(TargetObject.position).y < -0.375f){
                    print("Down");
                    uppointer.SetActive(false);
                    if(!GUIController.isPause && !GUIController.isMissionFailed && !GUIController.isMissionComplete && !GUIController.isShop)
                    downpointer.SetActive(true);
                }
                else {
                    uppointer.SetActive(false);
                    downpointer.SetActive(false);
                }

				rightPointer.SetActive(false);
				leftPointer.SetActive(false);

				print ("forward");


                
			} else if (Vector3.Dot(right,direction) >= 0f && Vector3.Dot(right,direction) <= 1f) {




				print ("right");
                //UI
                if(!GUIController.isPause && !GUIController.isMissionFailed && !GUIController.isMissionComplete && !GUIController.isShop)
				rightPointer.SetActive(true);
				leftPointer.SetActive(false);
				uppointer.SetActive(false);
				downpointer.SetActive(false);
			} else  if (Vector3.Dot(right,direction) <= 0f && Vector3.Dot(right,direction) >= -1f) {

				

                print("left");
				rightPointer.SetActive(false);
                //UI
                if(!GUIController.isPause && !GUIController.isMissionFailed && !GUIController.isMissionComplete && !GUIController.isShop)
				leftPointer.SetActive(true);
				rightPointer.SetActive(false);
				uppointer.SetActive(false);
				downpointer.SetActive(false);



			}

		}
	}
}
