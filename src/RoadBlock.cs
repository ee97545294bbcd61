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
        // Checked before the pause test, so blocks 30 units behind the car are removed even while
        // paused.
        if (Car.currentPostion.z - transform.position.z > 30)
        {
            DestroyRoadBlock();
            Destroy(transform.gameObject, 1f);
            // Stops the remaining second before destruction from running this again.
            isEnabled = false;

            return;
        }       
        if(CameraScript.isPause)
        {
            return;
        }       
		// Holds the block at the car's start height; Destroy is requested again each frame until
		// it is gone.
		if(Car.isCrash){
            transform.position = new Vector3(transform.position.x, Car.initCarY, transform.position.z);
			DestroyRoadBlock();
			Destroy(transform.gameObject,  1f);
            
		}
	}

    public void DestroyRoadBlock()
    {
        BoxCollider[] temp = transform.GetComponentsInChildren<BoxCollider>();
        foreach (BoxCollider r in temp)
        {
            r.enabled = false;
        }
        // During a crash the block stays visible and only its colliders are switched off.
        if(!Car.isCrash)
        {
            transform.renderer.enabled = false;
        }
        // Expects a SmallCarCollider child.
        SmallCarCollider temp1 = gameObject.GetComponentInChildren<SmallCarCollider>();    
        
        temp1.isPerfectSmall = false;

        if(temp1.levelTexture != null)
        {
            Destroy(temp1.levelTexture.gameObject);
        }
        if (temp1.zeroNomalTexture != null)
        {
            Destroy(temp1.zeroNomalTexture.gameObject);
        }
        if (temp1.threeNomalTexture != null)
        {
            Destroy(temp1.threeNomalTexture.gameObject);
        }
        if (temp1.fiveNomalTexture != null)
        { 
            Destroy(temp1.fiveNomalTexture.gameObject);
        }
        if (temp1.addBlueNomalTexture != null)
        {
            Destroy(temp1.addBlueNomalTexture.gameObject);
        }
        if (temp1.addGreenNomalTexture != null)
        {
            Destroy(temp1.addGreenNomalTexture.gameObject);
        }

        // Cleared so a later call skips these.
        temp1.levelTexture = null;
        temp1.zeroNomalTexture = null;
        temp1.threeNomalTexture = null;
        temp1.fiveNomalTexture = null;
        temp1.addBlueNomalTexture = null;
        temp1.addGreenNomalTexture = null;


    }
}
