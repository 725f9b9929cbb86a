/*
 * Records the last requested music connection, start track, volume, mute flags and sound effect in
 * static fields; no audio is played.
 */
using UnityEngine;

/// <summary>
/// 声音管理: 背景音乐(按场景连接播放)与音效的开关、音量.
/// 这里没有音频设备: 只记下状态, 不发声.
/// </summary>
public class SoundManager {

	private static string connection = string.Empty;
	private static int trackIndex;
	private static float volumeMusic = 1f;
	private static bool mutedMusic;
	private static bool mutedSFX;
	private static string lastSFX = string.Empty;

	/// <summary>
	/// 播放一组背景音乐(连接), 从第 index 首开始
	/// </summary>
	public static void PlayConnection(string connectionName, bool immediately, int index)
	{
		// The immediately flag is ignored; only the name and the start index are stored.
		connection = connectionName;
		trackIndex = index;
	}

	public static void SetVolumeMusic(float volume)
	{
		// Clamped to the range 0..1, so 1.5 becomes 1 and -0.2 becomes 0.
		volumeMusic = Mathf.Clamp01(volume);
	}

	public static void MuteMusic(bool mute)
	{
		mutedMusic = mute;
	}

	public static void MuteSFX(bool mute)
	{
		mutedSFX = mute;
	}

	/// <summary>
	/// 播放音效(静音时不播)
	/// </summary>
	public static void PlaySFX(string clipName)
	{
		if (mutedSFX)
		{
			return;
		}
		// While effects are muted, the name is not recorded.
		lastSFX = clipName;
	}
}
