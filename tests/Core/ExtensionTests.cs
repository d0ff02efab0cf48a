using System;
using Core.Date;
using Core.Extensions;
using Domain.BL.Notification.Remote;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests.Core
{
    public class ExtensionTests
    {
        [Fact]
        public void ParseQueryUnescapesValues()
        {
            var query = new Uri("appcall://Bgm/Play?params=%7B%22name%22%3A%22a%20b%22%7D&callback=cb#top").ParseQuery();

            Assert.Equal("{\"name\":\"a b\"}", query["params"]);
            Assert.Equal("cb", query["callback"]);
        }

        [Fact]
        public void ParseQueryOfLinkWithoutQueryIsEmpty()
        {
            Assert.Empty(new Uri("link:app_control@url=http%3A%2F%2Fh%2Fa").ParseQuery());
        }

        [Theory]
        [InlineData("http://h/top", "http://h/top?app_id=a%20b")]
        [InlineData("http://h/top?x=1", "http://h/top?x=1&app_id=a%20b")]
        public void AddQueryParameterJoinsQuery(string url, string expected)
        {
            Assert.Equal(expected, new Uri(url).AddQueryParameter("app_id", "a b").OriginalString);
        }

        [Theory]
        [InlineData("{\"EnabledRemote\":")]
        [InlineData("null")]
        public void PermitDeserializeFailureGivesNew(string json)
        {
            var preferences = json.PermitDeserializeFailure<NotificationPreferences>();
            Assert.True(preferences.EnabledRemote);
        }

        [Theory]
        [InlineData("missing", true)]
        [InlineData("nothing", true)]
        [InlineData("text", true)]
        [InlineData("list", true)]
        [InlineData("volume", false)]
        public void JTokenIsNullOrEmpty(string path, bool expected)
        {
            var json = JObject.Parse("{\"nothing\":null,\"text\":\"\",\"list\":[],\"volume\":0.5}");
            Assert.Equal(expected, json.SelectToken(path).IsNullOrEmpty());
        }

        [Fact]
        public void GetValueIfExistFallsBackToDefault()
        {
            var json = JObject.Parse("{\"volume\":0.5,\"fade\":null}");
            Assert.Equal(0.5f, json.SelectToken("volume").GetValueIfExist(-1f));
            Assert.Equal(-1f, json.SelectToken("fade").GetValueIfExist(-1f));
        }

        [Theory]
        [InlineData(1, 1)]
        [InlineData(12, 31)]
        public void Latest10oclockIsTheNextOneToCome(int month, int day)
        {
            var now = DateTime.Now;
            var at = DateTimeFactory.CreateLatest10oclock(month, day);

            Assert.Equal((month, day, 10, 0), (at.Month, at.Day, at.Hour, at.Minute));
            Assert.True(at >= now && at.AddYears(-1) <= now, at.ToString("s"));
        }
    }
}
