/*
 * Hides its GameObject once the story has loaded if any listed level id is missing from the saved
 * progression. An empty list leaves it shown. The handler is removed on destroy so the static
 * event holds no dead object.
 */
using Init.Story;
using UnityEngine;

namespace UI.MainMenu
{
    public class RequireLevelsCompleted : MonoBehaviour {

        public string[] RequiredLevelIds;

        void Awake()
        {
            Story.StoryLoaded += OnStoryLoaded;
        }

        void OnStoryLoaded()
        {
            foreach (string item in RequiredLevelIds)
            {
                if(!Story.Instance.Progression.ContainsKey(item))
                {
                    gameObject.SetActive(false);
                }
            }
        }

        void OnDestroy()
        {
            Story.StoryLoaded -= OnStoryLoaded;            
        }
    }
}
