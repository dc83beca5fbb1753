// Stand-in for the phone platform's SDK logic object (PlatformLogicKakaoState, found by name by PlatformLogicManager): no platform SDK here, so no SDK account is signed in and no SDK share buttons show.

/// <summary>
/// Answers what the game asks the platform logic: which scene logs in, whether that scene is
/// needed, the SDK user id, and whether SDK share buttons show.
/// </summary>
public class PlatformLogicKakaoState
{
    public bool isShowKakaoAtMainScene = false;
    public bool isShowKakaoStory = false;
    public bool isShowKakaoAtPVEMore = false;
    public bool isShowKakaoAtPVP = false;

    public string LoginSceneName
    {
        get { return "LoginUI"; }
    }

    public bool IsNeedLoginScene
    {
        get { return true; }
    }

    public long LocalUserID
    {
        get { return 0; }
    }
}
