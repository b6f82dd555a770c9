/*
 * Serializable music settings for one scene: two track names, an ambiance and a crossfade time.
 */
using System;

[Serializable]
public class MusicInfos
{
	public string SceneName;

	public string AudioItemA;

	public string AudioItemB;

	public string Ambiance;

	public float Crossfade = 1f;
}
