/*
 * Steps a narration image through NextSprites, one per Next call, then leaves the scene. With
 * three sprites, the fourth call loads either the gun factory or the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.Narration
{
    [RequireComponent(typeof(Image))]
    public class NextImage : MonoBehaviour
    {
        public Sprite[] NextSprites;

        Image _image;
        int _index;

        void Start()
        {
            _image = GetComponent<Image>();
        }

        public void Next()
        {
            if (_index < NextSprites.Length)
            {
                _image.sprite = NextSprites[_index];
                _index++;
            }
            else
            {
                // Reading the flag clears it, and LoadGunFactory sets it again before loading.
                if (Navigation.LoadGunFactoryOnMenuLoad)
                {
                    Navigation.Instance.LoadGunFactory();
                }
                else
                {
                    Navigation.Instance.LoadMenu();
                }
            }
        }
    }
}
