/// <summary>
/// The interface's switches the pay buttons read (ButtonPayConfig): GameHelperUI tells whether the
/// buttons follow the server's parameters (general control), as this build's buttons do.
/// </summary>
public static class GameHelperUIController
{
    public static HelperUI GameHelperUI = new HelperUI();

    public class HelperUI
    {
        public bool IsGeneralControl()
        {
            return true;
        }
    }
}
