/*
 * Asset holding the ad unit IDs for fullpage and reward video ads on Android and iOS, plus a
 * test-device flag and a device ID. It is created from the Game/AdmobSettings asset menu.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Game/AdmobSettings")]
public class AdmobSettings : ScriptableObject
{
	[Header("Fullpage Ad")]
	public string fullpageAdAndroidId = "YOUR_ADMOB_FULLPAGE_AD_UNIT_ID";
	public string fullpageAdiOsId     = "YOUR_ADMOB_FULLPAGE_AD_UNIT_ID";

	[Header("Reward Video")]
	public string rewardVideoAndroidId = "YOUR_ADMOB_REWARD_VIDEO_AD_UNIT_ID";
	public string rewardVideoiOsId     = "YOUR_ADMOB_REWARD_VIDEO_AD_UNIT_ID";

	public bool ThisIsATestDevice = true;
	public string DeviceId = "YOUR_TEST_DEVICE_ID";
}
