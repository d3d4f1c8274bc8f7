using UnityEngine;
using DataManager;

public class DeviceBackButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The device back key maps to Escape in Unity, so one check covers both.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			StageScene scene = new StageScene ();
			scene.PrevScene ();
		}
	}
}
