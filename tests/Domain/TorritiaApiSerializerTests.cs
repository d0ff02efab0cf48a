using Domain.BL.Api.Torritia;
using Domain.BL.Member;
using Xunit;

namespace Tests.Domain
{
    public class TorritiaApiSerializerTests
    {
        [Fact]
        public void OkStatusDeserializes()
        {
            var status = TorritiaApiSerializer.DeserializeAndEnsureStatus<MemberStatus>("{\"status\":0,\"member_status\":0}");
            Assert.False(status.IsMember);
        }

        [Fact]
        public void FailedStatusThrows()
        {
            var e = Assert.Throws<TorritiaApiStatusException>(
                () => TorritiaApiSerializer.DeserializeAndEnsureStatus<MemberStatus>("{\"status\":3,\"member_status\":1}"));
            Assert.Equal(TorritiaApiStatus.InvalidUserDataError, e.Status);
        }
    }
}
