// Stand-in for the JSON library (Boomlagoon.JSON): a JSON array of values.
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Boomlagoon.JSON
{
    /// <summary>
    /// Holds values in the order added and writes them as compact JSON through JSONValue.Write.
    /// </summary>
    public class JSONArray : IEnumerable<JSONValue>
    {
        private readonly List<JSONValue> _values = new List<JSONValue>();

        public void Add(JSONValue value)
        {
            _values.Add(value);
        }

        public IEnumerator<JSONValue> GetEnumerator()
        {
            return _values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            var builder = new StringBuilder("[");
            for (var i = 0; i < _values.Count; ++i)
            {
                if (i > 0)
                {
                    builder.Append(',');
                }
                JSONValue.Write(builder, _values[i]);
            }
            return builder.Append(']').ToString();
        }
    }
}
