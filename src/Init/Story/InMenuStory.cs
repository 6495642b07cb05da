/*
 * Story used in the menus: it reads the story file at Start; Instance points to the most recently
 * awakened one.
 */
namespace Init.Story
{
    public class InMenuStory : Story
    {
        public static InMenuStory Instance { get; private set; }

        protected void Awake()
        {
            base.Awake();
            Instance = this;
        }

        private void Start()
        {
            base.Start();
            ReadStoryFile();
        }
    }
}
