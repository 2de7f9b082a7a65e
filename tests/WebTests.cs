/*
 * Runs real Kestrel apps on a loopback port with session, HttpContextAccessor and the library's
 * services, then drives them through HttpClient so the web helpers see genuine requests. Each
 * endpoint calls the helpers and writes their results joined by "|", so a single string comparison
 * checks every value in order. The settings and encoding tests construct their classes directly
 * and start no server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using Zalrivel.Utils.Settings;
using Zalrivel.Utils.Web;
using Zalrivel.Utils.Web.Interfaces;

namespace Zalrivel.Utils.Tests;

public class WebTests
{
    public class Item
    {
        public string Name { get; set; }
        public int Age { get; set; }
    }

    /// <summary>A web application set up as a host does, listening on a free loopback port.</summary>
    private static async Task<(WebApplication App, HttpClient Client)> StartAsync(Action<WebApplication> map)
    {
        var builder = WebApplication.CreateBuilder();
        // Port 0 lets the operating system pick a free port; the actual address is read back from
        // IServerAddressesFeature once the app has started.
        builder.WebHost.UseUrls("http://127.0.0.1:0");
        builder.Services.AddDistributedMemoryCache();
        // Session needs a distributed cache, provided here in memory; UseSession runs before map
        // so the mapped endpoints can use session state.
        builder.Services.AddSession();
        builder.Services.AddHttpContextAccessor();
        builder.Services.AddZalrivelUtils();
        var app = builder.Build();
        app.UseSession();
        map(app);
        await app.StartAsync();
        var address = app.Services.GetRequiredService<Microsoft.AspNetCore.Hosting.Server.IServer>()
            .Features.Get<IServerAddressesFeature>().Addresses.Single();
        // The caller owns the app and must dispose it, which each test does with await using.
        return (app, new HttpClient { BaseAddress = new Uri(address) });
    }

    /// <summary>
    /// Resolves from the request's scope, so scoped services are separate for each request.
    /// </summary>
    private static T Get<T>(HttpContext context) => context.RequestServices.GetRequiredService<T>();

    [Fact]
    public async Task WebContentSendsEachMethodAndReturnsTheBody()
    {
        var (app, client) = await StartAsync(x => x.Map("/echo", async context =>
        {
            // The echo writes method, query string, content type, X-Token and body separated by
            // single spaces; any absent part leaves an empty slot, which is why expected strings
            // contain doubled spaces.
            var body = await new StreamReader(context.Request.Body).ReadToEndAsync();
            await context.Response.WriteAsync($"{context.Request.Method} {context.Request.QueryString} " +
                $"{context.Request.ContentType} {context.Request.Headers["X-Token"]} {body}");
        }));
        await using var _ = app;
        var web = app.Services.GetRequiredService<IWebContent>();
        var url = client.BaseAddress + "echo";
        var token = new Dictionary<string, string> { ["X-Token"] = "t1" };

        // For GET the parameters are added to the existing query with form encoding, a space as +
        // and & as %26, and no content type is sent; the lower-case "get" is accepted.
        Assert.Equal("GET ?z=0&a=1+2&b=x%26y  t1 ", web.GetContent(url + "?z=0", "get",
            new Dictionary<string, string> { ["a"] = "1 2", ["b"] = "x&y" }, token));
        // For POST the parameters become a url-encoded body and the query string stays empty.
        Assert.Equal("POST  application/x-www-form-urlencoded t1 name=Ann&age=30", await web.GetContentAsync(url, "POST",
            new Dictionary<string, string> { ["name"] = "Ann", ["age"] = "30" }, token));
        // An empty-string key supplies the raw body, the other parameters are dropped, and the
        // Content-Type header sets the content type.
        Assert.Equal("POST  application/json  {\"a\":1}", web.GetContent(url, "POST",
            new Dictionary<string, string> { [""] = "{\"a\":1}", ["ignored"] = "x" },
            new Dictionary<string, string> { ["Content-Type"] = "application/json" }));
        Assert.Equal("PUT  application/x-www-form-urlencoded  qty=5", await web.GetContentAsync(url, "PUT", new Dictionary<string, string> { ["qty"] = "5" }));
        // DELETE with no parameters or headers sends no body or content type, so every slot is
        // empty.
        Assert.Equal("DELETE    ", await web.GetContentAsync(url, "DELETE"));
    }

    [Fact]
    public async Task PathHelperDescribesTheCurrentRequestUnderItsPathBase()
    {
        var (app, client) = await StartAsync(x =>
        {
            // Requests arrive under /shop; UsePathBase moves that prefix into PathBase, leaving
            // /products/list as the Path.
            x.UsePathBase("/shop");
            x.Map("/products/list", context =>
            {
                var path = Get<IPathHelper>(context);
                // Produces an encoded return URL so that DecodeReturnUrl can be checked against it
                // as a round trip.
                var returnUrl = path.GenerateReturnUrl("/shop/cart?x=1");
                return context.Response.WriteAsync(string.Join("|", path.GetCurrentUrl(), path.GetCurrentUrlWithoutQueryString(),
                    path.GetProtocolAndDomain(), path.GetQueryString("PAGE"), path.GetRelativeUrl(), path.IsRelativeUrl("/Products/List"),
                    path.IsRelativeUrl("/shop/products/list"), path.ToAbsolute("~/img/a.png"), path.MapPath("~/img/a.png"),
                    path.DecodeReturnUrl(returnUrl), path.DecodeReturnUrl("not base64!", "/home"), path.DecodeReturnUrl(" "),
                    new PathHelperWrapper((PathHelper)path).GetRelativeUrl()));
            });
        });
        await using var _ = app;

        var result = await client.GetStringAsync("shop/products/list?page=2&Sort=name&q=a+b");

        var contentRoot = app.Services.GetRequiredService<IWebHostEnvironment>().ContentRootPath;
        // In order: the full URL; the URL without its query; scheme and host without the port; the
        // query with "page" removed regardless of case; the path relative to the base;
        // relative-path matches that ignore case but reject a path that includes the base; "~"
        // resolved under the base and under the content root; the round-tripped return URL; the
        // fallback for undecodable input; "/" for blank input; and the wrapper's relative URL.
        Assert.Equal(string.Join("|", "/shop/products/list?page=2&Sort=name&q=a+b", "/shop/products/list", "http://127.0.0.1",
            "Sort=name&q=a+b", "/products/list", "True", "False", "/shop/img/a.png", Path.Combine(contentRoot, "img", "a.png"),
            "/shop/cart?x=1", "/home", "/", "/products/list"), result);
    }

    [Fact]
    public async Task PostedDataHelperReadsThePostedFormWithItsDefaults()
    {
        var (app, client) = await StartAsync(x => x.Map("/post", context =>
        {
            var helper = Get<IPostedDataHelper>(context);
            // Reads the posted form once; every getter below works on that same data.
            var data = helper.BuildGenericPostDataFromRequest();
            var items = helper.GetComplexObjectList<Item>(data, "items");
            return context.Response.WriteAsync(string.Join("|", helper.GetInt(data, "count"), helper.GetInt(data, "bad", -1),
                helper.GetBool(data, "flags"), helper.GetBool(data, "missing", true), helper.GetString(data, "blank", "none"),
                string.Join(",", helper.GetIntArray(data, "numbers", -1)), string.Join(",", helper.GetBoolArray(data, "flags")),
                string.Join(",", helper.GetStringArray(data, "names", "?")), string.Join(",", items.Select(i => $"{i.Name}:{i.Age}"))));
        }));
        await using var _ = app;
        // Repeated keys make arrays, and the "items.index" values 0 and 5 choose which items[n]
        // fields are bound.
        var form = new[] { ("count", "3"), ("bad", "x"), ("flags", "TRUE"), ("flags", "nope"), ("blank", " "), ("numbers", "1"),
            ("numbers", "two"), ("names", "Ann"), ("names", ""), ("items.index", "0"), ("items.index", "5"), ("items[0].Name", "Ann"),
            ("items[0].Age", "30"), ("items[5].Name", "Bob"), ("items[5].Age", "old") };

        var response = await client.PostAsync("post", new FormUrlEncodedContent(form.Select(f => KeyValuePair.Create(f.Item1, f.Item2))));

        // Trace: "count" parses to 3, "bad" falls back to -1, the first "flags" value TRUE reads
        // as True, the missing key takes true, and a whitespace-only "blank" becomes "none". In
        // the arrays each unreadable or empty entry takes the default: -1, False or "?". Bob's Age
        // "old" binds as 0.
        Assert.Equal("3|-1|True|True|none|1,-1|True,False|Ann,?|Ann:30,Bob:0", await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task RequestStorageAndSessionMessagesKeepTheirValuesAsLongAsTheyShould()
    {
        var (app, client) = await StartAsync(x =>
        {
            x.Map("/set", context =>
            {
                // Request storage lasts only for this request, so the later /read sees null.
                Get<IRequestStorage>(context).Set("user", new Item { Name = "Ann" });
                Get<IUIMessages>(context).SetSuccess("Saved");
                Get<IUIMessages>(context).SetError("Careful");
                // Session is tied to a cookie, and HttpClient's default handler keeps cookies, so
                // the later requests share this session.
                Get<ISessionState>(context).Set("item", new Item { Name = "Bob", Age = 4 });
                return context.Response.WriteAsync(Get<IRequestStorage>(context).Get<Item>("user").Name);
            });
            x.Map("/read", context =>
            {
                var messages = Get<IUIMessages>(context);
                var item = Get<ISessionState>(context).Get<Item>("item");
                return context.Response.WriteAsync(string.Join("|", Get<IRequestStorage>(context).Get<Item>("user") == null,
                    messages.GetSuccess(true), messages.GetSuccess(), messages.GetSuccess(), messages.GetError(), $"{item.Name}:{item.Age}"));
            });
        });
        await using var _ = app;

        Assert.Equal("Ann", await client.GetStringAsync("set"));
        // GetSuccess(true) reads without clearing; the next parameterless call returns the message
        // and clears it, so the call after that gets an empty string. GetError also clears on
        // reading.
        Assert.Equal("True|Saved|Saved||Careful|Bob:4", await client.GetStringAsync("read"));
        // The messages were used up by the previous request, while the session item is still
        // there.
        Assert.Equal("True|||||Bob:4", await client.GetStringAsync("read"));
    }

    [Fact]
    public void SettingsReadTheConfigurationAndTheAppConfigFileWithTheirDefaults()
    {
        // Keys under Zalrivel:SMSProvider override the built-in defaults.
        var configured = new UtilsAppSettings(new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
        {
            ["Zalrivel:SMSProvider:ClassPath"] = "My.Sender,My",
            ["Zalrivel:SMSProvider:ConfigJson"] = "{\"a\":1}"
        }).Build());
        var unset = new UtilsAppSettings(new ConfigurationBuilder().Build());
        // Reads the application's config file rather than IConfiguration.
        var appSettings = new AppSettingsStorage();

        Assert.Equal(("My.Sender,My", "{\"a\":1}"), (configured.SMSProviderClassPath, configured.SMSProviderConfigJson));
        Assert.Equal(("Zalrivel.Utils.SMS.EmailTextSender,Zalrivel.Utils", "{}"), (unset.SMSProviderClassPath, unset.SMSProviderConfigJson));
        Assert.Equal((42, true, "padded"), (appSettings.Get<int>("Answer"), appSettings.Get<bool>("Enabled"), appSettings.Get<string>("Name")));
        // The supplied default is returned for a blank value as well as for a missing key.
        Assert.Equal((7, "none"), (appSettings.Get("Blank", 7), appSettings.Get("Missing", "none")));
    }

    [Fact]
    public void HttpUtilityWrapperAndMarkupHelperEncodeAndStrip()
    {
        var http = new HttpUtilityWrapper();

        // Spaces encode as + and & as %26.
        Assert.Equal("a+b%26c", http.UrlEncode("a b&c"));
        Assert.Equal("a b&c", http.UrlDecode("a+b%26c"));
        Assert.Equal("&lt;b&gt;", http.HtmlEncode("<b>"));
        // A leading "?" is tolerated and keys are looked up regardless of case.
        Assert.Equal("2", http.ParseQueryString("?x=1&y=2")["Y"]);
        // Tags are removed along with their attributes, including tags that break across lines,
        // and the inner text keeps its spacing between words.
        Assert.Equal("Bold and plain", new MarkupHelper().StripHtml("<p><b>Bold</b> and <i class=\"x\">plain</i></p>"));
        Assert.Equal("Hi there", new MarkupHelper().StripHtml("<p\n class=\"x\">Hi <b>there</b></p>"));
    }
}
