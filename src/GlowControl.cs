/*
 * Each frame, sets this object's z rotation to 90 + 2 × (main camera x angle − 10); for example,
 * 15° gives 100°.
 */
using UnityEngine;

public class GlowControl : MonoBehaviour {
    private Camera mCamera;
	void Start () {
        mCamera=GameObject.FindGameObjectWithTag("MainCamera").camera;
	}
	
	void Update () {
       float xAngle= mCamera.transform.rotation.eulerAngles.x;
       float lightSpecialAngle = (xAngle - 10)*2;
       transform.rotation = Quaternion.Euler(new Vector3(0, 90, 90 + lightSpecialAngle));
	}
}
