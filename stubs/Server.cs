// Stand-in for the service side of the WCF Web API preview, which no registry serves:
// only the members this service calls. Newtonsoft.Json does the JSON.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.ServiceModel.Web;
using System.Web;
using System.Web.Routing;
using Microsoft.ApplicationServer.Http.Dispatcher;
using Newtonsoft.Json;

namespace Microsoft.ApplicationServer.Http.Dispatcher
{
    public class HttpResponseException : Exception
    {
        public HttpResponseException(HttpStatusCode statusCode) { StatusCode = statusCode; }

        public HttpStatusCode StatusCode { get; private set; }
    }
}

namespace Microsoft.ApplicationServer.Http.Activation
{
    public static class RouteCollectionExtensions
    {
        public static void MapServiceRoute<T>(this RouteCollection routes, string prefix) where T : new()
        {
            routes.Add(new Route(prefix, new ServiceHandler<T>()));
        }
    }

    class ServiceHandler<T> : IRouteHandler, IHttpHandler where T : new()
    {
        public bool IsReusable { get { return true; } }

        public IHttpHandler GetHttpHandler(RequestContext requestContext) { return this; }

        public void ProcessRequest(HttpContext context)
        {
            // Matches on the HTTP verb alone, taking the first such public method and ignoring any
            // UriTemplate, whereas the preview dispatches by verb and URI template.
            var method = typeof(T).GetMethods().FirstOrDefault(m => HttpMethodOf(m) == context.Request.HttpMethod);
            if (method == null)
            {
                context.Response.StatusCode = 405;
                return;
            }
            var body = new StreamReader(context.Request.InputStream).ReadToEnd();
            // Every parameter is read from the whole request body, so URI template variables are
            // never bound, unlike in the preview.
            var args = method.GetParameters().Select(p => ReadJson(body, p.ParameterType)).ToArray();
            try
            {
                var result = method.Invoke(new T(), args);
                context.Response.ContentType = "application/json";
                context.Response.Write(JsonConvert.SerializeObject(result));
            }
            catch (TargetInvocationException e) when (e.InnerException is HttpResponseException)
            {
                context.Response.StatusCode = (int)((HttpResponseException)e.InnerException).StatusCode;
            }
        }

        static string HttpMethodOf(MethodInfo method)
        {
            if (method.IsDefined(typeof(WebGetAttribute), false)) return "GET";
            var invoke = (WebInvokeAttribute)Attribute.GetCustomAttribute(method, typeof(WebInvokeAttribute));
            return invoke == null ? null : invoke.Method;
        }

        static object ReadJson(string body, Type type)
        {
            try { return JsonConvert.DeserializeObject(body, type); }
            catch (JsonException) { return null; }
        }
    }
}
