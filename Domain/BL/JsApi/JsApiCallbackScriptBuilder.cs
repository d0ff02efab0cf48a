/*
 * Turns a finished API response into a JavaScript snippet that reports the outcome to page-side
 * handlers on a NativeApi object. Build picks a success or error call by status, always appends a
 * finally call, then appends a fallback NativeApi.call. Each handler call is wrapped in a typeof
 * guard, so a handler the page lacks is skipped instead of throwing. String arguments are
 * JSON-serialized so they form valid quoted JavaScript literals.
 */
using System;
using System.Collections.Generic;
using Core.Extensions;
using Newtonsoft.Json;

namespace Domain.BL.JsApi
{
    /// <summary>
    /// Js Callback function引数用スクリプト生成クラス
    /// </summary>
    public class JsApiCallbackScriptBuilder
    {
        readonly Uri url;
        readonly IJsApiResponse response;
        readonly string callbackFunctionName;

        public JsApiCallbackScriptBuilder(Uri url, IJsApiResponse response, string callbackFunctionName)
        {
            this.url = url;
            this.response = response;
            // Trimming and turning null into empty lets the later whitespace checks decide whether
            // the callback name and contents are passed.
            this.callbackFunctionName = callbackFunctionName?.Trim() ?? string.Empty;
        }

        public string Build()
        {
            var script = new System.Text.StringBuilder();
            // Status is read with .Value, so a status must be set before Build runs; the
            // controller sets Success when a service left it empty.
            if (response.Status.Value == JsApiStatusCode.Success)
            {
                script.Append(BuildSuccessScript());
            }
            else
            {
                script.Append(BuildErrorScript());
            }
            script.Append(BuildFinallyScript());
            script.Append(BuildCallScript());
            return script.ToString();
        }

        string BuildSuccessScript()
        {
            var argument = new List<string>
                {
                    ToJsString(url.AbsoluteUri)
                };

            // Without a callback name only the URL is passed; with one the call becomes
            // NativeApi.success(url, name, contentsJson).
            if (!callbackFunctionName.IsNullOrWhiteSpace())
            {
                argument.Add(ToJsString(callbackFunctionName));
                argument.Add(JsonConvert.SerializeObject(response.Contents));
            }

            var argumentStr = argument.JoinString(", ");
            var successFunctionScript = $"NativeApi.success({argumentStr})";
            return BuildCallFunctionScript("NativeApi.success", successFunctionScript);
        }

        string BuildErrorScript()
        {
            var message = "";
            // Only JsApiErrorResponse carries a message, so a status-only failure such as
            // ParamError reports an empty string.
            var errorResponse = response as JsApiErrorResponse;
            if (errorResponse != null)
            {
                message = errorResponse.Message;
            }

            var errorFunctionScript = $"NativeApi.error({ToJsString(url.AbsoluteUri)}, {(int)response.Status.Value}, {ToJsString(message)})";
            return BuildCallFunctionScript("NativeApi.error", errorFunctionScript);
        }

        string BuildCallScript()
        {
            var argument = new List<string>
                {
                    ((int)response.Status.Value).ToString()
                };

            if (!callbackFunctionName.IsNullOrWhiteSpace())
            {
                argument.Add(ToJsString(callbackFunctionName));
                argument.Add(JsonConvert.SerializeObject(response.Contents));
            }

            var argumentStr = argument.JoinString(", ");
            // The extra check on NativeApi.success stops pages that define both handlers from
            // being notified twice.
            return $"if (typeof NativeApi.call == 'function' && typeof NativeApi.success != 'function') {{ NativeApi.call({argumentStr}); }}";
        }

        string BuildFinallyScript()
        {
            var finallyFunctionScript = $"NativeApi.finally({ToJsString(url.AbsoluteUri)}, {(int)response.Status.Value})";
            return BuildCallFunctionScript("NativeApi.finally", finallyFunctionScript);
        }

        string BuildCallFunctionScript(string functionName, string callFunctionScript)
        {
            // Doubled braces emit literal braces, e.g. if (typeof NativeApi.finally == 'function')
            // { NativeApi.finally(...); }.
            return $"if (typeof {functionName} == 'function') {{ {callFunctionScript}; }}";
        }

        string ToJsString(string value)
        {
            // Serializing quotes and escapes the text, so quotes or line breaks in a URL or
            // message cannot break the script.
            return JsonConvert.SerializeObject(value ?? string.Empty);
        }
    }
}
