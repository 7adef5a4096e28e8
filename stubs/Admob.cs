// Stand-in for the ad network's rewarded-video bridge: it shows nothing and grants the reward at once.
using System;

public class AdmobInterface
{
    public static AdmobInterface instance { get; } = new AdmobInterface();

    public void ShowRewardVideo(Action onReward)
    {
        onReward?.Invoke();
    }
}
