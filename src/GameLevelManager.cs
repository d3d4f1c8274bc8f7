/*
 * Adds up saved stars for stages 1 to 10 from PlayerPrefs and shows the sum as "X n". It also
 * provides an extension that wraps a PointerEventData handler in an EventTrigger entry.
 */
using DataManager;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public static class ExtensionMethods
{
	public static void AddListener(this EventTrigger trigger, EventTriggerType eventType, System.Action<PointerEventData> listener)
	{
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = eventType;
		// EventTrigger passes BaseEventData, so it is cast here; the cast throws if the event is
		// not pointer data.
		entry.callback.AddListener((data) => { listener((PointerEventData)data); });
		trigger.triggers.Add(entry);
	}
}
public class GameLevelManager : MonoBehaviour {

	public string currentpress;
	public bool down;
	public bool enter;
	public Sprite complete;
	public Sprite current;
	public Sprite disabled;
	public Sprite blankstar;
	public Sprite star;
	public int totalstars;
	public int totalstages;
	Text starText;
	// Use this for initialization
	void Start () {
		totalstages = 10;
		totalstars = 0;
		currentpress = null;
		for (int i = 1; i <= totalstages; i++) {
			// PlayerPrefs.GetInt returns 0 for a missing key, so stages with nothing saved add
			// nothing.
			totalstars += PlayerPrefs.GetInt ("StarLevel" + i);
		}
			starText = GameObject.Find("StarCount/TotalStars").GetComponent<Text> ();
		starText.text = "X " + totalstars;
	}
	
	// Update is called once per frame
	void Update () {
		if (!down && !enter) {
			currentpress = null;
		}
	}
}
