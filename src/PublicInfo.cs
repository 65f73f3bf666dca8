/*
 * Fits the info camera to the screen shape, fills the labels with localized text from
 * LanguageScene, and then shows the Info panel.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;
public class PublicInfo : MonoBehaviour {
    public GameObject Info;
    public UIRoot uigame;
    public GameObject camInfo;
    public UILabel rank;
    public UILabel totalwinnings;
    public UILabel earnwinnings;
    public UILabel winthebiggest;
    public UILabel tournamentwon;
    public UILabel gamewon;
    public UILabel winpercentage;
    public UILabel winstreak;
    public UILabel ballsintothehole;
    public UILabel newestfriends;
    public UILabel newestachievement;
    void Start () {
		// Wider screens get a smaller orthographic size. At an aspect of 1.5, temp is 0, heigh is
		// 676, and the size is 676*3.83/614 ≈ 4.22. At 16:9, temp ≈ 0.278 and heigh = (int)(676 -
		// 102.9) = 573, so the size ≈ 3.57.
		float temp = (float)UnityEngine.Screen.width/(float)UnityEngine.Screen.height - 1.5f;
        int heigh  = (int)(676 - temp*100/0.27f);
        camInfo.GetComponent<Camera>().orthographicSize = heigh * 3.83f / 614;
        rank.text = LanguageScene.rank;
        totalwinnings.text = LanguageScene.totalwinnings;
        earnwinnings.text = LanguageScene.earnwinnings;
        winthebiggest.text = LanguageScene.winthebiggest;
        tournamentwon.text = LanguageScene.tournamentwon;
        gamewon.text = LanguageScene.gamewon;
        winpercentage.text = LanguageScene.winpercentage;
        winstreak.text = LanguageScene.winstreak;
        ballsintothehole.text = LanguageScene.ballsintothehole;
        newestfriends.text = LanguageScene.newestfriends;
        newestachievement.text = LanguageScene.newestachievement;
        Info.SetActive(true);
    }
    void Update()
    {
    }
}
