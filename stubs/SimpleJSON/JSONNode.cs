// Stand-in for the SimpleJSON library's JSONNode (no registry serves it): parses for real by
// handing on to System.Text.Json, and gives the JSON back from ToString.
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JsonNode node;

        JSONNode(JsonNode node)
        {
            this.node = node;
        }

        /// <summary>
        /// Malformed text throws.
        /// </summary>
        public static JSONNode Parse(string aJSON)
        {
            return new JSONNode(JsonNode.Parse(aJSON));
        }

        public override string ToString()
        {
            return node == null ? "null" : node.ToJsonString();
        }
    }
}
