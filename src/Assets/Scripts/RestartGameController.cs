/*
 * Restart button: pressing saves the current sprite and shows the touched one; releasing restores
 * it and calls MainController.RestartGame.
 */
using UnityEngine;

public class RestartGameController : MonoBehaviour {

	public Sprite touchedImage;

	
	private Sprite normalImage;
	private SpriteRenderer renderer;
	
	void Start () {
	if (renderer == null)
			{
				renderer = gameObject.GetComponent<SpriteRenderer>();
			}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	protected void OnMouseUp()
	{
		renderer.sprite = normalImage;
		
		MainController.RestartGame();
	}
	
	protected void OnMouseDown()
	{
		normalImage = renderer.sprite;
		renderer.sprite = touchedImage;
	}
}
