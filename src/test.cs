using UnityEngine;
/// <summary>
/// Moves the object along y by speed each frame and reverses direction past 10 or -10.
/// </summary>
[System.Serializable]
public class test : MonoBehaviour {
	public float speed ;
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
		// The step is per frame, not scaled by deltaTime, so the speed depends on frame rate.
		var newPosition=transform.position;newPosition.y+=speed;//only y position should change
		transform.position=newPosition;
		// The check happens after moving, so the object can overshoot ±10 by up to one step before
		// turning back.
		if(transform.position.y>10)//for loop back and forth
		speed=-speed;
		if(transform.position.y<-10)
		speed=-speed;
	}
}
