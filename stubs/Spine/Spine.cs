// Stand-in for Spine's Unity runtime (spine-unity 3.x), written for this project: skeleton data,
// animation state and bone following, with only the members the project calls. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
	public class Animation
	{
		public string name;
		public float duration;
		public string Name { get { return name; } }
		public float Duration { get { return duration; } }
	}

	public class TrackEntry
	{
		internal TrackEntry next;
		public Animation Animation { get; internal set; }
		public bool Loop { get; set; }
		public float TrackTime { get; set; }
		public float Delay { get; set; }
	}

	/// <summary>
	/// Tracks of animations: a queued entry starts once the one before has played Delay seconds
	/// (a non-looping animation then ends); the last one stays current.
	/// </summary>
	public class AnimationState
	{
		private readonly Spine.Unity.SkeletonDataAsset data;
		private readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

		internal AnimationState(Spine.Unity.SkeletonDataAsset data) { this.data = data; }

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			return tracks[trackIndex] = Entry(animationName, loop);
		}

		/// <summary>delay &lt;= 0: after the previous entry's duration (plus the delay).</summary>
		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			TrackEntry entry = Entry(animationName, loop), last = GetCurrent(trackIndex);
			if (last == null) return tracks[trackIndex] = entry;
			while (last.next != null) last = last.next;
			if (delay <= 0)
			{
				float d = last.Animation.Duration;
				delay += last.Loop && d > 0 ? d * (1 + (int)(last.TrackTime / d)) : d;
			}
			entry.Delay = delay;
			last.next = entry;
			return entry;
		}

		public TrackEntry GetCurrent(int trackIndex)
		{
			return tracks.TryGetValue(trackIndex, out TrackEntry entry) ? entry : null;
		}

		public void Update(float delta)
		{
			foreach (int i in new List<int>(tracks.Keys))
			{
				TrackEntry e = tracks[i];
				e.TrackTime += delta;
				while (e.next != null && e.TrackTime + 1e-4f >= e.next.Delay)
				{
					e.next.TrackTime = e.TrackTime - e.next.Delay;
					e = e.next;
				}
				tracks[i] = e;
			}
		}

		private TrackEntry Entry(string animationName, bool loop)
		{
			Animation animation = Array.Find(data.animations, a => a.name == animationName);
			if (animation == null) throw new ArgumentException("Animation not found: " + animationName, "animationName");
			return new TrackEntry { Animation = animation, Loop = loop };
		}
	}
}

namespace Spine.Unity
{
	/// <summary>
	/// Loaded by Resources from a .asset file: {"type":"Spine.Unity.SkeletonDataAsset",
	/// "skins":["default"], "animations":[{"name":"wait","duration":1.0}], "bones":["hair_front"]}.
	/// </summary>
	public class SkeletonDataAsset : ScriptableObject
	{
		public string[] skins = new string[0];
		public Animation[] animations = new Animation[0];
		public string[] bones = new string[0];
	}

	public class SkeletonRenderer : MonoBehaviour
	{
		public SkeletonDataAsset skeletonDataAsset;
		public string initialSkinName;
		[NonSerialized]
		public bool valid;

		/// <summary>Valid with a data asset; the skin must be in it.</summary>
		public virtual void Initialize(bool overwrite)
		{
			if (valid && !overwrite) return;
			valid = false;
			if (skeletonDataAsset == null) return;
			if (!string.IsNullOrEmpty(initialSkinName) && Array.IndexOf(skeletonDataAsset.skins, initialSkinName) < 0)
				throw new ArgumentException("Skin not found: " + initialSkinName, "initialSkinName");
			valid = true;
		}

		private void Awake() { Initialize(false); }
	}

	/// <summary>
	/// Plays AnimationName on track 0 from Initialize; the state advances by Time.deltaTime.
	/// </summary>
	public class SkeletonAnimation : SkeletonRenderer
	{
		public Spine.AnimationState state;
		public bool loop;
		[SerializeField]
		protected string _animationName;

		public string AnimationName
		{
			get
			{
				TrackEntry entry = valid ? state.GetCurrent(0) : null;
				return entry == null ? _animationName : entry.Animation.Name;
			}
			set
			{
				_animationName = value;
				if (valid && !string.IsNullOrEmpty(value)) state.SetAnimation(0, value, loop);
			}
		}

		public override void Initialize(bool overwrite)
		{
			if (valid && !overwrite) return;
			base.Initialize(overwrite);
			state = valid ? new Spine.AnimationState(skeletonDataAsset) : null;
			if (valid && !string.IsNullOrEmpty(_animationName)) state.SetAnimation(0, _animationName, loop);
		}

		private void Update()
		{
			if (valid) state.Update(Time.deltaTime);
		}
	}

	/// <summary>
	/// Keeps its object on a bone of the skeleton (nothing is drawn, so it only checks the bone).
	/// </summary>
	public class BoneFollower : MonoBehaviour
	{
		public SkeletonRenderer skeletonRenderer;
		public string boneName;

		public bool SetBone(string name)
		{
			boneName = name;
			bool found = skeletonRenderer != null && skeletonRenderer.skeletonDataAsset != null && Array.IndexOf(skeletonRenderer.skeletonDataAsset.bones, name) >= 0;
			if (!found) Debug.LogError("Bone not found: " + name);
			return found;
		}
	}
}
