/*
 * Starts a game session through MemberRepository.CreateAsync, which also records the app start
 * time, then saves the returned play data; no existing data is taken over here.
 */
namespace Domain.BL.Game
{
    using Domain.BL.Member;

    public class GameStartTask
    {
        /// <summary>
        /// プレイデータとデバイス起動情報の保存
        /// </summary>
        /// <returns>Task.</returns>
        public async System.Threading.Tasks.Task RunAsync()
        {
            // 会員は会員のSNSIDをMEMBERに渡してレコードを更新する
            // GAMESTARTでは引き継ぎはしない
            CreateMemberResponse response = await new MemberRepository().CreateAsync();
            await GameRegistry.SavePlayDataAsync(response);
        }
    }
}
