// Stand-in for OBRERA Cloud (see OBRERACloudServer.cs): the api/Plugin/* calls of the plug-in's
// download tool. Every call is a POST with a JSON body; the tax-code and log calls need a live
// Bearer token, else 401.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using System;

namespace OBRERACloud
{
    public class LoginRequest
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    public class EmailRequest
    {
        public string Email { get; set; }
    }

    public static class PluginApi
    {
        public static void Map(WebApplication app)
        {
            app.MapPost("/api/Plugin/Authentication", (LoginRequest body, CloudStore store) => store.Authenticate(body.UserName, body.Password));
            app.MapPost("/api/Plugin/Register", (EmailRequest body, CloudStore store) => store.Register(body.Email));
            app.MapPost("/api/Plugin/ForgotPassword", (EmailRequest body, CloudStore store) => store.ForgotPassword(body.Email));

            app.MapPost("/api/Plugin/DmMST_Get", (HttpRequest request, CloudStore store) =>
                Signed(request, store, user => Results.Ok(store.Rows(user))));
            app.MapPost("/api/Plugin/DmMST_Create", (HttpRequest request, TaxCodeRow body, CloudStore store) =>
                Signed(request, store, user => Results.Ok(store.Create(user, body))));
            app.MapPost("/api/Plugin/DmMST_Update", (HttpRequest request, TaxCodeRow body, CloudStore store) =>
                Signed(request, store, user => Results.Ok(store.Update(user, body))));
            app.MapPost("/api/Plugin/DmMST_Delete", (HttpRequest request, string id, CloudStore store) =>
                Signed(request, store, user => Results.Ok(store.Delete(user, id))));
            app.MapPost("/api/Plugin/NhatKy_Save", (HttpRequest request, LogEntry body, CloudStore store) =>
                Signed(request, store, user => Results.Ok(store.Log(user, body))));
        }

        private static IResult Signed(HttpRequest request, CloudStore store, Func<string, IResult> action)
        {
            string header = request.Headers.Authorization.ToString();
            string user = header.StartsWith("Bearer ", StringComparison.Ordinal) ? store.UserOf(header.Substring(7)) : null;
            return user == null ? Results.Unauthorized() : action(user);
        }
    }
}
