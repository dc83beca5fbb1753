/*
 * Routes a gem action to its page, compose on page 1 and lay-in on page 0. It turns the page
 * controller to the target page first if needed, then forwards the item.
 */
using UnityEngine;

public class GemStoneUI : MonoBehaviour
{
    public UIPageController LayInPageController;
    public ComposePageControl CP;
    public LayInPageControl LP;

    // Use this for initialization
    void Start()
    {

    }

    public void GemCompose(CItem item)
    {
        if (LayInPageController.GetLastPage() != 1)
        {
            LayInPageController.SimulatorOnClickTurnPage(1);
        }

        if (CP != null)
        {
            CP.GemCompose(item);
        }
    }

    public void GemLayIn(CItem item)
    {
        if (LayInPageController.GetLastPage() != 0)
        {
            LayInPageController.SimulatorOnClickTurnPage(0);
        }

        if (LP != null)
        {
            LP.GemLayIn(item);
        } 
    }
}
