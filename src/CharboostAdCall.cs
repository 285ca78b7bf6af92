using UnityEngine;
using ChartboostSDK;
/// <summary>
/// Caches and shows an interstitial once when this object starts; nothing runs per frame.
/// </summary>
public class CharboostAdCall : MonoBehaviour {

	void Start () {
		Chartboost.cacheInterstitial (CBLocation.Default);
		Chartboost.showInterstitial (CBLocation.Default);
	}
	
	// Update is called once per frame
	void Update () {

	}
}
