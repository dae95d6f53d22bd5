/*
 * Applies a saved background choice, PlayerPrefs "ChangeColor" with a default of 0, to the loaded
 * scene. In a room it sets the room and store-panel sprites and tints other images, and in the
 * main menu it swaps the menu sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class BGChanger : MonoBehaviour 
{
	public Sprite[] allBgs;
	public SpriteRenderer BG;
	public Image[] bgsOthers;
	public Image[] bgsMainMenu;
	public Color[] bgMatchColors;
	public Image storePanelImage;
	int savedColorIndex;

	void Start()
	{
		savedColorIndex = PlayerPrefs.GetInt("ChangeColor",0);
        ChangeBg(savedColorIndex);
	}

	void Update() 
	{
		// Pressing Y reapplies the saved index.
		if (Input.GetKeyDown(KeyCode.Y)) 
		{
			ChangeBg (savedColorIndex);
		}
	}

	/// <summary>
	/// colorNum indexes both allBgs and bgMatchColors, so each index used needs an entry in both
	/// arrays.
	/// </summary>
	public void ChangeBg(int colorNum)
	{
		if (GameRoom.instance != null)
		{
			BG.sprite = allBgs[colorNum];
			storePanelImage.sprite = allBgs[colorNum];

			for (int i = 0; i < bgsOthers.Length; i++)
			{
				bgsOthers[i].color = bgMatchColors[colorNum];
			}
		}


		if (FindObjectOfType<MainMenu>() != null)
		{
			for (int i = 0; i < bgsMainMenu.Length; i++)
            {
				bgsMainMenu[i].sprite = allBgs[colorNum];
			} 
		}
	}
}
