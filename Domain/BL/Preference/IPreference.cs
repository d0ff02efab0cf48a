namespace Domain.BL.Preference
{
	/// <summary>
	/// プリファレンスとして保存するクラスの印
	/// </summary>
	public interface IPreference<T> where T : IPreference<T>
	{
	}
}
