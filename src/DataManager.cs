/*
 * Keeps gameplay counters in PlayerPrefs so they survive restarts: coins, cones, drums, hay
 * bundles removed and power boosters used. The object persists across scene loads, and the static
 * instance points to the one that ran Awake most recently.
 */
using UnityEngine;

public class DataManager : MonoBehaviour {

	public static DataManager instance = null;

	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad (this);
		instance = this;	
	}
	
	void Start () {
	}

	public int GetNumberOfCoinsHit()
    {
		// Each getter returns 0 for a key that was never written. Each setter overwrites the
		// stored value, so callers pass the new total.
		return PlayerPrefs.GetInt ("CoinsHit", 0);
    }

	public void SetNumberOfCoinsHit(int count)
	{
		PlayerPrefs.SetInt ("CoinsHit", count);
	}

	public void SetNumberOfConesHit(int count)
	{
		PlayerPrefs.SetInt ("ConesHit", count);
	}
		
	public int GetNumberOfHaybundlesRemoved()
	{
		return PlayerPrefs.GetInt ("HaybundlesRemoved", 0);
	}

	public void SetNumberOfHaybundlesRemoved(int haybundles)
	{
		PlayerPrefs.SetInt ("HaybundlesRemoved", haybundles);
	}

	public int GetNumberOfDrumsHit()
	{
		return PlayerPrefs.GetInt ("DrumsHit", 0);
	}

	public void SetNumberOfDrumsHit(int count)
	{
		PlayerPrefs.SetInt ("DrumsHit", count);
	}

	public int GetNumberOfConesHit()
    {
		return PlayerPrefs.GetInt ("ConesHit", 0);
    }

	public void SetNumberOfPowerBoosterUsed(int count)
	{
		PlayerPrefs.SetInt ("PowerBoosterUsed", count);
	}

		public int  GetNumberOfPowerBoosterUsed()
	{
		return PlayerPrefs.GetInt ("PowerBoosterUsed", 0);
	}
}
