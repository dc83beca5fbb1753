using UnityEngine;

/// <summary>
/// The rune bag beside the heritage page: a swipe on a rune (DragRuneItem) sends "OnTurnPage"
/// with 0 for the previous page and 1 for the next one.
/// </summary>
public class RuneHeriBagController : MonoBehaviour
{
    public UIPageController pageController;

    void OnTurnPage(int dir)
    {
        if (pageController == null)
            return;
        int page = pageController.GetLastPage() + (dir == 0 ? -1 : 1);
        pageController.SimulatorOnClickTurnPage(page);
    }
}
