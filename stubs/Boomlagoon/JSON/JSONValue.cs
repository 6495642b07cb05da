// Stand-in for the JSON library (Boomlagoon.JSON): one JSON value; setting a member also sets Type.
using System.Globalization;
using System.Text;

namespace Boomlagoon.JSON
{
    public class JSONValue
    {
        private string _str;
        private double _number;
        private bool _boolean;
        private JSONObject _obj;
        private JSONArray _array;

        public JSONValueType Type { get; private set; }

        public string Str
        {
            get { return _str; }
            set { _str = value; Type = JSONValueType.String; }
        }

        public double Number
        {
            get { return _number; }
            set { _number = value; Type = JSONValueType.Number; }
        }

        public bool Boolean
        {
            get { return _boolean; }
            set { _boolean = value; Type = JSONValueType.Boolean; }
        }

        public JSONObject Obj
        {
            get { return _obj; }
            set { _obj = value; Type = JSONValueType.Object; }
        }

        public JSONArray Array
        {
            get { return _array; }
            set { _array = value; Type = JSONValueType.Array; }
        }

        private JSONValue()
        {
            Type = JSONValueType.Null;
        }

        public JSONValue(string str)
        {
            Str = str;
        }

        public JSONValue(double number)
        {
            Number = number;
        }

        public JSONValue(bool boolean)
        {
            Boolean = boolean;
        }

        public JSONValue(JSONObject obj)
        {
            Obj = obj;
        }

        public JSONValue(JSONArray array)
        {
            Array = array;
        }

        internal static JSONValue Null()
        {
            return new JSONValue();
        }

        public static implicit operator JSONValue(string str)
        {
            return new JSONValue(str);
        }

        public static implicit operator JSONValue(double number)
        {
            return new JSONValue(number);
        }

        public static implicit operator JSONValue(bool boolean)
        {
            return new JSONValue(boolean);
        }

        public static implicit operator JSONValue(JSONObject obj)
        {
            return new JSONValue(obj);
        }

        public static implicit operator JSONValue(JSONArray array)
        {
            return new JSONValue(array);
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            Write(builder, this);
            return builder.ToString();
        }

        /// <summary>
        /// Writes compact JSON text; a null value, string, object or array is written as null.
        /// </summary>
        internal static void Write(StringBuilder builder, JSONValue value)
        {
            if (value == null)
            {
                builder.Append("null");
                return;
            }

            switch (value.Type)
            {
                case JSONValueType.String:
                    WriteString(builder, value.Str);
                    break;
                case JSONValueType.Number:
                    builder.Append(value.Number.ToString("R", CultureInfo.InvariantCulture));
                    break;
                case JSONValueType.Boolean:
                    builder.Append(value.Boolean ? "true" : "false");
                    break;
                case JSONValueType.Object:
                    builder.Append(value.Obj == null ? "null" : value.Obj.ToString());
                    break;
                case JSONValueType.Array:
                    builder.Append(value.Array == null ? "null" : value.Array.ToString());
                    break;
                default:
                    builder.Append("null");
                    break;
            }
        }

        internal static void WriteString(StringBuilder builder, string text)
        {
            if (text == null)
            {
                builder.Append("null");
                return;
            }

            builder.Append('"');
            foreach (var c in text)
            {
                switch (c)
                {
                    case '"': builder.Append("\\\""); break;
                    case '\\': builder.Append("\\\\"); break;
                    case '\n': builder.Append("\\n"); break;
                    case '\r': builder.Append("\\r"); break;
                    case '\t': builder.Append("\\t"); break;
                    default:
                        if (c < ' ')
                        {
                            builder.Append("\\u").Append(((int) c).ToString("x4"));
                        }
                        else
                        {
                            builder.Append(c);
                        }
                        break;
                }
            }
            builder.Append('"');
        }
    }
}
