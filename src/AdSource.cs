using System;

/// <summary>
/// An ad network. A network that does not override a call is never ready and shows nothing.
/// </summary>
public abstract class AdSource
{
	public readonly string name;

	protected AdSource(string name)
	{
		this.name = name;
	}

	public virtual void Initialize() { }
	public virtual bool IsInterstitialReady() { return false; }
	public virtual bool ShowInterstitial(Action onClose) { return false; }
	public virtual bool IsRewardedVideoReady() { return false; }
	public virtual bool ShowRewardedVideo(Action onRewarded, Action onCanceled) { return false; }
	public virtual void OnPause() { }
	public virtual void OnResume() { }
}
