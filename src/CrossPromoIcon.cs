/*
 * Shows a cross-promotion icon. Once a '*'-separated package list is available, it picks one
 * package at random, downloads that package's PNG and shows it if the download succeeded and a DNS
 * lookup works. A click opens the store page for the chosen package.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CrossPromoIcon : MonoBehaviour {

	private string packageName;
	public RawImage crossPromoIconImage;
	private string url = "http://www.promo-icons.example/sdk/unity/gss3D/icon/";
	// Use this for initialization
	void Start () {
		StartCoroutine(GetPackages());
	}

	IEnumerator GetPackages()
	{
		// Polls once per second, restarting itself until the package list is non-null.
		yield return new WaitForSeconds(1f);
		if(SelteMex.MelrovikAds.CrossPromoPackages!=null)
		{
				
			PickRandomPackage(SelteMex.MelrovikAds.CrossPromoPackages);
			url+=packageName+".png";
			
			print("FINAL URL "+url);

			StartCoroutine(GetIcon());
		}
		else
		{
			StartCoroutine(GetPackages());
		}
	}
	
	IEnumerator GetIcon()
	{
		WWW www = new WWW(url);
		yield return www;
		
		print(www.texture.name);

		if(www.error == null && HasConnection()	)
		{
			crossPromoIconImage.texture = www.texture;
			crossPromoIconImage.enabled = true;
		}
		else
			SelteMex.UtilsGssSdk.Log("Internet Not Available");
	}
	
	public static bool HasConnection()
	{
		try
		{
			// Any exception from the host lookup counts as no connection; the entry itself is
			// unused.
			System.Net.IPHostEntry i = System.Net.Dns.GetHostEntry("www.google.com");
			return true;
		}
		catch
		{
			return false;
		}
	}
	void PickRandomPackage(string packageList)
	{
		string[] splitString;
		
		splitString = packageList.Split('*');
		
		// Integer Random.Range excludes its maximum, so indices run 0 to Length-1; a list without
		// '*' yields its whole text.
		packageName=splitString[Random.Range(0,splitString.Length)];
		print(packageName);
	}
	public void CrossPromoClick()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id="+packageName);
	}
}
