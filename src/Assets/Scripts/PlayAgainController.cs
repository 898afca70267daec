/*
 * Play-again button: pressing saves the current sprite and shows the touched one; releasing
 * restores it and calls MainController.PlayAgain.
 */
using UnityEngine;

public class PlayAgainController : MonoBehaviour {
	
	public Sprite toucheImage;
	
	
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
		
		MainController.PlayAgain();
	}
	
	protected void OnMouseDown()
	{
		normalImage = renderer.sprite;
		renderer.sprite = toucheImage;
	}
}
