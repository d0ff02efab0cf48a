using System.Threading;
using System.Threading.Tasks;

using Domain.BL.Api.Torritia;

namespace Service.Droid.Api
{
    /// <summary>
    /// Torritiaのリダイレクト先URLから結果を取り出す
    /// </summary>
    public class TorritiaHttpClientResultGetter : ITorritiaHttpClientResultGetter
    {
        private readonly TorritiaHttpClient client;
        private readonly CancellationToken ct;

        public TorritiaHttpClientResultGetter(TorritiaHttpClient client, CancellationToken ct)
        {
            this.client = client;
            this.ct = ct;
        }

        /// <summary>
        /// リダイレクト先のクエリをJSONにしたもの
        /// </summary>
        public Task<string> GetAsync()
            => this.client.RedirectParameterForResult().RequestAsStringAsync(this.ct);

        /// <summary>
        /// リダイレクト先のクエリの send_data
        /// </summary>
        public Task<string> GetFromSendDataAsync()
            => this.client.RedirectSendDataParameterForResult().RequestAsStringAsync(this.ct);
    }
}
