// Stand-in for the parents' mail service (its subscribe and send methods): keeps each address and
// template it is given and answers with a JSON object whose "message" the game reads. A body that
// is not a JSON object with an "email" gets 400.
using System.Collections.Generic;
using System.Text.Json;

namespace LocalServer
{
    public sealed class MailService
    {
        readonly List<(string Email, string Template)> mSubscribers = new List<(string, string)>();
        readonly List<(string Email, string Template)> mSent = new List<(string, string)>();

        public IReadOnlyList<(string Email, string Template)> Subscribers { get { lock (mSubscribers) return mSubscribers.ToArray(); } }

        public IReadOnlyList<(string Email, string Template)> Sent { get { lock (mSent) return mSent.ToArray(); } }

        public Reply Subscribe(byte[] body) => Keep(body, mSubscribers, "Subscribed");

        public Reply Send(byte[] body) => Keep(body, mSent, "Sent to");

        static Reply Keep(byte[] body, List<(string, string)> addresses, string done)
        {
            string email, template;
            try
            {
                using JsonDocument json = JsonDocument.Parse(body);
                email = json.RootElement.TryGetProperty("email", out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : null;
                template = json.RootElement.TryGetProperty("template", out JsonElement t) && t.ValueKind == JsonValueKind.String ? t.GetString() : null;
            }
            catch (JsonException)
            {
                return Reply.Json(400, "{\"message\":\"Body is not JSON\"}");
            }
            catch (System.InvalidOperationException)
            {
                return Reply.Json(400, "{\"message\":\"Body is not a JSON object\"}");
            }

            if (string.IsNullOrEmpty(email))
            {
                return Reply.Json(400, "{\"message\":\"email is required\"}");
            }

            lock (addresses) addresses.Add((email, template));
            return Reply.Json(200, JsonSerializer.Serialize(new Dictionary<string, string> { { "message", done + " " + email } }));
        }
    }
}
