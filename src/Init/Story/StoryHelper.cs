/*
 * Lookups in the story data (levels, upgrades, big guns) and in the saved progression, whose
 * entries are keyed by the "id" of the story item they belong to.
 */
using Boomlagoon.JSON;
using Player;

namespace Init.Story
{
    public static class StoryHelper
    {
        /// <summary>
        /// Level objects with "id", "levelfile" and "boss".
        /// </summary>
        public static JSONArray Levels(JSONObject story)
        {
            return story["levels"].Array;
        }

        public static int MetalAvailable(JSONObject progression)
        {
            return progression.ContainsKey(Story.MetalKey) ? (int) progression[Story.MetalKey].Number : 0;
        }

        /// <summary>
        /// The story's upgrade object whose "upgrade" names the enum member, or null.
        /// </summary>
        public static JSONObject FindUpgrade(JSONObject story, Upgrade upgrade)
        {
            foreach (var item in story["upgrades"].Array)
            {
                if (item.Obj["upgrade"].Str == upgrade.ToString())
                    return item.Obj;
            }
            return null;
        }

        /// <summary>
        /// Null when the item is null or has no progress entry yet.
        /// </summary>
        public static JSONValue ProgressForItem(JSONObject progression, JSONObject item)
        {
            if (item == null || !progression.ContainsKey(item["id"].Str))
                return null;
            return progression[item["id"].Str];
        }

        /// <summary>
        /// Big gun objects with "id" and "text" (the name shown).
        /// </summary>
        public static JSONArray BigGunsJson(JSONObject story)
        {
            return story["bigguns"].Array;
        }
    }
}
