/*
 * Routes taps on three pack buttons: each stores its name as PackSelected, then starts a purchase
 * or loads LevelSelectionScene. PurchaseSuccessful sets a static flag for the session, unlocks
 * five levels and every bus under buses, and selects a bus.
 */
using UnityEngine;
using TorlaRa;


public class busClicks : MonoBehaviour, IinAppPurchaseEvents{
	
	public GameObject Pack1;
	public GameObject Pack2;
	public GameObject Pack3;
	public GameObject buses;

	static bool purchaseSuccess;


	public GameObject lockedImg;
	// Use this for initialization
	void Start () {
		Pack1.GetComponent<DialogButton>().TouchDown_Click_Event += new System.Action<GameObject>(BusClicked);
		Pack2.GetComponent<DialogButton>().TouchDown_Click_Event += new System.Action<GameObject>(BusClicked);
		Pack3.GetComponent<DialogButton>().TouchDown_Click_Event += new System.Action<GameObject>(BusClicked);
		
	
		lockedImg.SetActive(false);
			

	}

	public void BusClicked(GameObject sender){

		print("asd ?? "+sender.gameObject.name);

		// Button names must parse as integers, or int.Parse throws before the purchase or scene
		// load.
		PlayerPrefs.SetInt("PackSelected",int.Parse(sender.gameObject.name));

		// Pack "1" loads directly; other packs need a purchase this session.
		if(!purchaseSuccess && sender.gameObject.name!="1" ){
		   	AndroidInAppPurchases.PurchaseItem("YOUR_PRODUCT_ID",this);
		}
		else{
			Application.LoadLevel("LevelSelectionScene");
		}
		
	}
	
	public void PurchaseSuccessful(string id)
	{
		purchaseSuccess=true;
		
		PlayerPrefs.SetInt("Levels Unlocked", 5);
		
		for(int i=1;i<=buses.transform.childCount;i++){
				PlayerPrefs.SetInt("Bus"+i, 1);
			}	
			lockedImg.SetActive(false);
			// Only the last write, 3, remains.
			PlayerPrefs.SetInt("Selected Bus", 1);
		PlayerPrefs.SetInt("Selected Bus", 2);
		PlayerPrefs.SetInt("Selected Bus", 3);


	}
	

	// Update is called once per frame
	void Update () {
	
	}
}
