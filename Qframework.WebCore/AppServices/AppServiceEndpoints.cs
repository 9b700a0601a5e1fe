/*
 * Each matching interface gets one route per method when the app maps its endpoints. Nothing else
 * is stored: the service type and method are captured in the route's delegate. On each request,
 * Invoke binds the arguments in the method's parameter order, resolves the service, awaits the
 * returned task and serializes its result.
 */
using System.Reflection;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;

namespace Qframework.WebCore.AppServices;

/// <summary>
/// Serves each method of each I...AppService interface of an assembly at api/{Service}/{Method}
/// ({Service} is the interface name without "I" and "AppService"): GET for a Get... method whose
/// arguments are all simple, DELETE for Delete..., else POST. Simple arguments come from the query
/// string or the posted form, a file argument from the posted files, any other argument from the
/// JSON body; the result is written as JSON. The service is resolved from the request's container.
/// </summary>
public static class AppServiceEndpoints
{
    public static IEndpointRouteBuilder MapAppServices(this IEndpointRouteBuilder endpoints, Assembly contractsAssembly)
    {
        var interfaces = contractsAssembly.GetExportedTypes()
            .Where(type => type.IsInterface && type.Name.StartsWith('I') && type.Name.EndsWith("AppService", StringComparison.Ordinal));

        foreach (var serviceType in interfaces)
        {
            // The name is cut between the leading "I" and the "AppService" suffix, so
            // IOrderAppService gives "Order" and the route api/Order/{Method}.
            var serviceName = serviceType.Name[1..^"AppService".Length];
            // GetMethods on an interface returns only the methods it declares, not those of
            // interfaces it extends.
            foreach (var method in serviceType.GetMethods())
            {
                endpoints.MapMethods($"api/{serviceName}/{method.Name}", new[] { HttpMethodOf(method) },
                    context => Invoke(context, serviceType, method));
            }
        }
        return endpoints;
    }

    private static string HttpMethodOf(MethodInfo method)
    {
        // A Get method with any complex parameter falls through to POST so that parameter can come
        // from the body, e.g. GetReport(ReportFilter) is served as POST.
        if (method.Name.StartsWith("Get", StringComparison.Ordinal) && method.GetParameters().All(p => IsSimple(p.ParameterType)))
            return HttpMethods.Get;
        if (method.Name.StartsWith("Delete", StringComparison.Ordinal))
            return HttpMethods.Delete;
        return HttpMethods.Post;
    }

    private static bool IsSimple(Type type)
    {
        // Nullable types are unwrapped, so int? or Guid? count as simple like int or Guid.
        type = Nullable.GetUnderlyingType(type) ?? type;
        return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(Guid) || type == typeof(decimal) || type == typeof(DateTime);
    }

    private static async System.Threading.Tasks.Task Invoke(HttpContext context, Type serviceType, MethodInfo method)
    {
        var request = context.Request;
        // The form is read once, before binding, so both file and simple parameters can use it; it
        // stays null for a request without form content.
        var form = request.HasFormContentType ? await request.ReadFormAsync() : null;
        var arguments = new List<object?>();
        foreach (var parameter in method.GetParameters())
        {
            if (parameter.ParameterType == typeof(IFormFile))
            {
                // A file posted under another name is still bound: the first posted file is taken
                // when none matches the parameter name.
                arguments.Add(form?.Files.GetFile(parameter.Name!) ?? form?.Files.FirstOrDefault());
            }
            else if (IsSimple(parameter.ParameterType))
            {
                // The query string is checked first, so a query value wins over a form field of
                // the same name.
                string? text = request.Query.TryGetValue(parameter.Name!, out var query) ? query.ToString()
                    : form != null && form.TryGetValue(parameter.Name!, out var field) ? field.ToString() : null;
                // Wrapping the text as a JSON string lets Newtonsoft convert it to the target
                // type, e.g. "42" becomes "\"42\"" and then 42 for an int. A missing value gives
                // the type's default: 0 for int, null for int? or string.
                arguments.Add(text == null ? DefaultOf(parameter.ParameterType)
                    : JsonConvert.DeserializeObject(JsonConvert.SerializeObject(text), parameter.ParameterType));
            }
            else
            {
                using var reader = new StreamReader(request.Body);
                arguments.Add(JsonConvert.DeserializeObject(await reader.ReadToEndAsync(), parameter.ParameterType));
            }
        }

        var service = context.RequestServices.GetRequiredService(serviceType);
        object? result;
        try
        {
            var task = (System.Threading.Tasks.Task)method.Invoke(service, arguments.ToArray())!;
            await task;
            // The result is read through reflection because the T of Task<T> is only known at run
            // time.
            result = task.GetType().GetProperty("Result")?.GetValue(task);
        }
        catch (TargetInvocationException ex) when (ex.InnerException != null)
        {
            // Rethrowing the inner exception keeps its stack trace, so callers see the service's
            // own exception rather than the reflection wrapper.
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            throw;
        }

        context.Response.ContentType = "application/json; charset=utf-8";
        // A null result is written as the JSON literal null.
        await context.Response.WriteAsync(JsonConvert.SerializeObject(result));
    }

    private static object? DefaultOf(Type type) => type.IsValueType ? Activator.CreateInstance(type) : null;
}
