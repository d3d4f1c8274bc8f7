using UnityEngine;

/// <summary>
/// A popup that removes itself when continued.
/// </summary>
public class Popup : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    //destroy popup
    public void PopUpContinue()
    {
        Destroy(gameObject);
    }
}
