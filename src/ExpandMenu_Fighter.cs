/*
 * Drives the fighter's expanding menu: on select the stat panel and then the cost button tween up
 * from below, and the fighter level, damage, speed and upgrade cost are written in after 0.5 s and
 * 1 s. menuState records whether the menu is shown (0), waiting on a delayed select (1) or hidden
 * (2). Unselecting halts any pending select or text fill before tweening both back down and
 * blanking them. DoUpdateContents rewrites the values at once, without motion.
 */
using UnityEngine;
using System.Collections;

public class ExpandMenu_Fighter : MonoBehaviour
{
    GameObject stat;
    GameObject cost;

    public int menuState = 2;
    //0 - menu shown
    //1 - do select after delay
    //2 - menu hidden

    float selectDelay;

    // Use this for initialization
    void Start()
    {
        stat = GameObject.Find("Stat").gameObject;
        cost = GameObject.Find("UpButton").gameObject;
        menuState = 2;
    }

    void Update()
    {
        // Each frame the menu's up axis is pointed toward the camera, then forward is set from the
        // camera's up, which turns the whole transform again.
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

    IEnumerator ShowStatVal()
    {
        yield return new WaitForSeconds(0.5f);
        // Truncating casts show damage and speed as whole numbers, so 3.9 becomes 3.
        stat.GetComponent<StatScript>().SetValues("Fighter Level " + Settings.fighterLevel.ToString(), (int)Settings.GetFighterDamage(), (int)Settings.GetFighterSpeed());
    }

    IEnumerator ShowCostVal()
    {
        yield return new WaitForSeconds(1f);
        cost.GetComponent<UpgradeButton>().SetValues(Settings.GetFighterUpgradeCost());
    }

    public void DoUpdateContents()
    {
        stat.GetComponent<StatScript>().SetValues("Fighter Level " + Settings.fighterLevel.ToString(), (int)Settings.GetFighterDamage(), (int)Settings.GetFighterSpeed());
        cost.GetComponent<UpgradeButton>().SetValues(Settings.GetFighterUpgradeCost());
    }
}
