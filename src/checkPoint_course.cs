/*
 * Counts trigger hits by the player's collider and passes each one to the script on the
 * checkpoint's root object. The root's name decides whether the checkpoint hides itself, destroys
 * itself or deactivates.
 */
using UnityEngine;

public class checkPoint_course : MonoBehaviour {
	/// <summary>
	/// Shared by all checkpoints and never reset here.
	/// </summary>
	public static int checkPointCrossed;
	// Use this for initialization
	void Start () {
		
	}
	void OnEnable(){
		// In these two environments a crossed checkpoint only hides its renderer and collider, so
		// enabling it again restores both.
		if(transform.root.name == "mission 2 environment" || transform.root.name == "mission 15 environment"){
			gameObject.GetComponent<MeshRenderer> ().enabled = true;
			gameObject.GetComponent<BoxCollider> ().enabled = true;
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter(Collider col){
		if (col.tag == "Player_Collider") {
			checkPointCrossed++;
			if(transform.root.name == "mission 2 environment" || transform.root.name == "mission 15 environment"){
				transform.root.GetComponent<Handle_checkPoint>().Active_next ();
				transform.root.GetComponent<Handle_checkPoint> ().Counter ();
				gameObject.GetComponent<MeshRenderer> ().enabled = false;
				gameObject.GetComponent<BoxCollider> ().enabled = false;
			}else if(transform.root.name == "mission 16 environment"){
				Balls_creatrot.checkPoint_counter++;
				transform.root.GetComponent<Balls_creatrot> ().Creat_checkpoint ();
				transform.root.GetComponent<Balls_creatrot> ().Pickup_Clip_play ();
				Destroy (gameObject);
			}else {
				gameObject.SetActive (false);
				transform.root.GetComponent<Handle_checkPoint> ().Counter ();
			}
		}
	}
}
