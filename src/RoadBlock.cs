/*
 * Retires a road obstacle during Update, reading the static fields on Car and CameraScript. The
 * obstacle is retired once the car is more than 30 units past it, or after the car has crashed.
 * DestroyRoadBlock turns off every child BoxCollider and removes the texture objects held by a
 * SmallCarCollider in its children.
 */
using UnityEngine;

public class RoadBlock : MonoBehaviour {
    
    public int roadway;
    public bool isEnabled;
    public int size;
    private float[] blockStandardPostionX = {-2, 0, 2};

    private float[] roadBlockSize = {1f, 2f, 3f};

	void  Awake () {
	
	}
    void Start()
    {
        
    }
	// Update is called once per frame
	void  Update () {
		if(!this.isEnabled)
        {         
			return;
        }
        // This runs before the pause check, so blocks the car has passed are cleaned up even while
        // paused. Clearing isEnabled makes later frames return early during the one-second destroy
        // delay.
        if (Car.currentPostion.z - transform.position.z > 30)
        {
            DestroyRoadBlock();
            Destroy(transform.gameObject, 1f);
            isEnabled = false;

            return;
        }       
        // While paused, the crash handling below is skipped.
        if(CameraScript.isPause)
        {
            return;
        }       
		if(Car.isCrash){
            // Drops the block to the car's starting height before it is removed.
            transform.position = new Vector3(transform.position.x, Car.initCarY, transform.position.z);
			DestroyRoadBlock();
			Destroy(transform.gameObject,  1f);
            
		}
	}

    public void DestroyRoadBlock()
    {
        BoxCollider[] colliders = transform.GetComponentsInChildren<BoxCollider>();
        foreach (BoxCollider r in colliders)
        {
            r.enabled = false;
        }
        // During a crash the block stays visible, and only its colliders are turned off.
        if(!Car.isCrash)
        {
            transform.renderer.enabled = false;
        }
        SmallCarCollider smallCarCollider = gameObject.GetComponentInChildren<SmallCarCollider>();    
        
        smallCarCollider.isPerfectSmall = false;

        // Each texture object is destroyed only if present. The references are then nulled, so a
        // repeated call finds nothing left to destroy.
        if(smallCarCollider.levelTexture != null)
        {
            Destroy(smallCarCollider.levelTexture.gameObject);
        }
        if (smallCarCollider.zeroNomalTexture != null)
        {
            Destroy(smallCarCollider.zeroNomalTexture.gameObject);
        }
        if (smallCarCollider.threeNomalTexture != null)
        {
            Destroy(smallCarCollider.threeNomalTexture.gameObject);
        }
        if (smallCarCollider.fiveNomalTexture != null)
        { 
            Destroy(smallCarCollider.fiveNomalTexture.gameObject);
        }
        if (smallCarCollider.addBlueNomalTexture != null)
        {
            Destroy(smallCarCollider.addBlueNomalTexture.gameObject);
        }
        if (smallCarCollider.addGreenNomalTexture != null)
        {
            Destroy(smallCarCollider.addGreenNomalTexture.gameObject);
        }

        smallCarCollider.levelTexture = null;
        smallCarCollider.zeroNomalTexture = null;
        smallCarCollider.threeNomalTexture = null;
        smallCarCollider.fiveNomalTexture = null;
        smallCarCollider.addBlueNomalTexture = null;
        smallCarCollider.addGreenNomalTexture = null;


    }
}
