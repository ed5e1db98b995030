namespace Evolve.Util
{
	/// <summary>
	/// 文字列ユーティリティ
	/// </summary>
	public static class StringUtil
	{
		/// <summary>
		/// str followed by number padded with zeros to digits, e.g. ("se_", 1, 7) -> "se_0000001".
		/// </summary>
		public static string ConnectStrAndInt(string str, int number, int digits)
		{
			return str + number.ToString().PadLeft(digits, '0');
		}
	}
}
