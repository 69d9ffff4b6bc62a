// Part of the console host standing in for Unity's scene and prefab data: the road pieces' animators
// and the results popup's gem animation.
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

public static class Extras
{
	/// <summary>A level: every road piece carries its Animator (its state machine starts in Idle) and RoadAnimator.</summary>
	public static void Level()
	{
		var data = Object.FindObjectOfType<Road2TrackData>();
		var pieces = new System.Collections.Generic.List<GameObject> { data.roadMain };
		foreach (var track in data.tracks)
			pieces.Add(track.gameObject);
		// The prefab road piece, shared by the level's loads, has them from the first load.
		foreach (var piece in pieces.FindAll(p => p.GetComponent<RoadAnimator>() == null))
		{
			piece.AddComponent<Animator>().Play("Idle");
			piece.AddComponent<RoadAnimator>();
		}
	}

	/// <summary>
	/// The results popup's gem animation: a timeline whose activation track switches on, at its end,
	/// the object that holds IncreaseGemsClose (inactive until then).
	/// </summary>
	public static void GemsAnimation(PopupGameOverMenu popup)
	{
		var close = Build.Obj("GemsClose", popup.transform);
		close.SetActive(false);
		popup.closeAnimationEvent = close.AddComponent<IncreaseGemsClose>();
		var director = popup.gameObject.AddComponent<PlayableDirector>();
		director.playableAsset = Build.Asset<PlayableAsset>("GemsIncrease");
		director.playableAsset.duration = 1.5;
		popup.gemIncreasAnimation = director;
		var track = popup.gameObject.AddComponent<ActivationTrack>();
		track.director = director;
		track.target = close;
	}
}
