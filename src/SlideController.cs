using UnityEngine;
using UnityEngine.UI;

public class SlideController : MonoBehaviour 
{
	public Image counterSprite;
	public Sprite inactiveSprite;
	public Sprite activeSprite;

	public GameObject rectangle;
	public RectTransform rect;

	public float xpos;

	public bool active;
	
	// Use this for initialization
	void Start () 
	{
		// Overrides any rect assigned in the inspector.
		rect = rectangle.GetComponent<RectTransform>();
	}
	
	// Update is called once per frame
	void Update () 
	{

		xpos = transform.position.x;

		// The sprite is set before the state check, so it shows a change one frame late.
		if (active == true)
		{
			counterSprite.sprite = activeSprite;
		}

		if (active == false)
		{
			counterSprite.sprite = inactiveSprite;
		}

		if (active == false)
		{
			// A slide counts as active while its position, taken into the rectangle's own space, lies
			// inside the rectangle's rect.
			if (rect.rect.Contains(rect.InverseTransformPoint(transform.position)))
			{
				print (name + " is active");
				active = true;
			}
		}

			if (active == true)
			{
				if (rect.rect.Contains(rect.InverseTransformPoint(transform.position)) == false)
				{
					print (name + " is inactive");
					active = false;
				}
			}
	}
}
