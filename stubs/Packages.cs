// Stand-ins for the outside packages the scripts use (ads and store, tanks, weapons, minimap),
// which can't be had: only the members the scripts call.
using UnityEngine;

/// <summary>No ad network or store is reached: each call only logs its name.</summary>
public class AdsManager
{
	public static readonly AdsManager instance = new AdsManager();
	public void HideBanner() => Debug.Log("HideBanner");
	public void ShowChartBoost() => Debug.Log("ShowChartBoost");
	public void ShowUnityAd() => Debug.Log("ShowUnityAd");
	public void ShowAppLovin() => Debug.Log("ShowAppLovin");
	public void ShowInterstitial() => Debug.Log("ShowInterstitial");
	public void RateUs() => Debug.Log("RateUs");
	public void MoreApps() => Debug.Log("MoreApps");
}

public class Tank : MonoBehaviour
{
	public int HP;
	public Transform rayCastPos;
}
public class Warfactory : MonoBehaviour
{
	public int HP;
}
public class GameManager : MonoBehaviour { }
public class TankCamera : MonoBehaviour { }
public class MapCanvasController : MonoBehaviour
{
	public Transform playerTransform;
}

namespace HWRWeaponSystem
{
	public class WeaponController : MonoBehaviour
	{
		public GameObject[] WeaponLists;
		public void LaunchWeapon(int index) => Debug.Log(gameObject.name + " launches " + WeaponLists[index].name);
	}
	public class ObjectPoolManager : MonoBehaviour { }
}
