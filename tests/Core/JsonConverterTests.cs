using System;
using Core.EnumClass;
using Domain.BL.AppliVersion;
using Domain.BL.Charge;
using Domain.BL.Footer;
using Domain.BL.Member;
using Newtonsoft.Json;
using Xunit;

namespace Tests.Core
{
    public class JsonConverterTests
    {
        [Theory]
        [InlineData("1", true)]
        public void FlagReadsNumberOrText(string flag, bool member)
        {
            var status = JsonConvert.DeserializeObject<MemberStatus>("{\"member_status\":" + flag + "}");
            Assert.Equal(member, status.IsMember);
        }

        [Fact]
        public void FooterCommandByFieldName()
        {
            var action = JsonConvert.DeserializeObject<ButtonAction>("{\"command\":\"weblink\",\"url\":\"http://h/a\"}");
            Assert.Equal(FooterButtonActionType.UrlLink, action.ActionType);
        }

        [Theory]
        [InlineData("1.2", 1, 2)]
        [InlineData("3", 3, 0)]
        public void VersionFromText(string text, int major, int minor)
        {
            var info = JsonConvert.DeserializeObject<UpdateInfo>("{\"version\":\"" + text + "\",\"update_type\":\"1\"}");
            Assert.Equal(new Version(major, minor), info.LatestVersion);
        }

        [Fact]
        public void UriFromText()
        {
            var reflection = JsonConvert.DeserializeObject<ChargeReflection>("{\"result\":1,\"call_back\":\"http://h/charge/end?id=5\"}");
            Assert.Equal(new Uri("http://h/charge/end?id=5"), reflection.CallbackUrl);
        }
    }
}
