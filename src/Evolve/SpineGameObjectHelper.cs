using UnityEngine;
using Spine.Unity;

namespace Evolve.Util
{
	/// <summary>
	/// The Spine character on this object (needs a SkeletonAnimation beside it).
	/// </summary>
	public class SpineGameObjectHelper : MonoBehaviour
	{
		private int order; // 描画順 (kept; nothing is drawn)

		private SkeletonAnimation Skeleton { get { return GetComponent<SkeletonAnimation>(); } }

		/// <summary>
		/// Loads the skeleton with its skin and starts anim.
		/// </summary>
		public void LoadAnimation(SkeletonDataAsset skeleton, string skin, string anim, bool loop, float scale, int order)
		{
			SkeletonAnimation sa = Skeleton;
			this.order = order;
			transform.localScale = new Vector3(scale, scale, scale);
			sa.skeletonDataAsset = skeleton;
			sa.initialSkinName = skin;
			sa.AnimationName = anim;
			sa.loop = loop;
			sa.Initialize(true);
		}

		/// <summary>
		/// Name of the animation playing on track 0 ("" when none).
		/// </summary>
		public string GetNowAnimation()
		{
			SkeletonAnimation sa = Skeleton;
			if (sa == null || sa.state == null) return string.Empty;
			Spine.TrackEntry entry = sa.state.GetCurrent(0);
			return entry == null || entry.Animation == null ? string.Empty : entry.Animation.Name;
		}

		public void PlayAnimation(string anim, bool loop)
		{
			SkeletonAnimation sa = Skeleton;
			if (sa != null && sa.state != null) sa.state.SetAnimation(0, anim, loop);
		}

		/// <summary>
		/// Queues anim after the current one.
		/// </summary>
		public void AddAnimation(string anim, bool loop)
		{
			SkeletonAnimation sa = Skeleton;
			if (sa != null && sa.state != null) sa.state.AddAnimation(0, anim, loop, 0);
		}

		/// <summary>
		/// Makes obj follow the bone through a BoneFollower.
		/// </summary>
		public void FollowBone(string boneName, GameObject obj)
		{
			BoneFollower follower = obj.AddComponent<BoneFollower>();
			follower.skeletonRenderer = Skeleton;
			follower.boneName = boneName;
			follower.SetBone(boneName);
		}
	}
}
