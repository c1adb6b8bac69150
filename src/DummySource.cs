/*
 * An AdSource that is ready only while EzAds.debugInEditor is set, and then finishes at once: an
 * interstitial calls onClose, and a rewarded video calls onRewarded but never onCanceled. When it
 * is not ready, both calls return false and run nothing.
 */
using System;

/// <summary>
/// The editor's network: ready while EzAds.debugInEditor, and shows at once.
/// </summary>
public class DummySource : AdSource
{
	/// <summary>
	/// The private constructor makes this shared object the only instance.
	/// </summary>
	public static readonly DummySource instance = new DummySource();

	private DummySource() : base("dummy") { }

	public override bool IsInterstitialReady() { return EzAds.debugInEditor; }

	public override bool ShowInterstitial(Action onClose)
	{
		if (!IsInterstitialReady()) return false;
		if (onClose != null) onClose();
		return true;
	}

	public override bool IsRewardedVideoReady() { return EzAds.debugInEditor; }

	public override bool ShowRewardedVideo(Action onRewarded, Action onCanceled)
	{
		if (!IsRewardedVideoReady()) return false;
		if (onRewarded != null) onRewarded();
		return true;
	}
}
