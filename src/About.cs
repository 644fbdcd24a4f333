/*
 * Collects SDK version labels set in the inspector and, on Awake, joins eight of them into one
 * ampersand-separated key=value string in alltogether, passing each text value through clean
 * first. patchVersion reports the greater of 131 and verQualatra.
 */
using UnityEngine;

public class About : MonoBehaviour {

	public string alltogether ;
    public float verQualatra = 131;
	public string verAdmobAndroidIOS="10.2.1 and 7.16.0 - GoogleAD v3.1.3";
	public string verAdcolony="20161216 - Unity 3.0.6";
	public string verYume="17.1.0.19";
	public string verUnityAdsApplifier="Unity Services";
	public string verQualatraVideoAd="1.2.1";
	public string verWindowsAds="2016.01.05";
	public string verGooglePlayServices="10.2.1";
    public string verFlurry = "1.6.1 - Android 5.5.0";
    public string verVungle = "Android 4.0.3 - IOS 4.0.9 - Windows 1.3.15";

	[Multiline]
	[Space(20)]
	public string fillAllCodes=string.Empty;

	void Awake()
	{
		// The float is appended without clean, so any decimal separator in verQualatra stays in
		// the result.
		alltogether = "vakc=" + verQualatra;
		alltogether += "&vaam=" + clean(verAdmobAndroidIOS);
		alltogether += "&vaac=" + clean(verAdcolony);
		alltogether += "&vaym=" + clean(verYume);
		alltogether += "&vaap=" +clean(verUnityAdsApplifier);
		alltogether += "&vakcva=" +clean(verQualatraVideoAd);
		alltogether += "&vawa=" +clean(verWindowsAds);
		alltogether += "&vagps=" +clean(verGooglePlayServices);

	}

    public float patchVersion()
    {
        // Never returns below 131, even if the inspector sets verQualatra lower.
        float patch = 131;
        if(patch < verQualatra)
        {
            return verQualatra;
        }
        return patch;
    }

	private string clean(string value)
	{
		// Strips dots, slashes, hyphens, spaces and underscores, so the default "10.2.1 and 7.16.0
		// - GoogleAD v3.1.3" becomes "1021and7160GoogleADv313".
		value=value.Replace(".",string.Empty);
		value=value.Replace("/",string.Empty);
		value=value.Replace("-",string.Empty);
		value=value.Replace(" ",string.Empty);
		value=value.Replace("_",string.Empty);

		return value;
	}

}
