using UnityEngine;

/// <summary>
/// Sits on MainCamera/Eyeball/Count and shows the items collected in this run.
/// </summary>
public class ItemCountDisplay : MonoBehaviour {

	void UpdateItemsCollected() {
		GetComponent<TextMesh>().text = UserData.Instance().GetCollectedItems().ToString();
	}
}
