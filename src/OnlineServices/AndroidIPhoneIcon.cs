/*
 * Sets the required Image component's sprite to AndroidSprite when the object starts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace OnlineServices
{
	[RequireComponent(typeof(Image))]
	public class AndroidIPhoneIcon : MonoBehaviour
	{
		public Sprite AndroidSprite;
		public Sprite IphoneSprite;

		// Use this for initialization
		void Start()
		{
			var image = GetComponent<Image>();
			image.sprite = AndroidSprite;
		}
	}
}
