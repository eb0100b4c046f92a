// Replacement of the app's backend REST API, written from the app's RestService/SyncService and DTOs: the routes and what they answer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace MelvaDex.Server
{
    /// <summary>
    /// Serves the files of one data folder. "{base}" in served text (the placeholder the app's
    /// bundled data uses too) is replaced by the scheme, host and port the request came in on.
    /// </summary>
    public class Backend
    {
        // Names as the app's Configuration has them.
        private const string APIKey = "X-Api-Key";
        private const string APIValue = "melvadex-app";
        private const string AcceptValue = "application/json";
        private const string BasePlaceholder = "{base}";

        private static readonly JsonSerializerOptions LogOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        private static readonly Regex SafeName = new Regex(@"^[A-Za-z0-9_\-]+(\.[A-Za-z0-9]+)?$");

        private readonly string dataDir;
        private readonly List<FeedbackEntry> feedback = new List<FeedbackEntry>();

        public Backend(string dataDir)
        {
            this.dataDir = dataDir;
        }

        public string DataDir => dataDir;

        /// <summary>
        /// Feedback calls received since start, oldest first (also appended to feedback.log).
        /// </summary>
        public IReadOnlyList<FeedbackEntry> Feedback
        {
            get { lock (feedback) return feedback.ToList(); }
        }

        public void Map(IEndpointRouteBuilder app)
        {
            app.MapGet("/config/{file}", Config);
            app.MapGet("/media/{file}", Media);
            app.MapGet("/web/{**page}", Web);
            app.MapPost("/detection", Detection);
            app.MapMethods("/feedback", new[] { "GET", "POST" }, SaveFeedback);
            app.MapGet("/deeplink/{country}/{language}/ean/{ean}", DeeplinkEan);
            app.MapGet("/deeplink/{country}/{language}/model/{model}", DeeplinkModel);
            app.MapGet("/catalog/search", Catalog);
            app.MapGet("/redirect/{key}", Redirect);
        }

        private static string ServerUrl(HttpRequest request) => $"{request.Scheme}://{request.Host}{request.PathBase}";

        private static bool KeyOk(HttpContext context)
        {
            if (context.Request.Headers[APIKey] == APIValue)
                return true;
            context.Response.StatusCode = StatusCodes.Status401Unauthorized;
            return false;
        }

        /// <summary>
        /// Reads a text file of the data folder with "{base}" replaced; null when absent.
        /// file may have sub folders ("configurator/kitchen.html").
        /// </summary>
        private string ReadText(HttpRequest request, string folder, string file)
        {
            if (file == null || !file.Split('/').All(SafeName.IsMatch))
                return null;
            var path = Path.Combine(dataDir, folder, file);
            return File.Exists(path) ? File.ReadAllText(path).Replace(BasePlaceholder, ServerUrl(request)) : null;
        }

        private static Task Send(HttpContext context, string contentType, string text)
        {
            if (text == null)
            {
                context.Response.StatusCode = StatusCodes.Status404NotFound;
                return Task.CompletedTask;
            }
            context.Response.ContentType = contentType;
            return context.Response.WriteAsync(text);
        }

        // GET config/{index,countries,languages,media,unit_conversion,control_elements,country-XX,language-XX}.json
        private Task Config(HttpContext context)
        {
            if (!KeyOk(context))
                return Task.CompletedTask;
            if (!context.Request.Headers.Accept.Any(value => value != null && value.Contains(AcceptValue)))
            {
                context.Response.StatusCode = StatusCodes.Status406NotAcceptable;
                return Task.CompletedTask;
            }
            return Send(context, "application/json; charset=utf-8", ReadText(context.Request, "config", (string)context.Request.RouteValues["file"]));
        }

        // GET media/<id>.png: the images media.json and products.json name (no key: DownloadImage sends none).
        private Task Media(HttpContext context)
        {
            var file = (string)context.Request.RouteValues["file"];
            var path = Path.Combine(dataDir, "media", file ?? "");
            if (file == null || !SafeName.IsMatch(file) || !File.Exists(path))
            {
                context.Response.StatusCode = StatusCodes.Status404NotFound;
                return Task.CompletedTask;
            }
            context.Response.ContentType = Path.GetExtension(file) == ".svg" ? "image/svg+xml" : "image/" + Path.GetExtension(file).TrimStart('.');
            return context.Response.SendFileAsync(path);
        }

        // GET web/<page>.html: the website, configurator, product and instruction pages.
        private Task Web(HttpContext context)
        {
            return Send(context, "text/html; charset=utf-8", ReadText(context.Request, "web", (string)context.Request.RouteValues["page"]));
        }

        private List<Product> Products(HttpRequest request)
        {
            var json = ReadText(request, "", "products.json");
            return json == null ? new List<Product>() : JsonSerializer.Deserialize<ProductList>(json).Products;
        }

        // POST detection: ranks the product list by a hash of the photo.
        private async Task Detection(HttpContext context)
        {
            if (!KeyOk(context))
                return;
            DetectionRequest request;
            try
            {
                var body = await new StreamReader(context.Request.Body).ReadToEndAsync();
                var node = JsonNode.Parse(body);
                // The app hands RestSharp an already serialized string, which may arrive
                // serialized once more as a JSON string literal.
                if (node is JsonValue value && value.TryGetValue(out string inner))
                    node = JsonNode.Parse(inner);
                request = node.Deserialize<DetectionRequest>(new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
            }
            catch (JsonException)
            {
                request = null;
            }
            if (request == null || string.IsNullOrEmpty(request.UniqueId))
            {
                context.Response.StatusCode = StatusCodes.Status400BadRequest;
                return;
            }

            var result = new DetectionResult
            {
                UniqueId = Guid.NewGuid().ToString(),
                RequestId = request.UniqueId,
                Language = request.Language,
                Country = request.Country,
                Complete = true,
                Results = new List<ScanResult>()
            };
            if (!string.IsNullOrEmpty(request.Data))
            {
                var photoHash = SHA256.HashData(Encoding.UTF8.GetBytes(request.Data));
                var ranked = Products(context.Request)
                    .OrderByDescending(product => BitConverter.ToUInt32(SHA256.HashData(photoHash.Concat(Encoding.UTF8.GetBytes(product.Model)).ToArray()), 0))
                    .Take(3)
                    .ToList();
                // The best match gets 0.50 to 0.99, each next one a share of the one before.
                var probability = 0.5 + photoHash[0] / 255.0 * 0.49;
                for (var i = 0; i < ranked.Count; i++)
                {
                    var product = ranked[i];
                    result.Results.Add(new ScanResult
                    {
                        Propability = Math.Round(probability, 2),
                        Text = product.Title,
                        SubText = product.Subtitle,
                        ModelNr = product.Model,
                        ArticleNumber = product.ArticleNumber,
                        ConnectedModelNrs = product.ConnectedModels ?? new List<string>(),
                        ThumbnailUrl = product.Thumbnail,
                        Icons = product.Icons ?? new List<string>(),
                        CatalogUrl = product.Url
                    });
                    probability *= 0.2 + photoHash[i + 1] / 255.0 * 0.6;
                }
            }
            context.Response.ContentType = "application/json; charset=utf-8";
            await context.Response.WriteAsync(JsonSerializer.Serialize(result));
        }

        // GET (or POST) feedback?request_id=..&result_id=..&status=.. with the model numbers as body.
        private async Task SaveFeedback(HttpContext context)
        {
            if (!KeyOk(context))
                return;
            // A POST without body carries the ids as form fields instead of the query.
            var form = context.Request.HasFormContentType ? await context.Request.ReadFormAsync() : null;
            string Field(string key) => context.Request.Query.ContainsKey(key) ? context.Request.Query[key] : form?[key];
            var entry = new FeedbackEntry
            {
                Time = DateTime.UtcNow,
                Method = context.Request.Method,
                RequestId = Field("request_id"),
                ResultId = Field("result_id"),
                Status = Field("status"),
                Body = form == null ? await new StreamReader(context.Request.Body).ReadToEndAsync() : ""
            };
            lock (feedback)
            {
                feedback.Add(entry);
                File.AppendAllText(Path.Combine(dataDir, "feedback.log"), JsonSerializer.Serialize(entry, LogOptions) + Environment.NewLine);
            }
        }

        // GET deeplink/{country}/{language}/ean/{ean}: the product page as a JSON string literal.
        private Task DeeplinkEan(HttpContext context)
        {
            if (!KeyOk(context))
                return Task.CompletedTask;
            var ean = (string)context.Request.RouteValues["ean"];
            var product = Products(context.Request).FirstOrDefault(p => p.Ean == ean);
            return Send(context, "application/json; charset=utf-8", product == null ? null : "\"" + product.Url + "\"");
        }

        // GET deeplink/{country}/{language}/model/{model}: the product page as bare text, since
        // the app uses this answer as it comes.
        private Task DeeplinkModel(HttpContext context)
        {
            if (!KeyOk(context))
                return Task.CompletedTask;
            var model = (string)context.Request.RouteValues["model"];
            var product = Products(context.Request).FirstOrDefault(p => string.Equals(p.Model, model, StringComparison.OrdinalIgnoreCase));
            return Send(context, "text/plain; charset=utf-8", product?.Url);
        }

        // GET catalog/search?q=..&lang=..: {"value":[{title, system, url}]}; every word of q
        // (a trailing '*' is a prefix wildcard, and so is a bare word) must start a word of the
        // title or system.
        private Task Catalog(HttpContext context)
        {
            if (!KeyOk(context))
                return Task.CompletedTask;
            var terms = ((string)context.Request.Query["q"] ?? "")
                .Split(' ', StringSplitOptions.RemoveEmptyEntries)
                .Select(term => term.Trim('*'))
                .Where(term => term.Length > 0)
                .ToList();
            var all = JsonNode.Parse(ReadText(context.Request, "", "instructions.json") ?? "{\"value\":[]}")["value"].AsArray();
            var found = new JsonArray();
            if (terms.Count > 0)
            {
                foreach (var item in all)
                {
                    var words = Regex.Split((string)item["title"] + " " + (string)item["system"], @"[^\p{L}\p{N}]+");
                    if (terms.All(term => words.Any(word => word.StartsWith(term, StringComparison.OrdinalIgnoreCase))))
                        found.Add(item.DeepClone());
                }
            }
            return Send(context, "application/json; charset=utf-8", new JsonObject { ["value"] = found }.ToJsonString());
        }

        // GET redirect/<model or EAN>: 301 to the product page (what QR codes carry).
        private Task Redirect(HttpContext context)
        {
            var key = (string)context.Request.RouteValues["key"];
            var product = Products(context.Request).FirstOrDefault(p => p.Ean == key || string.Equals(p.Model, key, StringComparison.OrdinalIgnoreCase));
            if (product == null)
            {
                context.Response.StatusCode = StatusCodes.Status404NotFound;
                return Task.CompletedTask;
            }
            context.Response.StatusCode = StatusCodes.Status301MovedPermanently;
            // Kestrel sends it as "Location" whatever the case given, and the app's HTTP client
            // reports it so too.
            context.Response.Headers["location"] = product.Url;
            return Task.CompletedTask;
        }

        public class FeedbackEntry
        {
            public DateTime Time { get; set; }
            public string Method { get; set; }
            public string RequestId { get; set; }
            public string ResultId { get; set; }
            public string Status { get; set; }
            public string Body { get; set; }
        }

        // The app's DetectionRequestDTO, DetectionResultDTO and ScanResultDTO, same field names.
        private class DetectionRequest
        {
            public string UniqueId { get; set; }
            public string ClientId { get; set; }
            public string Language { get; set; }
            public string Country { get; set; }
            public string Data { get; set; }
        }

        private class DetectionResult
        {
            public string UniqueId { get; set; }
            public string RequestId { get; set; }
            public string Language { get; set; }
            public string Country { get; set; }
            public bool Complete { get; set; }
            public List<ScanResult> Results { get; set; }
        }

        private class ScanResult
        {
            public double? Propability { get; set; }
            public string Text { get; set; }
            public string SubText { get; set; }
            public string ModelNr { get; set; }
            public string ArticleNumber { get; set; }
            public List<string> ConnectedModelNrs { get; set; }
            public string ThumbnailUrl { get; set; }
            public List<string> Icons { get; set; }
            public string CatalogUrl { get; set; }
        }

        // data/products.json
        private class ProductList
        {
            [JsonPropertyName("products")]
            public List<Product> Products { get; set; }
        }

        private class Product
        {
            [JsonPropertyName("model")]
            public string Model { get; set; }
            [JsonPropertyName("ean")]
            public string Ean { get; set; }
            [JsonPropertyName("article_number")]
            public string ArticleNumber { get; set; }
            [JsonPropertyName("title")]
            public string Title { get; set; }
            [JsonPropertyName("subtitle")]
            public string Subtitle { get; set; }
            [JsonPropertyName("thumbnail")]
            public string Thumbnail { get; set; }
            [JsonPropertyName("url")]
            public string Url { get; set; }
            [JsonPropertyName("icons")]
            public List<string> Icons { get; set; }
            [JsonPropertyName("connected_models")]
            public List<string> ConnectedModels { get; set; }
        }
    }
}
