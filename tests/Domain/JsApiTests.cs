using System;
using System.Threading.Tasks;
using Domain.BL.JsApi;
using Xunit;

namespace Tests.Domain
{
    public class JsApiTests
    {
        static readonly Uri Url = new Uri("appcall://Bgm/Play");

        [Theory]
        [InlineData("cb", "NativeApi.success(\"appcall://bgm/Play\", \"cb\", [{\"name\":\"a\"}])")]
        [InlineData(null, "NativeApi.success(\"appcall://bgm/Play\")")]
        public void SuccessScriptCallsBack(string callback, string call)
        {
            var response = new JsApiResponse { Contents = { new { name = "a" } } };

            var script = new JsApiCallbackScriptBuilder(Url, response, callback).Build();

            Assert.Contains("if (typeof NativeApi.success == 'function') { " + call + "; }", script);
            Assert.Contains("NativeApi.finally(\"appcall://bgm/Play\", 0)", script);
        }

        [Fact]
        public void ErrorScriptCarriesStatusAndMessage()
        {
            var response = new JsApiErrorResponse("no \"volume\"", JsApiStatusCode.ParamError);

            var script = new JsApiCallbackScriptBuilder(Url, response, "cb").Build();

            Assert.Contains("if (typeof NativeApi.error == 'function') { NativeApi.error(\"appcall://bgm/Play\", 201, \"no \\\"volume\\\"\"); }", script);
            Assert.Contains("NativeApi.finally(\"appcall://bgm/Play\", 201)", script);
        }

        [Theory]
        [InlineData("appcall://Bgm/SetVolume/?params={}&callback=cb", JsApiStatusCode.ParamError)]
        [InlineData("http://h/top?nativeapp=%7B%22control%22%3A%22Bgm%22%2C%22action%22%3A%22SetVolume%22%2C%22params%22%3A%7B%7D%7D", JsApiStatusCode.ParamError)]
        [InlineData("appcall://Bgm/Fade?params={}", JsApiStatusCode.Error)]
        [InlineData("appcall://Browser/Launch?params={\"linkUrl\":\"page/help\"}", JsApiStatusCode.ParamError)]
        public async Task ControllerRoutesToService(string url, JsApiStatusCode expected)
        {
            var response = await new JsApiController(new Uri(url)).ExecuteAsync();
            Assert.Equal(expected, response.Status);
        }
    }
}
