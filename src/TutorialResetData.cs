using UnityEngine;

public class TutorialResetData : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// A missing or incomplete tutorial flag wipes all saved preferences.
		if(PlayerPrefs.GetInt("TutorialComplete",0) != 1)
		{
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
