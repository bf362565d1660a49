/*
 * Keeps coins, level and experience in one persistent object. The values are loaded from
 * PlayerPrefs, with defaults on first run. coins is the real balance; fluxCoins is the displayed
 * value, which Update rolls toward coins while a sound plays. The Add methods change totals, then
 * UpdateUserInfo refreshes the texts and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserData : MonoBehaviour
{
	public TextMesh coinText;
	public TextMesh levelText;
	public TextMesh expText;
	public SpriteRenderer expBar;
	public Text currentCoins;

	GameObject totalCoins;

   public AudioInfo[] audioInfo;

	[HideInInspector]
	public float coins;
	[HideInInspector]
	public float fluxCoins;
	[HideInInspector]
	public int level;
	[HideInInspector]
	public float experience;
	[HideInInspector]
	public float lastLevelExperience;
	[HideInInspector]
	public float experienceToLevel;

	[System.NonSerialized]
	static UserData userInstance;
	[HideInInspector]
	public int incrementMuliplier;
	
	public void Awake ()
	{
		// The first instance is kept; any later one has its GameObject destroyed.
		if(userInstance == null)
		userInstance = this;
		else
		Destroy(this.gameObject);
		DontDestroyOnLoad(this.gameObject);
		
		// All five keys are seeded when Coins is missing.
		if(!PlayerPrefs.HasKey("Coins"))
		{
			PlayerPrefs.SetFloat("Coins", 10000);
			PlayerPrefs.SetInt ("Level", 1);
			PlayerPrefs.SetFloat("Experience", 0);
			PlayerPrefs.SetFloat("LastLevelExperience", 0);
			PlayerPrefs.SetFloat("ExperienceToLevel", 1000);
		}
		
		coins = PlayerPrefs.GetFloat("Coins");
		level = PlayerPrefs.GetInt("Level");
		experience = PlayerPrefs.GetFloat("Experience");
		lastLevelExperience = PlayerPrefs.GetFloat("LastLevelExperience");
		experienceToLevel = PlayerPrefs.GetFloat("ExperienceToLevel");
		
		fluxCoins = coins;
		
		// Bar scale is progress past the last threshold over the span to the next, times 63. For
		// example, 1500 between 1000 and 2000 gives 31.5.
		float lastDividend = experience - lastLevelExperience;
		float expDividend = experienceToLevel - lastLevelExperience;
		float dividend = (lastDividend / expDividend) * 63;
		expBar.transform.localScale = new Vector3(dividend, expBar.transform.localScale.y, expBar.transform.localScale.z);
		
		UpdateUserInfo();
	}
	
	public void Update ()
	{
		if(fluxCoins < coins)
		{
			// With speed 50 this is 500 per second, so a 1000-coin gain shows over two seconds.
			fluxCoins = Mathf.MoveTowards(fluxCoins, coins, incrementMuliplier * Time.deltaTime);
			coinText.text = fluxCoins.ToString("n2");
			
			if(!GetComponent<AudioSource>().isPlaying)
			{
				if(audioInfo.Length > 0 && GetComponent<AudioSource>().clip != audioInfo[0].audioClip)
				{
					GetComponent<AudioSource>().clip = audioInfo[0].audioClip;
					GetComponent<AudioSource>().volume = audioInfo[0].audioVolume;
				}
				
				GetComponent<AudioSource>().Play();
			}
		}
		
		// Decreases show at once, without rolling.
		if(fluxCoins > coins)
			fluxCoins = coins;
		
		// Once caught up, looping is turned off so the sound ends after its current play.
		if(fluxCoins == coins)
			if(GetComponent<AudioSource>().loop)
			GetComponent<AudioSource>().loop = false;
	}
	
	
	
	public void AddCoins (float amount, bool increment, int speed)
	{
		coins += amount;
		
		incrementMuliplier = speed * 10;
		
		PlayerPrefs.SetFloat("Coins", coins);
		
		
		// Without increment, the display jumps to the new total; otherwise Update rolls it.
		if(increment == false)
			fluxCoins = coins;
		
		UpdateUserInfo();
	}
	
	public void AddExperience (float amount)
	{
		experience += amount;
		
		PlayerPrefs.SetFloat("Experience", experience);
		
		// Gains at most one level per call. Each threshold doubles: 1000, 2000, 4000. For example,
		// 900 + 200 gives level 2, next at 2000, bar 6.3.
		if(experience >= experienceToLevel)
		{
			level += 1;
			lastLevelExperience = experienceToLevel;
			experienceToLevel = experienceToLevel * 2;
			
			PlayerPrefs.SetInt ("Level", level);
			PlayerPrefs.SetFloat("LastLevelExperience", lastLevelExperience);
			PlayerPrefs.SetFloat("ExperienceToLevel", experienceToLevel);
		}
		
		UpdateUserInfo();
		
		float lastDividend = experience - lastLevelExperience;
		float expDividend = experienceToLevel - lastLevelExperience;
		Debug.Log("Last dividend is " + lastDividend + " ExpDividend is " + expDividend + " lastDividend/expDividend is " + (lastDividend / expDividend));
		float dividend = (lastDividend / expDividend) * 63;
		expBar.transform.localScale = new Vector3(dividend, expBar.transform.localScale.y, expBar.transform.localScale.z);
		Debug.Log("expBar.transform.localScale.x is " + expBar.transform.localScale.x);
	}
	
	public void AddCoinsRV()
	{
		// Speed 0 is harmless here because increment is false.
		AddCoins(1000, false, 0);
	}
	
	public void UpdateUserInfo ()
	{
		coinText.text = fluxCoins.ToString("n2");
		levelText.text = level.ToString();
		expText.text = experience.ToString("n0") + " / " + experienceToLevel.ToString("n0");
		
		// Commits the values set by Awake, AddCoins and AddExperience.
		PlayerPrefs.Save();
		
		UpdateCurrentCoins();
		
	}
	
	//Update the current coin count
	
	public void UpdateCurrentCoins()
	{
		
		// Without the UI Text, only a log message is written.
		if (currentCoins != null)
		{
			currentCoins.text = fluxCoins.ToString ("n2");
		}
		
		else
		{
			if (totalCoins == null)
			{
				Debug.Log ("Total Coins Still UnAccessible");
			}
				
			else
				Debug.Log ("UPDATED");
		}
	}
	
}
