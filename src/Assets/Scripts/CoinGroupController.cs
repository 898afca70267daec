/*
 * Moves spawned coin groups left each frame and keeps every live group in a static list, so they
 * can all be halted or destroyed together. Start registers the group and begins movement. StopMove
 * freezes all groups, and ClearUp destroys them and empties the list.
 */
using UnityEngine;
using System.Collections.Generic;


public class CoinGroupController : MonoBehaviour {

	public float moveSpeed = 100f;
	
	private delegate void UpdateDelegate();
	
	private static List<CoinGroupController> coinList;
	private UpdateDelegate updateDelegate;

	
	public static void ClearUp()
	{
		// Both static methods return early if no group has started yet, because the list is only
		// created in Start.
		if (coinList == null)
		{
			return;
		}
		
		for (int i = 0 ; i < coinList.Count ; i++)
		{
			Destroy(coinList[i].gameObject);
		}
		
		coinList.Clear();
	}
	
	public static void StopMove()
	{
		if (coinList == null)
		{
			return;
		}
		
		for (int i = 0 ; i < coinList.Count ; i++)
		{
			coinList[i].updateDelegate = null;
			
		}
	}
	
	// Use this for initialization
	protected void Start () {
		if (coinList == null)
		{
			coinList = new List<CoinGroupController>();
		}
		
		coinList.Add(this);
		
		updateDelegate = UpdateMoving;
	}
	
	// Update is called once per frame
	protected void Update () {
		if (updateDelegate != null)
		{
			updateDelegate();
		}
	}
	
	private void UpdateMoving()
	{
		Vector3 position = gameObject.transform.position;
		position.x -= moveSpeed * Time.deltaTime;
		
		// Once a group passes x = -Screen.width, it is destroyed and unregistered instead of
		// moving further.
		if (position.x < -Screen.width)
		{
			Destroy(gameObject);
			coinList.Remove(this);
			return;
		}
		
		gameObject.transform.position = position;
	}
}
