using System.Collections;
using System.Collections.Generic;
using net_protocol;

/// <summary>
/// The role's fairies (companions), one per sprite bag (16 upwards), built from the server's
/// PBSprite list, and the bag ids of the companions whose page is open. The dispatcher fills it
/// with SetSprites/UpdateSprite; Client's sprite raisers update it through the Handle* methods.
/// </summary>
public class FairyManager
{
    private Dictionary<int, CFairy> m_Fairies = new Dictionary<int, CFairy>();

    /// <summary>Bag ids (long) of the open companions; the first one is the current companion.</summary>
    public ArrayList OpenFairy = new ArrayList();

    /// <summary>Takes the server's list: its fairies are updated or added, the others dropped.</summary>
    public void SetSprites(List<PBSprite> sprites)
    {
        List<int> gone = new List<int>(m_Fairies.Keys);
        foreach (PBSprite sp in sprites ?? new List<PBSprite>())
        {
            UpdateSprite(sp);
            gone.Remove(sp.bag);
        }
        foreach (int bag in gone)
        {
            m_Fairies.Remove(bag);
        }
    }

    /// <summary>Adds the fairy of a sprite or updates the one in the same bag in place (a page holds it).</summary>
    public void UpdateSprite(PBSprite sp)
    {
        CFairy fairy;
        if (m_Fairies.TryGetValue(sp.bag, out fairy))
            fairy.SetSprite(sp);
        else
            m_Fairies[sp.bag] = new CFairy(sp);
    }

    public int GetFairyCount()
    {
        return m_Fairies.Count;
    }

    /// <summary>
    /// The current companion: the first open one, else the one in the lowest bag; null when the
    /// role has none.
    /// </summary>
    public CFairy GetFairy()
    {
        if (OpenFairy.Count > 0)
        {
            CFairy open = GetFairyByBag((int)(long)OpenFairy[0]);
            if (open != null)
                return open;
        }
        ArrayList list = GetFairyOrdeyByBag();
        return list.Count > 0 ? (CFairy)list[0] : null;
    }

    public CFairy GetFairyByBag(int bagid)
    {
        CFairy fairy;
        m_Fairies.TryGetValue(bagid, out fairy);
        return fairy;
    }

    /// <summary>All fairies ordered by bag id.</summary>
    public ArrayList GetFairyOrdeyByBag()
    {
        ArrayList list = new ArrayList(m_Fairies.Values);
        list.Sort(new FairyDataCompare());
        return list;
    }

    /// <summary>A changed race turns the fairy into another sprite id.</summary>
    public void HandleSpriteStirps(int bagid, int spriteid)
    {
        CFairy fairy = GetFairyByBag(bagid);
        if (fairy == null)
            return;
        fairy.ID = spriteid;
        fairy.ReLoadConfigInfoForStirps(spriteid);
    }

    /// <summary>Feeding sets how much the fairy has eaten towards its next level.</summary>
    public void HandleSpriteFeed(int bagid, long exp)
    {
        CFairy fairy = GetFairyByBag(bagid);
        if (fairy == null)
            return;
        fairy.HungerDegree = exp;
    }

    /// <summary>A breakthrough turns the fairy into the next sprite id.</summary>
    public void HandleSpriteAdvance(int bagid, int spriteid, long exp, int advance_probability)
    {
        CFairy fairy = GetFairyByBag(bagid);
        if (fairy == null)
            return;
        fairy.ID = spriteid;
        fairy.ReLoadConfigInfoForStirps(spriteid);
        fairy.HungerDegree = exp;
        fairy.AdvPro = advance_probability;
    }

    public void HandleSpriteAdvancePro(int bagid, int advance_probability)
    {
        CFairy fairy = GetFairyByBag(bagid);
        if (fairy == null)
            return;
        fairy.AdvPro = advance_probability;
    }
}
