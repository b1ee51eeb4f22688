using UnityEngine;

public class HideFBSticker : MonoBehaviour {

	public GameObject goToHide;

	/// <summary>
	/// goToHide is a reference assigned per instance in the Inspector.
	/// </summary>
	void OnEnable()
	{

	}

	// Use this for initialization
	void Start () {
	
	}

}
