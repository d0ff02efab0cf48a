/*
 * Restores play data by device identifiers through MemberRepository and saves it; a
 * FailedToRestoreException from RestoreAsync reaches the caller before anything is saved.
 */
namespace Domain.BL.Game
{
	using Domain.BL.Member;

	public class GameRestoreTask
	{
		public async System.Threading.Tasks.Task RunAsync()
		{
            // 引き継ぎを実行する
            // 非会員の値をそのまま使う
            RestoreMemberResponse response = await new MemberRepository().RestoreAsync();
            await GameRegistry.SavePlayDataAsync(response);
		}
	}
}
