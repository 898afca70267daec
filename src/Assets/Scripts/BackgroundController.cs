/*
 * Scrolls background sprites left during play. Each instance adds itself to a shared static list
 * in Start. StartMove and StopMove set or clear the frame delegate of every listed instance, so
 * Update moves nothing until StartMove runs.
 */
using UnityEngine;
using System.Collections.Generic;


public class BackgroundController : MonoBehaviour {

	public float moveSpeed = 20f;

	private static List<BackgroundController> backgroundList;
	
	private delegate void UpdateDelegate();
	
	private SpriteRenderer spriteRenderer;
	private UpdateDelegate updateDelegate;
	
	public static void StartMove()
	{
		for (int i = 0 ; i < backgroundList.Count ; i++)
		{
			backgroundList[i].updateDelegate = backgroundList[i].UpdateInGame;
		}
	}
	
	public static void StopMove()
	{
		for (int i = 0 ; i < backgroundList.Count ; i++)
		{
			backgroundList[i].updateDelegate = null;
		}		
	}

	// Use this for initialization
	protected void Start () {
		if (backgroundList == null)
		{
			backgroundList = new List<BackgroundController>();
		}
		
		backgroundList.Add(this);
		spriteRenderer = (SpriteRenderer) gameObject.GetComponent("SpriteRenderer");
	}
	
	// Update is called once per frame
	protected void Update () {
		
		if (updateDelegate != null)
		{
			updateDelegate();
		}		
	}
	
	// In Game Update
	protected void UpdateInGame()
	{
		Vector3 position = transform.position;
		position.x -= moveSpeed * Time.deltaTime;
		
		if (position.x < -960)
		{
			// Wraps the sprite right by twice its texture width: at x = -965 with a 1024-wide
			// texture, x becomes 1083.
			position.x+= spriteRenderer.sprite.texture.width * 2;
		}
		
		transform.position = position;		
	}	
}
