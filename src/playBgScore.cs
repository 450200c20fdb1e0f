using UnityEngine;
/// <summary>
/// No behaviour yet; both methods are empty.
/// </summary>
[System.Serializable]
public class playBgScore : MonoBehaviour {
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
