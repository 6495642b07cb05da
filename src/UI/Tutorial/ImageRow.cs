/*
 * Fills a fixed row of image slots from a sprite array. With waitForFadeIn every slot is hidden
 * and the sprites are only stored; otherwise each slot shows the sprite at its index.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.Tutorial
{	public class ImageRow : MonoBehaviour
	{
        public GameObject Container;

        public Image[] ImageContainers;

        public Sprite[] sprites;

        public void SetImages(Sprite[] images, bool waitForFadeIn)
        {
            sprites = images;

            if(waitForFadeIn)
            {
                HideAll();
            }
            else
            {
                DisplaySprites();
            }
        }

        void DisplaySprites()
        {
            for (int i = 0; i < ImageContainers.Length; i++)
            {
                // Slots past the end of the array are cleared and hidden, and sprites past the
                // last slot are ignored. For example, four slots and two sprites show slots 0 and
                // 1 only.
                if (i < sprites.Length)
                {
                    ImageContainers[i].sprite = sprites[i];
                    ImageContainers[i].gameObject.SetActive(true);
                }
                else
                {
                    ImageContainers[i].sprite = null;
                    ImageContainers[i].gameObject.SetActive(false);
                }
            }
        }

        void HideAll()
        {
            foreach (Image img in ImageContainers)
            {
                img.gameObject.SetActive(false);
            }           
        }
    }
}
