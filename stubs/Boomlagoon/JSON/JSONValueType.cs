// Stand-in for the JSON library (Boomlagoon.JSON): the kinds of value a JSONValue holds.
namespace Boomlagoon.JSON
{
    public enum JSONValueType
    {
        String,
        Number,
        Object,
        Array,
        Boolean,
        Null
    }
}
