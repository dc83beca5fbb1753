/*
 * Holds the friend and present controllers currently marked active; UseOrder's gift-sending case
 * reads both of them and sends a gift only when neither is null.
 */
using UnityEngine;

public class PresentManager
{
    private FriendItemController m_activeFriendController;
    private PresentItemController m_activePresentController;

    public PresentManager()
    {
    }

    public void SetActiveFriendItem(FriendItemController activeFriendController)
    {
        // Stores the reference as given; null is accepted and clears the selection.
        m_activeFriendController = activeFriendController;
    }

    public void SetActivePresentItem(PresentItemController activePresentController)
    {
        m_activePresentController = activePresentController;
    }

    public FriendItemController GetActiveFriendItem()
    {
        return m_activeFriendController;
    }

    public PresentItemController GetActivePresentItem()
    {
        return m_activePresentController;
    }
}
