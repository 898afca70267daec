/*
 * Moves obstacle vehicles left through their rigidbody each frame. Each vehicle is registered in a
 * static list so all of them can be frozen with StopMove or destroyed with ClearUp. obstacleSpeed
 * is public so a spawner can raise it right after instantiation, before movement starts.
 */
using UnityEngine;
using System.Collections.Generic;

public class VehicleController : MonoBehaviour {

	private static List<VehicleController> busList;
	
	private delegate void UpdateDelegate();
	
	private UpdateDelegate updateDelegate;


	private SpriteRenderer spriteRenderer;
	
	public float obstacleSpeed = 100f;
	
	public static void ClearUp()
	{
		for (int i = 0 ; i < busList.Count ; i++)
		{
			Destroy(busList[i].gameObject);
		}
		
		busList.Clear();
	}
	
	public static void StopMove()
	{
		for (int i = 0 ; i < busList.Count ; i++)
		{
			busList[i].updateDelegate = null;
		}
	}
	
	// Use this for initialization
	protected void Start () {
		if (busList == null)
		{
			busList = new List<VehicleController>();
		}
		
		busList.Add(this);
		
		spriteRenderer = (SpriteRenderer) gameObject.GetComponent("SpriteRenderer");
		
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
		position.x -= obstacleSpeed * Time.deltaTime;
		
		// A vehicle is removed only once its whole sprite is past the left edge: with an 800-wide
		// screen and a 256-wide texture, that happens below x = -656.
		if (position.x < ((- Screen.width /2) - spriteRenderer.sprite.texture.width))
		{
			Destroy(gameObject);
			busList.Remove(this);
			return;
		}

		
		rigidbody.MovePosition(position);
	}
}
