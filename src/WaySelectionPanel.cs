/*
 * Records a "WaySelectionScreen" view with Google Analytics each time this component is enabled.
 */
using UnityEngine;

public class WaySelectionPanel : MonoBehaviour
{
		private void Awake ()
		{

		}

		private void OnEnable ()
		{
				GoogleAnalyticsV4.instance.LogScreen ("WaySelectionScreen");
		}
}
