/*
 * A furniture category tab. GotoPage turns the inspector-set pageIndex into a category prefix,
 * stores it in GameConstants.selectedFurnitureTabID, plays the choose sound and tells the
 * pagination manager to show the screen with that same index. Indices 0 to 26 each map to one
 * prefix.
 */
using UnityEngine;

public class Page : MonoBehaviour {

    public UnityEngine.UI.Extensions.PaginationManager pManager;
    public int pageIndex;
    /// <summary>
    /// Kept between calls. An index outside 0–26 matches no branch, so the previous prefix (null on
    /// the first call) is written unchanged.
    /// </summary>
    string pageID;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Example: pageIndex 9 selects "POOL_" and then screen 9.
    /// </summary>
    public void GotoPage()
    {
        if (pageIndex == 0)
        {
            pageID = "BD_";
        }
        else if (pageIndex == 1)
        {
            pageID = "CAR_";
        }
        else if (pageIndex == 2)
        {
            pageID = "CO_";
        }
        else if (pageIndex == 3)
        {
            pageID = "DR_";
        }
        else if (pageIndex == 4)
        {
            pageID = "GA_";
        }
        else if (pageIndex == 5)
        {
            pageID = "HIP_";
        }
        else if (pageIndex == 6)
        {
            pageID = "IB_";
        }
        else if (pageIndex == 7)
        {
            pageID = "MUSCLE_";
        }
        else if (pageIndex == 8)
        {
            pageID = "MUSIC_";
        }
        else if (pageIndex == 9)
        {
            pageID = "POOL_";
        }
        else if (pageIndex == 10)
        {
            pageID = "PURPLE_";
        }
        else if (pageIndex == 11)
        {
            pageID = "ROYALE_";
        }
        else if (pageIndex == 12)
        {
            pageID = "YOLO_";
        }
        else if (pageIndex == 13)
        {
            pageID = "AR_";
        }
        else if (pageIndex == 14)
        {
            pageID = "SL_";
        }
        else if (pageIndex == 15)
        {
            pageID = "PD_";
        }
        else if (pageIndex == 16)
        {
            pageID = "MB_";
        }
        else if (pageIndex == 17)
        {
            pageID = "BL_";
        }
        else if (pageIndex == 18)
        {
            pageID = "HG_";
        }

        else if (pageIndex == 19)
        {
            pageID = "PR_";
        }
        else if (pageIndex == 20)
        {
            pageID = "PT_";
        }
        else if (pageIndex == 21)
        {
            pageID = "CS_";
        }

        else if (pageIndex == 22)
        {
            pageID = "CHERRY_";
        }

        else if (pageIndex == 23)
        {
            pageID = "RB_";
        }

        else if (pageIndex == 24)
        {
            pageID = "GR_";
        }

        else if (pageIndex == 25)
        {
            pageID = "MPH_";
        }

        else if (pageIndex == 26)
        {
            pageID = "ROOM27_";
        }

        print("page index " + pageIndex);
        // Written before the screen change, so code that runs when the new screen appears reads
        // the new prefix.
        GameConstants.selectedFurnitureTabID = pageID;
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.CHOOSE_FURNITURE);
        // Receives the raw index, so the pagination screens must be ordered the same way as the
        // prefix table above.
        pManager.GoToScreen(pageIndex);
    }

    
}
