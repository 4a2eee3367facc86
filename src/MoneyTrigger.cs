/*
 * When a Player-tagged collider enters, sets PlayerNetwork.takeMoney and destroys this pickup.
 */
using UnityEngine;

public class MoneyTrigger : MonoBehaviour {

	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag.Equals("Player"))
		{
			PlayerNetwork.takeMoney = true;
			Destroy(this.transform.gameObject);
		}
	}
}
