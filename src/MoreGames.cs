/*
 * Button handlers for the more-games scene. Each link method opens a fixed external address with
 * Application.OpenURL and leaves the scene open. ExitMoreGames is the way out: it plays the button
 * sound and unloads the scene by its name, "MoreGames".
 */
using UnityEngine;
using UnityEngine.SceneManagement; 

public class MoreGames : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void moreGamestubetycoon()
    {
        Application.OpenURL("http://links.example/tubetycoon");
    }
    public void moreGamesoil()
    {
        Application.OpenURL("http://links.example/oil");
    }
    public void moreGamessocialnetwork()
    {
        Application.OpenURL("http://links.example/socialnetwork");
    }
    public void moreGamespetpugs()
    {
        Application.OpenURL("http://links.example/petpugs");
    }
    public void moreGamesDiamond()
    {
        Application.OpenURL("http://links.example/diamond");
    }
    public void moreGamesvideogame()
    {
        Application.OpenURL("http://links.example/videogame");
    }
    public void moreGamesCafe()
    {
        Application.OpenURL("http://links.example/cafe");
    }

    public void moreHomeDesignDreams()
    {
        Application.OpenURL("http://links.example/homedesigndreams");
    }

    public void moreCatHomeDesign()
    {
        Application.OpenURL("http://links.example/cathomedesign");
    }

    public void ExitMoreGames()
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        // The unload is asynchronous, so the scene's objects stay alive until the operation
        // finishes.
        SceneManager.UnloadSceneAsync("MoreGames");
    }
}
