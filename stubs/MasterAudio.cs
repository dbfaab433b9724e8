// Stand-in for the MasterAudio audio kit. There is no sound device here: it keeps each playlist's clip,
// paused and muted state and each bus volume, and logs every sound it plays (with its pitch), so a run
// can be read.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class MasterAudio
{
	public class Playlist
	{
		public string clip;
		public bool paused, muted;
	}

	public static Dictionary<string, Playlist> playlists = new Dictionary<string, Playlist>();
	public static Dictionary<string, float> busVolumes = new Dictionary<string, float>();

	static Playlist Get(string playlistName)
	{
		if (!playlists.TryGetValue(playlistName, out Playlist playlist))
			playlists[playlistName] = playlist = new Playlist();
		return playlist;
	}

	public static void PlaySoundAndForget(string sType, float volumePercentage = 1f, float? pitch = null)
	{
		Debug.Log("[sound] " + sType + (pitch.HasValue ? " pitch " + pitch.Value.ToString(CultureInfo.InvariantCulture) : ""));
	}

	public static void TriggerPlaylistClip(string playlistName, string clipName)
	{
		Playlist playlist = Get(playlistName);
		playlist.clip = clipName;
		playlist.paused = false;
		Debug.Log("[music] " + clipName);
	}

	public static void PausePlaylist(string playlistName) { Get(playlistName).paused = true; }
	public static void ResumePlaylist(string playlistName) { Get(playlistName).paused = false; }
	public static void MutePlaylist(string playlistName) { Get(playlistName).muted = true; }
	public static void UnmutePlaylist(string playlistName) { Get(playlistName).muted = false; }
	public static void SetBusVolumeByName(string busName, float newVolume) { busVolumes[busName] = newVolume; }
}
