// Stand-in for the JsonFx JSON library: JsonWriter.Serialize hands on to LitJson (JsonMapper.ToJson),
// which writes the public fields and properties of objects and the items of lists as JsonFx does.
using LitJson;

namespace JsonFx.Json
{
	public class JsonWriter
	{
		public static string Serialize(object value)
		{
			return JsonMapper.ToJson(value);
		}
	}
}
