using System.IO;
using System.Web.Mvc;

namespace Qframework.Web.Mvc.Binders
{
    /// <summary>
    /// Binds a parameter from JSON: the request value named like the parameter when there is one,
    /// else the whole request body.
    /// </summary>
    public class JsonModelBinder<T> : IModelBinder
    {
        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            var valueResult = bindingContext.ValueProvider.GetValue(bindingContext.ModelName);
            var json = valueResult?.AttemptedValue;
            if (string.IsNullOrEmpty(json))
            {
                var body = controllerContext.HttpContext.Request.InputStream;
                body.Position = 0;
                using (var reader = new StreamReader(body, controllerContext.HttpContext.Request.ContentEncoding, true, 1024, true))
                {
                    json = reader.ReadToEnd();
                }
            }
            else
            {
                bindingContext.ModelState.SetModelValue(bindingContext.ModelName, valueResult);
            }

            return string.IsNullOrEmpty(json) ? default(T) : JsonHelper.DeserializeObject<T>(json);
        }
    }
}
