/*
 * Shows a random loading tip in desc, then loads scene index 1.
 */
using UnityEngine;

public class Loader : MonoBehaviour {

    public UnityEngine.UI.Text desc;
    /// <summary>
    /// Holds five tips; Awake fills it before Start reads it.
    /// </summary>
    string[] help_ment;

    void Awake()
    {
        // Korean fills the tips in Korean; every other language gets the English ones.
        help_ment = new string[5];
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            help_ment[0] = "리뷰를 남겨주시면 큰 도움이 됩니다.";
            help_ment[1] = "에너지 쉴드는 자동으로 빠르게 회복됩니다.";
            help_ment[2] = "업그레이드를 잊지 마세요.";
            help_ment[3] = "웨이브 5, 10, 20 을 클리어하면 새로운 스킬을 배울 수 있습니다. ";
            help_ment[4] = "스킬은 자동으로 사용됩니다.";
        } else
        {
            help_ment[0] = "Please remain review. Any review will be apreciated";
            help_ment[1] = "Energy shield of star ship will be regenerated automatically.";
            help_ment[2] = "Don't forget upgrade.";
            help_ment[3] = "You can learn new skill after clear wave level 5, 10, 20.";
            help_ment[4] = "A skill is used automatically.";
        }
    }
	// Use this for initialization
	void Start () {
        // Range excludes 10000, so with five tips a roll of 7342 gives 7342 % 5 = 2.
        int ment_num = Random.Range(0, 10000) % help_ment.Length;
        desc.text = help_ment[ment_num];
        // The tip is set before the scene load is requested, so it is visible while loading.
        Application.LoadLevel(1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
