// Stand-in for the shop's REST API, which this repository does not hold. It keeps in memory, while it runs,
// the records posted to it under any resource name, and gives them back joined as the admin site reads them:
// a record's "xxxId" brings the record "xxx", and a record gets the lists of records that point at it.
using System.Text.Json.Nodes;

var store = new Dictionary<string, Dictionary<string, JsonObject>>(StringComparer.OrdinalIgnoreCase);
var app = WebApplication.CreateBuilder(args).Build();

Dictionary<string, JsonObject> Table(string name)
{
    if (!store.TryGetValue(name, out var table))
    {
        store[name] = table = new Dictionary<string, JsonObject>(StringComparer.OrdinalIgnoreCase);
    }
    return table;
}

string Camel(string name) => char.ToLowerInvariant(name[0]) + name[1..];

JsonObject Join(string name, JsonObject record, bool withChildren)
{
    var joined = record.DeepClone().AsObject();
    foreach (var (key, value) in record)
    {
        if (key.Length > 2 && key.EndsWith("Id") && store.TryGetValue(key[..^2], out var parents)
            && parents.TryGetValue(value?.ToString() ?? "", out var parent))
        {
            joined[key[..^2]] = parent.DeepClone();
        }
    }
    if (withChildren)
    {
        var id = record["id"]?.ToString();
        var parentKey = Camel(name) + "Id";
        foreach (var (other, table) in store)
        {
            var children = table.Values
                .Where(child => string.Equals(child[parentKey]?.ToString(), id, StringComparison.OrdinalIgnoreCase))
                .Select(child => (JsonNode)Join(other, child, false))
                .ToArray();
            if (children.Length > 0)
            {
                joined[Camel(other) + "s"] = new JsonArray(children);
            }
        }
    }
    return joined;
}

app.MapGet("/api/{name}", (string name) =>
{
    lock (store)
    {
        return Table(name).Values.Select(record => Join(name, record, true)).ToList();
    }
});

app.MapGet("/api/{name}/{id}", (string name, string id) =>
{
    lock (store)
    {
        return Table(name).TryGetValue(id, out var record) ? Results.Ok(Join(name, record, true)) : Results.NotFound();
    }
});

app.MapPost("/api/{name}", (string name, JsonObject body) =>
{
    lock (store)
    {
        return Table(name).TryAdd(body["id"]?.ToString() ?? "", body) ? Results.Ok(body) : Results.Conflict();
    }
});

app.Run();
