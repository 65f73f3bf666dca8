/*
 * Fills the shop's labels with localized text from LanguageScene and then activates the uigame
 * object. The gold and jewel panels share most strings, so those labels are set in pairs.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;

public class RootShop: MonoBehaviour {

	public GameObject uigame;
	
	public UILabel force;
	public UILabel aim;
	public UILabel spin;
	
	public UILabel earnvippointsbuypurchasingdiamondsorgold;
	public UILabel earnvippointsbuypurchasingdiamondsorjewel;
	
	public UILabel youaregold;
	public UILabel vippointgold;
	public UILabel buygoldsgold;
	public UILabel buydiamondgold;
	public UILabel freegoldgold;
	
	public UILabel youarejewel;
	public UILabel vippointjewel;
	public UILabel buygoldsjewel;
	public UILabel buydiamondjewel;
	public UILabel freegoldjewel;
	
	void Start () {
		
		float screenratio = (float)Screen.width/(float)Screen.height - 1.5f;
        
        force.text = LanguageScene.force;
		aim.text = LanguageScene.aim;
		spin.text = LanguageScene.spin;
		
		earnvippointsbuypurchasingdiamondsorgold.text = LanguageScene.earnvippointsbuypurchasingdiamondsorgold;
		earnvippointsbuypurchasingdiamondsorjewel.text = LanguageScene.earnvippointsbuypurchasingdiamondsorgold;
		
		// Chained assignment gives the gold and the jewel label the same string.
		youaregold.text = youarejewel.text = LanguageScene.youare;
		vippointgold.text = vippointjewel.text = LanguageScene.vippoint;
		buygoldsgold.text = buygoldsjewel.text = LanguageScene.buygolds;
		buydiamondgold.text = buydiamondjewel.text = LanguageScene.buydiamond;
		freegoldgold.text = freegoldjewel.text = LanguageScene.freegold;
		
		uigame.SetActive (true);
		
	}
	
	void Update () {
	
	}
}
