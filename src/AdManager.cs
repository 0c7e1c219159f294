/*
 * Shows a Unity Ads advertisement for the zone it is given.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour {

	public void ShowAd(string zone){
		Advertisement.Show(zone);
	}
}
