// Stand-in for the publisher's SDK bridge. There is no ad and no platform exit dialog here:
// the questions answer 0 and the rest do nothing.
public class SystemCaller
{
    private static readonly SystemCaller mInstance = new SystemCaller();

    public static SystemCaller Instance
    {
        get { return mInstance; }
    }

    public int IsAdvCallBack()
    {
        return 0;
    }

    public void ShowAdvCallBack(string _id)
    {
    }

    public int IsAdvTableScreen()
    {
        return 0;
    }

    public void ShowAdvTableScreen(string _id)
    {
    }

    public void AdvPanelCloseCallBack(string _id)
    {
    }

    public int QuitGameCtr()
    {
        return 0;
    }

    public void QuitGame()
    {
    }
}
