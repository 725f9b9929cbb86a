/// <summary>
/// 音效工具: 按名字播放界面音效与新手引导语音
/// </summary>
public class SoundUtils {

	/// <summary>
	/// 常用音效名
	/// </summary>
	public class effect
	{
		/// <summary>
		/// Names are relative: PlaySFX adds the "Sound/" prefix, so click becomes "Sound/click".
		/// </summary>
		public const string click = "click";
		public const string clickStone = "clickStone";
		public const string news = "news";
		public const string levelup = "levelup";
		public const string hit = "hit";
		public const string dingdong = "dingdong";
	}

	public static void PlaySFX(string name)
	{
		SoundManager.PlaySFX("Sound/" + name);
	}

	public static void PlayGuideSFX(string name)
	{
		// Guide voices go through the same effect channel, so muting effects also silences them.
		SoundManager.PlaySFX("Sound/guide/" + name);
	}
}
