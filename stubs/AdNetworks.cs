// Stand-ins for the AdMob, Unity Ads and Vungle ad networks, as AdSources: none is ever ready, none
// shows anything.
public class AdMobSource : AdSource
{
    public static readonly AdMobSource instance = new AdMobSource();
    AdMobSource() : base("admob") { }
}

public class UnityAdsSource : AdSource
{
    public static readonly UnityAdsSource instance = new UnityAdsSource();
    UnityAdsSource() : base("unity") { }
}

public class VungleSource : AdSource
{
    public static readonly VungleSource instance = new VungleSource();
    VungleSource() : base("vungle") { }
}
