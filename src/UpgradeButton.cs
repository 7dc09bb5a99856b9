using UnityEngine;

/// <summary>
/// Shows the upgrade cost on the Cost child label.
/// </summary>
public class UpgradeButton : MonoBehaviour
{
	public void SetValues(int cost)
	{
		transform.FindChild("Cost").gameObject.GetComponent<TextMesh>().text = cost.ToString();
	}

	public void ClearTxt()
	{
		transform.FindChild("Cost").gameObject.GetComponent<TextMesh>().text = string.Empty;
	}
}
