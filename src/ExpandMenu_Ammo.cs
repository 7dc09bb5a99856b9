/*
 * Slides a turret stat panel and upgrade cost button into view on select and back out on unselect,
 * filling their text on timers. OnSelectDelay marks the select as pending and runs OnSelect after
 * a wait. OnSelect starts the moves plus two text coroutines. OnUnselect stops those coroutines,
 * moves both back and clears the text. Start has to have run first so the two panel objects are
 * found.
 */
using UnityEngine;
using System.Collections;

public class ExpandMenu_Ammo : MonoBehaviour {
    GameObject stat;
    GameObject cost;

    public int menuState = 2;
    //0 - menu shown
    //1 - do select after delay
    //2 - menu hidden

    float selectDelay;

    // Use this for initialization
    void Start () {
        // The lookup goes by object name; if no such object exists, Find returns null and this
        // line throws.
        stat = GameObject.Find("Stat").gameObject;
        cost = GameObject.Find("UpButton").gameObject;
        menuState = 2;
	}

    void Update()
    {
        transform.up = Camera.main.transform.position - transform.position;
        transform.forward = -Camera.main.transform.up;
    }
	
    public void OnSelectDelay(float delay)
    {
        menuState = 1;
        selectDelay = delay;
        StartCoroutine("SelectAfterDelay");
    }

    IEnumerator SelectAfterDelay()
    {
        yield return new WaitForSeconds(selectDelay);
        OnSelect();
    }
    
    public void OnSelect()
    {
        menuState = 0;

        // The stat panel rises at once over 0.5 s and its text fills at 0.5 s; the cost button
        // waits 0.6 s, so its move ends at 1.1 s.
        iTween.MoveTo(stat,
            iTween.Hash("y", 0.55244f, "easetype", "easeInOutSine", "time", 0.5f));
        StartCoroutine("ShowStatVal");

        iTween.MoveTo(cost,
            iTween.Hash("y", -2.1108f, "easetype", "easeInOutSine", "time", 0.5f, "delay", 0.6f));
        StartCoroutine("ShowCostVal");
    }

    public void OnUnselect()
    {
        // Calls off a select still waiting on its delay and text still to be filled.
        StopAllCoroutines();
        menuState = 2;

        iTween.MoveTo(stat,
            iTween.Hash("y", -6.150446f, "easetype", "easeInOutSine", "time", 0.5f));
        stat.GetComponent<StatScript>().ClearTxt();

        iTween.MoveTo(cost,
            iTween.Hash("y", -4.879937f, "easetype", "easeInOutSine", "time", 0.5f, "delay", 0.6f));
        cost.GetComponent<UpgradeButton>().ClearTxt();
    }

    IEnumerator ShowStatVal() {
        yield return new WaitForSeconds(0.5f);
        // Damage and speed are cast to int, dropping any fraction, so 12.7 shows as 12.
        stat.GetComponent<StatScript>().SetValues("Turret Level " + Settings.turretLevel.ToString(), (int)Settings.GetTurretDamage(), (int)Settings.GetTurretSpeed());
    }

    IEnumerator ShowCostVal()
    {
        yield return new WaitForSeconds(1f);
        cost.GetComponent<UpgradeButton>().SetValues(Settings.GetTurretUpgradeCost());
    }

    public void DoUpdateContents()
    {
        stat.GetComponent<StatScript>().SetValues("Turret Level " + Settings.turretLevel.ToString(), (int)Settings.GetTurretDamage(), (int)Settings.GetTurretSpeed());
        cost.GetComponent<UpgradeButton>().SetValues(Settings.GetTurretUpgradeCost());
    }
}
