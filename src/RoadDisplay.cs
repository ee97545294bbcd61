/*
 * Forwards the player's entry into a tagged trigger zone to the object named RoadInit. A trigger
 * tagged intohole1 to intohole6 sends RoadRenderHandler the matching number 1 to 6, and any other
 * tag or colliding object does nothing.
 */
using UnityEngine;

public class RoadDisplay : MonoBehaviour {
    
   	void  OnTriggerEnter ( Collider col){
		if(col.gameObject.collider.tag == "Player"){
			if(this.gameObject.tag == "intohole1"){
				GameObject.Find("RoadInit").SendMessage("RoadRenderHandler", 1);
			}else if(this.gameObject.tag == "intohole2"){
				GameObject.Find("RoadInit").SendMessage("RoadRenderHandler", 2);
			}else if(this.gameObject.tag == "intohole3"){
				GameObject.Find("RoadInit").SendMessage("RoadRenderHandler", 3);
			}else if (this.gameObject.tag == "intohole4"){
				GameObject.Find("RoadInit").SendMessage("RoadRenderHandler", 4);
			}else if(this.gameObject.tag == "intohole5"){
				GameObject.Find("RoadInit").SendMessage("RoadRenderHandler", 5);		
			}else if(this.gameObject.tag == "intohole6"){
				GameObject.Find("RoadInit").SendMessage("RoadRenderHandler", 6);
			}
		}
	}
}
