/*
 * Fills or blanks three child TextMeshes named Level, Damage and Speed, adding a label before the
 * damage and speed numbers.
 */
using UnityEngine;

public class StatScript : MonoBehaviour
{
	public int level;
	public int damage;
	public int speed;

	void Start () {
	}
	
	public void SetValues(string level, int damage, int speed)
	{
		transform.FindChild("Level").gameObject.GetComponent<TextMesh>().text = level;
		transform.FindChild("Damage").gameObject.GetComponent<TextMesh>().text = "DAMAGE " + damage;
		transform.FindChild("Speed").gameObject.GetComponent<TextMesh>().text = "SPEED     " + speed;
	}
	
	/// <summary>
	/// Blanks the same three children that SetValues writes.
	/// </summary>
	public void ClearTxt()
	{
		transform.FindChild("Level").gameObject.GetComponent<TextMesh>().text = string.Empty;
		transform.FindChild("Damage").gameObject.GetComponent<TextMesh>().text = string.Empty;
		transform.FindChild("Speed").gameObject.GetComponent<TextMesh>().text = string.Empty;
	}
}
