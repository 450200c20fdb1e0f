using UnityEngine;
/// <summary>
/// Removes any object tagged "Coin" for as long as it stays in contact with this collider.
/// </summary>
[System.Serializable]
public class Seperate_Coins : MonoBehaviour {

	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
	
	public void OnCollisionStay(Collision collider){
		if(collider.gameObject.tag=="Coin"){
			Destroy(collider.gameObject);
		}
	}
}
