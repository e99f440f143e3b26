/*
 * Keeps the tutorial guides' progress in the player's save (UserData.guides: 0 open, 2 done) and
 * owns the page that shows a guide step's hint.
 */
public class GuideManager : Singleton<GuideManager>
{
    public const int COMPLETED = 2;

    public GuidePage page;

    public bool IsGuideCompleted(string guideName)
    {
        int state;
        return UserData.Instance.guides.TryGetValue(guideName, out state) && state == COMPLETED;
    }

    public void CompleteGuide(string guideName)
    {
        UserData.Instance.guides[guideName] = COMPLETED;
        UserData.Save();
    }
}
