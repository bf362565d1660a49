/*
 * Draws a level-select row with immediate-mode GUI that pages five icons at a time. It puts a lock
 * over entries above the saved "Level". Clicking an unlocked icon loads its scene. Start reuses a
 * Player-tagged object or instantiates the prefab.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Lobby : MonoBehaviour
{
	public GUISkin menuSkin;
	public GameObject userDataPrefab;
	public LevelInfo[] slotData;
	public Vector2 buttonSize;

	public Texture lockTexture;
	public Vector2 lockSize;
	public Vector2 lockOffset;

	public GameObject userData;

	private int menuNumber;
	private float pageOffset;
	private float pageNumber;

	public void Start () 
	{
		userData = GameObject.FindWithTag("Player");

		if(userData == null)
			userData =  Instantiate(userDataPrefab, transform.position, transform.rotation);


	}
	
	public void OnGUI ()
	{
		GUI.skin = menuSkin;

		if (slotData.Length > 0)
		{
			// Holds five buttons plus 5-pixel gaps and margins; for example, 100-wide buttons give
			// 530.
			float contentWidth = ((buttonSize.x * 5) + 30);
			
			GUI.BeginGroup(new Rect((Screen.width / 2) - (contentWidth / 2), 290, contentWidth, (buttonSize.y) + 10), "", "Box");
			
			for (var i = 0; i < slotData.Length; i++)
			{
				Vector2 offset = new Vector2((buttonSize.x * i) + 5 + (i * 5), 5);
				// Equals pageNumber × (contentWidth − 5). On page 1 with 100-wide buttons that is
				// 525, which moves button 5 from x 530 to x 5; the group clips the others.
				float scroll = (contentWidth * pageNumber) - (pageNumber * 5);
				Rect buttonRect = new Rect(offset.x - scroll, offset.y, buttonSize.x, buttonSize.y);
				
				if(slotData[i].Icon)
				{
					// GUI.Button is called first so locked icons still draw; the level and name
					// checks only gate the load.
					if(GUI.Button(buttonRect, slotData[i].Icon) && slotData[i].levelToUnlock <= PlayerPrefs.GetInt("Level") && slotData[i].Icon.name!="ComingSoon Logo")
						UnityEngine.SceneManagement.SceneManager.LoadScene(slotData[i].sceneName, UnityEngine.SceneManagement.LoadSceneMode.Single);
					
					if(slotData[i].levelToUnlock > PlayerPrefs.GetInt("Level") && slotData[i].Icon.name!="ComingSoon Logo")
					{
						GUI.Label(new Rect(offset.x - scroll + lockOffset.x, offset.y + lockOffset.y, lockSize.x, lockSize.y), lockTexture);
						
						if(buttonRect.Contains(Event.current.mousePosition))
							GUI.Label(new Rect(offset.x - scroll, offset.y, buttonSize.x, buttonSize.y / 2), "Level " + slotData[i].levelToUnlock);
					}
				}
			}
			
			GUI.EndGroup();

		}

		// pageNumber stays within 0–4, giving five pages.
		if(GUI.Button(new Rect(75, 90, 40, (buttonSize.y) + 10), "<"))
			if(pageNumber > 0)
				pageNumber -= 1;
		
		if(GUI.Button(new Rect(Screen.width - 115, 90, 40, (buttonSize.y) + 10), ">"))
			if(pageNumber < 4)
				pageNumber += 1;
	}
}
