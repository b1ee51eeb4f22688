/*
 * Recycles level blocks: each block's rotation is cleared and it moves 3490 units in local z past
 * the last moved block. That block then becomes the reference, so calls chain in order.
 */
using UnityEngine;

public class LevelBlockRepositioner : MonoBehaviour
{
	public Transform latestRepositionedBlock;

    /// <summary>
    /// Static, so the fence x position read on enable is shared by all instances.
    /// </summary>
    public static float fencingXPos;

    public GameObject fencingObj;

    void Start () {
	
	}

    void OnEnable()
    {
        fencingXPos = fencingObj.transform.position.x;
    }

    public void RepositionBlock (Transform blockToBeRepositioned)
	{
		blockToBeRepositioned.GetComponent<Rigidbody>().rotation = Quaternion.identity;
		blockToBeRepositioned.localPosition = new Vector3 (latestRepositionedBlock.localPosition.x, latestRepositionedBlock.localPosition.y, latestRepositionedBlock.localPosition.z + 3490f);
		latestRepositionedBlock = blockToBeRepositioned;
	}
}
