using UnityEngine;
/// <summary>
/// Spins the object about the world up axis at 100 degrees per second, independent of frame rate.
/// </summary>
[System.Serializable]
public class SelfRotate : MonoBehaviour {

	// Use this for initialization
	public void Start () {
		
	}
	
	// Update is called once per frame
	public void Update () {
		transform.Rotate(Vector3.up * 100 * Time.deltaTime, Space.World);
	}
}
