using UnityEngine;


/// <summary>
/// Empty component with no start-up or per-frame work.
/// </summary>
public class InitGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
}
