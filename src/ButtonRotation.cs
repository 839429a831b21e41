/*
 * Rocks the object about z: Start tilts it by minus rotationValue, then iTween ping-pongs its
 * rotation to rotationValue forever.
 */
using UnityEngine;

public class ButtonRotation : MonoBehaviour {

	public float rotationValue = -20f;
	public float time = 0.5f;

	void Start () {

		gameObject.transform.Rotate (new Vector3 (0,0,rotationValue * -1));
		iTween.RotateTo (gameObject, iTween.Hash ("z", rotationValue, "time", time, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
	}


	void Update () {
		
	}
}
