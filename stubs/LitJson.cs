// Stand-in for LitJson, of which no package is served here: JsonMapper.ToObject hands on to System.Text.Json.
using System.Text.Json;

namespace LitJson {

	public static class JsonMapper {

		public static JsonData ToObject(string json) {
			return new JsonData(JsonDocument.Parse(json).RootElement);
		}
	}

	public class JsonData {
		readonly JsonElement element;

		internal JsonData(JsonElement element) {
			this.element = element;
		}

		public JsonData this[string name] { get { return new JsonData(element.GetProperty(name)); } }
		public JsonData this[int index] { get { return new JsonData(element[index]); } }
		public int Count { get { return element.GetArrayLength(); } }

		// a string's own value
		public override string ToString() {
			return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
		}
	}
}
